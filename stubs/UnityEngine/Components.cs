// Stand-in for the Unity engine (UnityEngine): the built-in components, preferences and files that the
// game's scripts use, with only what they call. There is no art and no sound.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Orthographic, looking straight down z.
	/// </summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public float aspect = 16f / 9;

		/// <summary>
		/// The active camera tagged MainCamera.
		/// </summary>
		public static Camera main => GameObject.FindGameObjectsWithTag ("MainCamera").FirstOrDefault ()?.GetComponent<Camera> ();

		public Ray ScreenPointToRay (Vector3 position)
		{
			return new Ray { origin = new Vector3 (position.x, position.y, transform.position.z), direction = new Vector3 (0, 0, 1) };
		}
	}

	public class Collider : Component
	{
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = new Vector3 (1, 1, 1);

		public Bounds bounds => new Bounds { min = transform.position - size * 0.5f, max = transform.position + size * 0.5f };
	}

	public class SpriteRenderer : Component
	{
		public Color color = new Color (1, 1, 1, 1);
		internal bool _visible;
	}

	public class AudioSource : Behaviour
	{
		public void Play ()
		{
		}
	}

	public struct AnimatorStateInfo
	{
		public float normalizedTime;
	}

	/// <summary>
	/// The host gives each state a length and its events; a state it did not give lasts a second
	/// and has none. When the state's time passes an event, the method is sent to the object.
	/// </summary>
	public class Animator : Behaviour
	{
		public string state = "Idle";
		readonly Dictionary<string, (float length, (float time, string method)[] events)> _states = new Dictionary<string, (float, (float, string)[])> ();
		readonly Dictionary<string, bool> _bools = new Dictionary<string, bool> ();
		float _time;
		int _starts;

		public void AddState (string name, float length, params (float time, string method)[] events)
		{
			_states [name] = (length, events);
		}

		public void SetTrigger (string name)
		{
			state = name;
			_time = 0;
			_starts++;
		}

		public void SetBool (string name, bool value)
		{
			_bools [name] = value;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo (int layer)
		{
			return new AnimatorStateInfo { normalizedTime = _time / Length () };
		}

		float Length ()
		{
			return _states.TryGetValue (state, out var s) ? s.length : 1;
		}

		internal void Step (float deltaTime)
		{
			float before = _time / Length ();
			_time += deltaTime;
			float after = _time / Length ();
			int starts = _starts;
			if (!_states.TryGetValue (state, out var s)) {
				return;
			}
			// A looping state sends its events again on each loop.
			foreach (var e in s.events) {
				double loop = Math.Floor (after - e.time);
				if (loop >= 0 && before < e.time + loop) {
					gameObject.SendMessage (e.method);
				}
				if (_starts != starts) {
					return;
				}
			}
		}
	}

	/// <summary>
	/// Kept in a file beside the program, written by Save, so the next start sees them.
	/// </summary>
	public static class PlayerPrefs
	{
		public static readonly string path = Path.Combine (AppContext.BaseDirectory, "PlayerPrefs.txt");
		static Dictionary<string, object> _prefs;

		static Dictionary<string, object> Prefs => _prefs ??= File.Exists (path)
			? File.ReadAllLines (path).Select (line => line.Split ('\t')).ToDictionary (p => p [0], p => p [1] == "int" ? int.Parse (p [2]) : (object)float.Parse (p [2], CultureInfo.InvariantCulture))
			: new Dictionary<string, object> ();

		public static bool HasKey (string key) => Prefs.ContainsKey (key);

		public static int GetInt (string key) => Prefs.TryGetValue (key, out object value) && value is int i ? i : 0;

		public static float GetFloat (string key) => Prefs.TryGetValue (key, out object value) && value is float f ? f : 0;

		public static void SetInt (string key, int value) => Prefs [key] = value;

		public static void SetFloat (string key, float value) => Prefs [key] = value;

		/// <summary>
		/// Forgets every preference until the next Save; tests start clean with it.
		/// </summary>
		public static void DeleteAll () => _prefs = new Dictionary<string, object> ();

		public static void Save ()
		{
			File.WriteAllLines (path, Prefs.Select (p => p.Key + (p.Value is int ? "\tint\t" : "\tfloat\t") + Convert.ToString (p.Value, CultureInfo.InvariantCulture)));
		}
	}

	public static class Application
	{
		/// <summary>
		/// The StreamingAssets folder beside the program.
		/// </summary>
		public static string streamingAssetsPath => Path.Combine (AppContext.BaseDirectory, "StreamingAssets");

		/// <summary>
		/// Nothing is opened here: the address is printed.
		/// </summary>
		public static void OpenURL (string url)
		{
			Console.WriteLine ("open URL " + url);
		}
	}

	/// <summary>
	/// Reads a file:// address at once.
	/// </summary>
	public class WWW
	{
		public readonly string text;

		public WWW (string url)
		{
			text = File.ReadAllText (new Uri (url).LocalPath);
		}
	}
}
