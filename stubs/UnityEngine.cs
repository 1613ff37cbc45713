// Stand-in for the Unity engine, not Unity's code: objects, components, the frame loop, coroutines
// and scenes, with only the members that src/ and the example call. The host (the example) registers
// scenes, runs frames through Engine and delivers clicks and triggers with GameObject.SendMessage.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public virtual string name { get; set; }
		internal bool destroyed;

		static bool Dead (Object o) { return (object)o == null || o.destroyed; }
		public static implicit operator bool (Object o) { return !Dead(o); }
		public static bool operator == (Object a, Object b) { return Dead(a) ? Dead(b) : (object)a == (object)b; }
		public static bool operator != (Object a, Object b) { return !(a == b); }

		/// <summary>
		/// Unlike Unity, which destroys at the end of the frame and also accepts a component, a
		/// zero delay kills at once here, and anything other than a GameObject throws
		/// InvalidCastException at the cast.
		/// </summary>
		public static void Destroy (Object obj, float t = 0f) {
			if (t > 0f) {
				Engine.timers.Add(new KeyValuePair<GameObject, decimal>((GameObject)obj, Engine.gameTime + (decimal)t));
			} else {
				Engine.Kill((GameObject)obj);
			}
		}

		public static void DontDestroyOnLoad (Object obj) {
			GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
			go.keep = true;
		}

		/// <summary>
		/// Copies the object with its children and components; the copies' fields that referred inside
		/// the original refer to the copies.
		/// </summary>
		public static GameObject Instantiate (GameObject original, Vector3 position, Quaternion rotation) {
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = Copy(original, map);
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Func<object, object> mapped = v => v is Object && map.ContainsKey((Object)v) ? map[(Object)v] : v;
			foreach (Component c in map.Values.OfType<Component>()) {
				for (Type type = c.GetType(); type != typeof(Component); type = type.BaseType) {
					foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						Array array = f.GetValue(c) as Array;
						if (array != null && typeof(Object).IsAssignableFrom(f.FieldType.GetElementType())) {
							array = (Array)array.Clone();
							for (int i = 0; i < array.Length; i++) array.SetValue(mapped(array.GetValue(i)), i);
							f.SetValue(c, array);
						} else {
							f.SetValue(c, mapped(f.GetValue(c)));
						}
					}
				}
			}
			Engine.Awaken(copy);
			return copy;
		}

		static GameObject Copy (GameObject original, Dictionary<Object, Object> map) {
			GameObject copy = new GameObject(original.name) { tag = original.tag, active = original.active };
			map[original] = copy;
			map[original.transform] = copy.transform;
			copy.transform.position = original.transform.position;
			copy.transform.rotation = original.transform.rotation;
			foreach (Component c in original.components.Where(c => !(c is Transform))) {
				Component clone = (Component)c.MemberwiseClone();
				clone.gameObject = copy;
				clone.awoken = clone.started = false;
				copy.components.Add(clone);
				map[c] = clone;
			}
			foreach (Transform child in original.transform) {
				Copy(child.gameObject, map).transform.parent = copy.transform;
			}
			return copy;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		internal bool active = true, keep;
		internal List<Component> components = new List<Component>();
		public Transform transform;

		public GameObject (string name = "New Game Object") {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive (bool value) {
			bool was = active;
			// Unlike Unity, no OnEnable or OnDisable is ever called; activation only runs Awake on
			// components that have not yet awoken.
			active = value;
			if (value && !was) Engine.Awaken(this);
		}

		public T AddComponent<T> () where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			Engine.Awaken(this);
			return c;
		}

		public T GetComponent<T> () { return components.OfType<T>().FirstOrDefault(); }
		public T[] GetComponents<T> () { return components.OfType<T>().ToArray(); }
		public bool CompareTag (string t) { return tag == t; }

		public static GameObject Find (string name) {
			return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}

		/// <summary>
		/// Calls the method, private or public, on each script of the object: a UI click or a trigger.
		/// </summary>
		public void SendMessage (string method, object value = null) {
			bool received = false;
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList()) {
				received |= b.Call(method, value);
			}
			// Unity reports a missing receiver as an error by default; this stub only prints a
			// line and goes on.
			if (!received) Debug.Log("SendMessage " + method + " has no receiver!");
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		internal bool awoken, started;

		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T> () { return gameObject.GetComponent<T>(); }
		public bool CompareTag (string t) { return gameObject.CompareTag(t); }

		internal bool Call (string method, object value = null) {
			MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) return false;
			object[] args = m.GetParameters().Select((p, i) => i == 0 && value != null
				? (p.ParameterType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, p.ParameterType))
				: (p.HasDefaultValue ? p.DefaultValue : null)).ToArray();
			m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
			return true;
		}
	}

	public class Transform : Component, IEnumerable {
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Transform parent {
			get { return parentTransform; }
			set {
				if (parentTransform) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value) value.children.Add(this);
			}
		}

		public IEnumerator GetEnumerator () { return children.ToList().GetEnumerator(); }
	}

	public class MonoBehaviour : Component {
		public Coroutine StartCoroutine (IEnumerator routine) { return Run(routine, null); }

		public Coroutine StartCoroutine (string method) {
			return Run((IEnumerator)GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(this, null), method);
		}

		public void StopCoroutine (string method) {
			Engine.coroutines.RemoveAll(c => c.owner == this && c.name == method);
		}

		Coroutine Run (IEnumerator routine, string name) {
			Coroutine c = new Coroutine { owner = this, name = name, routine = routine };
			Engine.coroutines.Add(c);
			c.Step();
			return c;
		}
	}

	public class Coroutine {
		internal MonoBehaviour owner;
		internal string name;
		internal IEnumerator routine;
		internal decimal until;

		internal bool Ready () {
			if (!owner) Engine.coroutines.Remove(this);
			// Unlike Unity, which stops a behaviour's coroutines when its GameObject is
			// deactivated, here only a destroyed owner ends them, so coroutines go on stepping on
			// inactive objects.
			if (!Engine.coroutines.Contains(this)) return false;
			AsyncOperation load = routine.Current as AsyncOperation;
			return load != null ? load.isDone : Engine.realTime >= until;
		}

		internal void Step () {
			if (!routine.MoveNext()) {
				Engine.coroutines.Remove(this);
			} else {
				WaitForSecondsRealtime wait = routine.Current as WaitForSecondsRealtime;
				until = wait != null ? Engine.realTime + (decimal)wait.seconds : 0m;
			}
		}
	}

	/// <summary>
	/// The host's side: the objects of the loaded scenes, one frame at a time, and a reset for tests.
	/// </summary>
	public static class Engine {
		public static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<KeyValuePair<GameObject, decimal>> timers = new List<KeyValuePair<GameObject, decimal>>();
		internal static decimal realTime, gameTime;
		internal static bool building;
		internal static AsyncOperation loading;

		/// <summary>
		/// Runs one frame: Start where it is due, Update, coroutines, timed destroys, an async load.
		/// </summary>
		public static void Frame (float seconds) {
			Time.unscaledDeltaTime = seconds;
			Time.deltaTime = seconds * Time.timeScale;
			realTime += (decimal)seconds;
			gameTime += (decimal)Time.deltaTime;
			foreach (MonoBehaviour b in Behaviours()) {
				if (!b.started) {
					b.started = true;
					b.Call("Start");
				}
			}
			foreach (MonoBehaviour b in Behaviours()) {
				if (b.started) b.Call("Update");
			}
			foreach (Coroutine c in coroutines.ToList()) {
				if (c.Ready()) c.Step();
			}
			foreach (KeyValuePair<GameObject, decimal> t in timers.Where(t => t.Value <= gameTime).ToList()) {
				timers.Remove(t);
				Kill(t.Key);
			}
			// An async load always completes after one second of frames, counted in unscaled
			// seconds, whatever the scene holds.
			if (loading != null && (loading.elapsed += (decimal)seconds) >= 1m) {
				AsyncOperation load = loading;
				loading = null;
				SceneManagement.SceneManager.Load(load.index);
				load.isDone = true;
			}
		}

		static IEnumerable<MonoBehaviour> Behaviours () {
			return objects.ToList().SelectMany(o => o.components.OfType<MonoBehaviour>().ToList())
				.Where(b => b.awoken && !b.destroyed && b.gameObject.activeInHierarchy);
		}

		/// <summary>
		/// Takes a template out of the scene, as a prefab: it runs nothing and only Instantiate copies it.
		/// </summary>
		public static GameObject MakePrefab (GameObject go) {
			objects.Remove(go);
			foreach (Transform child in go.transform) MakePrefab(child.gameObject);
			return go;
		}

		/// <summary>
		/// Destroys every object, kept ones too, and forgets saved prefs: a new start for a test.
		/// </summary>
		public static void Reset () {
			foreach (GameObject go in objects.ToList()) Kill(go);
			coroutines.Clear();
			timers.Clear();
			loading = null;
			PlayerPrefs.DeleteAll();
			Time.timeScale = 1f;
		}

		internal static void Awaken (GameObject go) {
			if (building || !objects.Contains(go) || !go.activeInHierarchy) return;
			foreach (Component c in go.components.ToList()) {
				if (!c.awoken && !c.destroyed) {
					c.awoken = true;
					c.Call("Awake");
				}
			}
			foreach (Transform child in go.transform) Awaken(child.gameObject);
		}

		internal static void Kill (GameObject go) {
			if (!go) return;
			go.destroyed = true;
			objects.Remove(go);
			go.transform.parent = null;
			foreach (Component c in go.components) {
				c.destroyed = true;
				if (c.awoken) c.Call("OnDestroy");
			}
			foreach (Transform child in go.transform) Kill(child.gameObject);
		}
	}
}

