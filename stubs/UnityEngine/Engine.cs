// Stand-in for the Unity player's frame loop and scene loading, with the host's hooks: the host registers a
// builder per scene name, loads a scene and runs frames. Per frame, as Unity runs it: a pending scene load,
// trigger stay/exit between touching colliders, Start (once, before the first Update), Update, coroutines
// resumed after `yield return null`, the built-in components' frame (sound, particles, sprite animation), OnGUI.
// An exception in one behaviour is logged and the frame goes on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		private static readonly List<GameObject> objects = new List<GameObject>();
		private static readonly List<GameObject> pending = new List<GameObject>();
		private static readonly List<Coroutine> coroutines = new List<Coroutine>();
		private static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		private static HashSet<long> touching = new HashSet<long>();
		private static readonly Dictionary<long, Collider[]> pairs = new Dictionary<long, Collider[]>();
		private static bool loading;
		private static string sceneToLoad;

		public static int FrameCount { get; private set; }

		public static void RegisterScene(string name, Action build)
		{
			builders[name] = build;
		}

		// Loads a scene at once (the host's start, tests); SceneManager.LoadScene waits for the next frame.
		public static void LoadScene(string name)
		{
			sceneToLoad = null;
			foreach (GameObject go in objects.ToArray())
			{
				if (go.transform.parent == null && !go.keepOnLoad)
				{
					DestroyTree(go);
				}
			}
			loading = true;
			try
			{
				builders[name]();
			}
			finally
			{
				loading = false;
			}
			List<GameObject> built = new List<GameObject>(pending);
			pending.Clear();
			List<GameObject> woken = new List<GameObject>();
			foreach (GameObject go in built)
			{
				if (!go.destroyed && !InPrefab(go))
				{
					go.live = true;
					objects.Add(go);
					woken.Add(go);
				}
			}
			AwakenAll(woken);
		}

		// Awake and OnEnable for the components of the active ones among newly live objects.
		private static void AwakenAll(List<GameObject> woken)
		{
			foreach (GameObject go in woken)
			{
				if (go.activeInHierarchy)
				{
					foreach (Component c in go.components.ToArray())
					{
						Awaken(c);
					}
				}
			}
		}

		internal static void RequestScene(string name)
		{
			sceneToLoad = name;
		}

		// Marks a host-built object tree as a prefab: not live, only its Instantiate copies are.
		public static GameObject Prefab(GameObject go)
		{
			go.isPrefab = true;
			SetLive(go, false);
			return go;
		}

		// Destroys everything and clears the engine's state (tests start from here).
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray())
			{
				DestroyTree(go);
			}
			objects.Clear();
			pending.Clear();
			coroutines.Clear();
			touching.Clear();
			pairs.Clear();
			sceneToLoad = null;
			FrameCount = 0;
			PlayerPrefs.DeleteAll();
			Time.timeScale = 1;
			Input.mousePosition = Vector3.zero;
		}

		public static void RunFrames(int count)
		{
			for (int i = 0; i < count; i++)
			{
				Step();
			}
		}

		public static void Step()
		{
			FrameCount++;
			if (sceneToLoad != null)
			{
				LoadScene(sceneToLoad);
			}
			Triggers();
			List<Behaviour> behaviours = new List<Behaviour>();
			foreach (GameObject go in objects.ToArray())
			{
				foreach (Component c in go.components)
				{
					if (c is Behaviour)
					{
						behaviours.Add((Behaviour)c);
					}
				}
			}
			foreach (Behaviour b in behaviours)
			{
				if (Runs(b) && !b.started)
				{
					b.started = true;
					Send(b, "Start", null);
				}
			}
			foreach (Behaviour b in behaviours)
			{
				if (Runs(b) && b.started)
				{
					Send(b, "Update", null);
				}
			}
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (!co.done && co.lastFrame < FrameCount)
				{
					Resume(co);
				}
			}
			coroutines.RemoveAll(delegate(Coroutine co) { return co.done; });
			foreach (GameObject go in objects.ToArray())
			{
				foreach (Component c in go.components.ToArray())
				{
					Behaviour b = c as Behaviour;
					if (!c.destroyed && go.activeInHierarchy && (b == null || b.enabled))
					{
						c.Tick();
					}
				}
			}
			foreach (Behaviour b in behaviours)
			{
				if (Runs(b) && b.started)
				{
					Send(b, "OnGUI", null);
				}
			}
		}

		internal static IEnumerable<GameObject> LiveObjects()
		{
			return objects.ToArray();
		}

		private static bool Runs(Behaviour b)
		{
			return !b.destroyed && b.enabled && b.gameObject.live && b.gameObject.activeInHierarchy;
		}

		private static bool InPrefab(GameObject go)
		{
			for (Transform t = go.transform; t != null; t = t.parent)
			{
				if (t.gameObject.isPrefab)
				{
					return true;
				}
			}
			return false;
		}

		internal static void Register(GameObject go)
		{
			if (loading)
			{
				pending.Add(go);
			}
			else
			{
				go.live = true;
				objects.Add(go);
			}
		}

		private static void SetLive(GameObject go, bool live)
		{
			go.live = live;
			if (!live)
			{
				objects.Remove(go);
				pending.Remove(go);
			}
			foreach (Transform child in go.transform.children)
			{
				SetLive(child.gameObject, live);
			}
		}

		// Awake once, then OnEnable, for a component of a live, active object.
		internal static void Awaken(Component c)
		{
			Behaviour b = c as Behaviour;
			if (b == null || c.destroyed)
			{
				return;
			}
			if (!b.awoken)
			{
				b.awoken = true;
				Send(b, "Awake", null);
			}
			if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy)
			{
				Send(b, "OnEnable", null);
			}
		}

		// The object whose SetActive changed it, and its children that are active themselves.
		internal static void ActivationChanged(GameObject go, bool active)
		{
			foreach (Component c in go.components.ToArray())
			{
				if (active)
				{
					Awaken(c);
				}
				else if (c is Behaviour)
				{
					StopCoroutines((Behaviour)c);
					if (((Behaviour)c).enabled && ((Behaviour)c).awoken)
					{
						Send((Behaviour)c, "OnDisable", null);
					}
				}
			}
			foreach (Transform child in go.transform.children.ToArray())
			{
				if (child.gameObject.activeSelf)
				{
					ActivationChanged(child.gameObject, active);
				}
			}
		}

		/// <summary>
		/// Unity's Destroy waits until the end of the frame and sends OnDisable and OnDestroy. Here
		/// the whole tree is marked destroyed at once, and no message is sent to its behaviours.
		/// </summary>
		internal static void DestroyTree(GameObject go)
		{
			if (go.destroyed)
			{
				return;
			}
			foreach (Transform child in go.transform.children.ToArray())
			{
				DestroyTree(child.gameObject);
			}
			foreach (Component c in go.components)
			{
				if (c is Behaviour)
				{
					StopCoroutines((Behaviour)c);
				}
				c.destroyed = true;
			}
			go.destroyed = true;
			objects.Remove(go);
			pending.Remove(go);
			if (go.transform.parent != null)
			{
				go.transform.parent.children.Remove(go.transform);
			}
		}

		// A live copy of an object tree; fields that pointed into the original point into the copy.
		internal static GameObject Clone(GameObject source, Dictionary<Object, Object> map)
		{
			List<GameObject> made = new List<GameObject>();
			GameObject copy = CopyTree(source, null, map, made);
			foreach (GameObject go in made)
			{
				foreach (Component c in go.components)
				{
					Remap(c, map);
				}
			}
			if (!loading)
			{
				foreach (GameObject go in made)
				{
					SetLive(go, true);
					objects.Add(go);
				}
				AwakenAll(made);
			}
			else
			{
				pending.AddRange(made);
			}
			return copy;
		}

		private static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map, List<GameObject> made)
		{
			bool wasLoading = loading;
			loading = true;
			GameObject copy = new GameObject(source.name, source.transform is RectTransform ? new Type[] { typeof(RectTransform) } : new Type[0]);
			loading = wasLoading;
			pending.Remove(copy);
			made.Add(copy);
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.SetActive(source.activeSelf);
			map[source] = copy;
			Transform t = copy.transform;
			t.CopyFrom(source.transform);
			map[source.transform] = t;
			if (parent != null)
			{
				t.SetParent(parent, false);
			}
			foreach (Component c in source.components)
			{
				if (c is Transform)
				{
					continue;
				}
				Component cc = (Component)c.Duplicate();
				cc.destroyed = false;
				if (cc is Collider)
				{
					((Collider)cc).NewId();
				}
				if (cc is Behaviour)
				{
					((Behaviour)cc).awoken = false;
					((Behaviour)cc).started = false;
				}
				copy.Attach(cc);
				map[c] = cc;
			}
			foreach (Transform child in source.transform.children)
			{
				CopyTree(child.gameObject, t, map, made);
			}
			return copy;
		}

		private static void Remap(Component c, Dictionary<Object, Object> map)
		{
			for (Type type = c.GetType(); type != typeof(Component) && type != null; type = type.BaseType)
			{
				foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object value = f.GetValue(c);
					Object obj = value as Object;
					Array array = value as Array;
					if (obj is object && map.ContainsKey(obj))
					{
						f.SetValue(c, map[obj]);
					}
					else if (array != null)
					{
						Array copy = (Array)array.Clone();
						for (int i = 0; i < copy.Length; i++)
						{
							Object element = copy.GetValue(i) as Object;
							if (element is object && map.ContainsKey(element))
							{
								copy.SetValue(map[element], i);
							}
						}
						f.SetValue(c, copy);
					}
				}
			}
		}

		internal static MethodInfo FindMethod(Type type, string name, Type[] parameters)
		{
			string key = type.FullName + "." + name + "/" + parameters.Length;
			MethodInfo found;
			if (methods.TryGetValue(key, out found))
			{
				return found;
			}
			for (Type t = type; t != null && found == null; t = t.BaseType)
			{
				found = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, parameters, null);
			}
			methods[key] = found;
			return found;
		}

		internal static void Send(Behaviour b, string message, object argument)
		{
			// The only messages with an argument are the trigger ones, which take the other Collider.
			MethodInfo method = FindMethod(b.GetType(), message, argument == null ? Type.EmptyTypes : new Type[] { typeof(Collider) });
			if (method == null)
			{
				return;
			}
			try
			{
				method.Invoke(b, argument == null ? null : new object[] { argument });
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException, b.GetType().Name + "." + message);
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (!owner.gameObject.live || !owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine();
			co.owner = owner;
			co.routine = routine;
			co.lastFrame = FrameCount;
			coroutines.Add(co);
			Resume(co);
			co.lastFrame = FrameCount;
			return co;
		}

		/// <summary>
		/// A stopped coroutine is only flagged as done here. Step drops it from the list after its
		/// next pass over the coroutines.
		/// </summary>
		internal static void StopCoroutines(Behaviour owner)
		{
			foreach (Coroutine co in coroutines)
			{
				if (co.owner == (object)owner)
				{
					co.done = true;
				}
			}
		}

		private static void Resume(Coroutine co)
		{
			co.lastFrame = FrameCount;
			try
			{
				if (!co.routine.MoveNext())
				{
					co.done = true;
				}
			}
			catch (Exception e)
			{
				co.done = true;
				Debug.LogException(e, co.owner.GetType().Name + " coroutine");
			}
		}

		/// <summary>
		/// Unity sends trigger messages only when a Rigidbody and a trigger collider are involved,
		/// and it also sends OnTriggerEnter. Here any two enabled colliders on different live
		/// objects whose boxes touch get OnTriggerStay every frame, and OnTriggerExit once they
		/// part. No enter message is ever sent.
		/// </summary>
		private static void Triggers()
		{
			List<Collider> colliders = LiveColliders(~0);
			HashSet<long> now = new HashSet<long>();
			for (int i = 0; i < colliders.Count; i++)
			{
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i];
					Collider b = colliders[j];
					if (a.gameObject == b.gameObject || !a.Touches(b))
					{
						continue;
					}
					long key = PairKey(a, b);
					now.Add(key);
					pairs[key] = new Collider[] { a, b };
				}
			}
			foreach (long key in touching)
			{
				if (!now.Contains(key))
				{
					Collider[] pair = pairs[key];
					SendTrigger(pair[0], pair[1], "OnTriggerExit");
					SendTrigger(pair[1], pair[0], "OnTriggerExit");
					pairs.Remove(key);
				}
			}
			touching = now;
			foreach (long key in now)
			{
				Collider[] pair = pairs[key];
				SendTrigger(pair[0], pair[1], "OnTriggerStay");
				SendTrigger(pair[1], pair[0], "OnTriggerStay");
			}
		}

		private static long PairKey(Collider a, Collider b)
		{
			long x = a.id;
			long y = b.id;
			return x < y ? (x << 32) | y : (y << 32) | x;
		}

		private static void SendTrigger(Collider to, Collider other, string message)
		{
			if (to.destroyed || !to.gameObject.activeInHierarchy || !to.gameObject.live)
			{
				return;
			}
			foreach (Component c in to.gameObject.components.ToArray())
			{
				if (c is MonoBehaviour && ((MonoBehaviour)c).enabled)
				{
					Send((Behaviour)c, message, other);
				}
			}
		}

		internal static List<Collider> LiveColliders(int layerMask)
		{
			List<Collider> found = new List<Collider>();
			foreach (GameObject go in objects)
			{
				if (go.activeInHierarchy && ((1 << go.layer) & layerMask) != 0)
				{
					foreach (Component c in go.components)
					{
						if (c is Collider && ((Collider)c).enabled)
						{
							found.Add((Collider)c);
						}
					}
				}
			}
			return found;
		}
	}
}
