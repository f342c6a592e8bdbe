// Stand-in for the game engine (UnityEngine): objects, components and the transform hierarchy.
// Plain: no renderer, no physics; it keeps the values the game's scripts set and read.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool _destroyed;

		static bool Alive(Object o) { return !(o is null) && !o._destroyed; }
		// A destroyed object compares equal to null, as in the engine.
		public static bool operator ==(Object a, Object b) { return Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true; }
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static void Destroy(Object o, float t = 0f) { Player.Destroy(o, Time.time + t); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Player.Clone(original); }
		public static T FindObjectOfType<T>() where T : Object {
			foreach (GameObject g in Player.roots.ToArray()) {
				T c = g.GetComponentInChildren<T>();
				if (c != null) return c;
			}
			return null;
		}
		internal Object Copy() { return (Object)MemberwiseClone(); }
	}

	public sealed class GameObject : Object {
		public string tag = "Untagged";
		public int layer;
		internal bool _active = true;
		internal List<Component> _components = new List<Component>();
		public readonly Transform transform;

		public GameObject(string name = "GameObject") {
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			_components.Add(transform);
			Player.roots.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeInHierarchy { get { return _active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool on) {
			if (_active == on) return;
			_active = on;
			if (on && activeInHierarchy) Player.Wake(this);
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			_components.Add(c);
			if (!Player.loading && activeInHierarchy && Player.roots.Contains(transform.root.gameObject)) Player.Wake(c);
			return c;
		}

		public T GetComponent<T>() {
			foreach (Component c in _components) if (c is T t) return t;
			return default(T);
		}

		public T[] GetComponents<T>() {
			List<T> list = new List<T>();
			foreach (Component c in _components) if (c is T t) list.Add(t);
			return list.ToArray();
		}

		public T GetComponentInChildren<T>() {
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : default(T);
		}

		// Active objects only, depth first, this object first.
		public T[] GetComponentsInChildren<T>() {
			List<T> list = new List<T>();
			Collect(list);
			return list.ToArray();
		}

		void Collect<T>(List<T> list) {
			if (!_active) return;
			list.AddRange(GetComponents<T>());
			foreach (Transform child in transform._children.ToArray()) child.gameObject.Collect(list);
		}

		public static GameObject FindGameObjectWithTag(string tag) {
			foreach (GameObject g in Player.roots.ToArray())
				foreach (Transform t in g.GetComponentsInChildren<Transform>())
					if (t.gameObject.tag == tag) return t.gameObject;
			return null;
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool _awoken, _started;
		public void StartCoroutine(IEnumerator routine) { Player.Run(this, routine); }
	}

	public class Transform : Component {
		Vector3 _local;
		Transform _parent;
		internal List<Transform> _children = new List<Transform>();
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);

		public Vector3 localPosition { get { return _local; } set { _local = value; } }
		public Vector3 position {
			get { return _parent == null ? _local : _parent.position + _local; }
			set { _local = _parent == null ? value : value - _parent.position; }
		}
		public Transform root { get { return _parent == null ? this : _parent.root; } }

		// Keeps the world position, as the engine does.
		public Transform parent {
			get { return _parent; }
			set {
				Vector3 p = position;
				if (_parent != null) _parent._children.Remove(this); else Player.roots.Remove(gameObject);
				_parent = value;
				if (value != null) value._children.Add(this); else Player.roots.Add(gameObject);
				position = p;
			}
		}
	}

	[System.AttributeUsage(System.AttributeTargets.Field)]
	public class SerializeField : System.Attribute { }

	[System.AttributeUsage(System.AttributeTargets.Field)]
	public class HideInInspector : System.Attribute { }
}