namespace UnityEngine.SceneManagement {

	public static class SceneManager {
		static readonly Dictionary<int, KeyValuePair<string, Action>> scenes = new Dictionary<int, KeyValuePair<string, Action>>();
		public static string loadedScene;

		/// <summary>
		/// The host registers each scene of the build as code that creates its objects.
		/// </summary>
		public static void AddScene (int buildIndex, string name, Action build) {
			scenes[buildIndex] = new KeyValuePair<string, Action>(name, build);
		}

		public static void LoadScene (string name) {
			// Unity finishes LoadScene on the next frame; here the old scene is gone and the new
			// one built and awakened before this call returns.
			Load(scenes.First(s => s.Value.Key == name).Key);
		}

		public static AsyncOperation LoadSceneAsync (int buildIndex) {
			return Engine.loading = new AsyncOperation { index = buildIndex };
		}

		internal static void Load (int buildIndex) {
			foreach (GameObject go in Engine.objects.ToList()) {
				if (!go.keep && go.transform.parent == null) Engine.Kill(go);
			}
			Engine.building = true;
			scenes[buildIndex].Value();
			Engine.building = false;
			loadedScene = scenes[buildIndex].Key;
			foreach (GameObject go in Engine.objects.ToList()) {
				if (go.transform.parent == null) Engine.Awaken(go);
			}
		}
	}
}
