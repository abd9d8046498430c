// Stand-in machinery (Unity is not available here): the object registry, lifecycle calls, loads, cloning, destroys, coroutines and the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class Engine
	{
		internal sealed class Load
		{
			public bool Asset;
			public readonly List<Component> Created = new List<Component>();
		}

		internal sealed class InvokeEntry
		{
			public MonoBehaviour Owner;
			public string Method;
			public float Time;
			public float Repeat;
		}

		private sealed class LevelLoad
		{
			public int Index;
			public bool Additive;
			public AsyncOperation Operation;
		}

		/// Every GameObject not yet destroyed (scene objects and prefab assets), in creation order.
		private static readonly List<GameObject> objects = new List<GameObject>();
		/// Every script not yet destroyed, in creation order: the frame loop's order.
		private static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		private static readonly List<Load> loads = new List<Load>();
		private static readonly List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
		private static readonly List<LevelLoad> pendingLevels = new List<LevelLoad>();
		internal static readonly List<Coroutine> Coroutines = new List<Coroutine>();
		internal static readonly List<InvokeEntry> Invokes = new List<InvokeEntry>();
		private static readonly Dictionary<string, MethodInfo[]> methodCache = new Dictionary<string, MethodInfo[]>();
		private const BindingFlags AllInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		private static bool InAssetLoad { get { return loads.Count > 0 && loads[loads.Count - 1].Asset; } }

		// ---------------------------------------------------------------- registry

		internal static void Register(GameObject go)
		{
			go.m_isAsset = InAssetLoad;
			objects.Add(go);
		}

		/// A snapshot of the live scene objects (no prefab assets, none destroyed), in creation order.
		internal static List<GameObject> LiveObjects()
		{
			List<GameObject> live = new List<GameObject>(objects.Count);
			foreach (GameObject go in objects)
				if (!go.m_destroyed && !go.m_isAsset)
					live.Add(go);
			return live;
		}

		/// The object and its descendants, depth first.
		internal static List<GameObject> Subtree(GameObject root)
		{
			List<GameObject> result = new List<GameObject>();
			AddSubtree(root.m_transform, result);
			return result;
		}

		private static void AddSubtree(Transform t, List<GameObject> result)
		{
			result.Add(t.m_gameObject);
			foreach (Transform child in t.m_children)
				AddSubtree(child, result);
		}

		internal static Component Attach(GameObject go, Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_gameObject = go;
			go.m_components.Add(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if ((object)mb != null)
				behaviours.Add(mb);
			if (loads.Count > 0)
			{
				c.m_deferred = true;
				loads[loads.Count - 1].Created.Add(c);
			}
			else
				Refresh(c);
			return c;
		}

		// ---------------------------------------------------------------- lifecycle

		/// Brings a script's callbacks in line with its state: Awake once it is active, OnEnable/OnDisable as it turns on/off.
		internal static void Refresh(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if ((object)mb == null || mb.m_destroyed || mb.m_deferred || (object)mb.m_gameObject == null || mb.m_gameObject.m_isAsset)
				return;
			bool active = mb.m_gameObject.activeInHierarchy;
			if (active && !mb.m_awoken)
			{
				mb.m_awoken = true;
				Call(mb, "Awake");
				if (mb.m_destroyed)
					return;
			}
			bool on = active && mb.m_enabled && mb.m_awoken && !mb.m_destroyed;
			if (on && !mb.m_onEnableCalled)
			{
				mb.m_onEnableCalled = true;
				Call(mb, "OnEnable");
			}
			else if (!on && mb.m_onEnableCalled)
			{
				mb.m_onEnableCalled = false;
				Call(mb, "OnDisable");
			}
			if (!active)
				StopCoroutines(mb);
		}

		internal static void RefreshTree(GameObject root)
		{
			if ((object)root == null)
				return;
			List<Component> all = new List<Component>();
			foreach (GameObject go in Subtree(root))
				all.AddRange(go.m_components);
			foreach (Component c in all)
				Refresh(c);
		}

		private static bool Runs(MonoBehaviour mb)
		{
			return !mb.m_destroyed && !mb.m_deferred && mb.m_awoken && mb.m_enabled && !mb.m_gameObject.m_isAsset && mb.m_gameObject.activeInHierarchy;
		}

		// ---------------------------------------------------------------- reflection and messages

		/// The most derived methods of that name (private ones too), script classes only.
		private static MethodInfo[] FindMethods(Type type, string name)
		{
			string key = type.AssemblyQualifiedName + ":" + name;
			MethodInfo[] found;
			if (methodCache.TryGetValue(key, out found))
				return found;
			List<MethodInfo> list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(AllInstance))
					if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1)
						list.Add(m);
				if (list.Count > 0)
					break;
			}
			found = list.ToArray();
			methodCache[key] = found;
			return found;
		}

		private static MethodInfo Pick(MethodInfo[] candidates, bool hasArg)
		{
			if (candidates.Length == 0)
				return null;
			foreach (MethodInfo m in candidates)
				if (m.GetParameters().Length == (hasArg ? 1 : 0))
					return m;
			return candidates[0];
		}

		/// Calls the method on the script; an exception is reported and swallowed (as Unity). Returns what the method returned.
		private static object Invoke(MonoBehaviour target, MethodInfo m, object arg)
		{
			try
			{
				ParameterInfo[] ps = m.GetParameters();
				object[] args = new object[ps.Length];
				if (ps.Length == 1)
					args[0] = arg == null && ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : arg;
				object result = m.Invoke(target, args);
				IEnumerator routine = result as IEnumerator;
				if (routine != null && m.ReturnType == typeof(IEnumerator))
					target.StartCoroutine(routine);
				return result;
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException ?? e);
			}
			catch (Exception e)
			{
				Report(e);
			}
			return null;
		}

		internal static void Report(Exception e)
		{
			System.Console.WriteLine("[Exception] " + e);
			StandIn.Exceptions.Add(e);
		}

		/// Calls a lifecycle method (no argument) if the script has one; a method returning IEnumerator runs as a coroutine.
		internal static bool Call(MonoBehaviour mb, string name)
		{
			MethodInfo m = Pick(FindMethods(mb.GetType(), name), false);
			if (m == null)
				return false;
			Invoke(mb, m, null);
			return true;
		}

		/// Calls the method by name and gives back what it returned (StartCoroutine(string)); no coroutine is started here.
		internal static object CallForResult(MonoBehaviour mb, string name)
		{
			MethodInfo m = Pick(FindMethods(mb.GetType(), name), false);
			if (m == null)
			{
				Debug.LogError("Coroutine '" + name + "' couldn't be started!");
				return null;
			}
			try
			{
				return m.Invoke(mb, new object[m.GetParameters().Length]);
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException ?? e);
			}
			return null;
		}

		/// SendMessage: every script on an active object with that method gets it (disabled ones too, as Unity). True if any had it.
		internal static bool SendMessage(GameObject go, string name, object value, bool hasValue, SendMessageOptions options)
		{
			bool received = false;
			if (go.activeInHierarchy && !go.m_destroyed)
				foreach (Component c in go.m_components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if ((object)mb == null || mb.m_destroyed)
						continue;
					MethodInfo m = Pick(FindMethods(mb.GetType(), name), hasValue);
					if (m == null)
						continue;
					received = true;
					Invoke(mb, m, value);
				}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver!");
			return received;
		}

		/// The mouse messages (OnMouseDown, ...) go to the enabled scripts of the object.
		internal static void SendMouse(GameObject go, string name)
		{
			if ((object)go == null || go.m_destroyed || !go.activeInHierarchy)
				return;
			foreach (Component c in go.m_components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if ((object)mb != null && Runs(mb))
					Call(mb, name);
			}
		}

		// ---------------------------------------------------------------- loads

		/// Runs a scene or prefab builder: components made meanwhile get no Awake; then BeforeAwake (repeated while it adds more), then Awake/OnEnable (not for assets).
		internal static void RunLoad(Action builder, bool asset)
		{
			Load load = new Load { Asset = asset };
			loads.Add(load);
			try
			{
				builder();
				int passed = 0;
				while (passed < load.Created.Count && StandIn.BeforeAwake != null)
				{
					List<Component> batch = load.Created.GetRange(passed, load.Created.Count - passed);
					passed = load.Created.Count;
					StandIn.BeforeAwake(batch);
				}
			}
			finally
			{
				loads.Remove(load);
			}
			FinishLoad(load);
		}

		private static void FinishLoad(Load load)
		{
			if (!load.Asset && loads.Count > 0)
			{
				loads[loads.Count - 1].Created.AddRange(load.Created);
				return;
			}
			foreach (Component c in load.Created)
				c.m_deferred = false;
			if (!load.Asset)
				foreach (Component c in load.Created)
					Refresh(c);
		}

		internal static AsyncOperation ScheduleLevel(int index, bool additive)
		{
			AsyncOperation op = new AsyncOperation();
			pendingLevels.Add(new LevelLoad { Index = index, Additive = additive, Operation = op });
			return op;
		}

		private static void RunLevel(LevelLoad level)
		{
			Action builder;
			if (!StandIn.Scenes.TryGetValue(level.Index, out builder))
			{
				Debug.LogError("Level '" + level.Index + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				level.Operation.m_done = true;
				return;
			}
			if (!level.Additive)
			{
				foreach (GameObject go in LiveObjects())
					if ((object)go.m_transform.m_parent == null && !go.m_dontDestroyOnLoad && !go.m_destroyed)
						DestroyNow(go);
				Application.m_loadedLevel = level.Index;
				Time.LevelLoaded();
			}
			RunLoad(builder, false);
			level.Operation.m_done = true;
		}

		// ---------------------------------------------------------------- cloning

		/// Instantiate: a GameObject tree (or a component's tree) copied with its components' fields, references into the tree remapped to the copies.
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if ((object)original == null)
				throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject srcRoot = original as GameObject;
			if ((object)srcRoot == null && original is Component)
				srcRoot = ((Component)original).m_gameObject;
			if ((object)srcRoot == null)
			{
				Object copy = original is Material ? new Material((Material)original) : original.ShallowCopy();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
			Load load = new Load { Asset = InAssetLoad };
			loads.Add(load);
			GameObject root;
			try
			{
				root = CloneTree(srcRoot, null, map, pairs);
				root.name = srcRoot.name + "(Clone)";
				foreach (KeyValuePair<Component, Component> pair in pairs)
					CopyFields(pair.Key, pair.Value, map);
				if (position.HasValue)
					root.m_transform.localPosition = position.Value;
				if (rotation.HasValue)
					root.m_transform.localRotation = rotation.Value;
			}
			finally
			{
				loads.Remove(load);
			}
			FinishLoad(load);
			return map[original];
		}

		private static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			GameObject go = new GameObject(src.name);
			go.m_activeSelf = src.m_activeSelf;
			go.tag = src.tag;
			go.layer = src.layer;
			Transform st = src.m_transform, t = go.m_transform;
			t.localPosition = st.localPosition;
			t.localRotation = st.localRotation;
			t.localScale = st.localScale;
			t.SetParentRaw(parent);
			map[src] = go;
			map[st] = t;
			foreach (Component c in src.m_components)
			{
				if (c is Transform || c.m_destroyed)
					continue;
				Component nc = Attach(go, c.GetType());
				map[c] = nc;
				pairs.Add(new KeyValuePair<Component, Component>(c, nc));
			}
			foreach (Transform child in st.m_children)
				CloneTree(child.m_gameObject, t, map, pairs);
			return go;
		}

		/// Scripts: the fields Unity serializes (public or [SerializeField], of a serializable type); engine components: all their fields.
		private static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
		{
			Behaviour sb = src as Behaviour;
			if ((object)sb != null)
				((Behaviour)dst).m_enabled = sb.m_enabled;
			for (Type t = src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				bool engine = t.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in t.GetFields(AllInstance))
				{
					if (f.IsLiteral || (!engine && !IsSerialized(f)))
						continue;
					f.SetValue(dst, CopyValue(f.GetValue(src), map, engine, 0));
				}
			}
		}

		private static bool IsSerialized(FieldInfo f)
		{
			if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false))
				return false;
			if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true))
				return false;
			return IsSerializableType(f.FieldType);
		}

		private static bool IsSerializableType(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType || typeof(Object).IsAssignableFrom(t))
				return true;
			if (t.IsArray)
				return t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
				return IsSerializableType(t.GetGenericArguments()[0]);
			return t.IsClass && !t.IsAbstract && !t.IsGenericType && !typeof(Delegate).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false);
		}

		private static object CopyValue(object value, Dictionary<Object, Object> map, bool engine, int depth)
		{
			if (value == null || value is string || value.GetType().IsValueType)
				return value;
			Object o = value as Object;
			if ((object)o != null)
			{
				Object mapped;
				return map.TryGetValue(o, out mapped) ? mapped : o;
			}
			Array array = value as Array;
			if (array != null && array.Rank == 1)
			{
				Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++)
					copy.SetValue(CopyValue(array.GetValue(i), map, engine, depth + 1), i);
				return copy;
			}
			Type type = value.GetType();
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)value)
					list.Add(CopyValue(item, map, engine, depth + 1));
				return list;
			}
			if (engine || depth > 7 || !IsSerializableType(type))
				return value;
			object clone = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(type, true) : RuntimeHelpers.GetUninitializedObject(type);
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(AllInstance))
					if (!f.IsLiteral && IsSerialized(f))
						f.SetValue(clone, CopyValue(f.GetValue(value), map, false, depth + 1));
			return clone;
		}

		// ---------------------------------------------------------------- destroying

		internal static void ScheduleDestroy(Object obj, float time)
		{
			pendingDestroys.Add(new KeyValuePair<Object, float>(obj, time));
		}

		/// Destroys at once: OnDisable then OnDestroy for the scripts that had them due, then the objects equal null.
		internal static void DestroyNow(Object obj)
		{
			if (obj.m_destroyed)
				return;
			GameObject go = obj as GameObject;
			if ((object)go != null)
			{
				List<GameObject> tree = Subtree(go);
				List<MonoBehaviour> scripts = new List<MonoBehaviour>();
				foreach (GameObject g in tree)
					foreach (Component c in g.m_components)
						if (c is MonoBehaviour)
							scripts.Add((MonoBehaviour)c);
				foreach (MonoBehaviour mb in scripts)
					Disable(mb);
				foreach (MonoBehaviour mb in scripts)
					if (mb.m_awoken && !mb.m_destroyed)
						Call(mb, "OnDestroy");
				go.m_transform.SetParentRaw(null);
				foreach (GameObject g in tree)
				{
					g.m_destroyed = true;
					foreach (Component c in g.m_components)
						Kill(c);
				}
				return;
			}
			if (obj is Transform)
			{
				Debug.LogError("Destroying the transform component is not allowed.");
				return;
			}
			Component comp = obj as Component;
			if ((object)comp != null)
			{
				MonoBehaviour mb = comp as MonoBehaviour;
				if ((object)mb != null)
				{
					Disable(mb);
					if (mb.m_awoken)
						Call(mb, "OnDestroy");
				}
				if ((object)comp.m_gameObject != null)
					comp.m_gameObject.m_components.Remove(comp);
				Kill(comp);
				return;
			}
			obj.m_destroyed = true;
		}

		private static void Disable(MonoBehaviour mb)
		{
			if (mb.m_onEnableCalled && !mb.m_destroyed)
			{
				mb.m_onEnableCalled = false;
				Call(mb, "OnDisable");
			}
		}

		private static void Kill(Component c)
		{
			c.m_destroyed = true;
			MonoBehaviour mb = c as MonoBehaviour;
			if ((object)mb != null)
			{
				StopCoroutines(mb);
				Invokes.RemoveAll(e => ReferenceEquals(e.Owner, mb));
			}
		}

		private static void ProcessDestroys()
		{
			while (true)
			{
				List<Object> due = new List<Object>();
				for (int i = 0; i < pendingDestroys.Count; i++)
					if (pendingDestroys[i].Value <= Time.time)
					{
						due.Add(pendingDestroys[i].Key);
						pendingDestroys.RemoveAt(i--);
					}
				if (due.Count == 0)
					return;
				foreach (Object o in due)
					DestroyNow(o);
			}
		}

		// ---------------------------------------------------------------- coroutines and invokes

		/// Runs the coroutine up to its next yield; a yielded IEnumerator runs nested at once.
		internal static void Step(Coroutine co)
		{
			while (!co.m_done)
			{
				if (co.m_stack.Count == 0)
				{
					co.m_done = true;
					// A routine waiting on this one (yield return StartCoroutine(...)) goes on at once, as in Unity.
					foreach (Coroutine waiting in Coroutines.ToArray())
						if (!waiting.m_done && ReferenceEquals(waiting.m_wait, co))
							Step(waiting);
					return;
				}
				IEnumerator top = co.m_stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					Report(e);
					co.m_done = true;
					return;
				}
				if (co.m_done)
					return;
				if (!more)
				{
					co.m_stack.Pop();
					continue;
				}
				object y = top.Current;
				IEnumerator nested = y as IEnumerator;
				if (nested != null)
				{
					co.m_stack.Push(nested);
					continue;
				}
				co.m_wait = y;
				co.m_waitFrame = Time.frameCount;
				WaitForSeconds w = y as WaitForSeconds;
				if (w != null)
					co.m_resumeTime = Time.time + w.m_Seconds;
				return;
			}
		}

		private static bool Ready(Coroutine co)
		{
			object w = co.m_wait;
			if (w is Coroutine)
				return ((Coroutine)w).m_done;
			if (w is AsyncOperation)
				return ((AsyncOperation)w).isDone;
			if (Time.frameCount <= co.m_waitFrame)
				return false;
			// Any other yielded value waits for the next frame's coroutine pass, which runs after
			// Update. WaitForEndOfFrame is included, although Unity resumes it at the end of the
			// same frame.
			return !(w is WaitForSeconds) || Time.time >= co.m_resumeTime;
		}

		internal static void StopCoroutines(MonoBehaviour mb)
		{
			foreach (Coroutine co in Coroutines)
				if (ReferenceEquals(co.m_owner, mb))
					co.m_done = true;
		}

		private static void StepCoroutines()
		{
			foreach (Coroutine co in Coroutines.ToArray())
			{
				if (co.m_done)
					continue;
				if (co.m_owner.m_destroyed)
				{
					co.m_done = true;
					continue;
				}
				if (((object)co.m_owner.m_gameObject == null || co.m_owner.m_gameObject.activeInHierarchy) && Ready(co))
					Step(co);
			}
			Coroutines.RemoveAll(c => c.m_done);
		}

		private static void StepInvokes()
		{
			foreach (InvokeEntry e in Invokes.ToArray())
			{
				if (!Invokes.Contains(e) || Time.time < e.Time)
					continue;
				if (e.Repeat > 0f)
					e.Time += e.Repeat;
				else
					Invokes.Remove(e);
				if (!e.Owner.m_destroyed && !Call(e.Owner, e.Method))
					Debug.LogError("Trying to Invoke method: " + e.Owner.GetType().Name + "." + e.Method + " couldn't be called.");
			}
		}

		// ---------------------------------------------------------------- the frame

		internal static void Frame(float deltaTime)
		{
			Time.Advance(deltaTime);
			Input.BeginFrame();
			if ((object)Input.PressedTarget != null && Input.GetMouseButtonDown(0))
				SendMouse(Input.PressedTarget, "OnMouseDown");
			if ((object)Input.PressedTarget != null && Input.GetMouseButtonUp(0))
			{
				SendMouse(Input.PressedTarget, "OnMouseUp");
				if (Physics.Hits(Input.PressedTarget, Physics.DefaultRaycastLayers))
					SendMouse(Input.PressedTarget, "OnMouseUpAsButton");
			}
			// Each frame this stub calls only Start, Update, coroutines, invokes, LateUpdate,
			// OnGUI and the mouse down, up and up-as-button messages. Unity also calls FixedUpdate
			// and sends OnMouseEnter, OnMouseOver, OnMouseExit and OnMouseDrag, which never arrive
			// here.
			MonoBehaviour[] scripts = behaviours.ToArray();
			foreach (MonoBehaviour mb in scripts)
				if (Runs(mb) && !mb.m_started)
				{
					mb.m_started = true;
					Call(mb, "Start");
				}
			foreach (MonoBehaviour mb in scripts)
				if (Runs(mb) && mb.m_started)
					Call(mb, "Update");
			StepCoroutines();
			StepInvokes();
			foreach (MonoBehaviour mb in scripts)
				if (Runs(mb) && mb.m_started)
					Call(mb, "LateUpdate");
			foreach (Event e in Input.GuiEvents())
			{
				Event.current = e;
				foreach (MonoBehaviour mb in scripts)
					if (Runs(mb) && mb.m_started)
						Call(mb, "OnGUI");
			}
			Event.current = null;
			EndOfFrame();
			Input.EndFrame();
		}

		/// Pending destroys, then the level loads asked for before now, then the destroys those asked for.
		internal static void EndOfFrame()
		{
			ProcessDestroys();
			List<LevelLoad> levels = new List<LevelLoad>(pendingLevels);
			pendingLevels.Clear();
			foreach (LevelLoad level in levels)
				RunLevel(level);
			ProcessDestroys();
			objects.RemoveAll(go => go.m_destroyed);
			behaviours.RemoveAll(mb => mb.m_destroyed);
		}

		internal static void Reset()
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.m_destroyed && (object)go.m_transform.m_parent == null)
					DestroyNow(go);
			objects.Clear();
			behaviours.Clear();
			loads.Clear();
			pendingDestroys.Clear();
			pendingLevels.Clear();
			Coroutines.Clear();
			Invokes.Clear();
		}
	}
}
