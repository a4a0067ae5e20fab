// Stand-in for the Unity engine: the player loop. One frame is 1/60 s: mouse messages, Start, Update,
// coroutines, LateUpdate, OnPostRender on the main camera's object, then the destroys of the frame.
// Scripts' messages are found by name in the class or a base class, public or not, like Unity does.
// The Player drives it (Step, Press, Release, Focus, Quit); prefabs are objects marked as assets.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public class Coroutine {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal float resumeAt;
		internal bool done;
	}

	public static class Engine {
		public const float Step = 1f / 60f;

		internal static readonly List<Component> components = new List<Component>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Action> nextFrame = new List<Action>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

		internal static int frame;
		static bool pressQueued, releaseQueued, held;
		internal static bool buttonDown, buttonUp;
		internal static Vector3 mouse;
		static GameObject pressed;

		// prefabs: objects that stay out of the running scene; their clones run
		public static GameObject Asset(GameObject go) {
			go.asset = true;
			return go;
		}

		public static bool IsLive(Component c) {
			if(c.gameObject == null || c.gameObject.destroyed || !c.gameObject.activeInHierarchy || c.transform.Root().asset) {
				return false;
			}
			return !(c is Behaviour b) || b.enabled;
		}

		public static List<T> FindObjects<T>() where T : Component {
			List<T> found = new List<T>();
			foreach(Component c in components) {
				if(c is T t && IsLive(c)) {
					found.Add(t);
				}
			}
			return found;
		}

		public static void Press(Vector3 screenPoint) {
			mouse = screenPoint;
			pressQueued = true;
		}

		public static void Release() {
			releaseQueued = true;
		}

		public static void Focus(bool focus) {
			Broadcast("OnApplicationFocus", focus);
		}

		public static void Quit() {
			Broadcast("OnApplicationQuit", null);
			WWW.WaitAll(5000);
		}

		public static void Frame() {
			frame++;
			Action[] queued = nextFrame.ToArray();
			nextFrame.Clear();
			foreach(Action a in queued) {
				a();
			}
			GL.vertices.Clear();
			buttonDown = pressQueued;
			buttonUp = releaseQueued && !pressQueued;
			pressQueued = false;
			if(buttonUp) {
				releaseQueued = false;
			}
			if(buttonDown) {
				held = true;
				RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(mouse), Vector2.zero);
				pressed = hit.collider != null ? hit.collider.gameObject : null;
				if(pressed != null) {
					Call(pressed, "OnMouseDown");
				}
			} else if(buttonUp) {
				held = false;
				if(pressed != null) {
					Call(pressed, "OnMouseUp");
				}
				pressed = null;
			} else if(held && pressed != null) {
				Call(pressed, "OnMouseDrag");
			}

			List<MonoBehaviour> running = FindObjects<MonoBehaviour>();
			foreach(MonoBehaviour b in running) {
				if(!b.started && IsLive(b)) {
					b.started = true;
					Invoke(b, "Start", null);
				}
			}
			foreach(MonoBehaviour b in running) {
				if(IsLive(b)) {
					Invoke(b, "Update", null);
				}
			}
			foreach(Coroutine c in coroutines.ToArray()) {
				if(!c.done && Time.time >= c.resumeAt) {
					if(c.routine.Current is WWW www) {
						www.Wait();
					}
					if(!(c.routine.Current is Coroutine inner) || inner.done) {
						Advance(c);
					}
				}
			}
			foreach(MonoBehaviour b in running) {
				if(b.started && IsLive(b)) {
					Invoke(b, "LateUpdate", null);
				}
			}
			if(Camera.main != null) {
				Call(Camera.main.gameObject, "OnPostRender");
			}
			while(destroyQueue.Count > 0) {
				Object o = destroyQueue[0];
				destroyQueue.RemoveAt(0);
				Remove(o);
			}
		}

		static void Remove(Object o) {
			if(o.destroyed) {
				return;
			}
			if(o is GameObject go) {
				foreach(Transform child in go.transform) {
					Remove(child.gameObject);
				}
				foreach(Component c in go.components.ToArray()) {
					Remove(c);
				}
				go.destroyed = true;
				if(go.transform.parent != null) {
					go.transform.parent = null;
				}
			} else if(o is Component c) {
				// Unlike Unity, no OnDisable comes first, and OnDestroy goes only to a script that
				// has had Start, where Unity sends it to any script whose object has been active.
				if(c is MonoBehaviour b && b.started) {
					Invoke(b, "OnDestroy", null);
				}
				StopCoroutines(c as MonoBehaviour, null);
				c.destroyed = true;
				components.Remove(c);
				if(!(c is Transform)) {
					c.gameObject.components.Remove(c);
				}
			} else {
				o.destroyed = true;
			}
		}

		// a component made or enabled in the running scene gets OnEnable
		internal static void Awake(Component c) {
			if(c is MonoBehaviour b && IsLive(b)) {
				Invoke(b, "OnEnable", null);
			}
		}

		internal static void Enabled(GameObject go) {
			foreach(Component c in components.ToArray()) {
				for(Transform t = c.transform; t != null; t = t.parent) {
					if(t == go.transform) {
						Awake(c);
						break;
					}
				}
			}
		}

		static void Broadcast(string message, object value) {
			foreach(MonoBehaviour b in FindObjects<MonoBehaviour>()) {
				Invoke(b, message, value);
			}
		}

		static void Call(GameObject go, string message) {
			foreach(Component c in go.components.ToArray()) {
				if(c is MonoBehaviour b && IsLive(b)) {
					Invoke(b, message, null);
				}
			}
		}

		// the most derived method of that name, public or not, taking the value when it takes one
		internal static MethodInfo FindMethod(Type type, string name, int parameters) {
			if(methods.TryGetValue((type, name, parameters), out MethodInfo found)) {
				return found;
			}
			for(Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType) {
				foreach(MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if(m.Name == name && m.GetParameters().Length == parameters) {
						found = m;
						break;
					}
				}
				if(found != null) {
					break;
				}
			}
			methods[(type, name, parameters)] = found;
			return found;
		}

		static bool Invoke(MonoBehaviour b, string name, object value) {
			MethodInfo m = FindMethod(b.GetType(), name, 1);
			object[] args = new object[] { value };
			if(m == null) {
				m = FindMethod(b.GetType(), name, 0);
				args = null;
			}
			if(m == null) {
				return false;
			}
			try {
				object result = m.Invoke(b, args);
				if(result is IEnumerator routine) {
					StartCoroutine(b, routine, null);
				}
			} catch(TargetInvocationException e) {
				Debug.Log("exception in " + b.GetType().Name + "." + name + ": " + e.InnerException);
			}
			return true;
		}

		internal static void NextFrame(Action a) {
			nextFrame.Add(a);
		}

		internal static void Send(string objectName, string name, object value) {
			Component c = components.Find(o => IsLive(o) && o.gameObject.name == objectName);
			if(c != null) {
				Send(c.gameObject, name, value);
			} else {
				Debug.Log("SendMessage " + name + ": no object " + objectName);
			}
		}

		internal static void Send(GameObject go, string name, object value) {
			bool received = false;
			foreach(Component c in go.components.ToArray()) {
				if(c is MonoBehaviour b && Invoke(b, name, value)) {
					received = true;
				}
			}
			if(!received) {
				Debug.Log("SendMessage " + name + " has no receiver on " + go.name);
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName) {
			Coroutine c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		static void Advance(Coroutine c) {
			try {
				if(!c.routine.MoveNext()) {
					Finish(c);
					return;
				}
			} catch(Exception e) {
				Debug.Log("exception in coroutine of " + c.owner.GetType().Name + ": " + e);
				Finish(c);
				return;
			}
			c.resumeAt = c.routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
		}

		static void Finish(Coroutine c) {
			c.done = true;
			coroutines.Remove(c);
		}

		internal static void StopCoroutines(MonoBehaviour owner, string methodName) {
			foreach(Coroutine c in coroutines.ToArray()) {
				if(c.owner == (object)owner && (methodName == null || c.methodName == methodName)) {
					Finish(c);
				}
			}
		}

		internal static void StopInactiveCoroutines() {
			foreach(Coroutine c in coroutines.ToArray()) {
				if(c.owner.gameObject != null && !c.owner.gameObject.activeInHierarchy) {
					Finish(c);
				}
			}
		}
	}
}
