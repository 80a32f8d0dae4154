// Unity engine stand-in: the host that plays the part of the Unity player (not Unity API).
// It keeps the scene's objects, runs the frame loop (Start, FixedUpdate, Update, coroutines, Invoke,
// LateUpdate, end-of-frame destroys), loads levels through registered builders and feeds input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		internal sealed class InvokeCall
		{
			internal readonly string method;
			internal readonly float due;
			internal InvokeCall(string method, float due) { this.method = method; this.due = due; }
		}

		static readonly List<GameObject> scene = new List<GameObject>();
		static readonly List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
		static readonly List<MonoBehaviour> pendingAwake = new List<MonoBehaviour>();
		static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>(StringComparer.OrdinalIgnoreCase);
		static readonly List<string> levelOrder = new List<string>();
		static readonly Dictionary<(Type, string, bool), MethodInfo> methodCache = new Dictionary<(Type, string, bool), MethodInfo>();
		static string pendingLevel;
		static AsyncOperation pendingLevelOperation;
		static float fixedAccumulator;
		internal static bool creatingAsset, building, inFrame, loadingLevel;

		/// <summary>Exceptions thrown by game code inside engine calls (Unity logs them and goes on).</summary>
		public static readonly List<Exception> Exceptions = new List<Exception>();
		/// <summary>Every message given to Debug.Log, LogWarning, LogError and LogException.</summary>
		public static readonly List<string> Log = new List<string>();
		/// <summary>The folder that Resources.Load reads (default: Resources beside the program).</summary>
		public static string ResourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");
		/// <summary>Application.persistentDataPath (default: persistent beside the program).</summary>
		public static string PersistentDataPath = Path.Combine(AppContext.BaseDirectory, "persistent");
		/// <summary>Set by Application.Quit.</summary>
		public static bool QuitRequested;
		/// <summary>The URLs given to Application.OpenURL.</summary>
		public static readonly List<string> OpenedUrls = new List<string>();

		/// <summary>Registers the builder of a level: it creates the level's objects as its scene holds them.</summary>
		public static void RegisterLevel(string name, Action builder)
		{
			if (!levels.ContainsKey(name)) levelOrder.Add(name);
			levels[name] = builder;
		}

		internal static bool HasLevel(string name) { return name != null && levels.ContainsKey(name); }
		internal static int LevelIndex(string name) { return levelOrder.FindIndex(l => string.Equals(l, name, StringComparison.OrdinalIgnoreCase)); }
		internal static string LevelName(int index) { return index >= 0 && index < levelOrder.Count ? levelOrder[index] : null; }

		/// <summary>Forgets every object, level, input and time, as at the start of the program.</summary>
		public static void Reset()
		{
			foreach (GameObject go in scene.ToArray()) if (go.transform.parent == null) DestroyNow(go);
			scene.Clear();
			pendingDestroy.Clear();
			pendingAwake.Clear();
			levels.Clear();
			levelOrder.Clear();
			pendingLevel = null;
			pendingLevelOperation = null;
			fixedAccumulator = 0f;
			creatingAsset = building = inFrame = loadingLevel = false;
			Exceptions.Clear();
			Log.Clear();
			QuitRequested = false;
			OpenedUrls.Clear();
			Time.ResetTime();
			// The seed is fixed at zero here, so every run draws the same numbers; the Unity
			// player seeds its generator from an arbitrary value such as the clock when it starts.
			Random.seed = 0;
			Input.ResetInput();
			Application.ResetApplication();
			QualitySettings.Reset();
			Resources.ClearCache();
			PlayerPrefs.Reload();
			RenderingHost.Reset();
			AudioListener.Reset();
			Physics.Reset();
		}

		/// <summary>Loads a level now, as Application.LoadLevel does at the end of a frame.</summary>
		public static void LoadLevel(string name)
		{
			Application.LoadLevel(name);
			if (!inFrame) ProcessPendingLevel();
		}

		/// <summary>Builds objects outside a level load as a scene holds them: their Awake and OnEnable run after the builder.</summary>
		public static void Build(Action builder)
		{
			bool was = building;
			building = true;
			try { builder(); }
			finally { building = was; }
			if (!was) AwakePending();
		}

		/// <summary>Runs one frame of the given length in seconds.</summary>
		public static void Frame(float deltaTime = 1f / 30f)
		{
			ProcessPendingLevel();
			inFrame = true;
			try
			{
				Time.Advance(deltaTime);
				Input.BeginFrame();
				RunStarts();
				fixedAccumulator += Time.deltaTime;
				while (fixedAccumulator >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0f)
				{
					fixedAccumulator -= Time.fixedDeltaTime;
					ForEachBehaviour(b => CallMessage(b, "FixedUpdate", null, false, true));
					Physics.FixedStep(Time.fixedDeltaTime);
					ResumeCoroutines(y => y is WaitForFixedUpdate);
				}
				Physics.TriggerStep();
				foreach (Component c in ActiveComponents<Component>()) if (!(c is MonoBehaviour) && IsLive(c)) Guard(() => c.EngineUpdate(Time.deltaTime));
				ForEachBehaviour(b => CallMessage(b, "Update", null, false, true));
				RunInvokes();
				ResumeCoroutines(y => !(y is WaitForEndOfFrame) && !(y is WaitForFixedUpdate));
				foreach (Component c in ActiveComponents<Component>()) if (!(c is MonoBehaviour) && IsLive(c)) Guard(() => c.EngineLateUpdate(Time.deltaTime));
				ForEachBehaviour(b => CallMessage(b, "LateUpdate", null, false, true));
				// OnGUI gets one call per frame here with no GUI events behind it, where Unity
				// calls it at least twice a frame, once for each event such as layout and repaint.
				ForEachBehaviour(b => CallMessage(b, "OnGUI", null, false, true));
				ResumeCoroutines(y => y is WaitForEndOfFrame);
				ProcessDestroys();
			}
			finally
			{
				inFrame = false;
				Input.EndFrame();
			}
			ProcessPendingLevel();
		}

		/// <summary>Runs frames of the given length.</summary>
		public static void Frames(int count, float deltaTime = 1f / 30f)
		{
			for (int i = 0; i < count; i++) Frame(deltaTime);
		}

		/// <summary>Runs frames until the condition holds or the frames run out; returns whether it held.</summary>
		public static bool RunUntil(Func<bool> condition, int maxFrames = 3000, float deltaTime = 1f / 30f)
		{
			for (int i = 0; i < maxFrames; i++)
			{
				if (condition()) return true;
				Frame(deltaTime);
			}
			return condition();
		}

		// ---- objects ----

		internal static void Register(GameObject go) { if (!go.isAsset) scene.Add(go); }

		internal static IEnumerable<GameObject> SceneObjects() { return scene.Where(g => !g.destroyed).ToArray(); }

		internal static GameObject FindGameObject(string name)
		{
			if (name.Contains("/"))
			{
				bool rooted = name.StartsWith("/");
				string[] parts = name.Trim('/').Split(new[] { '/' }, 2);
				foreach (GameObject g in SceneObjects())
					if (g.activeInHierarchy && g.name == parts[0] && (!rooted || g.transform.parent == null))
					{
						Transform t = parts.Length > 1 ? g.transform.Find(parts[1]) : g.transform;
						if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
					}
				return null;
			}
			return SceneObjects().FirstOrDefault(g => g.activeInHierarchy && g.name == name);
		}

		internal static List<Object> FindAll(Type type, bool includeInactive)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject g in SceneObjects())
			{
				if (!includeInactive && !g.activeInHierarchy) continue;
				if (type.IsInstanceOfType(g)) found.Add(g);
				else foreach (Component c in g.components) if (!c.destroyed && type.IsInstanceOfType(c)) found.Add(c);
			}
			return found;
		}

		// An array of the found type itself, as Unity returns (callers cast it to that type's array).
		internal static Object[] ToArray(Type type, List<Object> objects)
		{
			Array typed = Array.CreateInstance(type, objects.Count);
			for (int i = 0; i < objects.Count; i++) typed.SetValue(objects[i], i);
			return (Object[])typed;
		}

		internal static IEnumerable<T> ActiveComponents<T>() where T : Component
		{
			List<T> found = new List<T>();
			foreach (GameObject g in scene.ToArray())
				if (!g.destroyed && g.activeInHierarchy)
					foreach (Component c in g.components) if (!c.destroyed && c is T) found.Add((T)c);
			return found;
		}

		static bool IsLive(Component c) { return !c.destroyed && c.owner.activeInHierarchy && (!(c is Behaviour) || ((Behaviour)c).enabled); }

		internal static Type FindType(string name)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t;
				try { t = a.GetTypes().FirstOrDefault(x => x.Name == name || x.FullName == name); }
				catch (ReflectionTypeLoadException) { continue; }
				if (t != null) return t;
			}
			return null;
		}

		// ---- messages ----

		static MethodInfo FindMethod(Type type, string name, bool hasArg)
		{
			var key = (type, name, hasArg);
			MethodInfo m;
			if (methodCache.TryGetValue(key, out m)) return m;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				MethodInfo[] candidates = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name && x.GetParameters().Length <= 1).ToArray();
				m = candidates.FirstOrDefault(x => x.GetParameters().Length == (hasArg ? 1 : 0)) ?? candidates.FirstOrDefault();
				if (m != null) break;
			}
			methodCache[key] = m;
			return m;
		}

		internal static bool HasMessage(Component c, string name) { return FindMethod(c.GetType(), name, false) != null; }

		internal static object CallMessage(MonoBehaviour target, string name, object arg, bool hasArg) { return CallMessage(target, name, arg, hasArg, false); }

		static object CallMessage(MonoBehaviour target, string name, object arg, bool hasArg, bool runCoroutine)
		{
			MethodInfo m = FindMethod(target.GetType(), name, hasArg);
			if (m == null) return null;
			object result = null;
			Guard(() =>
			{
				ParameterInfo[] ps = m.GetParameters();
				object[] args = ps.Length == 0 ? new object[0] : new[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
				result = m.Invoke(target, args);
			});
			if (runCoroutine && result is IEnumerator) return StartCoroutine(target, (IEnumerator)result, name);
			return result;
		}

		static void Guard(Action action)
		{
			try { action(); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
			catch (Exception e) { Debug.LogException(e); }
		}

		static void ForEachBehaviour(Action<MonoBehaviour> action)
		{
			foreach (MonoBehaviour b in ActiveComponents<MonoBehaviour>())
				if (IsLive(b) && b.started) action(b);
		}

		// ---- life cycle ----

		internal static void ComponentAdded(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null) return;
			FillSerializedDefaults(b, 0);
			if (c.owner.isAsset) return;
			if (building) pendingAwake.Add(b);
			else if (c.owner.activeInHierarchy) Wake(b);
		}

		// Unity's serializer never leaves a script's serialized arrays, lists or [Serializable] objects null.
		static void FillSerializedDefaults(object target, int depth)
		{
			for (Type t = target.GetType(); t != null && t != typeof(object) && !IsEngineType(t); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					Type ft = f.FieldType;
					if (f.IsInitOnly || !((f.IsPublic && !f.IsNotSerialized) || f.IsDefined(typeof(SerializeField), true)) || f.GetValue(target) != null) continue;
					if (ft.IsArray && ft.GetArrayRank() == 1) f.SetValue(target, Array.CreateInstance(ft.GetElementType(), 0));
					else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(target, Activator.CreateInstance(ft));
					else if (depth < 4 && ft.IsClass && ft.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(ft) && !typeof(Delegate).IsAssignableFrom(ft)
						&& ft.Assembly != typeof(object).Assembly && !IsEngineType(ft) && ft.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
					{
						object value = Activator.CreateInstance(ft, true);
						FillSerializedDefaults(value, depth + 1);
						f.SetValue(target, value);
					}
				}
		}

		static void Wake(MonoBehaviour b)
		{
			if (b.destroyed) return;
			if (!b.awoken)
			{
				b.awoken = true;
				CallMessage(b, "Awake", null, false, true);
			}
			if (b.enabled && !b.destroyed && b.owner.activeInHierarchy) CallMessage(b, "OnEnable", null, false, true);
		}

		static void AwakePending()
		{
			MonoBehaviour[] list = pendingAwake.ToArray();
			pendingAwake.Clear();
			foreach (MonoBehaviour b in list) if (!b.destroyed && b.owner.activeInHierarchy && !b.awoken) Wake(b);
		}

		static void RunStarts()
		{
			foreach (MonoBehaviour b in ActiveComponents<MonoBehaviour>())
				if (!b.started && b.awoken && IsLive(b))
				{
					b.started = true;
					CallMessage(b, "Start", null, false, true);
				}
		}

		internal static void EnabledChanged(Behaviour behaviour)
		{
			MonoBehaviour b = behaviour as MonoBehaviour;
			if (b == null || b.destroyed || building || !b.owner.activeInHierarchy) return;
			if (!b.awoken) { if (behaviour.enabled) Wake(b); return; }
			CallMessage(b, behaviour.enabled ? "OnEnable" : "OnDisable", null, false, true);
		}

		internal static void ActiveChanged(GameObject go, bool wasActive)
		{
			bool now = go.activeInHierarchy;
			if (now == wasActive || go.isAsset || building) return;
			foreach (Transform t in go.transform.GetComponentsInChildren<Transform>(true))
			{
				if (!now && !ChainActive(t, go.transform)) continue;
				if (now && !t.owner.activeInHierarchy) continue;
				foreach (Component c in t.owner.components.ToArray())
				{
					MonoBehaviour b = c as MonoBehaviour;
					if (b == null || b.destroyed) continue;
					if (now) Wake(b);
					else if (b.awoken)
					{
						b.coroutines.Clear();
						if (b.enabled) CallMessage(b, "OnDisable", null, false, true);
					}
				}
			}
		}

		static bool ChainActive(Transform t, Transform upTo)
		{
			for (; t != upTo; t = t.parentTransform) if (!t.owner.activeSelfState) return false;
			return true;
		}

		// ---- destroy ----

		internal static void ScheduleDestroy(Object obj, float delay)
		{
			if (ReferenceEquals(obj, null)) return;
			pendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		static void ProcessDestroys()
		{
			foreach (KeyValuePair<Object, float> d in pendingDestroy.ToArray())
				if (d.Value <= Time.time)
				{
					pendingDestroy.Remove(d);
					DestroyNow(d.Key);
				}
		}

		internal static void DestroyNow(Object obj)
		{
			if (ReferenceEquals(obj, null) || obj.destroyed) return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.owner);
				bool active = go.activeInHierarchy;
				foreach (Component c in go.components.ToArray()) RemoveComponent(c, active);
				if (go.transform.parentTransform != null) go.transform.parentTransform.children.Remove(go.transform);
				go.destroyed = true;
				scene.Remove(go);
				return;
			}
			Component comp = obj as Component;
			if (comp != null)
			{
				// Destroying a Transform destroys its whole GameObject here, children included;
				// Unity refuses with an error and leaves both in place.
				if (comp is Transform) { DestroyNow(comp.owner); return; }
				RemoveComponent(comp, comp.owner.activeInHierarchy);
				comp.owner.components.Remove(comp);
				return;
			}
			obj.destroyed = true;
		}

		static void RemoveComponent(Component c, bool active)
		{
			if (c.destroyed) return;
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null && b.awoken)
			{
				if (active && b.enabled) CallMessage(b, "OnDisable", null, false);
				CallMessage(b, "OnDestroy", null, false);
				b.coroutines.Clear();
				b.invokes.Clear();
			}
			Guard(c.EngineRemoved);
			c.destroyed = true;
		}

		// ---- Instantiate ----

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (ReferenceEquals(original, null)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject sourceGo = original as GameObject ?? (original is Component ? ((Component)original).owner : null);
			if (sourceGo == null)
			{
				Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
				CopyFields(original, copy, x => x, false);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			bool wasAsset = creatingAsset;
			creatingAsset = false;
			GameObject root;
			try { root = CloneTree(sourceGo, map); }
			finally { creatingAsset = wasAsset; }
			Func<object, object> remap = o => { Object m; return o is Object && map.TryGetValue((Object)o, out m) ? m : o; };
			foreach (KeyValuePair<Object, Object> pair in map.ToArray())
				if (pair.Key is Component) ((Component)pair.Key).CopyTo((Component)pair.Value, remap);
			root.name = sourceGo.name + "(Clone)";
			if (position.HasValue) root.transform.position = position.Value;
			if (rotation.HasValue) root.transform.rotation = rotation.Value;
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Value is MonoBehaviour) ComponentAdded((Component)pair.Value);
			return map[original];
		}

		static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source.name);
			go.tag = source.tag;
			go.layer = source.layer;
			go.isStatic = source.isStatic;
			go.activeSelfState = source.activeSelfState;
			map[source] = go;
			map[source.transform] = go.transform;
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.owner = go;
				go.components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in source.transform.children)
			{
				GameObject childCopy = CloneTree(child.owner, map);
				childCopy.transform.parentTransform = go.transform;
				go.transform.children.Add(childCopy.transform);
			}
			return go;
		}

		static bool IsEngineType(Type t) { return t.Namespace == "UnityEngine"; }

		/// <summary>Copies what Unity would serialize from one object into another of the same type.</summary>
		internal static void CopyFields(object source, object target, Func<object, object> remap) { CopyFields(source, target, remap, false); }

		static void CopyFields(object source, object target, Func<object, object> remap, bool all)
		{
			for (Type t = source.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
			{
				bool engine = all || IsEngineType(t);
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (typeof(Delegate).IsAssignableFrom(f.FieldType) || f.IsInitOnly && !engine) continue;
					bool serialized = (f.IsPublic && !f.IsNotSerialized) || f.IsDefined(typeof(SerializeField), true);
					if (!engine && !serialized) continue;
					f.SetValue(target, CopyValue(f.GetValue(source), remap, engine, 0));
				}
			}
		}

		static object CopyValue(object value, Func<object, object> remap, bool engine, int depth)
		{
			if (value == null) return null;
			if (value is Object) return remap(value);
			Type t = value.GetType();
			if (t.IsPrimitive || t.IsEnum || value is string || depth > 8) return value;
			if (t.IsValueType) return value;
			Array array = value as Array;
			if (array != null)
			{
				Array copy = Array.CreateInstance(t.GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), remap, engine, depth + 1), i);
				return copy;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(t);
				foreach (object item in (IList)value) list.Add(CopyValue(item, remap, engine, depth + 1));
				return list;
			}
			if (t.IsDefined(typeof(SerializableAttribute), false) && !engine && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
			{
				object copy = Activator.CreateInstance(t, true);
				CopyFields(value, copy, remap, false);
				return copy;
			}
			return value;
		}

		// ---- coroutines and Invoke ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
			c.stack.Push(routine);
			owner.coroutines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			c.waitingFor = null;
			while (c.stack.Count > 0)
			{
				IEnumerator top = c.stack.Peek();
				bool moved = false;
				try { moved = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); c.stack.Clear(); break; }
				if (!moved) { c.stack.Pop(); continue; }
				object y = top.Current;
				if (y is IEnumerator) { c.stack.Push((IEnumerator)y); continue; }
				c.waitingFor = y;
				if (y is WaitForSeconds) c.resumeTime = Time.time + ((WaitForSeconds)y).seconds;
				return;
			}
			c.done = true;
			c.owner.coroutines.Remove(c);
		}

		static bool Ready(Coroutine c)
		{
			object y = c.waitingFor;
			if (y == null) return true;
			if (y is WaitForSeconds) return Time.time >= c.resumeTime;
			if (y is Coroutine) return ((Coroutine)y).done || ((Coroutine)y).owner.destroyed;
			if (y is AsyncOperation) return ((AsyncOperation)y).isDone;
			if (y is WaitForEndOfFrame || y is WaitForFixedUpdate) return true;
			PropertyInfo isDone = y.GetType().GetProperty("isDone");
			if (isDone != null) return (bool)isDone.GetValue(y, null);
			return true;
		}

		static void ResumeCoroutines(Func<object, bool> phase)
		{
			List<Coroutine> due = new List<Coroutine>();
			foreach (MonoBehaviour b in ActiveComponents<MonoBehaviour>())
				foreach (Coroutine c in b.coroutines) if (phase(c.waitingFor) && Ready(c)) due.Add(c);
			foreach (Coroutine c in due)
				if (!c.done && !c.owner.destroyed && c.owner.coroutines.Contains(c)) Step(c);
		}

		internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> which)
		{
			foreach (Coroutine c in owner.coroutines.Where(x => which(x)).ToArray())
			{
				c.done = true;
				owner.coroutines.Remove(c);
			}
		}

		static void RunInvokes()
		{
			foreach (MonoBehaviour b in ActiveComponents<MonoBehaviour>())
				foreach (InvokeCall call in b.invokes.ToArray())
				{
					if (b.destroyed || call.due > Time.time) continue;
					b.invokes.Remove(call);
					CallMessage(b, call.method, null, false, true);
				}
		}

		// ---- levels ----

		internal static AsyncOperation RequestLevel(string name)
		{
			if (!HasLevel(name))
			{
				Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				return new AsyncOperation { finished = true };
			}
			pendingLevel = name;
			pendingLevelOperation = new AsyncOperation();
			loadingLevel = true;
			return pendingLevelOperation;
		}

		static void ProcessPendingLevel()
		{
			while (pendingLevel != null)
			{
				string name = pendingLevel;
				AsyncOperation op = pendingLevelOperation;
				pendingLevel = null;
				foreach (GameObject go in SceneObjects().ToArray())
					if (!go.destroyed && go.transform.parent == null && !go.keepOnLoad) DestroyNow(go);
				pendingAwake.Clear();
				Application.SetLoadedLevel(LevelName(LevelIndex(name)));
				Time.LevelLoaded();
				building = true;
				try { levels[name](); }
				catch (Exception e) { Debug.LogException(e); }
				finally { building = false; }
				AwakePending();
				// The index passed to OnLevelWasLoaded is the level's place in registration order,
				// where Unity passes its build settings index.
				int index = LevelIndex(name);
				foreach (MonoBehaviour b in ActiveComponents<MonoBehaviour>()) if (b.awoken) CallMessage(b, "OnLevelWasLoaded", index, true);
				loadingLevel = pendingLevel != null;
				op.finished = true;
			}
		}
	}
}
