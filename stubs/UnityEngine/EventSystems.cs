// Stand-in for the Unity engine's UI event system (UnityEngine.EventSystems): UIBehaviour, EventSystem
// (current, RaycastAll over the active UI graphics, pointer events from Input's touches), PointerEventData,
// RaycastResult and the pointer handler interfaces. No rendering: a graphic's world rectangle is its hit area.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

namespace UnityEngine.EventSystems {

	public abstract class UIBehaviour : MonoBehaviour {
		protected virtual void OnEnable() { }
		protected virtual void OnDisable() { }
		internal virtual bool IsActive() { return isActiveAndEnabled; }
	}

	public interface IEventSystemHandler { }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
	public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }

	public class BaseEventData {
		internal readonly EventSystem eventSystem;
		public BaseEventData(EventSystem eventSystem) { this.eventSystem = eventSystem; }
	}

	public class PointerEventData : BaseEventData {
		public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
		public Vector2 position { get; set; }
	}

	public struct RaycastResult {
		public GameObject gameObject { get; set; }
	}

	public class EventSystem : UIBehaviour {
		static readonly List<EventSystem> systems = new List<EventSystem>();

		/// <summary>The last enabled EventSystem.</summary>
		public static EventSystem current { get; private set; }

		public int pixelDragThreshold { get; set; } = 10;

		protected override void OnEnable() {
			systems.Remove(this);
			systems.Add(this);
			current = this;
		}
		protected override void OnDisable() {
			systems.Remove(this);
			if (ReferenceEquals(current, this)) current = systems.Count > 0 ? systems[systems.Count - 1] : null;
		}

		/// <summary>Every active, enabled raycast-target Graphic whose world rectangle holds the point, topmost first.</summary>
		public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults) {
			raycastResults.Clear();
			foreach (GameObject g in Hits(eventData.position)) raycastResults.Add(new RaycastResult { gameObject = g });
		}

		// ---- hit test ----
		static List<GameObject> Hits(Vector2 point) {
			// Unlike Unity's GraphicRaycaster, there is no canvas, camera or sorting order here.
			// Every active tree is walked in hierarchy order and read backwards, so later siblings
			// and deeper children count as topmost.
			List<GameObject> order = new List<GameObject>();
			foreach (GameObject g in Engine.AllGameObjects())
				if (g.transform.parentTransform == null) Walk(g.transform, order);
			List<GameObject> hits = new List<GameObject>();
			for (int i = order.Count - 1; i >= 0; i--) {
				GameObject g = order[i];
				foreach (Component c in g.components) {
					if (c is Graphic gr && !gr.destroyed && gr.isActiveAndEnabled && gr.raycastTarget && Contains(g.transform as RectTransform, point)) {
						hits.Add(g);
						break;
					}
				}
			}
			return hits;
		}
		static void Walk(Transform t, List<GameObject> order) {
			if (!t.gameObject.activeSelf) return;
			order.Add(t.gameObject);
			foreach (Transform c in t.children.ToArray()) Walk(c, order);
			foreach (Transform c in t.placeholders.ToArray()) Walk(c, order);
		}
		/// <summary>
		/// Rotation is ignored: the hit area is the rect scaled by lossyScale and moved to the
		/// position, so a rotated graphic keeps an axis-aligned area, unlike in Unity.
		/// </summary>
		static bool Contains(RectTransform rt, Vector2 point) {
			if (rt == null) return false;
			Vector3 p = rt.position;
			Vector3 s = rt.lossyScale;
			Rect r = rt.rect;
			float x0 = p.x + r.xMin * s.x, x1 = p.x + r.xMax * s.x;
			float y0 = p.y + r.yMin * s.y, y1 = p.y + r.yMax * s.y;
			return point.x >= Math.Min(x0, x1) && point.x <= Math.Max(x0, x1) && point.y >= Math.Min(y0, y1) && point.y <= Math.Max(y0, y1);
		}

		// ---- pointer events from Input's touches ----
		class Press { public Vector2 position; public GameObject entered; public GameObject pressed; public PointerEventData data; }
		readonly List<Press> presses = new List<Press>();

		/// <summary>
		/// Here the EventSystem reads touches itself and acts only on Began and on Ended or
		/// Canceled. Unity hands input to an input module, which also sends move, enter and drag
		/// events.
		/// </summary>
		protected virtual void Update() {
			if (!ReferenceEquals(current, this)) return;
			for (int i = 0; i < Input.touchCount; i++) {
				Touch touch = Input.GetTouch(i);
				if (touch.phase == TouchPhase.Began) PointerDown(touch.position);
				else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) PointerUp(touch.position);
			}
		}
		void PointerDown(Vector2 position) {
			PointerEventData data = new PointerEventData(this) { position = position };
			GameObject over = Hits(position).FirstOrDefault();
			GameObject pressed = ExecuteHierarchy<IPointerDownHandler>(over, data, (h, d) => h.OnPointerDown(d));
			if (pressed == null) pressed = GetEventHandler<IPointerClickHandler>(over);
			presses.Add(new Press { position = position, entered = over, pressed = pressed, data = data });
		}
		void PointerUp(Vector2 position) {
			// A release is paired with the press made at the same position, within Vector2's
			// tolerance, where Unity pairs them by pointer id. A touch that moves before it ends
			// finds no press, so it sends no up, click or exit.
			Press press = presses.FirstOrDefault(p => p.position == position);
			if (press == null) return;
			presses.Remove(press);
			press.data.position = position;
			GameObject over = Hits(position).FirstOrDefault();
			Execute<IPointerUpHandler>(press.pressed, press.data, (h, d) => h.OnPointerUp(d));
			if (press.pressed != null && GetEventHandler<IPointerClickHandler>(over) == press.pressed)
				Execute<IPointerClickHandler>(press.pressed, press.data, (h, d) => h.OnPointerClick(d));
			for (Transform t = press.entered != null ? press.entered.transform : null; t != null; t = t.parent)
				Execute<IPointerExitHandler>(t.gameObject, press.data, (h, d) => h.OnPointerExit(d));
		}

		// As Unity's ExecuteEvents: a handler is an enabled component of the object implementing the interface.
		static IEnumerable<T> Handlers<T>(GameObject g) where T : class {
			if (g == null || !g.activeInHierarchy) return Enumerable.Empty<T>();
			return g.components.Where(c => !c.destroyed && (!(c is Behaviour b) || b.isActiveAndEnabled)).OfType<T>().ToList();
		}
		static bool Execute<T>(GameObject g, PointerEventData data, Action<T, PointerEventData> call) where T : class {
			bool any = false;
			foreach (T h in Handlers<T>(g)) {
				any = true;
				try { call(h, data); } catch (Exception e) { Engine.Report(e); }
			}
			return any;
		}
		static GameObject GetEventHandler<T>(GameObject g) where T : class {
			for (Transform t = g != null ? g.transform : null; t != null; t = t.parent)
				if (Handlers<T>(t.gameObject).Any()) return t.gameObject;
			return null;
		}
		static GameObject ExecuteHierarchy<T>(GameObject g, PointerEventData data, Action<T, PointerEventData> call) where T : class {
			GameObject target = GetEventHandler<T>(g);
			if (target != null) Execute(target, data, call);
			return target;
		}
	}
}
