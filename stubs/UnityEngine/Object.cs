// Stand-in for the Unity engine (not the engine itself): UnityEngine.Object, GameObject, Component,
// Behaviour and MonoBehaviour, with only the members the game's scripts call.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		// As in Unity, a destroyed object compares equal to null and tests false.
		public static implicit operator bool(Object o) { return !(o is null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b) { return (!a || !b) ? !a && !b : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return base.Equals(other); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }

		/// <summary>
		/// Destruction takes effect at once here: the object leaves the scene and tests false on
		/// the very next line, whereas Unity delays it until after the current frame's update loop.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj is GameObject go) go.Remove();
			else if (obj is Component c && c) c.gameObject.components.Remove(c);
			if (!(obj is null)) obj.destroyed = true;
		}

		public static void DontDestroyOnLoad(Object target)
		{
			Owner(target).kept = true;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> found = new List<T>();
			foreach (GameObject go in Engine.objects)
				if (go.activeInHierarchy) found.AddRange(go.GetComponents<T>());
			return found.ToArray();
		}

		public static Object Instantiate(Object original)
		{
			Transform t = Owner(original).transform;
			return Instantiate(original, t.position, t.rotation);
		}

		// Copies the object's whole hierarchy; references inside it are pointed at the copies.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = Owner(original);
			Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
			GameObject copy = Copy(source, null, copies);
			copy.name = source.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (Object o in copies.Values)
				for (Type type = o.GetType(); type != typeof(Object); type = type.BaseType)
					foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (f.GetValue(o) is Object value && copies.TryGetValue(value, out Object mapped)) f.SetValue(o, mapped);
			Engine.Awaken();
			return copies[original];
		}

		// The object itself, or the one a component is on.
		static GameObject Owner(Object o)
		{
			return (o as GameObject) ?? ((Component)o).gameObject;
		}

		static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> copies)
		{
			GameObject go = new GameObject(source.name) { tag = source.tag, layer = source.layer, active = source.active };
			copies[source] = go;
			copies[source.transform] = go.transform;
			go.transform.SetParent(parent);
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			foreach (Component c in source.components)
			{
				if (c is Transform) continue;
				// A shallow copy of every field, private ones included; Unity clones through
				// serialization, so a serialized list or array gets its own copy and a
				// non-serialized private field starts from its initializer.
				Component k = (Component)c.MemberwiseClone();
				k.gameObject = go;
				if (k is MonoBehaviour b) b.awoken = b.started = false;
				go.components.Add(k);
				copies[c] = k;
			}
			foreach (Transform child in source.transform.children.ToArray())
				Copy(child.gameObject, go.transform, copies);
			return go;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;
		internal bool kept;

		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Engine.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (!transform.parent || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			active = value;
			Engine.Awaken();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T { gameObject = this };
			components.Add(c);
			Engine.Awaken();
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T found) return found;
			return default(T);
		}

		public T[] GetComponents<T>()
		{
			List<T> found = new List<T>();
			foreach (Component c in components)
				if (c is T t) found.Add(t);
			return found.ToArray();
		}

		/// <summary>
		/// Inactive children are searched too here, whereas Unity's GetComponentInChildren skips
		/// inactive objects unless asked to include them.
		/// </summary>
		public T GetComponentInChildren<T>()
		{
			T found = GetComponent<T>();
			foreach (Transform child in transform.children)
				if (found == null) found = child.gameObject.GetComponentInChildren<T>();
			return found;
		}

		public T GetComponentInParent<T>()
		{
			T found = GetComponent<T>();
			return found == null && transform.parent ? transform.parent.gameObject.GetComponentInParent<T>() : found;
		}

		// Calls the named method on every script of this object, as Unity delivers messages.
		public void SendMessage(string methodName, object value)
		{
			foreach (MonoBehaviour b in GetComponents<MonoBehaviour>())
				if (b) Engine.Call(b, methodName, value);
		}

		// A path "A/B" finds the active object A anywhere, then its child B.
		public static GameObject Find(string name)
		{
			string[] path = name.Split('/', 2);
			foreach (GameObject go in Engine.objects.ToArray())
			{
				if (go.name != path[0] || !go.activeInHierarchy) continue;
				Transform t = path.Length > 1 ? go.transform.Find(path[1]) : go.transform;
				if (t) return t.gameObject;
			}
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return Engine.objects.Find(go => go.tag == tag && go.activeInHierarchy);
		}

		internal void Remove()
		{
			foreach (Transform child in transform.children.ToArray()) child.gameObject.Remove();
			foreach (Component c in components) c.destroyed = true;
			transform.SetParent(null);
			Engine.objects.Remove(this);
			destroyed = true;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
		public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		// Calls the named method after the given time, in scaled time.
		public void Invoke(string methodName, float time)
		{
			Engine.invokes.Add(new Engine.Invocation { target = this, method = methodName, due = Time.time + time });
		}
	}
}
