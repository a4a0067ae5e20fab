// Stand-in for the Unity engine (UnityEngine): objects, components, the transform tree,
// Instantiate (a clone of the whole hierarchy) and Destroy (at the frame's end).
// Only what the game's scripts, iTween and the Player call; written from those callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute {}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute {}

	public enum HideFlags { None = 0, HideAndDontSave = 61 }

	public class Object {
		string _name = string.Empty;
		internal bool destroyed;
		public HideFlags hideFlags;

		public virtual string name {
			get { return _name; }
			set { _name = value; }
		}

		// like Unity: a destroyed object equals null and is false
		static bool IsNull(Object o) {
			return ReferenceEquals(o, null) || o.destroyed;
		}

		public static implicit operator bool(Object o) {
			return !IsNull(o);
		}

		public static bool operator ==(Object a, Object b) {
			if(IsNull(a) || IsNull(b)) {
				return IsNull(a) && IsNull(b);
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}

		public override bool Equals(object other) {
			return other is Object o ? this == o : other == null && IsNull(this);
		}

		public override int GetHashCode() {
			return base.GetHashCode();
		}

		public override string ToString() {
			return name;
		}

		public static Object Instantiate(Object original) {
			return Cloner.Clone(original);
		}

		/// <summary>
		/// The rotation is ignored here; Unity gives the clone this rotation as well as the
		/// position.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			Object copy = Cloner.Clone(original);
			(copy is GameObject g ? g.transform : ((Component)copy).transform).position = position;
			return copy;
		}

		public static void Destroy(Object obj) {
			if(!IsNull(obj)) {
				Engine.destroyQueue.Add(obj);
			}
		}
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		readonly Transform _transform;
		bool active = true;
		internal bool asset;

		public GameObject(string name) {
			this.name = name;
			_transform = new Transform();
			Attach(_transform);
		}

		public Transform transform { get { return _transform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Unity sends OnDisable to the object's scripts on deactivation; this stub sends none and
		/// only stops the coroutines of scripts whose object is now inactive.
		/// </summary>
		public void SetActive(bool value) {
			if(active == value) {
				return;
			}
			active = value;
			if(value) {
				Engine.Enabled(this);
			} else {
				Engine.StopInactiveCoroutines();
			}
		}

		public T GetComponent<T>() where T : class {
			foreach(Component c in components) {
				if(c is T t) {
					return t;
				}
			}
			return null;
		}

		// finds the component whose class, or a base class, has that name
		public Component GetComponent(string type) {
			foreach(Component c in components) {
				for(Type t = c.GetType(); t != null; t = t.BaseType) {
					if(t.Name == type) {
						return c;
					}
				}
			}
			return null;
		}

		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type) {
			Component c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			Engine.Awake(c);
			return c;
		}

		internal void Attach(Component c) {
			c.gameObject = this;
			components.Add(c);
			Engine.components.Add(c);
		}

		public void SendMessage(string methodName) {
			Engine.Send(this, methodName, null);
		}

		public void SendMessage(string methodName, object value) {
			Engine.Send(this, methodName, value);
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public override string name {
			get { return gameObject != null ? gameObject.name : base.name; }
			set { if(gameObject != null) gameObject.name = value; else base.name = value; }
		}

		public T GetComponent<T>() where T : class {
			return gameObject.GetComponent<T>();
		}

		public Component GetComponent(string type) {
			return gameObject.GetComponent(type);
		}

		public void SendMessage(string methodName) {
			gameObject.SendMessage(methodName);
		}

		public void SendMessage(string methodName, object value) {
			gameObject.SendMessage(methodName, value);
		}

		public Renderer renderer { get { return gameObject.renderer; } }
		public Collider2D collider2D { get { return gameObject.collider2D; } }
		public Collider collider { get { return gameObject.collider; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Camera camera { get { return gameObject.camera; } }
	}

	public class Behaviour : Component {
		[SerializeField] bool _enabled = true;

		/// <summary>
		/// Setting enabled sends no OnEnable or OnDisable here, unlike Unity, which sends them when
		/// the value changes.
		/// </summary>
		public bool enabled {
			get { return _enabled; }
			set { _enabled = value; }
		}
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public static void print(object message) {
			Debug.Log(message);
		}

		public Coroutine StartCoroutine(IEnumerator routine) {
			return Engine.StartCoroutine(this, routine, null);
		}

		public Coroutine StartCoroutine(string methodName) {
			MethodInfo m = Engine.FindMethod(GetType(), methodName, 0);
			return Engine.StartCoroutine(this, (IEnumerator)m.Invoke(this, null), methodName);
		}

		public void StopCoroutine(string methodName) {
			Engine.StopCoroutines(this, methodName);
		}
	}

	// the transform tree: local position and scale under the parent (rotation is kept, not composed)
	public class Transform : Component, IEnumerable {
		Transform _parent;
		readonly List<Transform> children = new List<Transform>();
		[SerializeField] Vector3 _localPosition;
		[SerializeField] Vector3 _localScale = Vector3.one;
		[SerializeField] Vector3 _localEuler;

		public Transform parent {
			get { return _parent; }
			set {
				Vector3 world = position;
				if(_parent != null) {
					_parent.children.Remove(this);
				}
				_parent = value;
				if(value != null) {
					value.children.Add(this);
				}
				position = world;
			}
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) {
			return children[index];
		}

		public IEnumerator GetEnumerator() {
			return new List<Transform>(children).GetEnumerator();
		}

		public Vector3 localPosition {
			get { return _localPosition; }
			set { _localPosition = value; }
		}

		public Vector3 localScale {
			get { return _localScale; }
			set { _localScale = value; }
		}

		public Vector3 lossyScale {
			get { return _parent == null ? _localScale : Vector3.Scale(_parent.lossyScale, _localScale); }
		}

		public Vector3 position {
			get { return _parent == null ? _localPosition : _parent.position + Vector3.Scale(_parent.lossyScale, _localPosition); }
			set {
				if(_parent == null) {
					_localPosition = value;
					return;
				}
				Vector3 s = _parent.lossyScale;
				Vector3 d = value - _parent.position;
				_localPosition = new Vector3(s.x == 0 ? d.x : d.x / s.x, s.y == 0 ? d.y : d.y / s.y, s.z == 0 ? d.z : d.z / s.z);
			}
		}

		public Vector3 eulerAngles {
			get { return _parent == null ? _localEuler : _parent.eulerAngles + _localEuler; }
			set { _localEuler = _parent == null ? value : value - _parent.eulerAngles; }
		}

		internal GameObject Root() {
			Transform t = this;
			while(t._parent != null) {
				t = t._parent;
			}
			return t.gameObject;
		}
	}

	// Instantiate: the hierarchy is copied; a component is made anew and gets the fields Unity would
	// serialize (public or [SerializeField]); references into the original point into the clone.
	static class Cloner {
		public static Object Clone(Object original) {
			GameObject source = original is GameObject g ? g : ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			List<Component> fresh = new List<Component>();
			GameObject copy = CopyTree(source, null, map, fresh);
			copy.name = source.name + "(Clone)";
			foreach(KeyValuePair<Object, Object> pair in map) {
				if(pair.Key is Component from) {
					CopyFields(from, (Component)pair.Value, map);
				}
			}
			foreach(Component c in fresh) {
				Engine.Awake(c);
			}
			return map[original];
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map, List<Component> fresh) {
			GameObject copy = new GameObject(source.name);
			map[source] = copy;
			if(!source.activeSelf) {
				copy.SetActive(false);
			}
			foreach(Component c in source.components) {
				if(c is Transform) {
					map[c] = copy.transform;
					continue;
				}
				Component made = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.Attach(made);
				map[c] = made;
				fresh.Add(made);
			}
			if(parent != null) {
				copy.transform.parent = parent;
			}
			foreach(Transform child in source.transform) {
				CopyTree(child.gameObject, copy.transform, map, fresh);
			}
			return copy;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map) {
			for(Type t = from.GetType(); t != typeof(Component); t = t.BaseType) {
				foreach(FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if(f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute)) || !(f.IsPublic || f.IsDefined(typeof(SerializeField)))) {
						continue;
					}
					object value = f.GetValue(from);
					if(value is Object o) {
						f.SetValue(to, map.TryGetValue(o, out Object mapped) ? mapped : o);
					} else if(value is Array a) {
						Array b = (Array)a.Clone();
						for(int i = 0; i < b.Length; i++) {
							if(b.GetValue(i) is Object e && map.TryGetValue(e, out Object m)) {
								b.SetValue(m, i);
							}
						}
						f.SetValue(to, b);
					} else if(value == null || value is string || f.FieldType.IsValueType) {
						f.SetValue(to, value);
					}
				}
			}
		}
	}
}
