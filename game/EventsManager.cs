/*
 * Static event bus keyed by name: the Register overloads store delegates in one shared table
 * through Save, and Trigger invokes every delegate stored under a name, in registration order,
 * passing the given arguments.
 */
using UnityEngine;
using System.Collections;
using System;

public class EventsManager : MonoBehaviour
{
	private static Hashtable registeredEvents = new Hashtable ();

	private static void Save (string eventName, System.Object callback)
	{
		// The first registration for a name creates its list and later ones append to it, so a
		// callback registered twice is called twice.
		if (!registeredEvents.ContainsKey (eventName)) {
			registeredEvents [eventName] = new ArrayList ();
		}
		(registeredEvents [eventName] as ArrayList).Add (callback);
	}

	public static void Trigger (string eventName, params System.Object[] args)
	{
		// Triggering a name that has no listeners does nothing.
		if (!registeredEvents.ContainsKey (eventName)) {
			return;
		}
		ArrayList allCallback = registeredEvents[eventName] as ArrayList;
		// The arguments must match each callback's parameter count and types, or DynamicInvoke
		// throws.
		foreach (System.Object item in allCallback) {
			(item as Delegate).DynamicInvoke(args);
		}
	}

	public static void Reset ()
	{
		registeredEvents.Clear ();
	}

	public static void Register (string eventName, Action callback)
	{
		Save (eventName, callback);
	}

	// 1 parameters
	public static void Register<T1> (string eventName, Action<T1> callback)
	{
		Save (eventName, callback);
	}
	
	// 2 parameters
	public static void Register<T1, T2> (string eventName, Action<T1, T2> callback)
	{
		Save (eventName, callback);
	}

	// 3 parameters
	public static void Register<T1, T2, T3> (string eventName, Action<T1, T2, T3> callback)
	{
		Save (eventName, callback);
	}

	// 4 parameters
	public static void Register<T1, T2, T3, T4> (string eventName, Action<T1, T2, T3, T4> callback)
	{
		Save (eventName, callback);
	}

}
