// Stand-in for the Unity engine (UnityEngine): scene objects, components and transforms, with only
// what the game's scripts call. It is not Unity; PlayerLoop.cs runs them the way Unity's player does.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool _destroyed;

		/// <summary>
		/// As in Unity, a destroyed object, or a component of one, tests false.
		/// </summary>
		public static implicit operator bool (Object obj)
		{
			return obj != null && !obj._destroyed && !(obj is Component c && c.gameObject._destroyed);
		}

		/// <summary>
		/// The object goes at the end of the frame, with its children.
		/// </summary>
		public static void Destroy (Object obj)
		{
			if (obj is GameObject go) {
				PlayerLoop._destroyQueue.Add (go);
			}
		}

		/// <summary>
		/// Copies a game object with its components and children into the scene. Fields that point
		/// into the copied hierarchy are pointed at the copies, as Unity does.
		/// </summary>
		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object
		{
			var copies = new Dictionary<Object, Object> ();
			GameObject clone = (original as GameObject).Clone (null, copies);
			foreach (Component copy in copies.Values.OfType<Component> ()) {
				for (System.Type type = copy.GetType (); type != typeof (Component); type = type.BaseType) {
					foreach (FieldInfo field in type.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						if (field.GetValue (copy) is Object value && copies.TryGetValue (value, out Object to)) {
							field.SetValue (copy, to);
						}
					}
				}
			}
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			if (clone.activeSelf) {
				PlayerLoop.Enable (clone);
			}
			return clone as T;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		public readonly Transform transform;
		internal readonly List<Component> _components = new List<Component> ();
		internal bool _activeSelf = true;
		internal bool _inScene = true;

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			PlayerLoop.objects.Add (this);
		}

		public bool activeSelf => _activeSelf;

		public bool activeInHierarchy => _activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive (bool value)
		{
			bool was = activeInHierarchy;
			_activeSelf = value;
			if (_inScene && !was && activeInHierarchy) {
				PlayerLoop.Enable (this);
			} else if (_inScene && was && !activeInHierarchy) {
				PlayerLoop.Disable (this);
			}
		}

		/// <summary>
		/// Finds a component of the type or of a subclass.
		/// </summary>
		public T GetComponent<T> () where T : Component
		{
			foreach (Component component in _components) {
				if (component is T found) {
					return found;
				}
			}
			return null;
		}

		/// <summary>
		/// Awake and OnEnable come when the object is first active at the start of a frame.
		/// </summary>
		public T AddComponent<T> () where T : Component, new()
		{
			T component = new T { gameObject = this };
			_components.Add (component);
			return component;
		}

		/// <summary>
		/// An active object of the scene by its name.
		/// </summary>
		public static GameObject Find (string name)
		{
			return PlayerLoop.objects.Find (go => go.name == name && go.activeInHierarchy);
		}

		public static GameObject[] FindGameObjectsWithTag (string tag)
		{
			return PlayerLoop.objects.FindAll (go => go.tag == tag && go.activeInHierarchy).ToArray ();
		}

		/// <summary>
		/// Calls the method on every component that has it; no receiver is no error here.
		/// </summary>
		public void SendMessage (string methodName, params object[] args)
		{
			foreach (Component component in _components.ToArray ()) {
				PlayerLoop.Call (component, methodName, args);
			}
		}

		internal GameObject Clone (Transform parent, Dictionary<Object, Object> copies)
		{
			var clone = new GameObject (parent == null ? name + "(Clone)" : name) { tag = tag, layer = layer, _activeSelf = _activeSelf };
			copies [this] = clone;
			copies [transform] = clone.transform;
			clone.transform.parent = parent;
			clone.transform.localPosition = transform.localPosition;
			clone.transform.localScale = transform.localScale;
			clone.transform.eulerAngles = transform.eulerAngles;
			foreach (Component component in _components) {
				if (!(component is Transform)) {
					Component copy = component.Copy (clone);
					clone._components.Add (copy);
					copies [component] = copy;
				}
			}
			foreach (Transform child in transform._children) {
				child.gameObject.Clone (clone.transform, copies);
			}
			return clone;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		internal bool _awake;
		internal bool _started;

		public Transform transform => gameObject.transform;

		public T GetComponent<T> () where T : Component
		{
			return gameObject.GetComponent<T> ();
		}

		internal Component Copy (GameObject to)
		{
			var copy = (Component)MemberwiseClone ();
			copy.gameObject = to;
			copy._awake = copy._started = false;
			return copy;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public static void print (object message)
		{
			System.Console.WriteLine (message);
		}

		/// <summary>
		/// Runs the method up to its first yield now, then a step each frame.
		/// </summary>
		public void StartCoroutine (string methodName, object value)
		{
			PlayerLoop.StartCoroutine (this, methodName, value);
		}
	}

	/// <summary>
	/// Positions are kept relative to the parent; rotation and scale do not carry to children.
	/// </summary>
	public class Transform : Component
	{
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3 (1, 1, 1);
		public Vector3 eulerAngles;
		public Quaternion rotation = Quaternion.identity;
		internal Transform _parent;
		internal readonly List<Transform> _children = new List<Transform> ();

		public Vector3 position {
			get { return _parent == null ? localPosition : _parent.position + localPosition; }
			set { localPosition = _parent == null ? value : value - _parent.position; }
		}

		/// <summary>
		/// Setting it keeps the world position.
		/// </summary>
		public Transform parent {
			get { return _parent; }
			set {
				Vector3 at = position;
				_parent?._children.Remove (this);
				_parent = value;
				_parent?._children.Add (this);
				position = at;
			}
		}

		public int childCount => _children.Count;

		/// <summary>
		/// A direct child by name, inactive ones included.
		/// </summary>
		public Transform Find (string name)
		{
			return _children.Find (child => child.gameObject.name == name);
		}

		public Transform FindChild (string name)
		{
			return Find (name);
		}
	}
}
