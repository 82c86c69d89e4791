// Stand-in for the Unity engine (not Unity's code): the object tree, components, frames and prefabs,
// with only the members that the scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object {
		internal bool destroyed;
		public virtual string name { get; set; }

		static bool isNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
		public static implicit operator bool(Object o) => !isNull(o);
		public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || (isNull(a) && isNull(b));
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => base.Equals(o);
		public override int GetHashCode() => base.GetHashCode();

		public static void Destroy(Object obj, float t = 0f) => Engine.pending.Add((obj, t));

		public static Object Instantiate(Object original, Transform parent) {
			var src = (GameObject)original;
			var ob = new GameObject(src.name + "(Clone)");
			// Only the component types are copied, each with default field values, and no children
			// are copied; Unity clones the whole hierarchy along with its field values.
			foreach (var c in src.components.Skip(1)) ob.add(c.GetType());
			foreach (var c in ob.components.ToArray()) Engine.call(c, "Awake");
			ob.transform.SetParent(parent);
			ob.transform.localPosition = src.transform.localPosition;
			ob.transform.localRotation = src.transform.localRotation;
			return ob;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) {
			var ob = (GameObject)Instantiate(original, parent);
			ob.transform.SetPositionAndRotation(position, rotation);
			return ob;
		}

		public static T[] FindObjectsOfType<T>() where T : Object =>
			Engine.scene.SelectMany(g => g.components).OfType<T>().Where(c => c).ToArray();
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		public Transform transform => (Transform)components[0];
		public bool active { get; private set; } = true;

		public GameObject(string name) : this(name, true) { }

		internal GameObject(string name, bool inScene) {
			this.name = name;
			add(typeof(Transform));
			if (inScene) Engine.scene.Add(this);
		}

		internal Component add(Type type) {
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T AddComponent<T>() where T : Component {
			var c = add(typeof(T));
			Engine.call(c, "Awake");
			return (T)c;
		}

		public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

		/// <summary>
		/// Only sets the flag: Find, FindObjectsOfType and Engine.Step all ignore it, unlike Unity,
		/// where an inactive object is not found and gets no Update.
		/// </summary>
		public void SetActive(bool value) => active = value;

		public static GameObject Find(string path) {
			var names = path.TrimStart('/').Split('/');
			var from = path.StartsWith("/") ? Engine.scene.Where(g => g.transform.parent == null) : Engine.scene;
			foreach (var g in from.Where(g => g.name == names[0])) {
				var t = g.transform;
				foreach (var n in names.Skip(1)) t = t ? t.children.FirstOrDefault(c => c.name == n) : null;
				if (t) return t.gameObject;
			}
			return null;
		}

		public void SendMessage(string methodName, object value) {
			// A component with no method of that name is skipped silently, unlike Unity, which
			// logs an error when a message has no receiver.
			foreach (var c in components.ToArray()) Engine.call(c, methodName, value);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
	}

	public class MonoBehaviour : Component {
		internal bool started;
	}

	public class Transform : Component, IEnumerable {
		internal List<Transform> children = new List<Transform>();
		Transform _parent;
		public Vector3 localPosition = Vector3.zero;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Transform parent => _parent;
		public Transform root => _parent ? _parent.root : this;
		public Vector3 forward => rotation * Vector3.forward;

		public Vector3 position {
			// The parent's localScale is not applied here, unlike Unity, where a scaled parent
			// scales and moves its children's world positions.
			get => _parent ? _parent.position + _parent.rotation * localPosition : localPosition;
			set => localPosition = _parent ? Quaternion.Inverse(_parent.rotation) * (value - _parent.position) : value;
		}

		public Quaternion rotation {
			get => _parent ? _parent.rotation * localRotation : localRotation;
			set => localRotation = _parent ? Quaternion.Inverse(_parent.rotation) * value : value;
		}

		public void SetParent(Transform p) {
			Vector3 pos = position;
			Quaternion rot = rotation;
			_parent?.children.Remove(this);
			_parent = p;
			p?.children.Add(this);
			SetPositionAndRotation(pos, rot);
		}

		public void SetPositionAndRotation(Vector3 pos, Quaternion rot) {
			position = pos;
			rotation = rot;
		}

		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
	}

	/// <summary>The engine's frame, which only this stand-in has.</summary>
	public static class Engine {
		internal static List<GameObject> scene = new List<GameObject>();
		internal static List<(Object obj, double t)> pending = new List<(Object, double)>();

		public static void Step(float deltaTime) {
			Time.deltaTime = deltaTime;
			pending = pending.Select(p => (p.obj, p.t - deltaTime)).ToList();
			var behaviours = scene.SelectMany(g => g.components).OfType<MonoBehaviour>().ToArray();
			foreach (var b in behaviours.Where(b => !b.started)) {
				b.started = true;
				call(b, "Start");
			}
			foreach (var b in behaviours) if (b) call(b, "Update");
			var due = pending.Where(p => p.t <= 0f).ToArray();
			pending.RemoveAll(p => p.t <= 0f);
			foreach (var p in due) destroy(p.obj);
		}

		/// <summary>Empties the scene, as loading a new one would.</summary>
		public static void Clear() {
			scene.Clear();
			pending.Clear();
		}

		static void destroy(Object obj) {
			if (!obj) return;
			obj.destroyed = true;
			if (obj is Component c) {
				c.gameObject.components.Remove(c);
				return;
			}
			var g = (GameObject)obj;
			foreach (Transform child in g.transform) destroy(child.gameObject);
			g.transform.parent?.children.Remove(g.transform);
			g.components.ForEach(x => x.destroyed = true);
			scene.Remove(g);
		}

		internal static void call(Component c, string method, params object[] args) {
			if (!(c is MonoBehaviour) || !c) return;
			var m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			m?.Invoke(c, m.GetParameters().Length == 0 ? null : args);
		}
	}

	public static class Resources {
		public static Object Load(string path) {
			var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".prefab");
			if (!File.Exists(file)) return null;
			var ob = new GameObject(Path.GetFileName(path), false);
			foreach (var line in File.ReadAllLines(file).Where(l => l.Trim() != ""))
				ob.add(typeof(Object).Assembly.GetType(line.Trim(), true));
			return ob;
		}
	}

	public static class Time {
		public static float deltaTime;
	}

	public static class Random {
		static System.Random rng = new System.Random();
		public static float Range(float min, float max) => min + (max - min) * (float)(rng.Next() / (double)(int.MaxValue - 1));
		public static int Range(int min, int max) => rng.Next(min, max);
	}
}
