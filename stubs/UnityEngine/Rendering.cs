// Stand-in for the Unity engine's rendering and animation components (Camera, Renderer, MeshRenderer,
// SpriteRenderer, LineRenderer, ParticleSystem, Animator, UnityEngine.Rendering.ShadowCastingMode):
// plain state holders that draw nothing; particle systems and animator states advance in game time.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine.Rendering;

namespace UnityEngine.Rendering {

	public enum ShadowCastingMode { Off = 0, On = 1, TwoSided = 2, ShadowsOnly = 3 }
}

namespace UnityEngine {

	// Instantiate copies every field of an engine component, plain reference values included. The
	// components below therefore keep their run-time state (what is playing, since when) in an object
	// tagged with the owner's instance id (this struct, held in a non-readonly field): a copy sees a
	// foreign tag and starts from a fresh state, as a Unity clone does, while its settings (clip, loop,
	// duration...) are copied.
	internal struct RunState<T> where T : class, new() {
		T value;
		int owner;
		public T For(Object component) {
			if (value == null || owner != component.GetInstanceID()) { value = new T(); owner = component.GetInstanceID(); }
			return value;
		}
	}

	/// <summary>
	/// A camera. Screen mapping (the same for both directions, each the exact inverse of the other):
	/// the screen (0..Screen.width, 0..Screen.height) spans the rectangle the camera sees on the plane
	/// at distance z in front of it, centred on the camera's axis: screen x runs along the camera's
	/// right, screen y along its up. The half height of that rectangle is orthographicSize for an
	/// orthographic camera and z * tan(fieldOfView / 2) for a perspective one; the half width is the
	/// half height times aspect. A camera looking straight down (rotation Euler(90, 0, 0)) thus maps
	/// the screen linearly onto the world's x (right) and z (screen up) around its position, and the
	/// point lies z below it.
	/// </summary>
	public class Camera : Behaviour {
		float aspectValue = -1f;

		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5f;
		public float fieldOfView { get; set; } = 60f;
		/// <summary>Width over height: the screen's unless set.</summary>
		public float aspect {
			get { return aspectValue > 0f ? aspectValue : (Screen.height > 0 ? (float)Screen.width / Screen.height : 1f); }
			set { aspectValue = value; }
		}

		/// <summary>The first enabled camera tagged MainCamera, else the first enabled camera, else null.</summary>
		public static Camera main {
			get {
				Camera[] cameras = FindObjectsOfType<Camera>();
				return cameras.FirstOrDefault(c => c.CompareTag("MainCamera")) ?? cameras.FirstOrDefault();
			}
		}

		Vector2 HalfExtents(float depth) {
			float halfHeight = orthographic ? orthographicSize : depth * (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			return new Vector2(halfHeight * aspect, halfHeight);
		}

		/// <summary>The world point at screen (x, y) and distance z in front of the camera.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position) {
			Vector2 half = HalfExtents(position.z);
			float nx = Screen.width > 0 ? position.x / Screen.width * 2f - 1f : 0f;
			float ny = Screen.height > 0 ? position.y / Screen.height * 2f - 1f : 0f;
			Transform t = transform;
			return t.position + t.right * (nx * half.x) + t.up * (ny * half.y) + t.forward * position.z;
		}

