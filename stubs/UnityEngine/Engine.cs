// Stand-in for the engine's (UnityEngine) player loop. Engine is the stand-in's own entry, not the
// engine's API: the host (example/ or a test) drives frames with it, presses keys, clicks objects and
// is told when the game asks for another scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
	public static class Engine
	{
		static readonly List<GameObject> roots = new List<GameObject>();
		static readonly List<(Object obj, float at)> destroyQueue = new List<(Object, float)>();
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
		static string pendingScene;
		static AsyncOperation pendingOperation;

		/// <summary>Called with the scene name when the game loads a scene; the host builds it.</summary>
		public static Action<string> sceneLoader;
		/// <summary>Run every frame after the coroutines and before LateUpdate (the DOTween stand-in).</summary>
		internal static Action<float> frameHooks;
		/// <summary>Run by Reset (the DOTween stand-in kills its tweens).</summary>
		internal static Action resetHooks;

		/// <summary>Continuations of the game's async methods run in the frame loop on the host's thread,
		/// as the engine's own synchronization context does.</summary>
		sealed class FrameContext : SynchronizationContext
		{
			readonly Queue<(SendOrPostCallback callback, object state)> queue = new Queue<(SendOrPostCallback, object)>();
			public override void Post(SendOrPostCallback d, object state) { lock (queue) queue.Enqueue((d, state)); }
			public override void Send(SendOrPostCallback d, object state) => d(state);
			internal void Run()
			{
				while (true)
				{
					(SendOrPostCallback callback, object state) item;
					lock (queue) { if (queue.Count == 0) return; item = queue.Dequeue(); }
					try { item.callback(item.state); }
					catch (Exception e) { Debug.LogException(e); }
				}
			}
		}
		static FrameContext context = new FrameContext();
		static void UseContext()
		{
			if (SynchronizationContext.Current != context) SynchronizationContext.SetSynchronizationContext(context);
		}

		internal static List<GameObject> Roots() => roots;
		internal static IEnumerable<GameObject> AllObjects()
		{
			var stack = new Stack<Transform>(roots.Select(r => r.transform).Reverse());
			var list = new List<GameObject>();
			while (stack.Count > 0)
			{
				var t = stack.Pop();
				list.Add(t.gameObject);
				for (int i = t.children.Count - 1; i >= 0; i--) stack.Push(t.children[i]);
			}
			return list;
		}
		internal static void Register(GameObject go) { UseContext(); roots.Add(go); }
		internal static void Root(GameObject go) { if (!roots.Contains(go)) roots.Add(go); }
		internal static void Unroot(GameObject go) { roots.Remove(go); }

		/// <summary>Makes an object that a scene holds, with the placeholder rule for its components.</summary>
		public static GameObject CreateSceneObject(string name, Transform parent = null)
		{
			var go = new GameObject(name, true);
			if (parent != null) go.transform.SetParent(parent, false);
			return go;
		}
		internal static GameObject MakePlaceholder(string name, Transform parent) => CreateSceneObject(name, parent);

		// Life cycle -------------------------------------------------------------------------------

		internal static void Send(Object target, string message)
		{
			if (target.destroyed) return;
			var type = target.GetType();
			if (!messages.TryGetValue((type, message), out var m))
			{
				for (var t = type; t != null && m == null; t = t.BaseType)
					m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				messages[(type, message)] = m;
			}
			if (m == null) return;
			try
			{
				var r = m.Invoke(target, null);
				// Here any message method that returns an IEnumerator runs as a coroutine, and
				// only while its object is active.
				if (r is IEnumerator e && target is MonoBehaviour mb) StartRoutine(mb, e);
			}
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
		}
		static void StartRoutine(MonoBehaviour mb, IEnumerator e) { if (mb.gameObject.activeInHierarchy) mb.StartCoroutine(e); }
		internal static void Send(GameObject go, string message)
		{
			foreach (var c in go.components.ToArray()) if (c is MonoBehaviour) Send(c, message);
		}

		internal static void Wake(Component c)
		{
			if (!(c is MonoBehaviour mb)) return;
			if (!mb.awoken) { mb.awoken = true; Send(mb, "Awake"); }
			if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Send(mb, "OnEnable");
		}

		internal static void ActiveChanged(GameObject go, bool wasActive)
		{
			bool now = go.activeInHierarchy;
			if (now == wasActive) return;
			foreach (var t in Subtree(go.transform))
			{
				if (!t.gameObject.activeSelf && t != go.transform) continue;
				foreach (var c in t.gameObject.components.ToArray())
				{
					if (now) Wake(c);
					else if (c is MonoBehaviour mb)
					{
						mb.StopAllCoroutines();
						if (mb.enabled && mb.awoken) Send(mb, "OnDisable");
					}
				}
			}
		}
		static IEnumerable<Transform> Subtree(Transform t)
		{
			yield return t;
			foreach (var c in t.children.ToArray())
				if (c.gameObject.activeSelf)
					foreach (var d in Subtree(c)) yield return d;
		}
		internal static void EnabledChanged(Behaviour b, bool value)
		{
			if (!(b is MonoBehaviour mb)) return;
			if (value) Wake(mb);
			else Send(mb, "OnDisable");
		}

		internal static void QueueDestroy(Object obj, float at) => destroyQueue.Add((obj, at));
		internal static void DestroyNow(Object obj)
		{
			if (obj == null) return;
			if (obj is GameObject go)
			{
				foreach (var child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				bool active = go.activeInHierarchy;
				foreach (var c in go.components.ToArray())
					if (c is MonoBehaviour mb)
					{
						mb.StopAllCoroutines();
						if (active && mb.enabled && mb.awoken) Send(mb, "OnDisable");
						if (mb.awoken) Send(mb, "OnDestroy");
					}
				foreach (var c in go.components) c.destroyed = true;
				if (go.transform.parentValue != null) go.transform.parentValue.children.Remove(go.transform);
				roots.Remove(go);
				go.destroyed = true;
			}
			else if (obj is Component c)
			{
				if (c is Transform) return;
				if (c is MonoBehaviour mb)
				{
					mb.StopAllCoroutines();
					if (mb.gameObject.activeInHierarchy && mb.enabled && mb.awoken) Send(mb, "OnDisable");
					if (mb.awoken) Send(mb, "OnDestroy");
				}
				c.gameObject.components.Remove(c);
				c.destroyed = true;
			}
			else obj.destroyed = true;
		}

		// Frame loop -------------------------------------------------------------------------------

		/// <summary>Runs one frame of dt seconds of game time.</summary>
		public static void Step(float dt)
		{
			UseContext();
			Time.Advance(dt);
			var all = AllObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
			foreach (var mb in all)
				if (!mb.started && mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) { mb.started = true; Send(mb, "Start"); }
			foreach (var mb in all)
				if (mb.started && mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Send(mb, "Update");
			foreach (var co in Coroutine.order.ToArray()) co.MoveNext();
			// Continuations posted by async methods run here, after the coroutines and before the
			// frame hooks and LateUpdate.
			context.Run();
			frameHooks?.Invoke(Time.deltaTime);
			foreach (var mb in all)
				if (mb.started && mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Send(mb, "LateUpdate");
			foreach (var d in destroyQueue.ToArray())
				if (d.at <= Time.time) { destroyQueue.Remove(d); DestroyNow(d.obj); }
			Input.EndFrame();
			// A scene asked for during a frame is loaded at the frame's end, so that frame's
			// LateUpdate and due destroys still see the old scene.
			if (pendingScene != null) LoadPending();
		}

		/// <summary>Runs frames of dt seconds until the given game time has passed.</summary>
		public static void Run(float seconds, float dt = 1f / 30f)
		{
			// Half a step of slack absorbs float drift: Run(1) from time 0 with dt 1/30 stops once
			// time reaches about 0.983, which takes 30 frames.
			float end = Time.time + seconds - dt / 2;
			while (Time.time < end) Step(dt);
		}

		/// <summary>Sends the engine's mouse messages for a click on an object (its collider): down, then up.</summary>
		public static void Click(GameObject go)
		{
			PressMouse(go);
			ReleaseMouse();
		}

		static GameObject pressed;
		/// <summary>Presses the mouse button and holds it until ReleaseMouse; the object gets OnMouseDown only
		/// if it is active and has an enabled collider, otherwise the press falls on nothing. The host
		/// moves the pointer by setting Input.mousePosition.</summary>
		public static void PressMouse(GameObject go)
		{
			Input.mouseButtons[0] = true;
			Input.mouseDown[0] = true;
			// No ray is cast, so the pointer position and any object in front play no part. The
			// engine instead picks the nearest collider under the pointer.
			pressed = go.activeInHierarchy && go.components.OfType<Collider>().Any(c => c.enabled) ? go : null;
			if (pressed != null) Send(go, "OnMouseDown");
			else Debug.Log("[engine] \"" + go.name + "\" is inactive or has no enabled collider: the mouse does not reach it");
		}

		/// <summary>Releases the mouse button held on an object (OnMouseUp, OnMouseUpAsButton).</summary>
		public static void ReleaseMouse()
		{
			Input.mouseButtons[0] = false;
			Input.mouseUp[0] = true;
			if (pressed == null) return;
			Send(pressed, "OnMouseUp");
			Send(pressed, "OnMouseUpAsButton");
			pressed = null;
		}

		/// <summary>Presses a key for this frame (GetKeyDown) and releases it after the next frame.</summary>
		public static void PressKey(KeyCode key) => Input.Press(key);

		internal static void RequestScene(string name, AsyncOperation op)
		{
			pendingScene = name;
			pendingOperation = op;
		}
		static void LoadPending()
		{
			string name = pendingScene;
			pendingScene = null;
			// Only roots marked to be kept survive the load, and delayed destroys queued in the
			// old scene are dropped.
			foreach (var go in roots.ToArray()) if (!go.keptOnLoad) DestroyNow(go);
			destroyQueue.Clear();
			SceneManagement.SceneManager.active = new SceneManagement.Scene(name);
			Time.levelLoadTime = Time.time;
			Debug.Log("[engine] scene loaded: " + name);
			sceneLoader?.Invoke(name);
			if (pendingOperation != null) pendingOperation.isDone = true;
		}

		/// <summary>Destroys every object and resets time and input: a fresh engine for the next test.</summary>
		public static void Reset()
		{
			foreach (var go in roots.ToArray()) DestroyNow(go);
			roots.Clear();
			destroyQueue.Clear();
			pendingScene = null;
			SceneManagement.SceneManager.active = new SceneManagement.Scene("");
			Time.Reset();
			Input.Reset();
			pressed = null;
			context = new FrameContext();
			UseContext();
			resetHooks?.Invoke();
			sceneLoader = null;
		}

		// Serialized fields -----------------------------------------------------------------------

		internal static void InitSerializedFields(object target, bool sceneObject) => FillFields(target, sceneObject, 0);

		/// <summary>Gives each empty serialized field the value a scene with nothing set leaves there.</summary>
		static void FillFields(object target, bool sceneObject, int depth)
		{
			// Only fields that are still null are filled, so values set by field initializers or
			// by the host stay.
			for (var t = target.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject) && t != typeof(object); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!IsSerialized(f) || f.GetValue(target) != null) continue;
					var v = DefaultFor(f.FieldType, sceneObject, depth);
					if (v != null) f.SetValue(target, v);
				}
		}
		internal static bool IsSerialized(FieldInfo f)
		{
			if (f.IsInitOnly || f.IsLiteral || f.IsNotSerialized) return false;
			return f.IsPublic || f.GetCustomAttributes(typeof(SerializeField), true).Length > 0;
		}
		static object DefaultFor(Type type, bool sceneObject, int depth)
		{
			if (type == typeof(string)) return "";
			if (type.IsArray) return Array.CreateInstance(type.GetElementType(), 0);
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(type);
			if (typeof(Object).IsAssignableFrom(type))
			{
				// Assets (sprites, textures, materials, clips, ...) are blank placeholders in a scene;
				// references to objects and components are left empty.
				if (!sceneObject || typeof(Component).IsAssignableFrom(type) || type == typeof(GameObject) || type.IsAbstract
					|| typeof(ScriptableObject).IsAssignableFrom(type) || type.GetConstructor(Type.EmptyTypes) == null)
					return null;
				var asset = (Object)Activator.CreateInstance(type);
				asset.name = "placeholder";
				return asset;
			}
			// Nesting stops at four levels here, while the engine's serializer goes ten deep.
			if (type.IsClass && depth < 4 && type.IsSerializable && !type.IsAbstract && type.GetConstructor(Type.EmptyTypes) != null
				&& !typeof(Delegate).IsAssignableFrom(type) && (!type.IsGenericType || typeof(Events.UnityEventBase).IsAssignableFrom(type)))
			{
				var o = Activator.CreateInstance(type);
				FillFields(o, sceneObject, depth + 1);
				return o;
			}
			return null;
		}

		// Instantiate ------------------------------------------------------------------------------

		internal static Object Clone(Object original, Transform parent, bool worldPositionStays, Vector3? position, Quaternion? rotation)
		{
			if (original is GameObject go) return CloneObject(go, parent, worldPositionStays, position, rotation);
			if (original is Component c) return CloneObject(c.gameObject, parent, worldPositionStays, position, rotation).GetComponent(c.GetType());
			var copy = (Object)CloneFields(original, new Dictionary<object, object>());
			copy.name = original.name + "(Clone)";
			return copy;
		}

		static GameObject CloneObject(GameObject original, Transform parent, bool worldPositionStays, Vector3? position, Quaternion? rotation)
		{
			var map = new Dictionary<object, object>();
			var copy = CopyTree(original, map);
			copy.name = original.name + "(Clone)";
			foreach (var pair in map.ToList())
				if (pair.Key is Component src && !(src is Transform))
					RemapFields(src, (Component)pair.Value, map);
			copy.transform.parentValue = null;
			if (parent != null) copy.transform.SetParent(parent, worldPositionStays);
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			// The copy's Awake and OnEnable are sent only after its fields are remapped and it is
			// parented and placed, and only if it is active.
			if (copy.activeInHierarchy) ActiveChanged(copy, false);
			return copy;
		}
		static GameObject CopyTree(GameObject original, Dictionary<object, object> map)
		{
			var copy = new GameObject(original.name, original.isSceneObject);
			copy.activeSelfValue = original.activeSelfValue;
			copy.tag = original.tag;
			copy.layer = original.layer;
			map[original] = copy;
			var t = copy.transform;
			t.localPosition = original.transform.localPosition;
			t.localRotation = original.transform.localRotation;
			t.localScale = original.transform.localScale;
			map[original.transform] = t;
			foreach (var c in original.components)
			{
				if (c is Transform) continue;
				var cc = (Component)Activator.CreateInstance(c.GetType(), true);
				cc.Attach(copy);
				copy.components.Add(cc);
				map[c] = cc;
			}
			foreach (var child in original.transform.children)
			{
				var cc = CopyTree(child.gameObject, map);
				roots.Remove(cc);
				cc.transform.parentValue = t;
				t.children.Add(cc.transform);
			}
			return copy;
		}
		static void RemapFields(object src, object dst, Dictionary<object, object> map)
		{
			for (var t = src.GetType(); t != null && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (t == typeof(MonoBehaviour)) continue;
					f.SetValue(dst, CopyValue(f.GetValue(src), map));
				}
			if (src is Behaviour b) ((Behaviour)dst).enabled = b.enabled;
		}
		static object CopyValue(object v, Dictionary<object, object> map)
		{
			if (v == null) return null;
			if (map.TryGetValue(v, out var mapped)) return mapped;
			if (v is Object || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum || v is Delegate) return v;
			if (v is IList list && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				var l = (IList)Activator.CreateInstance(v.GetType());
				foreach (var e in list) l.Add(CopyValue(e, map));
				return l;
			}
			if (v is Array arr)
			{
				var a = Array.CreateInstance(arr.GetType().GetElementType(), arr.Length);
				for (int i = 0; i < arr.Length; i++) a.SetValue(CopyValue(arr.GetValue(i), map), i);
				return a;
			}
			if (v.GetType().IsSerializable && !v.GetType().IsValueType) return CloneFields(v, map);
			return v;
		}
		static object CloneFields(object src, Dictionary<object, object> map)
		{
			var copy = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(src.GetType());
			map[src] = copy;
			for (var t = src.GetType(); t != null && t != typeof(object); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					f.SetValue(copy, f.Name.Contains("instanceID") ? f.GetValue(src) : CopyValue(f.GetValue(src), map));
			return copy;
		}
	}

	public static class Time
	{
		public static float time { get; private set; }
		public static float unscaledTime { get; private set; }
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		/// <summary>
		/// Step never sends FixedUpdate, so this value drives nothing here, unlike in the engine.
		/// </summary>
		public static float fixedDeltaTime = 0.02f;
		public static float timeScale = 1f;
		public static int frameCount { get; private set; }
		/// <summary>
		/// Follows the stepped unscaled time, not the wall clock.
		/// </summary>
		public static float realtimeSinceStartup => unscaledTime;
		internal static float levelLoadTime;
		public static float timeSinceLevelLoad => time - levelLoadTime;
		internal static void Advance(float dt)
		{
			unscaledDeltaTime = dt;
			// No upper limit is put on dt, unlike the engine's maximum delta. A timeScale of 0
			// freezes time and deltaTime, while the unscaled values and frameCount still advance.
			deltaTime = dt * timeScale;
			unscaledTime += dt;
			time += deltaTime;
			frameCount++;
		}
		internal static void Reset() { time = unscaledTime = deltaTime = unscaledDeltaTime = levelLoadTime = 0; frameCount = 0; timeScale = 1; }
	}
}
