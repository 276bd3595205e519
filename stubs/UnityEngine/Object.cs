// Stand-in for the Unity engine (version 4 API), not Unity's code: Object, GameObject, Component,
// Behaviour, MonoBehaviour and Transform, driven by the frame loop in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Object {
		string objName;
		internal bool destroyed;

		public virtual string name { get { return objName; } set { objName = value; } }

		static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static implicit operator bool(Object o) { return Alive(o); }
		public static bool operator ==(Object a, Object b) { return Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true; }
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			var src = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject copy = GameObject.Copy(src, null, map);
			copy.name = src.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (var pair in map) {
				var c = pair.Value as Component;
				if (c != null && !(c is Transform)) GameObject.Remap(c, map);
			}
			Engine.AwakeTree(copy);
			return map[original];
		}

		/// <summary>
		/// Only a GameObject is accepted: passing a Component throws InvalidCastException in this
		/// stub, where Unity destroys just that component.
		/// </summary>
		public static void Destroy(Object obj, float t = 0f) { Engine.Destroy((GameObject)obj, t); }

		public static void DontDestroyOnLoad(Object target) {
			var go = target as GameObject ?? ((Component)target).gameObject;
			go.transform.root.gameObject.keep = true;
		}

		public static T[] FindObjectsOfType<T>() where T : Object {
			var found = new List<T>();
			foreach (var go in Engine.Live())
				if (go.activeInHierarchy)
					foreach (var c in go.components) if (c is T) found.Add((T)(Object)c);
			return found.ToArray();
		}

		public static T FindObjectOfType<T>() where T : Object {
			var all = FindObjectsOfType<T>();
			return all.Length > 0 ? all[0] : null;
		}

		/// <summary>
		/// Compares references only, so a destroyed object does not equal null here, unlike Unity,
		/// whose Equals follows the same null rule as ==.
		/// </summary>
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }
		/// <summary>
		/// Gives the bare name, where Unity appends the type in parentheses.
		/// </summary>
		public override string ToString() { return name; }
	}

	public sealed class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal bool prefab, keep;
		bool active = true;
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; private set; }

		public GameObject(string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parentRaw == null || transform.parentRaw.gameObject.activeInHierarchy); } }
		internal bool IsPrefab { get { return transform.root.gameObject.prefab; } }

		public void SetActive(bool value) {
			if (active == value) return;
			active = value;
			if (value) Engine.AwakeTree(this);
			else Engine.StopCoroutines(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type) {
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.type) == null) AddComponent(r.type);
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			Engine.Awake(c);
			return c;
		}

		public Component GetComponent(Type type) {
			foreach (var c in components) if (type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public T GetComponentInChildren<T>() where T : Component {
			if (!activeInHierarchy) return null;
			var c = GetComponent<T>();
			foreach (var child in transform.children) if (c == null) c = child.gameObject.GetComponentInChildren<T>();
			return c;
		}

		public void SendMessage(string methodName, object value = null) { Engine.Send(this, methodName, true, value); }

		public static GameObject Find(string name) {
			// Matches the whole name only, where Unity also accepts a slash-separated path through
			// the hierarchy.
			foreach (var go in Engine.Live()) if (go.activeInHierarchy && go.name == name) return go;
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag) {
			// A tag that is not defined simply gives null in this stub, where Unity throws.
			foreach (var go in Engine.Live()) if (go.activeInHierarchy && go.tag == tag) return go;
			return null;
		}

		// Instantiate: the hierarchy and its components are copied, then references into the original
		// are pointed at the copy.
		internal static GameObject Copy(GameObject src, Transform parent, Dictionary<Object, Object> map) {
			var go = new GameObject(src.name) { tag = src.tag, layer = src.layer, active = src.active };
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.SetParentRaw(parent);
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localRotation = src.transform.localRotation;
			go.transform.localScale = src.transform.localScale;
			foreach (var c in src.components) {
				if (c is Transform) continue;
				// MemberwiseClone copies every field, private and non-serialized ones too, while
				// Unity's Instantiate copies only serialized fields; Remap then repoints Object
				// fields and Object arrays but not lists, which Unity also remaps.
				var copy = (Component)c.MemberwiseClone();
				copy.gameObject = go;
				copy.awoken = copy.started = false;
				copy.Cloned();
				go.components.Add(copy);
				map[c] = copy;
			}
			foreach (var child in src.transform.children) Copy(child.gameObject, go.transform, map);
			return go;
		}

		internal static void Remap(Component c, Dictionary<Object, Object> map) {
			for (var t = c.GetType(); t != typeof(Object); t = t.BaseType)
				foreach (var f in t.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly)) {
					object v = f.GetValue(c);
					var o = v as Object;
					if (o != null && map.TryGetValue(o, out var mapped)) f.SetValue(c, mapped);
					var arr = v as Object[];
					if (arr == null) continue;
					var copy = (Array)arr.Clone();
					for (int i = 0; i < arr.Length; i++) if (arr[i] != null && map.TryGetValue(arr[i], out var m)) copy.SetValue(m, i);
					f.SetValue(c, copy);
				}
		}
	}

	public class Component : Object {
		internal bool awoken, started;
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return gameObject.GetComponentInChildren<T>(); }

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		internal new object MemberwiseClone() { return base.MemberwiseClone(); }
		// A copy made by Instantiate gets its own state where a component holds a collection.
		internal virtual void Cloned() { }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		public Coroutine StartCoroutine(string methodName, object value = null) {
			var m = Engine.Method(GetType(), methodName);
			if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			var routine = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
			return Engine.Run(this, methodName, routine);
		}
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.Run(this, null, routine); }
		public void StopCoroutine(string methodName) { Engine.StopCoroutines(this, methodName); }
		public void StopAllCoroutines() { Engine.StopCoroutines(this, null); }
		public static void print(object message) { Debug.Log(message); }
	}

	public class Transform : Component {
		internal Transform parentRaw;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		internal void SetParentRaw(Transform value) {
			if (parentRaw != null) parentRaw.children.Remove(this);
			parentRaw = value;
			if (value != null) value.children.Add(this);
		}

		public Transform parent {
			get { return parentRaw; }
			set { Vector3 p = position; Quaternion r = rotation; SetParentRaw(value); position = p; rotation = r; }
		}
		public Transform root { get { return parentRaw == null ? this : parentRaw.root; } }

		public Vector3 position {
			// Parent scale is ignored here, unlike Unity, where a parent's localScale also scales
			// the child's offset.
			get { return parentRaw == null ? localPosition : parentRaw.position + parentRaw.rotation * localPosition; }
			set { localPosition = parentRaw == null ? value : Quaternion.Inverse(parentRaw.rotation) * (value - parentRaw.position); }
		}
		public Quaternion rotation {
			get { return parentRaw == null ? localRotation : parentRaw.rotation * localRotation; }
			set { localRotation = parentRaw == null ? value : Quaternion.Inverse(parentRaw.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public void Rotate(Vector3 axis, float angle) { localRotation = localRotation * Quaternion.AngleAxis(angle, axis); }

		public Transform Find(string name) {
			// Looks only at direct children by exact name, where Unity also follows a
			// slash-separated path.
			foreach (var c in children) if (c.name == name) return c;
			return null;
		}
		public Transform FindChild(string name) { return Find(name); }

		public bool IsChildOf(Transform parent) {
			for (var t = this; t != null; t = t.parentRaw) if (t == parent) return true;
			return false;
		}
	}
}
