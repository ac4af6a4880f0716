// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour, MonoBehaviour, Coroutine): a plain host for the game's scripts, not the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool Alive(Object o) { return !(o is null) && !o.destroyed; }

		public static bool operator ==(Object a, Object b) { return Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true; }
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static void Destroy(Object obj) { Host.pendingDestroy.Add(obj); }

		public static T Instantiate<T>(T original) where T : Object {
			return (T)Host.Clone(original, null);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
			return (T)Host.Clone(original, t => { t.position = position; t.rotation = rotation; });
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true, prefab, wasActive;
		/// <summary>
		/// This stub accepts any string as a tag, unlike Unity, which throws for a tag not defined
		/// in the project.
		/// </summary>
		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject() : this("New Game Object") { }

		public GameObject(string name, params Type[] components) {
			this.name = name;
			transform = (Transform)Activator.CreateInstance(components.FirstOrDefault(typeof(Transform).IsAssignableFrom) ?? typeof(Transform), true);
			transform.gameObject = this;
			this.components.Add(transform);
			Host.objects.Add(this);
			Host.Refresh(this);
			foreach (var type in components.Where(c => !typeof(Transform).IsAssignableFrom(c))) AddComponent(type);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null ? !prefab : transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value) {
			active = value;
			Host.Refresh(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type) {
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			if (wasActive) Host.Activate(c);
			return c;
		}

		public T GetComponent<T>() { return components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault(); }

		public T[] GetComponentsInChildren<T>() {
			return Host.Tree(this).Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
		}

		public void SendMessage(string methodName, object value = null) {
			if (!Host.Broadcast(this, methodName, value)) Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
		}

		/// <summary>
		/// Matches the exact name only. Unity also reads a '/' in the name as a path through the
		/// hierarchy, which this stub does not.
		/// </summary>
		public static GameObject Find(string name) { return Host.Live().FirstOrDefault(g => g.name == name); }
		public static GameObject FindWithTag(string tag) { return Host.Live().FirstOrDefault(g => g.tag == tag); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Host.Live().Where(g => g.tag == tag).ToArray(); }
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
		public void SendMessage(string methodName, object value = null) { gameObject.SendMessage(methodName, value); }

		internal Component Copy() { return (Component)MemberwiseClone(); }
		// The engine's own components: told when they start running, and once a frame.
		internal virtual void Began() { }
		internal virtual void Tick() { }
	}

	public class Behaviour : Component {
		bool on = true;
		public bool enabled {
			get { return on; }
			set {
				if (on == value) return;
				on = value;
				if (gameObject.wasActive) Host.Switch(this, value);
			}
		}
		public bool isActiveAndEnabled { get { return on && gameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;
		internal List<InvokeCall> invokes = new List<InvokeCall>();
		internal List<Coroutine> routines = new List<Coroutine>();

		public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1); }

		public void InvokeRepeating(string methodName, float time, float repeatRate) {
			invokes.Add(new InvokeCall { method = methodName, due = Time.exact + time, rate = repeatRate });
		}

		public void CancelInvoke() { invokes.Clear(); }
		public void CancelInvoke(string methodName) { invokes.RemoveAll(i => i.method == methodName); }

		/// <summary>
		/// Starts and steps the routine even when the object is inactive, unlike Unity, which
		/// refuses to start a coroutine on an inactive object and logs an error.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine) {
			var c = new Coroutine { routine = routine, owner = this };
			routines.Add(c);
			c.Step();
			return c;
		}

		public Coroutine StartCoroutine(string methodName) {
			return StartCoroutine((IEnumerator)Host.Method(GetType(), methodName).Invoke(this, null));
		}

		public void StopCoroutine(Coroutine routine) {
			if (routine == null) return;
			routine.done = true;
			routines.Remove(routine);
		}

		public void StopAllCoroutines() { foreach (var c in routines.ToArray()) StopCoroutine(c); }
	}

	class InvokeCall {
		public string method;
		public double due;
		public float rate;
	}

	public sealed class Coroutine {
		internal IEnumerator routine;
		internal MonoBehaviour owner;
		internal bool done;
		int frame;
		double resumeAt;

		internal void Step() {
			if (!routine.MoveNext()) {
				owner.StopCoroutine(this);
				return;
			}
			frame = Time.frameCount;
			var w = routine.Current as WaitForSeconds;
			resumeAt = w == null ? 0 : Time.exact + w.seconds;
		}

		internal bool Ready() {
			if (frame >= Time.frameCount) return false;
			var current = routine.Current;
			if (current is WWW) return ((WWW)current).Wait();
			if (current is Coroutine) return ((Coroutine)current).done;
			return Time.exact >= resumeAt - 1e-6;
		}
	}

	public sealed class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
