// Stand-in for the Lean Touch input plug-in (namespace Lean): called members only. The first enabled
// LeanTouch in the scene reads UnityEngine.Input's touches at the start of each frame (Engine.BeforeUpdate),
// keeps a LeanFinger from Began until Ended and raises the static finger events over game time.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Lean {

	public class LeanTouch : MonoBehaviour {
		static readonly List<LeanTouch> instances = new List<LeanTouch>();
		static readonly List<LeanFinger> fingers = new List<LeanFinger>();
		static readonly List<SimulatedFinger> simulated = new List<SimulatedFinger>();
		static bool hooked;
		static LeanTouch detached;

		/// <summary>A finger down this frame.</summary>
		public static event Action<LeanFinger> OnFingerDown;
		/// <summary>A finger lifted this frame.</summary>
		public static event Action<LeanFinger> OnFingerUp;
		/// <summary>A finger lifted within TapThreshold seconds, having moved less than SwipeThreshold pixels.</summary>
		public static event Action<LeanFinger> OnFingerTap;
		/// <summary>A finger lifted within TapThreshold seconds, having moved SwipeThreshold pixels or more.</summary>
		public static event Action<LeanFinger> OnFingerSwipe;
		/// <summary>A finger kept down for HeldThreshold seconds (once per press).</summary>
		public static event Action<LeanFinger> OnFingerHeldDown;
		/// <summary>A finger that had been held is lifted.</summary>
		public static event Action<LeanFinger> OnFingerHeldUp;

		/// <summary>Longest press, in seconds, that still counts as a tap or a swipe.</summary>
		public float TapThreshold = 0.2f;
		/// <summary>Distance, in pixels, a quick press must travel to count as a swipe instead of a tap.</summary>
		public float SwipeThreshold = 50f;
		/// <summary>Seconds a finger must stay down to count as held.</summary>
		public float HeldThreshold = 1f;

		/// <summary>The LeanTouch that processes input: the first enabled one (or the scene's one not yet awake).
		/// With none in the scene, a detached one whose settings go nowhere, so callers do not fail.</summary>
		public static LeanTouch Instance {
			get {
				if (instances.Count > 0) return instances[0];
				LeanTouch found = FindObjectOfType<LeanTouch>();
				if (found != null) return found;
				if (detached == null) {
					Debug.LogWarning("LeanTouch.Instance: there is no LeanTouch in the scene; finger events will not be raised.");
					detached = new LeanTouch();
				}
				return detached;
			}
		}

		protected virtual void OnEnable() {
			if (!instances.Contains(this)) instances.Add(this);
			if (!hooked) {
				hooked = true;
				Engine.BeforeUpdate += Poll;
			}
		}

		protected virtual void OnDisable() {
			instances.Remove(this);
			if (instances.Count == 0) fingers.Clear();
		}

		/// <summary>Not part of Lean Touch: puts a finger down at <paramref name="from"/>, slides it to
		/// <paramref name="to"/> over <paramref name="seconds"/> of game time and lifts it there; for a test or
		/// the host to make a long press (from == to) or a swipe, which Input.Tap's one-frame touch cannot.</summary>
		public static void SimulateFinger(Vector2 from, Vector2 to, float seconds) {
			simulated.Add(new SimulatedFinger { from = from, to = to, seconds = seconds });
		}

		class SimulatedFinger {
			public Vector2 from, to;
			public float seconds, elapsed;
			public LeanFinger finger;
		}

		static void Poll() {
			if (instances.Count == 0) return;
			instances[0].UpdateFingers();
		}

		void UpdateFingers() {
			float dt = Time.unscaledDeltaTime;
			fingers.RemoveAll(f => f.Up);
			foreach (LeanFinger f in fingers) {
				f.Down = false;
				f.LastScreenPosition = f.ScreenPosition;
				f.Age += dt;
				f.seen = false;
			}

			// Touches from Input: the lifts first, matched to the held finger nearest the lift point (Input
			// numbers each frame's touches afresh), then presses still under way, then new presses.
			List<Touch> touches = new List<Touch>();
			for (int i = 0; i < Input.touchCount; i++) touches.Add(Input.GetTouch(i));
			foreach (Touch t in touches) {
				if (t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled) continue;
				LeanFinger f = Nearest(t.position, t.fingerId);
				if (f == null) continue;
				f.ScreenPosition = t.position;
				f.seen = true;
				f.Up = true;
			}
			foreach (Touch t in touches) {
				if (t.phase != TouchPhase.Moved && t.phase != TouchPhase.Stationary) continue;
				LeanFinger f = fingers.Find(x => x.fromInput && !x.seen && x.Index == t.fingerId) ?? Nearest(t.position, t.fingerId);
				if (f == null) f = NewFinger(t.position, true);
				f.ScreenPosition = t.position;
				f.seen = true;
			}
			foreach (Touch t in touches) {
				if (t.phase != TouchPhase.Began) continue;
				NewFinger(t.position, true).seen = true;
			}

			// Simulated fingers.
			foreach (SimulatedFinger s in simulated.ToArray()) {
				if (s.finger == null) {
					s.finger = NewFinger(s.from, false);
				} else {
					s.elapsed += dt;
					float k = s.seconds <= 0f ? 1f : Math.Min(1f, s.elapsed / s.seconds);
					s.finger.ScreenPosition = s.from + (s.to - s.from) * k;
					if (k >= 1f) {
						s.finger.Up = true;
						simulated.Remove(s);
					}
				}
				s.finger.seen = true;
			}

			// A finger no longer on the screen has been lifted.
			foreach (LeanFinger f in fingers)
				if (!f.seen) f.Up = true;

			foreach (LeanFinger f in fingers.ToArray()) {
				if (f.Down) Raise(OnFingerDown, f);
				if (!f.Up && !f.heldDown && f.Age >= HeldThreshold) {
					f.heldDown = true;
					Raise(OnFingerHeldDown, f);
				}
				if (f.Up) {
					if (f.Age <= TapThreshold) {
						if (f.TotalDeltaScreenPosition.magnitude < SwipeThreshold) Raise(OnFingerTap, f);
						else Raise(OnFingerSwipe, f);
					}
					if (f.heldDown) Raise(OnFingerHeldUp, f);
					Raise(OnFingerUp, f);
				}
			}
		}

		static LeanFinger Nearest(Vector2 position, int fingerId) {
			LeanFinger best = null;
			float bestDistance = float.MaxValue;
			foreach (LeanFinger f in fingers) {
				if (!f.fromInput || f.seen || f.Up) continue;
				float d = (f.ScreenPosition - position).sqrMagnitude;
				if (d < bestDistance || (d == bestDistance && f.Index == fingerId)) {
					best = f;
					bestDistance = d;
				}
			}
			return best;
		}

		static LeanFinger NewFinger(Vector2 position, bool fromInput) {
			int index = 0;
			while (fingers.Exists(f => f.Index == index)) index++;
			LeanFinger finger = new LeanFinger(index, position, fromInput);
			fingers.Add(finger);
			return finger;
		}

		// Each handler on its own, so that one failing handler neither stops the others nor the frame.
		static void Raise(Action<LeanFinger> handler, LeanFinger finger) {
			if (handler == null) return;
			foreach (Delegate d in handler.GetInvocationList()) {
				try {
					((Action<LeanFinger>)d)(finger);
				} catch (Exception e) {
					Engine.Exceptions.Add(e);
					Debug.LogException(e);
				}
			}
		}
	}

	public class LeanFinger {
		internal bool fromInput;
		internal bool seen;
		internal bool heldDown;
		internal bool Down;
		internal bool Up;

		internal LeanFinger(int index, Vector2 position, bool fromInput) {
			Index = index;
			StartScreenPosition = position;
			LastScreenPosition = position;
			ScreenPosition = position;
			this.fromInput = fromInput;
			Down = true;
		}

		/// <summary>The finger's number, the lowest free one when it went down.</summary>
		public int Index { get; private set; }
		/// <summary>Seconds since the finger went down.</summary>
		public float Age { get; internal set; }
		/// <summary>Where the finger is this frame.</summary>
		public Vector2 ScreenPosition { get; internal set; }
		/// <summary>Where the finger was last frame.</summary>
		public Vector2 LastScreenPosition { get; internal set; }
		/// <summary>Where the finger went down.</summary>
		public Vector2 StartScreenPosition { get; private set; }
		/// <summary>How far the finger has moved since it went down.</summary>
		public Vector2 TotalDeltaScreenPosition { get { return ScreenPosition - StartScreenPosition; } }

		/// <summary>True when the UI (EventSystem.current's raycast) has a graphic under the finger.</summary>
		public bool IsOverGui {
			get {
				EventSystem system = EventSystem.current;
				if (system == null) return false;
				PointerEventData data = new PointerEventData(system) { position = ScreenPosition };
				List<RaycastResult> hits = new List<RaycastResult>();
				system.RaycastAll(data, hits);
				return hits.Count > 0;
			}
		}
	}
}
