// Stand-in for the Unity engine (UnityEngine): objects, components and behaviours with the members
// the game's scripts call. Not Unity's code; Host.cs runs their lifecycle.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Models scene objects: each GameObject keeps a component list whose first entry is its
	/// Transform, and a destroyed object compares equal to null. Instantiate has Host copy a
	/// hierarchy, points Object fields at the copies, then awakens the copy. AddComponent and
	/// SetActive pass components to Host for Awake and Disable. Transforms form a parent-child
	/// tree.
	/// </summary>
	public class Object
	{
		internal bool destroyed;
		public virtual string name { get; set; }

		// A destroyed object equals null, as in Unity.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		/// <summary>Clones the whole hierarchy of original's GameObject, fields included; references
		/// inside the hierarchy point at the copies.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<object, object>();
			GameObject copy = Host.Clone(source, null, map);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (object o in map.Values)
				if (o is Component c && !(c is Transform))
					for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
						foreach (var f in t.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
							if (f.GetValue(c) is Object v && map.TryGetValue(v, out object nv)) f.SetValue(c, nv);
			Host.AwakeTree(copy);
			return (Object)map[original];
		}

		public static void Destroy(Object o) { Host.Destroy(o); }

		public static void DontDestroyOnLoad(Object o) { (o as GameObject ?? ((Component)o).gameObject).kept = true; }

		public static T FindObjectOfType<T>() where T : Component { return (T)FindObjectOfType(typeof(T)); }

		public static Component FindObjectOfType(Type type)
		{
			foreach (GameObject g in Host.objects)
				if (g.activeInHierarchy)
					foreach (Component c in g.components)
						if (type.IsInstanceOfType(c)) return c;
			return null;
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf { get; internal set; } = true;
		public Transform transform { get; private set; }
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;

		/// <summary>A RectTransform among the types makes it a UI object.</summary>
		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			transform = Array.IndexOf(types, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
			Attach(transform);
			Host.objects.Add(this);
			foreach (Type t in types)
				if (t != typeof(RectTransform)) AddComponent(t);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type);
			Attach(c);
			if (activeInHierarchy && !Host.building) Host.Awaken(c);
			return c;
		}

		internal void Attach(Component c) { c.gameObject = this; components.Add(c); }

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in components)
				if (c is T t) return t;
			return null;
		}

		public void SetActive(bool value)
		{
			if (activeSelf == value) return;
			List<GameObject> wasActive = Host.ActiveTree(this);
			activeSelf = value;
			if (value) Host.AwakeTree(this);
			else foreach (GameObject g in wasActive) Host.Disable(g);
		}

		/// <summary>Calls the method, private ones included, on every behaviour of this object.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour) Host.Send(c, methodName, value);
		}
	}

	public class Component : Object
	{
		internal bool awoken;
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
		internal Component Copy() { return (Component)MemberwiseClone(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		internal List<Host.Routine> routines = new List<Host.Routine>();

		/// <summary>Runs the coroutine at once up to its first yield.</summary>
		public void StartCoroutine(IEnumerator routine) { Run(routine, null); }

		public void StartCoroutine(string methodName) { Run((IEnumerator)Host.Send(this, methodName, null), methodName); }

		void Run(IEnumerator routine, string name)
		{
			var r = new Host.Routine { e = routine, name = name };
			routines.Add(r);
			Host.Advance(this, r);
		}

		/// <summary>Ends the coroutines started by that name.</summary>
		public void StopCoroutine(string methodName) { routines.RemoveAll(r => r.name == methodName); }

		public static void print(object message) { Debug.Log(message); }
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		/// <summary>Setting the parent keeps the local position.</summary>
		public Transform parent
		{
			get { return parentTransform; }
			// Unlike Unity, whose parent setter keeps the world position by changing the local
			// one, this setter leaves localPosition alone, so the world position shifts with the
			// new parent.
			set
			{
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
			}
		}

		/// <summary>World position: the parent's position plus the local one.</summary>
		public Vector3 position
		{
			// Unlike Unity, the parent's rotation and scale are not applied: a parent at (1, 0,
			// 0), turned any way, with local (0, 0, 1) gives (1, 0, 1).
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		/// <summary>Moves in the object's own space.</summary>
		public void Translate(Vector3 translation) { localPosition += rotation * translation; }
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;
	}
}
