// Stand-in for Unity's object model (UnityEngine.Object, GameObject, Component, Behaviour, MonoBehaviour):
// names, tags, layers, components, activation and Instantiate, run by the frame loop in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		private string objectName = string.Empty;
		internal bool destroyed;

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		// Unity's "fake null": a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			if (aNull || bNull)
			{
				return aNull && bNull;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return o != null;
		}

		public override string ToString()
		{
			return name + " (" + GetType().Name + ")";
		}

		internal object Duplicate()
		{
			return MemberwiseClone();
		}

		public static Object Instantiate(Object original)
		{
			GameObject source = original as GameObject;
			Component component = original as Component;
			if (component != null)
			{
				source = component.gameObject;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = Engine.Clone(source, map);
			if (component != null)
			{
				return (Object)map[component];
			}
			return copy;
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Instantiate((Object)original);
		}

		public static void Destroy(Object obj)
		{
			GameObject go = obj as GameObject;
			if (go != null)
			{
				Engine.DestroyTree(go);
			}
			else if (obj is Component && obj != null)
			{
				Component c = (Component)obj;
				// The component is removed and marked destroyed at once here; Unity waits until
				// after the current Update loop before destroying it.
				c.gameObject.components.Remove(c);
				c.destroyed = true;
			}
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if (target is Component)
			{
				go = ((Component)target).gameObject;
			}
			// Marks the root of target's hierarchy, whereas Unity's DontDestroyOnLoad only works
			// on a root GameObject or on a component of one.
			go.transform.root.gameObject.keepOnLoad = true;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			T[] found = FindObjectsOfType<T>();
			return found.Length > 0 ? found[0] : null;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> found = new List<T>();
			foreach (GameObject go in Engine.LiveObjects())
			{
				if (!go.activeInHierarchy)
				{
					continue;
				}
				if (go is T)
				{
					found.Add((T)(Object)go);
				}
				foreach (Component c in go.components)
				{
					if (c is T)
					{
						found.Add((T)(Object)c);
					}
				}
			}
			return found.ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool live;
		internal bool isPrefab;
		internal bool keepOnLoad;
		private bool active = true;
		private Transform theTransform;

		public string tag = "Untagged";
		public int layer;

		public GameObject(string name) : this(name, new Type[0])
		{
		}

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			bool rect = Array.IndexOf(components, typeof(RectTransform)) >= 0;
			theTransform = rect ? new RectTransform() : new Transform();
			Attach(theTransform);
			Engine.Register(this);
			foreach (Type t in components)
			{
				if (t != typeof(RectTransform) && t != typeof(Transform))
				{
					AddComponent(t);
				}
			}
		}

		public Transform transform
		{
			get { return theTransform; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public bool activeSelf
		{
			get { return active; }
		}

		public bool activeInHierarchy
		{
			get
			{
				Transform p = theTransform.parent;
				return active && (p == null || p.gameObject.activeInHierarchy);
			}
		}

		public bool CompareTag(string otherTag)
		{
			// Any string is simply compared here; Unity logs an error when the tag is not defined.
			return tag == otherTag;
		}

		public void SetActive(bool value)
		{
			bool before = activeInHierarchy;
			active = value;
			bool after = activeInHierarchy;
			if (before != after && live)
			{
				Engine.ActivationChanged(this, after);
			}
		}

		internal void Attach(Component c)
		{
			c.owner = this;
			components.Add(c);
		}

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			Attach(c);
			if (live && activeInHierarchy)
			{
				Engine.Awaken(c);
			}
			return c;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
			{
				if (type.IsInstanceOfType(c))
				{
					return c;
				}
			}
			return null;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
			{
				if (c is T)
				{
					return (T)(object)c;
				}
			}
			return default(T);
		}

		/// <summary>
		/// Searches inactive objects too, unlike Unity's GetComponentInChildren, which by default
		/// only finds a component on an active GameObject.
		/// </summary>
		public T GetComponentInChildren<T>()
		{
			T found = GetComponent<T>();
			if (found != null)
			{
				return found;
			}
			foreach (Transform child in theTransform.children)
			{
				found = child.gameObject.GetComponentInChildren<T>();
				if (found != null)
				{
					return found;
				}
			}
			return default(T);
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.LiveObjects())
			{
				// Matches the name only; Unity's GameObject.Find treats a name containing '/' as a
				// path through the hierarchy.
				if (go.name == name && go.activeInHierarchy)
				{
					return go;
				}
			}
			return null;
		}
	}

	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject
		{
			get { return owner; }
		}

		public Transform transform
		{
			get { return owner.transform; }
		}

		public override string name
		{
			get { return owner.name; }
			set { owner.name = value; }
		}

		public string tag
		{
			get { return owner.tag; }
			set { owner.tag = value; }
		}

		public bool CompareTag(string otherTag)
		{
			return owner.tag == otherTag;
		}

		public T GetComponent<T>()
		{
			return owner.GetComponent<T>();
		}

		public Component GetComponent(Type type)
		{
			return owner.GetComponent(type);
		}

		public T GetComponentInChildren<T>()
		{
			return owner.GetComponentInChildren<T>();
		}

		// Frame work of a built-in component (sound, particles, sprite animation), after the scripts' Update.
		internal virtual void Tick()
		{
		}
	}

	public class Behaviour : Component
	{
		private bool isEnabled = true;
		internal bool awoken;
		internal bool started;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value)
				{
					return;
				}
				isEnabled = value;
				if (owner != null && owner.live && owner.activeInHierarchy && awoken)
				{
					Engine.Send(this, value ? "OnEnable" : "OnDisable", null);
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Engine.StartCoroutine(this, routine);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo method = Engine.FindMethod(GetType(), methodName, Type.EmptyTypes);
			if (method == null)
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started: no such method on " + GetType().Name);
				return null;
			}
			return Engine.StartCoroutine(this, (IEnumerator)method.Invoke(this, null));
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal int lastFrame;
		internal bool done;
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName)
		{
		}
	}
}