		/// <summary>The screen point (x, y) of a world point, with z its distance in front of the camera.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position) {
			Transform t = transform;
			Vector3 d = position - t.position;
			float depth = Vector3.Dot(d, t.forward);
			Vector2 half = HalfExtents(depth);
			float nx = half.x != 0f ? Vector3.Dot(d, t.right) / half.x : 0f;
			float ny = half.y != 0f ? Vector3.Dot(d, t.up) / half.y : 0f;
			return new Vector3((nx + 1f) * 0.5f * Screen.width, (ny + 1f) * 0.5f * Screen.height, depth);
		}
	}

	/// <summary>
	/// A renderer: it draws nothing and keeps its settings. Reading material(s) gives the renderer its
	/// own copies of its shared materials (named "... (Instance)"), made once, as Unity does; a blank
	/// material stands in for an empty slot.
	/// </summary>
	public class Renderer : Component {
		// Owner of each material instance a renderer made for itself (a clone's copied slots are not its own).
		static readonly ConditionalWeakTable<Material, Renderer> instanceOwner = new ConditionalWeakTable<Material, Renderer>();
		Material[] slots = new Material[1];

		public bool enabled { get; set; } = true;
		public ShadowCastingMode shadowCastingMode { get; set; } = ShadowCastingMode.On;
		public int sortingOrder { get; set; }
		public string sortingLayerName { get; set; } = "Default";

		public Material sharedMaterial {
			get { return slots.Length > 0 ? slots[0] : null; }
			set {
				Material[] copy = slots.Length > 0 ? (Material[])slots.Clone() : new Material[1];
				copy[0] = value;
				slots = copy;
			}
		}
		public Material[] sharedMaterials {
			get { return (Material[])slots.Clone(); }
			set { slots = value == null ? new Material[0] : (Material[])value.Clone(); }
		}
		public Material material {
			get { MakeOwn(); return slots.Length > 0 ? slots[0] : null; }
			set { sharedMaterial = value; }
		}
		/// <summary>A copy of the array, as in Unity: change an entry and set the array back.</summary>
		public Material[] materials {
			get { MakeOwn(); return (Material[])slots.Clone(); }
			set { sharedMaterials = value; }
		}

		void MakeOwn() {
			Material[] copy = null;
			for (int i = 0; i < slots.Length; i++) {
				Material m = slots[i];
				if (m != null && instanceOwner.TryGetValue(m, out Renderer owner) && ReferenceEquals(owner, this)) continue;
				Material own = m != null ? new Material(m) { name = m.name + " (Instance)" } : new Material { name = "Default-Material (Instance)" };
				instanceOwner.AddOrUpdate(own, this);
				if (copy == null) copy = (Material[])slots.Clone();
				copy[i] = own;
			}
			if (copy != null) slots = copy;
		}
	}

	public class MeshRenderer : Renderer { }

	public class SpriteRenderer : Renderer {
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
	}

	/// <summary>A line through its positions (two by default, at the origin and one unit forward).</summary>
	public class LineRenderer : Renderer {
		// Replaced on every change, never changed in place: Instantiate shares plain arrays with the copy.
		Vector3[] positions = { Vector3.zero, Vector3.forward };

		public int positionCount {
			get { return positions.Length; }
			set {
				Vector3[] copy = new Vector3[Mathf.Max(0, value)];
				Array.Copy(positions, copy, Mathf.Min(copy.Length, positions.Length));
				positions = copy;
			}
		}
		public void SetVertexCount(int count) { positionCount = count; }
		public void SetPosition(int index, Vector3 position) {
			if (index < 0 || index >= positions.Length) { Debug.LogError("LineRenderer.SetPosition index out of bounds!"); return; }
			Vector3[] copy = (Vector3[])positions.Clone();
			copy[index] = position;
			positions = copy;
		}
		public Vector3 GetPosition(int index) { return positions[index]; }
	}

	/// <summary>
	/// A particle system that emits nothing but keeps its play state: Play starts it, and unless it
	/// loops it stops by itself once its duration of game time has passed. Play, Stop, Pause, Clear
	/// and IsAlive act on the child systems too unless told otherwise, as in Unity. A system the scene
	/// data would have set up is a one-second one-shot; it does not play on awake.
	/// </summary>
	public class ParticleSystem : Component {
		sealed class Run { public bool playing; public bool paused; public float startTime; public float pausedAt; }
		RunState<Run> run;
		float durationValue = 1f;
		bool loopValue;

		public struct MainModule {
			readonly ParticleSystem system;
			internal MainModule(ParticleSystem system) { this.system = system; }
			public float duration { get { return system.durationValue; } set { system.durationValue = Mathf.Max(0.05f, value); } }
			public bool loop { get { return system.loopValue; } set { system.loopValue = value; } }
		}
		public MainModule main { get { return new MainModule(this); } }
		public float duration { get { return durationValue; } }

		Run State { get { return run.For(this); } }
		float Elapsed { get { Run s = State; return s.paused ? s.pausedAt - s.startTime : Time.time - s.startTime; } }

		public bool isPlaying { get { Run s = State; return s.playing && !s.paused && (loopValue || Elapsed < durationValue); } }
		public bool isPaused { get { Run s = State; return s.playing && s.paused; } }
		public bool isStopped { get { return !isPlaying && !isPaused; } }
		/// <summary>True while playing or paused: the stand-in's particles live no longer than the emission.</summary>
		public bool IsAlive() { return IsAlive(true); }
		public bool IsAlive(bool withChildren) { return Systems(withChildren).Any(p => !p.isStopped); }

		public void Play() { Play(true); }
		public void Play(bool withChildren) { foreach (ParticleSystem p in Systems(withChildren)) p.PlaySelf(); }
		public void Stop() { Stop(true); }
		public void Stop(bool withChildren) { foreach (ParticleSystem p in Systems(withChildren)) p.State.playing = false; }
		public void Pause() { Pause(true); }
		public void Pause(bool withChildren) {
			foreach (ParticleSystem p in Systems(withChildren)) {
				if (!p.isPlaying) continue;
				p.State.paused = true;
				p.State.pausedAt = Time.time;
			}
		}
		/// <summary>Removes the particles: the stand-in has none, so the play state stays as it is.</summary>
		public void Clear() { }
		public void Clear(bool withChildren) { }

		void PlaySelf() {
			Run s = State;
			if (s.playing && s.paused) { s.startTime += Time.time - s.pausedAt; s.paused = false; return; }
			if (isPlaying) return;
			s.playing = true;
			s.paused = false;
			s.startTime = Time.time;
		}
		IEnumerable<ParticleSystem> Systems(bool withChildren) {
			if (!withChildren) return new[] { this };
			return new[] { this }.Concat(gameObject.GetComponentsInChildren<ParticleSystem>(true).Where(p => p != this));
		}
	}

	/// <summary>The state an Animator is in on one layer: normalizedTime counts the state's one-second length.</summary>
	public struct AnimatorStateInfo {
		internal string name;
		internal float time;
		public float length { get { return 1f; } }
		public float normalizedTime { get { return time / length; } }
		public bool IsName(string name) {
			return this.name != null && (name == this.name || name == "Base Layer." + this.name);
		}
	}

	/// <summary>
	/// An animator without a controller: it keeps its parameters, and its current state is the one
	/// last played (Play) or triggered (SetTrigger: the trigger's name). The state's time grows by
	/// deltaTime * speed in each Update while the animator is enabled and active; it restarts in the
	/// default state (named "") when the animator is enabled again, as Unity rebinds it.
	/// </summary>
	public class Animator : Behaviour {
		sealed class Run {
			public readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
			public string state = "";
			public float time;
		}
		RunState<Run> run;

		public float speed { get; set; } = 1f;

		Run State { get { return run.For(this); } }

		public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) {
			Run s = State;
			s.state = stateName;
			s.time = float.IsInfinity(normalizedTime) || float.IsNaN(normalizedTime) ? 0f : normalizedTime;
		}
		public void SetTrigger(string name) {
			State.parameters[name] = true;
			Play(name);
		}
		public void SetBool(string name, bool value) { State.parameters[name] = value; }
		public bool GetBool(string name) { return State.parameters.TryGetValue(name, out object v) && v is bool b && b; }
		public void SetInteger(string name, int value) { State.parameters[name] = value; }
		public int GetInteger(string name) { return State.parameters.TryGetValue(name, out object v) && v is int i ? i : 0; }
		public void SetFloat(string name, float value) { State.parameters[name] = value; }
		public float GetFloat(string name) { return State.parameters.TryGetValue(name, out object v) && v is float f ? f : 0f; }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) {
			Run s = State;
			return new AnimatorStateInfo { name = s.state, time = s.time };
		}

		void OnEnable() {
			Run s = State;
			s.state = "";
			s.time = 0f;
		}
		void Update() { State.time += Time.deltaTime * speed; }
	}
}
