// Stand-in for the Unity engine's player loop (not a Unity API): the registry of objects, the behaviour
// lifecycle (Awake, OnEnable, Start, Update, LateUpdate, FixedUpdate, OnDisable, OnDestroy), Invoke,
// deferred Destroy, Instantiate's copy of an object tree, blank placeholders for empty serialized fields,
// and scene loading from the host's scene table. The host drives it with Frame() and Run(seconds).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public static class Engine {
		/// <summary>The host's scene table: scene name → the builder that creates its root objects.</summary>
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		/// <summary>Exceptions thrown by the game's code during a frame (Unity logs them and goes on).</summary>
		public static readonly List<Exception> Exceptions = new List<Exception>();
		/// <summary>Physics step, set by the physics stand-in; run once a frame after FixedUpdate.</summary>
		public static Action PhysicsStep;
		/// <summary>Raised at the start of each frame, after input is set (Lean touch uses it).</summary>
		public static event Action BeforeUpdate;

		static readonly List<GameObject> gameObjects = new List<GameObject>();
		static readonly List<Behaviour> behaviours = new List<Behaviour>();
		static readonly List<KeyValuePair<Object, float>> toDestroy = new List<KeyValuePair<Object, float>>();
		static readonly List<Component> pendingAwake = new List<Component>();
		static int batchDepth;
		static string pendingScene;
		public static string ActiveScene { get; private set; } = "";

		internal static void Register(GameObject g) { gameObjects.Add(g); }
		internal static List<GameObject> AllGameObjects() { return gameObjects.Where(g => !g.destroyed).ToList(); }

		/// <summary>Every live, active GameObject, in creation order.</summary>
		public static List<GameObject> ActiveGameObjects() { return gameObjects.Where(g => !g.destroyed && g.activeInHierarchy).ToList(); }

		public static string PathOf(GameObject g) {
			string p = g.name;
			for (Transform t = g.transform.parentTransform; t != null; t = t.parentTransform) p = t.gameObject.name + "/" + p;
			return p;
		}

		internal static List<Behaviour> BehavioursInTree(GameObject g) {
			List<Behaviour> list = new List<Behaviour>();
			Walk(g.transform, t => list.AddRange(t.gameObject.components.OfType<Behaviour>().Where(b => !b.destroyed)));
			return list;
		}
		static void Walk(Transform t, Action<Transform> visit) {
			visit(t);
			foreach (Transform c in t.children.ToArray()) Walk(c, visit);
			foreach (Transform c in t.placeholders.ToArray()) Walk(c, visit);
		}

		// ---- lifecycle ----
		internal static void ComponentAdded(Component c) {
			if (c is Behaviour b) behaviours.Add(b);
			if (batchDepth > 0) pendingAwake.Add(c);
			else Batch(() => pendingAwake.Add(c));
		}
		static void Awaken(Component c) {
			Behaviour b = c as Behaviour;
			if (b == null || b.destroyed || b.awoken || !b.gameObject.activeInHierarchy) return;
			b.awoken = true;
			FillPlaceholders(b);
			CallMessage(b, "Awake", null);
			if (b.isActiveAndEnabled) CallMessage(b, "OnEnable", null);
		}
		internal static void Activated(GameObject g) {
			foreach (Behaviour b in BehavioursInTree(g)) {
				if (!b.gameObject.activeInHierarchy) continue;
				if (batchDepth > 0) { if (!b.awoken) pendingAwake.Add(b); continue; }
				if (!b.awoken) Awaken(b);
				else if (b.enabled) CallMessage(b, "OnEnable", null);
			}
		}
		internal static void Deactivated(GameObject g, List<Behaviour> before) {
			foreach (Behaviour b in BehavioursInTree(g)) {
				if (b.gameObject.activeInHierarchy) continue;
				if (before.Contains(b) && b.awoken) CallMessage(b, "OnDisable", null);
				if (b is MonoBehaviour m) Coroutine.StopWhere(co => co.owner == m);
			}
		}

		/// <summary>Runs build with Awake/OnEnable held back until every object it makes exists, as a scene load or Instantiate does.</summary>
		public static void Batch(Action build) {
			batchDepth++;
			try { build(); }
			finally {
				// Scene data exists whether or not its object is active: fill every new component (and the
				// placeholders this makes) before anything wakes.
				if (batchDepth == 1)
					for (int i = 0; i < pendingAwake.Count; i++)
						if (pendingAwake[i] is Behaviour b && !b.destroyed) FillPlaceholders(b);
				batchDepth--;
				if (batchDepth == 0) {
					while (pendingAwake.Count > 0) {
						Component c = pendingAwake[0];
						pendingAwake.RemoveAt(0);
						Awaken(c);
					}
				}
			}
		}

		// ---- messages ----
		static readonly Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();
		internal static MethodInfo FindMethod(Type type, string name) {
			string key = type.FullName + "::" + name;
			if (methodCache.TryGetValue(key, out MethodInfo m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
			methodCache[key] = m;
			return m;
		}
		internal static object CallMessage(Object target, string name, object arg) {
			MethodInfo m = FindMethod(target.GetType(), name);
			if (m == null) return null;
			try {
				return m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg });
			} catch (TargetInvocationException e) {
				Report(e.InnerException ?? e);
				return null;
			}
		}
		internal static void Report(Exception e) {
			Exceptions.Add(e);
			Debug.LogException(e);
		}

		// ---- placeholders for empty serialized fields ----
		static readonly Type[] blankAssetTypes = { typeof(Sprite), typeof(Texture), typeof(AudioClip), typeof(Material) };
		internal static bool IsSerialized(FieldInfo f) {
			if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) return false;
			return f.IsPublic || f.IsDefined(typeof(SerializeField), false);
		}
		static IEnumerable<FieldInfo> GameFields(Type type) {
			for (Type t = type; t != null && t.Assembly != typeof(Engine).Assembly; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					yield return f;
		}
		/// <summary>
		/// Unlike Unity, where an unassigned reference field stays null, each null serialized field
		/// of a behaviour from outside this assembly is given a placeholder before Awake. A field
		/// typed as a Sprite, Texture, AudioClip or Material subtype gets a blank asset named after
		/// the field. A GameObject or concrete Component field gets a new hidden child object.
		/// Other types stay null, and nothing is filled once the owner sits five placeholder levels
		/// deep.
		/// </summary>
		static void FillPlaceholders(Behaviour owner) {
			if (owner.GetType().Assembly == typeof(Engine).Assembly) return;
			int depth = owner.gameObject.placeholderDepth;
			if (depth >= 5) return;
			foreach (FieldInfo f in GameFields(owner.GetType())) {
				if (!IsSerialized(f) || f.GetValue(owner) != null) continue;
				object value = MakePlaceholder(f.FieldType, f.Name, owner, depth + 1);
				if (value != null) f.SetValue(owner, value);
			}
		}
		static object MakePlaceholder(Type type, string name, Behaviour owner, int depth) {
			if (blankAssetTypes.Any(t => t.IsAssignableFrom(type)) && !type.IsAbstract) {
				Object asset = (Object)Activator.CreateInstance(type, true);
				asset.name = name;
				return asset;
			}
			bool isGameObject = type == typeof(GameObject);
			if (!isGameObject && (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract)) return null;
			// A field whose type derives from a generic Singleton`1 reuses the first live
			// component of that type found among all objects, inactive ones included, and a new
			// placeholder is made only when there is none.
			if (IsSingletonType(type)) {
				Object existing = FindObjectOfTypeAll(type);
				if (existing != null) return existing;
			}
			GameObject g = new GameObject(name) { isPlaceholder = true, placeholderDepth = depth };
			g.transform.parentTransform = owner.transform;
			owner.transform.placeholders.Add(g.transform);
			if (isGameObject) return g;
			if (typeof(Transform).IsAssignableFrom(type)) return g.transform;
			Component c = null;
			Batch(() => c = g.AddComponent(type));
			return c;
		}
		static bool IsSingletonType(Type type) {
			for (Type t = type; t != null; t = t.BaseType)
				if (t.IsGenericType && t.Name == "Singleton`1") return true;
			return false;
		}
		static Object FindObjectOfTypeAll(Type type) {
			return gameObjects.Where(g => !g.destroyed).SelectMany(g => g.components).FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
		}

		// ---- Instantiate ----
		internal static Object Clone(Object original, Transform parent, bool worldPositionStays, Vector3? position, Quaternion? rotation) {
			if (original is null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			if (src == null) {
				// A plain Object such as an asset gets a new instance with every field copied,
				// serialized or not, while Unity's Instantiate copies only serialized data.
				Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
				CopyFields(original, copy, new Dictionary<Object, Object>(), false);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject root = null;
			Batch(() => {
				root = CopyTree(src, map);
				root.name = src.name + "(Clone)";
				foreach (KeyValuePair<Object, Object> pair in map.ToList())
					if (pair.Key is Component sc) CopyFields(sc, pair.Value, map, sc.GetType().Assembly != typeof(Engine).Assembly);
				if (parent != null) root.transform.SetParent(parent, worldPositionStays);
				if (position.HasValue) root.transform.position = position.Value;
				if (rotation.HasValue) root.transform.rotation = rotation.Value;
				if (root.activeInHierarchy) Activated(root);
			});
			return original is GameObject ? root : map[original];
		}
		static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map) {
			GameObject dst = new GameObject(src.name) { isPlaceholder = src.isPlaceholder, layer = src.layer, tag = src.tag };
			map[src] = dst;
			map[src.transform] = dst.transform;
			if (!src.activeSelf) dst.SetActive(false);
			foreach (Component c in src.components.Skip(1)) {
				if (c.destroyed) continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.gameObject = dst;
				dst.components.Add(copy);
				map[c] = copy;
				if (copy is Behaviour b) behaviours.Add(b);
			}
			foreach (Transform child in src.transform.children) {
				GameObject cc = CopyTree(child.gameObject, map);
				cc.transform.parentTransform = dst.transform;
				dst.transform.children.Add(cc.transform);
			}
			foreach (Transform child in src.transform.placeholders) {
				GameObject cc = CopyTree(child.gameObject, map);
				cc.transform.parentTransform = dst.transform;
				dst.transform.placeholders.Add(cc.transform);
			}
			return dst;
		}
		static readonly HashSet<string> treeFields = new HashSet<string> { "parentTransform", "children", "placeholders" };
		static void CopyFields(object src, object dst, Dictionary<Object, Object> map, bool serializedOnly) {
			for (Type t = src.GetType(); t != null && t != typeof(Component) && t != typeof(Object); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (treeFields.Contains(f.Name) || f.IsInitOnly && t.Assembly != typeof(Engine).Assembly) continue;
					if (t == typeof(Behaviour) && f.Name != "enabledValue") continue;
					if (serializedOnly && t.Assembly != typeof(Engine).Assembly && !IsSerialized(f)) continue;
					f.SetValue(dst, MapValue(f.GetValue(src), map));
				}
			}
		}
		static object MapValue(object value, Dictionary<Object, Object> map) {
			if (value is Object o) return map.TryGetValue(o, out Object m) ? m : o;
			if (value is Array arr && typeof(Object).IsAssignableFrom(arr.GetType().GetElementType())) {
				Array copy = (Array)arr.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(MapValue(copy.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>)
				&& typeof(Object).IsAssignableFrom(value.GetType().GetGenericArguments()[0])) {
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(MapValue(item, map));
				return copy;
			}
			return value;
		}

		// ---- Destroy ----
		internal static void ScheduleDestroy(Object obj, float at) { toDestroy.Add(new KeyValuePair<Object, float>(obj, at)); }
		internal static void DestroyNow(Object obj) {
			if (obj.destroyed) return;
			if (obj is GameObject g) {
				foreach (Transform c in g.transform.children.ToArray()) DestroyNow(c.gameObject);
				foreach (Transform c in g.transform.placeholders.ToArray()) DestroyNow(c.gameObject);
				foreach (Component c in g.components.ToArray().Reverse()) DestroyComponent(c);
				Transform p = g.transform.parentTransform;
				if (p != null) { p.children.Remove(g.transform); p.placeholders.Remove(g.transform); }
				g.destroyed = true;
				gameObjects.Remove(g);
			} else if (obj is Transform tr) {
				// Destroying a Transform destroys its whole GameObject here, whereas Unity refuses
				// to destroy a Transform and logs an error.
				DestroyNow(tr.gameObject);
			} else if (obj is Component comp) {
				DestroyComponent(comp);
				comp.gameObject.components.Remove(comp);
			} else {
				obj.destroyed = true;
			}
		}
		static void DestroyComponent(Component c) {
			if (c.destroyed) return;
			if (c is Behaviour b) {
				if (b.awoken && b.isActiveAndEnabled) CallMessage(b, "OnDisable", null);
				if (b.awoken) CallMessage(b, "OnDestroy", null);
				if (b is MonoBehaviour m) { Coroutine.StopWhere(co => co.owner == m); CancelInvoke(m, null); }
				behaviours.Remove(b);
			}
			c.destroyed = true;
		}

		// ---- Invoke ----
		class InvokeEntry { public MonoBehaviour target; public string method; public float at; public float repeat; }
		static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
		internal static void AddInvoke(MonoBehaviour target, string method, float delay, float repeat) {
			invokes.Add(new InvokeEntry { target = target, method = method, at = Time.time + delay, repeat = repeat });
		}
		internal static void CancelInvoke(MonoBehaviour target, string method) {
			invokes.RemoveAll(i => i.target == (object)target && (method == null || i.method == method));
		}
		static void RunInvokes() {
			foreach (InvokeEntry i in invokes.ToList()) {
				if (!invokes.Contains(i) || i.at > Time.time) continue;
				if (i.target.destroyed) { invokes.Remove(i); continue; }
				if (i.repeat > 0f) i.at += i.repeat; else invokes.Remove(i);
				if (i.target.gameObject.activeInHierarchy) CallMessage(i.target, i.method, null);
			}
		}

		// ---- scenes ----
		internal static void RequestScene(string name) {
			if (!Scenes.ContainsKey(name)) throw new ArgumentException("Scene '" + name + "' is not in the host's scene table.");
			pendingScene = name;
		}
		/// <summary>Destroys the current scene (all but DontDestroyOnLoad objects) and builds the named one at once.</summary>
		public static void LoadScene(string name) {
			if (!Scenes.ContainsKey(name)) throw new ArgumentException("Scene '" + name + "' is not in the host's scene table.");
			pendingScene = null;
			foreach (GameObject g in gameObjects.Where(x => !x.destroyed && x.transform.parentTransform == null && !x.dontDestroyOnLoad).ToList())
				DestroyNow(g);
			ActiveScene = name;
			Batch(Scenes[name]);
		}

		// ---- the frame ----
		/// <summary>Runs one frame of game time (1/60 s).</summary>
		public static void Frame() {
			if (pendingScene != null) LoadScene(pendingScene);
			Time.Advance();
			Input.BeginFrame();
			BeforeUpdate?.Invoke();
			foreach (Behaviour b in behaviours.ToList()) {
				if (b.started || !b.awoken || !b.isActiveAndEnabled) continue;
				b.started = true;
				object r = CallMessage(b, "Start", null);
				if (r is IEnumerator e && b is MonoBehaviour m) m.StartCoroutine(e);
			}
			// FixedUpdate and the physics step run exactly once per frame here, after Start and
			// before Update, while Unity runs them on a fixed timestep that can come zero or
			// several times in one frame.
			Each("FixedUpdate");
			PhysicsStep?.Invoke();
			Each("Update");
			Coroutine.Tick(false);
			RunInvokes();
			Each("LateUpdate");
			Coroutine.Tick(true);
			foreach (KeyValuePair<Object, float> d in toDestroy.ToList()) {
				if (d.Value > Time.time) continue;
				toDestroy.Remove(d);
				DestroyNow(d.Key);
			}
			Input.EndFrame();
		}
		static void Each(string message) {
			foreach (Behaviour b in behaviours.ToList())
				if (b.started && b.isActiveAndEnabled) CallMessage(b, message, null);
		}
		/// <summary>Runs frames for the given seconds of game time.</summary>
		public static void Run(float seconds) {
			int frames = Mathf.Max(1, Mathf.RoundToInt(seconds / Time.frameStep));
			for (int i = 0; i < frames; i++) Frame();
		}
		/// <summary>Runs frames until the condition holds or the game time runs out; true when it held.</summary>
		public static bool RunUntil(Func<bool> condition, float maxSeconds) {
			int frames = Mathf.RoundToInt(maxSeconds / Time.frameStep);
			for (int i = 0; i < frames; i++) {
				if (condition()) return true;
				Frame();
			}
			return condition();
		}
		/// <summary>Destroys every object and forgets all state, for a fresh start (tests).</summary>
		public static void Reset() {
			foreach (GameObject g in gameObjects.Where(x => !x.destroyed && x.transform.parentTransform == null).ToList()) DestroyNow(g);
			gameObjects.Clear(); behaviours.Clear(); toDestroy.Clear(); pendingAwake.Clear(); invokes.Clear();
			Exceptions.Clear();
			Coroutine.StopWhere(c => true);
			pendingScene = null;
			ActiveScene = "";
			Time.ResetClock();
		}
	}
}
