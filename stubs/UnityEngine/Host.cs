// Stand-in for the engine's player loop, plus the host's controls (not engine API): frames, scenes, prefabs, input, screen.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine {
	public static class Host {
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> pendingDestroy = new List<Object>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static bool building;
		static string pendingScene;
		static LoadSceneMode pendingMode;

		// What the engine's scene files would build, by scene name.
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		// The console: every Debug.Log line.
		public static readonly List<string> Log = new List<string>();
		// The last URL handed to the platform by Application.OpenURL.
		public static string OpenedURL;

		public static void Reset() {
			objects.Clear();
			pendingDestroy.Clear();
			pendingScene = null;
			Scenes.Clear();
			Log.Clear();
			OpenedURL = null;
			Time.Reset();
			Input.Reset();
			Physics.contacts.Clear();
			SceneManager.Reset();
			PlayerPrefs.Clear();
			GUI.lastText = null;
			// Reset restores a fixed 720 by 1280 screen, and SetScreen changes it only by hand,
			// unlike Unity, where Screen reports the size of the real display or window.
			Screen.width = 720;
			Screen.height = 1280;
			// Reset reseeds Random with 0 so every run draws the same sequence, unlike Unity,
			// which starts from a different seed each launch unless InitState is called.
			Random.InitState(0);
			UICamera.list.Clear();
			Holoville.HOTween.HOTween.tweens.Clear();
			Example1.mybeacons.Clear();
			GoShared.Coordinates.worldOrigin = new GoShared.Coordinates(0, 0, 0);
		}

		// An object kept out of the scene, for Instantiate to copy.
		public static GameObject Prefab(string name) {
			var g = new GameObject(name);
			g.prefab = true;
			Refresh(g);
			return g;
		}

		public static void SetMouse(Vector3 position, bool held) {
			Input.mousePosition = position;
			Input.held = held;
		}

		public static void SetTouchCount(int count) { Input.touchCount = count; }
		public static void SetAcceleration(Vector3 acceleration) { Input.acceleration = acceleration; }

		public static void SetScreen(int width, int height) {
			Screen.width = width;
			Screen.height = height;
		}

		// Application events such as OnApplicationPause and OnApplicationFocus.
		public static void SendToAll(string message, object value = null) {
			foreach (var m in Scripts()) if (m.gameObject.activeInHierarchy) Send(m, message, value);
		}

		public static void Run(float seconds, float step = 1 / 60f) {
			for (int i = (int)Math.Round(seconds / step); i > 0; i--) Frame(step);
		}

		/// <summary>
		/// No FixedUpdate message is ever sent in this stub, unlike Unity, which calls FixedUpdate
		/// on its fixed time step ahead of Update; bodies are moved inside Physics.Step instead,
		/// once per frame with the frame's own step.
		/// </summary>
		public static void Frame(float step = 1 / 60f) {
			Time.Advance(step);
			Input.Advance();
			Physics.Step(step);
			RaycastHit hit;
			if (Input.GetMouseButtonDown(0) && Camera.main != null && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit))
				Broadcast(hit.collider.gameObject, "OnMouseDown", null);
			var scripts = Scripts();
			foreach (var m in scripts) {
				if (!m.started && m.isActiveAndEnabled && !m.destroyed) {
					m.started = true;
					Send(m, "Start");
				}
			}
			Each(scripts, "Update");
			foreach (var m in scripts) {
				foreach (var call in m.invokes.ToArray()) {
					if (m.destroyed || !m.invokes.Contains(call) || call.due > Time.exact + 1e-5) continue;
					if (call.rate > 0) call.due += call.rate;
					else m.invokes.Remove(call);
					Send(m, call.method);
				}
			}
			foreach (var m in scripts)
				foreach (var c in m.routines.ToArray())
					if (!c.done && c.Ready()) Guard(c.Step);
			Holoville.HOTween.HOTween.Update();
			foreach (var c in objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).ToArray()) c.Tick();
			Each(scripts, "LateUpdate");
			Each(scripts, "OnGUI");
			EndOfFrame();
		}

		static void Each(MonoBehaviour[] scripts, string message) {
			foreach (var m in scripts) if (m.started && m.isActiveAndEnabled && !m.destroyed) Send(m, message);
		}

		static void Guard(Action action) {
			try {
				action();
			} catch (Exception e) {
				Debug.LogError(e is TargetInvocationException ? e.InnerException : e);
			}
		}

		static MonoBehaviour[] Scripts() {
			return objects.Where(InScene).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray();
		}

		static bool InScene(GameObject g) {
			while (g.transform.parent != null) g = g.transform.parent.gameObject;
			return !g.prefab;
		}

		internal static IEnumerable<GameObject> Live() { return objects.Where(g => g.activeInHierarchy); }

		internal static IEnumerable<GameObject> Tree(GameObject g) {
			return new[] { g }.Concat(g.transform.children.SelectMany(c => Tree(c.gameObject)));
		}

		internal static MethodInfo Method(Type type, string name) {
			MethodInfo found;
			if (!methods.TryGetValue((type, name), out found)) {
				for (var t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(mi => mi.Name == name && mi.GetParameters().Length <= 1);
				methods[(type, name)] = found;
			}
			return found;
		}

		// Calls a message on one script, with or without its one parameter; false when it has none.
		internal static bool Send(MonoBehaviour m, string name, object value = null) {
			var method = Method(m.GetType(), name);
			if (method == null) return false;
			var parameters = method.GetParameters();
			object[] args = null;
			if (parameters.Length == 1) {
				var type = parameters[0].ParameterType;
				args = new[] { value ?? (type.IsValueType ? Activator.CreateInstance(type) : null) };
			}
			Guard(() => {
				var result = method.Invoke(m, args);
				if (result is IEnumerator) m.StartCoroutine((IEnumerator)result);
			});
			return true;
		}

		internal static bool Broadcast(GameObject g, string name, object value) {
			bool received = false;
			foreach (var m in g.components.OfType<MonoBehaviour>().ToArray()) received |= Send(m, name, value);
			return received;
		}

		// Brings an object and its children in line with their activity: Awake, OnEnable, OnDisable.
		internal static void Refresh(GameObject g) {
			if (building) return;
			bool now = g.activeInHierarchy;
			if (now != g.wasActive) {
				g.wasActive = now;
				foreach (var c in g.components.ToArray()) {
					if (now) {
						Activate(c);
					} else {
						if (!(c is Behaviour) || ((Behaviour)c).enabled) Switch(c, false);
						if (c is MonoBehaviour) ((MonoBehaviour)c).StopAllCoroutines();
					}
				}
			}
			foreach (var child in g.transform.children.ToArray()) Refresh(child.gameObject);
		}

		internal static void Activate(Component c) {
			var m = c as MonoBehaviour;
			if (m != null && !m.awoken) {
				m.awoken = true;
				Send(m, "Awake");
			}
			if (!(c is Behaviour) || ((Behaviour)c).enabled) Switch(c, true);
		}

		internal static void Switch(Component c, bool on) {
			if (on) c.Began();
			if (c is MonoBehaviour) Send((MonoBehaviour)c, on ? "OnEnable" : "OnDisable");
		}

		internal static void LoadScene(string name, LoadSceneMode mode) {
			pendingScene = name;
			pendingMode = mode;
		}

		static void EndOfFrame() {
			while (pendingDestroy.Count > 0) {
				var list = pendingDestroy.ToArray();
				pendingDestroy.Clear();
				foreach (var o in list) Kill(o);
			}
			if (pendingScene == null) return;
			string name = pendingScene;
			pendingScene = null;
			if (pendingMode == LoadSceneMode.Single)
				foreach (var g in objects.Where(g => g.transform.parent == null && !g.prefab).ToArray()) Kill(g);
			SceneManager.active = name;
			Action build;
			if (Scenes.TryGetValue(name, out build)) build();
			SceneManager.Loaded(name, pendingMode);
		}

		static void Kill(Object o) {
			if (o is null || o.destroyed) return;
			var g = o as GameObject;
			if (g == null) {
				var c = (Component)o;
				End(c, c.gameObject.wasActive);
				c.gameObject.components.Remove(c);
				return;
			}
			foreach (var child in g.transform.children.ToArray()) Kill(child.gameObject);
			foreach (var c in g.components.ToArray()) End(c, g.wasActive);
			g.destroyed = true;
			g.wasActive = false;
			g.transform.SetParent(null, false);
			objects.Remove(g);
		}

		static void End(Component c, bool running) {
			var m = c as MonoBehaviour;
			if (running && (!(c is Behaviour) || ((Behaviour)c).enabled)) Switch(c, false);
			if (m != null) {
				if (m.awoken) Send(m, "OnDestroy");
				m.CancelInvoke();
				m.StopAllCoroutines();
			}
			c.destroyed = true;
		}

		// Instantiate: copies the object, its children and components; references into the copied hierarchy point at the copy.
		internal static Object Clone(Object original, Action<Transform> place) {
			var root = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject copy;
			building = true;
			try {
				copy = CopyTree(root, map);
			} finally {
				building = false;
			}
			foreach (var c in map.Values.OfType<Component>().Where(c => !(c is Transform))) Remap(c, map);
			if (place != null) place(copy.transform);
			Refresh(copy);
			return map[original];
		}

		static GameObject CopyTree(GameObject g, Dictionary<Object, Object> map) {
			var copy = new GameObject(g.name, g.transform.GetType()) { tag = g.tag, active = g.active };
			var t = copy.transform;
			t.localPosition = g.transform.localPosition;
			t.localRotation = g.transform.localRotation;
			t.localScale = g.transform.localScale;
			map[g] = copy;
			map[g.transform] = t;
			foreach (var c in g.components.Where(c => !(c is Transform) && !c.destroyed)) {
				var cc = c.Copy();
				cc.gameObject = copy;
				var m = cc as MonoBehaviour;
				if (m != null) {
					m.awoken = m.started = false;
					m.invokes = new List<InvokeCall>();
					m.routines = new List<Coroutine>();
				}
				copy.components.Add(cc);
				map[c] = cc;
			}
			foreach (var child in g.transform.children) CopyTree(child.gameObject, map).transform.SetParent(t, false);
			return copy;
		}

		static void Remap(Component c, Dictionary<Object, Object> map) {
			for (var t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType) {
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					var value = f.GetValue(c);
					Object mapped;
					if (value is Object && map.TryGetValue((Object)value, out mapped)) {
						f.SetValue(c, mapped);
					} else if (value is Object[]) {
						var array = (Object[])((Object[])value).Clone();
						for (int i = 0; i < array.Length; i++)
							if (!(array[i] is null) && map.TryGetValue(array[i], out mapped)) array[i] = mapped;
						f.SetValue(c, array);
					}
				}
			}
		}
	}
}
