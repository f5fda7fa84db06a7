// Part of the Unity stand-in: the world of GameObjects, the frame loop, messages, coroutines, Invoke, Destroy and level loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Keeps the whole simulated world in static lists and advances it one Frame call at a time.
	/// Each frame advances Time and Input, then expires timed destroys. It sends Start once to each
	/// awoken behaviour and then Update, fires due invokes, resumes ready coroutines, sends
	/// LateUpdate and resumes end-of-frame coroutines. Last, it carries out queued destroys and at
	/// most one queued level load. Messages are found by reflection up the behaviour's type chain
	/// and cached per type, name and argument flag, and a message that returns IEnumerator starts
	/// as a coroutine that runs to its first yield at once. While a scene builder runs, suspended
	/// holds back Awake and OnEnable until WakeAll and OnLevelWasLoaded follow it.
	/// </summary>
	internal static class Engine
	{
		class Invocation
		{
			public MonoBehaviour owner;
			public string methodName;
			public float time;
			public float repeatRate;
		}

		class TimedDestroy
		{
			public Object target;
			public float time;
		}

		internal static bool buildingAsset;
		internal static bool suspended;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static List<string> sceneNames = new List<string>();
		internal static Dictionary<string, Func<Object>> prefabs = new Dictionary<string, Func<Object>>();
		internal static Dictionary<string, Object> prefabCache = new Dictionary<string, Object>();
		static List<Coroutine> coroutines = new List<Coroutine>();
		static List<Invocation> invokes = new List<Invocation>();
		static List<Object> pendingDestroy = new List<Object>();
		static List<TimedDestroy> timedDestroy = new List<TimedDestroy>();
		static Dictionary<(Type, string, bool), MethodInfo> methodCache = new Dictionary<(Type, string, bool), MethodInfo>();
		static string pendingLevel;
		static bool pendingAdditive;
		static bool inEndOfFrame;

		internal static void Reset()
		{
			foreach (GameObject go in objects)
			{
				go.destroyed = true;
				foreach (Component c in go.components)
					c.destroyed = true;
			}
			objects.Clear();
			scenes.Clear();
			sceneNames.Clear();
			prefabs.Clear();
			prefabCache.Clear();
			coroutines.Clear();
			invokes.Clear();
			pendingDestroy.Clear();
			timedDestroy.Clear();
			pendingLevel = null;
			buildingAsset = false;
			suspended = false;
		}

		internal static void Register(GameObject go)
		{
			objects.Add(go);
		}

		internal static IEnumerable<GameObject> LiveGameObjects()
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && !go.asset)
					yield return go;
		}

		internal static List<Object> LiveObjectsOfType(Type type)
		{
			List<Object> list = new List<Object>();
			foreach (GameObject go in LiveGameObjects())
			{
				if (!go.activeInHierarchy)
					continue;
				if (type.IsInstanceOfType(go))
					list.Add(go);
				foreach (Component c in go.components)
					if (!c.destroyed && type.IsInstanceOfType(c))
						list.Add(c);
			}
			return list;
		}

		internal static Type FindType(string name)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t = a.GetType(name);
				if (t != null)
					return t;
			}
			return null;
		}

		internal static GameObject Find(string name, bool includeInactive)
		{
			List<GameObject> all = FindAll(name, includeInactive);
			return all.Count > 0 ? all[0] : null;
		}

		// Live scene objects with that name, or at that path ("a/b/c"; a leading '/' means from a root).
		internal static List<GameObject> FindAll(string name, bool includeInactive)
		{
			List<GameObject> list = new List<GameObject>();
			bool fromRoot = name.StartsWith("/");
			string[] parts = (fromRoot ? name.Substring(1) : name).Split(new char[] { '/' }, 2);
			foreach (GameObject go in LiveGameObjects())
			{
				if (go.name != parts[0] || (fromRoot && (object)go.transform.parent != null))
					continue;
				GameObject found = go;
				if (parts.Length > 1)
				{
					Transform t = go.transform.Find(parts[1]);
					found = t == null ? null : t.gameObject;
				}
				if (found != null && (includeInactive || found.activeInHierarchy))
					list.Add(found);
			}
			return list;
		}

		// Components in go and below; without includeInactive, only where activeSelf holds up the chain (prefabs count as active).
		internal static void CollectComponents(GameObject go, Type type, bool includeInactive, List<Component> list)
		{
			if (!includeInactive)
				for (Transform t = go.transform; (object)t != null; t = t.parent)
					if (!t.gameObject.active)
						return;
			Collect(go, type, includeInactive, list);
		}

		static void Collect(GameObject go, Type type, bool includeInactive, List<Component> list)
		{
			if (!includeInactive && !go.active)
				return;
			foreach (Component c in go.components)
				if (!c.destroyed && type.IsInstanceOfType(c))
					list.Add(c);
			foreach (Transform child in go.transform.children)
				Collect(child.gameObject, type, includeInactive, list);
		}

		static void CollectTree(GameObject go, List<GameObject> list)
		{
			list.Add(go);
			foreach (Transform child in go.transform.children.ToArray())
				CollectTree(child.gameObject, list);
		}

		static List<MonoBehaviour> Behaviours(GameObject go)
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (Component c in go.components)
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if ((object)mb != null && !mb.destroyed)
					list.Add(mb);
			}
			return list;
		}

		// ---- messages ----

		static MethodInfo FindMethod(Type type, string name, bool withArg)
		{
			(Type, string, bool) key = (type, name, withArg);
			MethodInfo found;
			if (methodCache.TryGetValue(key, out found))
				return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					if (m.Name != name || m.IsGenericMethodDefinition)
						continue;
					int n = m.GetParameters().Length;
					if (n == 1 && withArg)
					{
						found = m;
						break;
					}
					if (n == 0 && found == null)
						found = m;
					if (n == 1 && found == null)
						found = m;
				}
			}
			methodCache[key] = found;
			return found;
		}

		internal static bool HasMethod(MonoBehaviour mb, string name)
		{
			return FindMethod(mb.GetType(), name, false) != null;
		}

		// Calls a method by name on a behaviour; a message returning IEnumerator runs as a coroutine unless raw.
		internal static object CallMethod(MonoBehaviour mb, string name, object value, bool raw)
		{
			MethodInfo m = FindMethod(mb.GetType(), name, value != null);
			return m == null ? null : Call(mb, m, value, raw);
		}

		static object Call(MonoBehaviour mb, MethodInfo m, object value, bool raw)
		{
			object[] args = null;
			ParameterInfo[] ps = m.GetParameters();
			if (ps.Length == 1)
			{
				object arg = value;
				if (arg == null && ps[0].ParameterType.IsValueType)
					arg = Activator.CreateInstance(ps[0].ParameterType);
				args = new object[] { arg };
			}
			object result = null;
			try
			{
				result = m.Invoke(mb, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
			catch (ArgumentException e)
			{
				Debug.LogError("Failed to call function " + m.Name + " of class " + mb.GetType().Name + ": " + e.Message);
			}
			IEnumerator routine = result as IEnumerator;
			if (routine != null && !raw)
				StartCoroutine(mb, routine, m.Name);
			return result;
		}

		internal static void Message(MonoBehaviour mb, string name)
		{
			MethodInfo m = FindMethod(mb.GetType(), name, false);
			if (m != null)
				Call(mb, m, null, false);
		}

		internal static void Message(MonoBehaviour mb, string name, object value)
		{
			MethodInfo m = FindMethod(mb.GetType(), name, true);
			if (m != null)
				Call(mb, m, value, false);
		}

		internal static bool SendToObject(GameObject go, string name, object value)
		{
			if (!go.activeInHierarchy)
				return false;
			bool received = false;
			foreach (MonoBehaviour mb in Behaviours(go))
			{
				MethodInfo m = FindMethod(mb.GetType(), name, value != null);
				if (m != null && !mb.destroyed)
				{
					Call(mb, m, value, false);
					received = true;
				}
			}
			return received;
		}

		internal static bool Broadcast(GameObject go, string name, object value)
		{
			List<GameObject> tree = new List<GameObject>();
			CollectTree(go, tree);
			bool received = false;
			foreach (GameObject g in tree)
				received |= SendToObject(g, name, value);
			return received;
		}

		internal static void CheckReceiver(bool received, string name, SendMessageOptions options, GameObject go)
		{
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver! (" + go.name + ")");
		}

		internal static void SendToAll(string name, object value)
		{
			foreach (GameObject go in LiveGameObjects())
				if (go.activeInHierarchy)
					SendToObject(go, name, value);
		}

		// ---- lifecycle ----

		internal static void Wake(MonoBehaviour mb)
		{
			if (!mb.awoken)
			{
				mb.awoken = true;
				Message(mb, "Awake");
			}
			if (mb.enabled && !mb.onEnableCalled && !mb.destroyed && mb.gameObject.activeInHierarchy)
			{
				mb.onEnableCalled = true;
				Message(mb, "OnEnable");
			}
		}

		internal static void WakeTree(GameObject go)
		{
			if (!go.activeInHierarchy)
				return;
			foreach (MonoBehaviour mb in Behaviours(go))
				if (go.activeInHierarchy)
					Wake(mb);
			foreach (Transform child in go.transform.children.ToArray())
				WakeTree(child.gameObject);
		}

		static void SleepTree(GameObject go)
		{
			List<GameObject> tree = new List<GameObject>();
			CollectTree(go, tree);
			foreach (GameObject g in tree)
			{
				if (g.activeInHierarchy)
					continue;
				foreach (MonoBehaviour mb in Behaviours(g))
				{
					StopCoroutines(mb, null, null, null);
					if (mb.onEnableCalled)
					{
						mb.onEnableCalled = false;
						Message(mb, "OnDisable");
					}
				}
			}
		}

		internal static void ActivityChanged(GameObject go, bool wasActive)
		{
			bool now = go.activeInHierarchy;
			if (now == wasActive)
				return;
			if (!now)
				SleepTree(go);
			else if (!suspended)
				WakeTree(go);
		}

		internal static void EnabledChanged(MonoBehaviour mb)
		{
			if ((object)mb.gameObjectRef == null || suspended)
				return;
			if (mb.enabled)
			{
				if (mb.gameObject.activeInHierarchy)
					Wake(mb);
			}
			else if (mb.onEnableCalled)
			{
				mb.onEnableCalled = false;
				Message(mb, "OnDisable");
			}
		}

		internal static void WakeAll()
		{
			foreach (GameObject go in LiveGameObjects())
				if ((object)go.transform.parent == null)
					WakeTree(go);
		}

		// ---- destroy ----

		static void MarkDestroyed(Object obj)
		{
			GameObject go = obj as GameObject;
			if ((object)go == null)
			{
				obj.destroyed = true;
				return;
			}
			List<GameObject> tree = new List<GameObject>();
			CollectTree(go, tree);
			foreach (GameObject g in tree)
			{
				g.destroyed = true;
				foreach (Component c in g.components)
					c.destroyed = true;
			}
		}

		internal static void DestroyLater(Object obj, float t)
		{
			if (obj is Transform)
			{
				Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
				return;
			}
			if (t > 0f)
			{
				TimedDestroy d = new TimedDestroy();
				d.target = obj;
				d.time = Time.time + t;
				timedDestroy.Add(d);
				return;
			}
			MarkDestroyed(obj);
			pendingDestroy.Add(obj);
		}

		internal static void DestroyNow(Object obj)
		{
			GameObject go = obj as GameObject;
			if ((object)go == null)
			{
				MonoBehaviour mb = obj as MonoBehaviour;
				if ((object)mb != null)
					Teardown(new List<MonoBehaviour> { mb });
				Component c = obj as Component;
				if ((object)c != null && (object)c.gameObjectRef != null)
					c.gameObjectRef.components.Remove(c);
				obj.destroyed = true;
				return;
			}
			List<GameObject> tree = new List<GameObject>();
			CollectTree(go, tree);
			List<MonoBehaviour> all = new List<MonoBehaviour>();
			foreach (GameObject g in tree)
				foreach (Component c in g.components)
					if (c is MonoBehaviour)
						all.Add((MonoBehaviour)c);
			Teardown(all);
			foreach (GameObject g in tree)
			{
				g.destroyed = true;
				foreach (Component c in g.components)
					c.destroyed = true;
			}
			objects.RemoveAll(g => g.destroyed);
			Transform p = go.transform.parent;
			if ((object)p != null)
				p.children.Remove(go.transform);
		}

		static void Teardown(List<MonoBehaviour> list)
		{
			foreach (MonoBehaviour mb in list)
			{
				StopCoroutines(mb, null, null, null);
				CancelInvoke(mb, null);
				if (mb.onEnableCalled)
				{
					mb.onEnableCalled = false;
					Message(mb, "OnDisable");
				}
			}
			foreach (MonoBehaviour mb in list)
			{
				if (mb.awoken)
				{
					mb.awoken = false;
					Message(mb, "OnDestroy");
				}
			}
		}

		// ---- instantiate ----

		internal static Object Instantiate(Object original)
		{
			GameObject go = original as GameObject;
			Component comp = original as Component;
			if ((object)go == null && (object)comp == null)
			{
				Object copy = original.Clone();
				copy.name = original.name + "(Clone)";
				CopyFields(original, copy, new Dictionary<Object, Object>());
				return copy;
			}
			GameObject source = (object)go != null ? go : comp.gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject root = CopyTree(source, null, map);
			root.name = source.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component && !(pair.Key is Transform))
					CopyFields(pair.Key, pair.Value, map);
			if (!suspended)
				WakeTree(root);
			return (object)go != null ? (Object)root : map[comp];
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name);
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.active = source.active;
			Transform t = copy.transform;
			t.localPosition = source.transform.localPosition;
			t.localRotation = source.transform.localRotation;
			t.localScale = source.transform.localScale;
			if ((object)parent != null)
				t.AttachRaw(parent);
			map[source] = copy;
			map[source.transform] = t;
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed)
					continue;
				Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
				cc.gameObjectRef = copy;
				copy.components.Add(cc);
				map[c] = cc;
			}
			foreach (Transform child in source.transform.children)
				if (!child.destroyed)
					CopyTree(child.gameObject, t, map);
			return copy;
		}

		// Copies the fields the game's classes declare (not the engine's own), remapping references into the copied tree
		// and giving the copy its own arrays and lists; delegates (event handlers) are not copied, as Unity does not.
		static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			Behaviour b = from as Behaviour;
			if ((object)b != null)
				((Behaviour)to).enabled = b.enabled;
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(ScriptableObject) && t != typeof(Object); t = t.BaseType)
			{
				// Unlike Unity, which clones only serialized fields, every instance field is
				// copied here, private and [NonSerialized] ones included; values other than engine
				// objects, arrays and List<T>, such as dictionaries or instances of plain classes,
				// come back from Remap unchanged and end up shared between original and copy
				// instead of being cloned or reset.
				foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					if (typeof(Delegate).IsAssignableFrom(f.FieldType))
						continue;
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
			}
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if ((object)o != null)
			{
				Object copy;
				return map.TryGetValue(o, out copy) ? copy : value;
			}
			Array array = value as Array;
			if (array != null)
			{
				Array result = (Array)array.Clone();
				for (int i = 0; i < result.Length; i++)
					result.SetValue(Remap(result.GetValue(i), map), i);
				return result;
			}
			IList list = value as IList;
			if (list != null && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				IList result = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list)
					result.Add(Remap(item, map));
				return result;
			}
			return value;
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null)
				return null;
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine();
			co.owner = owner;
			co.routine = routine;
			co.methodName = methodName;
			coroutines.Add(co);
			Step(co);
			return co;
		}

		static void Step(Coroutine co)
		{
			while (!co.done)
			{
				bool more;
				try
				{
					more = co.routine.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					more = false;
				}
				if (co.done)
					return;
				if (!more)
				{
					Finish(co);
					return;
				}
				object y = co.routine.Current;
				co.waitingOn = y;
				co.resumeFrame = Time.frameCount + 1;
				if (y is WaitForSeconds)
				{
					co.resumeTime = Time.time + ((WaitForSeconds)y).seconds;
					return;
				}
				if (y is WaitForEndOfFrame)
				{
					co.resumeFrame = inEndOfFrame ? Time.frameCount + 1 : Time.frameCount;
					return;
				}
				if (y is Coroutine)
				{
					Coroutine c = (Coroutine)y;
					if (c.done)
						continue;
					c.parent = co;
					return;
				}
				if (y is CustomYieldInstruction)
				{
					if (((CustomYieldInstruction)y).keepWaiting)
						return;
					continue;
				}
				if (y is AsyncOperation)
				{
					if (((AsyncOperation)y).isDone)
						continue;
					return;
				}
				if (y is IEnumerator)
				{
					Coroutine child = new Coroutine();
					child.owner = co.owner;
					child.routine = (IEnumerator)y;
					coroutines.Add(child);
					co.waitingOn = child;
					Step(child);
					if (child.done)
						continue;
					child.parent = co;
					return;
				}
				return;
			}
		}

		static void Finish(Coroutine co)
		{
			co.done = true;
			coroutines.Remove(co);
			Coroutine p = co.parent;
			co.parent = null;
			if (p != null && !p.done && p.waitingOn == co)
				Step(p);
		}

		static bool Ready(Coroutine co)
		{
			object y = co.waitingOn;
			if (y is WaitForEndOfFrame || y is Coroutine || (y is IEnumerator && !(y is CustomYieldInstruction)))
				return false;
			if (y is CustomYieldInstruction)
				return !((CustomYieldInstruction)y).keepWaiting;
			if (y is AsyncOperation)
				return ((AsyncOperation)y).isDone;
			if (Time.frameCount < co.resumeFrame)
				return false;
			return !(y is WaitForSeconds) || Time.time >= co.resumeTime;
		}

		internal static void StopCoroutines(MonoBehaviour owner, IEnumerator routine, Coroutine handle, string methodName)
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (!ReferenceEquals(co.owner, owner))
					continue;
				if (routine != null && co.routine != routine)
					continue;
				if (handle != null && co != handle)
					continue;
				if (methodName != null && co.methodName != methodName)
					continue;
				co.done = true;
				coroutines.Remove(co);
			}
		}

		// ---- invoke ----

		internal static void AddInvoke(MonoBehaviour owner, string methodName, float time, float repeatRate)
		{
			Invocation inv = new Invocation();
			inv.owner = owner;
			inv.methodName = methodName;
			inv.time = Time.time + time;
			inv.repeatRate = repeatRate;
			invokes.Add(inv);
		}

		internal static void CancelInvoke(MonoBehaviour owner, string methodName)
		{
			invokes.RemoveAll(i => i.owner == (object)owner && (methodName == null || i.methodName == methodName));
		}

		internal static bool IsInvoking(MonoBehaviour owner, string methodName)
		{
			return invokes.Exists(i => i.owner == (object)owner && (methodName == null || i.methodName == methodName));
		}

		// ---- levels ----

		internal static void LoadLevel(string name, bool additive)
		{
			if (!scenes.ContainsKey(name))
			{
				Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			pendingLevel = name;
			pendingAdditive = additive;
		}

		static void FinishLoadLevel()
		{
			string name = pendingLevel;
			bool additive = pendingAdditive;
			pendingLevel = null;
			if (!additive)
			{
				foreach (GameObject go in LiveGameObjects())
					if ((object)go.transform.parent == null && !go.dontDestroyOnLoad && !go.destroyed)
						DestroyNow(go);
				Application.loadedLevelName = name;
				Application.loadedLevel = sceneNames.IndexOf(name);
			}
			suspended = true;
			try
			{
				scenes[name]();
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
			suspended = false;
			WakeAll();
			SendToAll("OnLevelWasLoaded", sceneNames.IndexOf(name));
		}

		// ---- frame ----

		internal static void Frame()
		{
			// Unlike Unity, a frame here sends only Start, Update and LateUpdate to behaviours, so
			// FixedUpdate and OnGUI are never called from this loop.
			Time.Advance();
			Input.NextFrame();
			foreach (TimedDestroy d in timedDestroy.ToArray())
			{
				if (Time.time >= d.time)
				{
					timedDestroy.Remove(d);
					if (d.target != null)
					{
						MarkDestroyed(d.target);
						pendingDestroy.Add(d.target);
					}
				}
			}
			List<MonoBehaviour> live = new List<MonoBehaviour>();
			foreach (GameObject go in LiveGameObjects())
				if (go.activeInHierarchy)
					live.AddRange(Behaviours(go));
			foreach (MonoBehaviour mb in live)
			{
				if (!mb.started && mb.awoken && Runs(mb))
				{
					mb.started = true;
					Message(mb, "Start");
				}
			}
			foreach (MonoBehaviour mb in live)
				if (mb.started && Runs(mb))
					Message(mb, "Update");
			foreach (Invocation inv in invokes.ToArray())
			{
				if (!invokes.Contains(inv) || Time.time < inv.time)
					continue;
				if (inv.owner.destroyed)
				{
					invokes.Remove(inv);
					continue;
				}
				if (inv.repeatRate < 0f)
					invokes.Remove(inv);
				else
					inv.time += inv.repeatRate > 0f ? inv.repeatRate : Time.deltaTime;
				if (!HasMethod(inv.owner, inv.methodName))
					Debug.LogError("Trying to Invoke method: " + inv.owner.GetType().Name + "." + inv.methodName + " couldn't be called.");
				CallMethod(inv.owner, inv.methodName, null, false);
			}
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done)
					continue;
				if (co.owner.destroyed)
				{
					co.done = true;
					coroutines.Remove(co);
					continue;
				}
				if (Ready(co))
					Step(co);
			}
			foreach (MonoBehaviour mb in live)
				if (mb.started && Runs(mb))
					Message(mb, "LateUpdate");
			inEndOfFrame = true;
			foreach (Coroutine co in coroutines.ToArray())
				if (!co.done && co.waitingOn is WaitForEndOfFrame && co.resumeFrame <= Time.frameCount)
					Step(co);
			inEndOfFrame = false;
			while (pendingDestroy.Count > 0)
			{
				Object obj = pendingDestroy[0];
				pendingDestroy.RemoveAt(0);
				DestroyNow(obj);
			}
			if (pendingLevel != null)
				FinishLoadLevel();
		}

		static bool Runs(MonoBehaviour mb)
		{
			return !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy;
		}
	}
}
