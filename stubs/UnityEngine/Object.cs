// Stand-in for the engine's (UnityEngine) object model: Object, GameObject, Component, Transform,
// Behaviour, MonoBehaviour, ScriptableObject, with the engine's life-cycle messages and the
// placeholder rule for scene objects (../shared/standin.md).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Imitates Unity's scene object model in memory. Every Object gets an id from a static
	/// counter, and once it is flagged destroyed it compares equal to null. Each GameObject
	/// registers itself with Engine when it is built and adds its Transform as its first component.
	/// Transform keeps parent and child lists and works out world values from the local ones. A
	/// Coroutine runs its routine up to the next yield and is resumed later through the static
	/// order list that the frame loop walks.
	/// </summary>
	public enum HideFlags { None = 0, HideInHierarchy = 1, DontSave = 52, HideAndDontSave = 61 }

	public class Object
	{
		static int nextID = 1;
		readonly int instanceID = nextID++;
		internal bool destroyed;
		string objectName = "";

		public virtual string name { get => objectName; set => objectName = value; }
		public HideFlags hideFlags;
		public override string ToString() => name + " (" + GetType().Name + ")";

		static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
		public static bool operator ==(Object a, Object b)
		{
			bool la = Alive(a), lb = Alive(b);
			if (!la || !lb) return la == lb;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => Alive(o);
		public override bool Equals(object o) => o is Object u ? this == u : o == null && !Alive(this);
		public override int GetHashCode() => instanceID;

		public static void Destroy(Object obj) => Destroy(obj, 0f);
		public static void Destroy(Object obj, float t)
		{
			if (!Alive(obj)) return;
			Engine.QueueDestroy(obj, Time.time + t);
		}
		public static void DestroyImmediate(Object obj) => Engine.DestroyNow(obj);
		public static void DontDestroyOnLoad(Object target)
		{
			var go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.keptOnLoad = true;
		}

		public static T Instantiate<T>(T original) where T : Object => (T)Engine.Clone(original, null, false, null, null);
		public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Engine.Clone(original, parent, false, null, null);
		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => (T)Engine.Clone(original, parent, worldPositionStays, null, null);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Engine.Clone(original, null, true, position, rotation);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => (T)Engine.Clone(original, parent, true, position, rotation);
		public static Object Instantiate(Object original) => Engine.Clone(original, null, false, null, null);

		public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
		public static T FindObjectOfType<T>(bool includeInactive) where T : Object => FindObjectsOfType<T>(includeInactive).FirstOrDefault();
		public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType<T>(false);
		public static T[] FindObjectsOfType<T>(bool includeInactive) where T : Object
		{
			var list = new List<T>();
			foreach (var go in Engine.AllObjects())
			{
				if (!includeInactive && !go.activeInHierarchy) continue;
				if (go is T g) list.Add(g);
				foreach (var c in go.components) if (c is T t && !c.destroyed) list.Add(t);
			}
			return list.ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfValue = true;
		internal bool keptOnLoad;
		internal bool isSceneObject;
		public string tag = "Untagged";
		public int layer;
		Transform transformValue;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, false) { }
		public GameObject(string name, params Type[] types) : this(name, false)
		{
			foreach (var t in types) AddComponent(t);
		}
		internal GameObject(string name, bool sceneObject)
		{
			this.name = name;
			isSceneObject = sceneObject;
			transformValue = new Transform();
			transformValue.Attach(this);
			components.Add(transformValue);
			Engine.Register(this);
		}

		public Transform transform => transformValue;
		public GameObject gameObject => this;
		public bool activeSelf => activeSelfValue;
		public bool activeInHierarchy => !destroyed && activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		/// <summary>
		/// Gives the active scene for every object, where Unity gives the scene the object belongs
		/// to, so an object kept with DontDestroyOnLoad still reports the active scene here.
		/// </summary>
		public SceneManagement.Scene scene => SceneManagement.SceneManager.GetActiveScene();
		public bool CompareTag(string t) => tag == t;

		public void SetActive(bool value)
		{
			if (activeSelfValue == value) return;
			bool was = activeInHierarchy;
			activeSelfValue = value;
			Engine.ActiveChanged(this, was);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type)
		{
			// [RequireComponent] on the type is not read here, while Unity adds the required
			// components along with it.
			var c = (Component)Activator.CreateInstance(type, true);
			c.Attach(this);
			Engine.InitSerializedFields(c, isSceneObject);
			components.Add(c);
			if (activeInHierarchy) Engine.Wake(c);
			return c;
		}

		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		public Component GetComponent(Type type)
		{
			foreach (var c in components)
				if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			// Scene objects stand for what a scene would hold: a component asked for is there.
			if (isSceneObject && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && !destroyed)
				return AddComponent(type);
			return null;
		}
		public bool TryGetComponent<T>(out T component)
		{
			component = default;
			foreach (var c in components)
				if (!c.destroyed && c is T t) { component = t; return true; }
			return false;
		}
		public T[] GetComponents<T>() => components.Where(c => !c.destroyed).OfType<T>().ToArray();
		public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
		public T GetComponentInChildren<T>(bool includeInactive) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
		public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			var list = new List<T>();
			Collect(this, includeInactive, list);
			return list.ToArray();
		}
		static void Collect<T>(GameObject go, bool includeInactive, List<T> list)
		{
			if (!includeInactive && !go.activeInHierarchy) return;
			foreach (var c in go.components) if (!c.destroyed && c is T t) list.Add(t);
			foreach (var child in go.transform.children.ToArray()) Collect(child.gameObject, includeInactive, list);
		}
		public T GetComponentInParent<T>() => GetComponentsInParent<T>().FirstOrDefault();
		public T[] GetComponentsInParent<T>(bool includeInactive = false)
		{
			var list = new List<T>();
			for (var t = transform; t != null; t = t.parent)
				if (includeInactive || t.gameObject.activeInHierarchy)
					foreach (var c in t.gameObject.components) if (!c.destroyed && c is T x) list.Add(x);
			return list.ToArray();
		}

		public void SendMessage(string method) => Engine.Send(this, method);

		/// <summary>Finds an active object by name or "A/B" path; an object that no scene nor code made
		/// is made as a blank placeholder (the scenes are not part of the sources).</summary>
		public static GameObject Find(string path)
		{
			string[] parts = path.Trim('/').Split('/');
			foreach (var root in Engine.Roots())
			{
				var found = FindDown(root.transform, parts, 0);
				if (found != null) return found.gameObject;
			}
			if (Engine.Roots().Any(r => FindDown(r.transform, parts, 0, true) != null))
				return null;
			// Unity returns null when no object matches; here each part of the path reuses an
			// existing root or child of that name or is made as a placeholder, so Find("UI/Menu")
			// with a root "UI" but no child "Menu" makes "Menu" under "UI".
			Transform parent = null;
			foreach (var part in parts)
			{
				Transform next = parent == null
					? Engine.Roots().FirstOrDefault(r => r.name == part)?.transform
					: parent.children.FirstOrDefault(c => c.name == part);
				if (next == null) next = Engine.MakePlaceholder(part, parent).transform;
				parent = next;
			}
			return parent.gameObject;
		}
		static Transform FindDown(Transform t, string[] parts, int i, bool includeInactive = false)
		{
			if (!includeInactive && !t.gameObject.activeInHierarchy) return null;
			if (t.name == parts[i])
			{
				if (i == parts.Length - 1) return t;
				foreach (var c in t.children) { var f = FindDown(c, parts, i + 1, includeInactive); if (f != null) return f; }
				return null;
			}
			if (i == 0 && parts.Length == 1)
				foreach (var c in t.children) { var f = FindDown(c, parts, 0, includeInactive); if (f != null) return f; }
			return null;
		}
	}

	public class Component : Object
	{
		GameObject owner;
		internal void Attach(GameObject go) { owner = go; }
		public GameObject gameObject => owner;
		public Transform transform => owner?.transform;
		public override string name { get => owner?.name; set { if (owner != null) owner.name = value; } }
		public string tag { get => owner.tag; set => owner.tag = value; }
		public bool CompareTag(string t) => owner.tag == t;

		public T GetComponent<T>() => owner.GetComponent<T>();
		public Component GetComponent(Type type) => owner.GetComponent(type);
		public bool TryGetComponent<T>(out T component) => owner.TryGetComponent(out component);
		public T[] GetComponents<T>() => owner.GetComponents<T>();
		public T GetComponentInChildren<T>() => owner.GetComponentInChildren<T>();
		public T GetComponentInChildren<T>(bool includeInactive) => owner.GetComponentInChildren<T>(includeInactive);
		public T[] GetComponentsInChildren<T>() => owner.GetComponentsInChildren<T>();
		public T[] GetComponentsInChildren<T>(bool includeInactive) => owner.GetComponentsInChildren<T>(includeInactive);
		public T GetComponentInParent<T>() => owner.GetComponentInParent<T>();
		public T[] GetComponentsInParent<T>(bool includeInactive = false) => owner.GetComponentsInParent<T>(includeInactive);
		public void SendMessage(string method) => owner.SendMessage(method);
	}

	public class Behaviour : Component
	{
		bool enabledValue = true;
		public bool enabled
		{
			get => enabledValue;
			set
			{
				if (enabledValue == value) return;
				enabledValue = value;
				if (gameObject != null && gameObject.activeInHierarchy) Engine.EnabledChanged(this, value);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		internal readonly List<Coroutine> coroutines = new List<Coroutine>();

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			var co = new Coroutine(this, routine);
			coroutines.Add(co);
			co.MoveNext();
			return co;
		}
		public void StopCoroutine(Coroutine co) { if (co != null) co.Stop(); }
		public void StopCoroutine(IEnumerator routine) { foreach (var c in coroutines.ToArray()) if (c.Runs(routine)) c.Stop(); }
		public void StopAllCoroutines() { foreach (var c in coroutines.ToArray()) c.Stop(); }
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
		public static ScriptableObject CreateInstance(Type type)
		{
			var so = (ScriptableObject)Activator.CreateInstance(type, true);
			Engine.InitSerializedFields(so, false);
			return so;
		}
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform parentValue;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent { get => parentValue; set => SetParent(value, true); }
		public Transform root { get { var t = this; while (t.parentValue != null) t = t.parentValue; return t; } }
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		public int GetSiblingIndex() => parentValue != null ? parentValue.children.IndexOf(this) : Engine.Roots().IndexOf(gameObject);
		/// <summary>
		/// Does nothing on a root object, where Unity reorders the roots of the scene.
		/// </summary>
		public void SetSiblingIndex(int index) { if (parentValue == null) return; parentValue.children.Remove(this); parentValue.children.Insert(Mathf.Clamp(index, 0, parentValue.children.Count), this); }
		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

		public void SetParent(Transform p) => SetParent(p, true);
		public void SetParent(Transform p, bool worldPositionStays)
		{
			Vector3 pos = position; Quaternion rot = rotation; Vector3 scale = lossyScale;
			bool was = gameObject.activeInHierarchy;
			if (parentValue != null) parentValue.children.Remove(this);
			else Engine.Unroot(gameObject);
			parentValue = p;
			if (p != null) p.children.Add(this);
			else Engine.Root(gameObject);
			if (worldPositionStays)
			{
				position = pos; rotation = rot;
				Vector3 ps = p != null ? p.lossyScale : Vector3.one;
				localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			}
			Engine.ActiveChanged(gameObject, was);
		}
		static float Div(float a, float b) => b == 0 ? 0 : a / b;

		/// <summary>Finds a child by name or "A/B" path, inactive ones too; one that no scene nor code made is
		/// made as a blank placeholder (the scenes are not part of the sources).</summary>
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (var part in path.Split('/'))
			{
				Transform next = t.children.FirstOrDefault(c => c.name == part);
				// Unity returns null for a missing child; here the child is made instead.
				if (next == null) next = Engine.MakePlaceholder(part, t).transform;
				t = next;
			}
			return t;
		}

		public Vector3 lossyScale => parentValue == null ? localScale : Vector3.Scale(parentValue.lossyScale, localScale);
		public Vector3 position
		{
			get => parentValue == null ? localPosition : parentValue.TransformPoint(localPosition);
			set => localPosition = parentValue == null ? value : parentValue.InverseTransformPoint(value);
		}
		public Quaternion rotation
		{
			get => parentValue == null ? localRotation : parentValue.rotation * localRotation;
			set => localRotation = parentValue == null ? value : Quaternion.Inverse(parentValue.rotation) * value;
		}
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
		public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }
		public Vector3 up => rotation * Vector3.up;
		public Vector3 right => rotation * Vector3.right;

		public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
		public Vector3 InverseTransformPoint(Vector3 p) => Unscale(Quaternion.Inverse(rotation) * (p - position));
		public Vector3 TransformVector(Vector3 v) => rotation * Vector3.Scale(lossyScale, v);
		public Vector3 InverseTransformVector(Vector3 v) => Unscale(Quaternion.Inverse(rotation) * v);
		Vector3 Unscale(Vector3 v) { var s = lossyScale; return new Vector3(Div(v.x, s.x), Div(v.y, s.y), Div(v.z, s.z)); }

		public void LookAt(Transform target) => LookAt(target.position);
		public void LookAt(Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - position);
		public void LookAt(Vector3 worldPosition, Vector3 worldUp) => rotation = Quaternion.LookRotation(worldPosition - position, worldUp);
		public void Rotate(Vector3 euler) => localRotation = localRotation * Quaternion.Euler(euler);
		public void Rotate(Vector3 euler, Space relativeTo) { if (relativeTo == Space.Self) Rotate(euler); else rotation = Quaternion.Euler(euler) * rotation; }
		public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));
		public void Rotate(Vector3 axis, float angle) => localRotation = localRotation * Quaternion.AngleAxis(angle, axis);
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta = new Vector2(100, 100);
		/// <summary>
		/// anchorMin, anchorMax, offsetMin and offsetMax are plain fields that default to zero and
		/// move nothing, where in Unity the anchors start at the centre and the offsets follow from
		/// sizeDelta and the anchors.
		/// </summary>
		public Vector2 anchorMin, anchorMax, pivot = new Vector2(0.5f, 0.5f), offsetMin, offsetMax;
		/// <summary>
		/// Built from sizeDelta and pivot only, while Unity also takes the anchors and the parent's
		/// size; with the defaults of 100 by 100 and pivot 0.5 this gives x -50, y -50, width 100,
		/// height 100.
		/// </summary>
		public Rect rect => new Rect(-sizeDelta.x * pivot.x, -sizeDelta.y * pivot.y, sizeDelta.x, sizeDelta.y);
	}

	public class Coroutine : YieldInstruction
	{
		readonly MonoBehaviour owner;
		readonly IEnumerator routine;
		object waitingFor;
		Coroutine child;
		float resumeAt;
		int lastFrame = -1;
		public bool done { get; private set; }

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			this.routine = routine;
		}
		internal bool Runs(IEnumerator r) => routine == r;
		internal void Stop() { done = true; owner.coroutines.Remove(this); order.Remove(this); child?.Stop(); }

		/// <summary>The routines that wait, in the order in which they last yielded: the frame loop resumes
		/// them in this order, as the engine does.</summary>
		internal static readonly List<Coroutine> order = new List<Coroutine>();
		Coroutine parent;
		void Yielded() { order.Remove(this); order.Add(this); }

		bool Waiting()
		{
			switch (waitingFor)
			{
				case null: return false;
				case WaitForSeconds _: return Time.time < resumeAt;
				case WaitForSecondsRealtime _: return Time.realtimeSinceStartup < resumeAt;
				case Coroutine c: return !c.done;
				case CustomYieldInstruction cy: return cy.keepWaiting;
				case AsyncOperation op: return !op.isDone;
				default: return false;
			}
		}

		/// <summary>Runs the routine up to its next wait; called by the frame loop.</summary>
		internal void MoveNext()
		{
			if (done || lastFrame == Time.frameCount || Waiting()) return;
			lastFrame = Time.frameCount;
			waitingFor = null;
			while (true)
			{
				bool more;
				try { more = routine.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); Stop(); return; }
				if (done) return;
				if (!more) break;
				object y = routine.Current;
				// A nested routine runs as a coroutine of its own, started now, as in the engine; its caller
				// goes on in the frame in which it ends.
				if (y is IEnumerator nested)
				{
					child = new Coroutine(owner, nested) { parent = this };
					owner.coroutines.Add(child);
					child.MoveNext();
					if (child.done) continue;
					waitingFor = child;
					Yielded();
					return;
				}
				waitingFor = y;
				if (y is WaitForSeconds ws) resumeAt = Time.time + ws.seconds;
				else if (y is WaitForSecondsRealtime wr) resumeAt = Time.realtimeSinceStartup + wr.seconds;
				Yielded();
				return;
			}
			Stop();
			if (parent != null && parent.waitingFor == this) parent.MoveNext();
		}
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction { internal readonly float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
	public class WaitForSecondsRealtime : YieldInstruction { internal readonly float seconds; public WaitForSecondsRealtime(float time) { seconds = time; } }
	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current => null;
		public bool MoveNext() => keepWaiting;
		public void Reset() { }
	}
	public sealed class WaitUntil : CustomYieldInstruction
	{
		readonly Func<bool> predicate;
		public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
		public override bool keepWaiting => !predicate();
	}
	public sealed class WaitWhile : CustomYieldInstruction
	{
		readonly Func<bool> predicate;
		public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
		public override bool keepWaiting => predicate();
	}
}
