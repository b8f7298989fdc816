// Stand-in for the Unity engine's rendering and animation components (Camera, Renderer, MeshRenderer,
// SpriteRenderer, LineRenderer, ParticleSystem, Animator, UnityEngine.Rendering.ShadowCastingMode):
// plain state holders that draw nothing; animator states advance in game time.
using System;
using System.Runtime.CompilerServices;
using UnityEngine.Rendering;

namespace UnityEngine.Rendering {

	public enum ShadowCastingMode { Off = 0, On = 1 }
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
	/// right, screen y along its up. The half height of that rectangle is z * tan(fieldOfView / 2); the
	/// half width is the half height times aspect. A camera looking straight down (rotation Euler(90, 0, 0)) thus maps
	/// the screen linearly onto the world's x (right) and z (screen up) around its position, and the
	/// point lies z below it.
	/// </summary>
	public class Camera : Behaviour {
		float aspectValue = -1f;

		public float fieldOfView { get; set; } = 60f;
		/// <summary>Width over height: the screen's unless set.</summary>
		public float aspect {
			get { return aspectValue > 0f ? aspectValue : (Screen.height > 0 ? (float)Screen.width / Screen.height : 1f); }
			set { aspectValue = value; }
		}

		Vector2 HalfExtents(float depth) {
			float halfHeight = depth * (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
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
	/// A renderer: it draws nothing and keeps its settings. Reading material gives the renderer its
	/// own copies of its shared materials (named "... (Instance)"), made once, as Unity does; a blank
	/// material stands in for an empty slot.
	/// </summary>
	public class Renderer : Component {
		// Owner of each material instance a renderer made for itself (a clone's copied slots are not its own).
		static readonly ConditionalWeakTable<Material, Renderer> instanceOwner = new ConditionalWeakTable<Material, Renderer>();
		Material[] slots = new Material[1];

		public bool enabled { get; set; } = true;
		public ShadowCastingMode shadowCastingMode { get; set; } = ShadowCastingMode.On;
		public string sortingLayerName { get; set; } = "Default";

		public Material[] sharedMaterials {
			get { return (Material[])slots.Clone(); }
			set { slots = value == null ? new Material[0] : (Material[])value.Clone(); }
		}
		public Material material {
			get { MakeOwn(); return slots.Length > 0 ? slots[0] : null; }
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
			if (index < 0 || index >= positions.Length) { Debug.LogError("LineRenderer.SetPosition: no position " + index); return; }
			Vector3[] copy = (Vector3[])positions.Clone();
			copy[index] = position;
			positions = copy;
		}
	}

	/// <summary>
	/// A particle system that emits nothing: Play and Stop change nothing that shows, and its main module
	/// keeps the duration and loop set on it.
	/// </summary>
	public class ParticleSystem : Component {
		float durationValue = 1f;
		bool loopValue;

		public struct MainModule {
			readonly ParticleSystem system;
			internal MainModule(ParticleSystem system) { this.system = system; }
			public float duration { get { return system.durationValue; } set { system.durationValue = Mathf.Max(0.05f, value); } }
			public bool loop { get { return system.loopValue; } set { system.loopValue = value; } }
		}
		public MainModule main { get { return new MainModule(this); } }

		public void Play() { }
		public void Stop() { }
	}

	/// <summary>The state an Animator is in on one layer: normalizedTime counts the state's one-second length.</summary>
	public struct AnimatorStateInfo {
		internal float time;
		public float normalizedTime { get { return time; } }
	}

	/// <summary>
	/// An animator without a controller: its current state is the one last played (Play) or triggered
	/// (SetTrigger). The state's time grows by deltaTime in each Update while the animator is enabled
	/// and active; it restarts when the animator is enabled again, as Unity rebinds it.
	/// </summary>
	public class Animator : Behaviour {
		sealed class Run { public float time; }
		RunState<Run> run;

		Run State { get { return run.For(this); } }

		public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) {
			State.time = float.IsInfinity(normalizedTime) || float.IsNaN(normalizedTime) ? 0f : normalizedTime;
		}
		public void SetTrigger(string name) { Play(name); }
		public void SetBool(string name, bool value) { }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) {
			return new AnimatorStateInfo { time = State.time };
		}

		void OnEnable() { State.time = 0f; }
		void Update() { State.time += Time.deltaTime; }
	}
}
