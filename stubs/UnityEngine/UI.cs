// Stand-in for the Unity engine's UI components (UnityEngine.UI, and Canvas / CanvasGroup of UnityEngine):
// plain state holders; nothing is drawn and there is no layout pass. Buttons and toggles react to the
// clicks the EventSystem delivers; a slider keeps its value within its range.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine {

	public class Canvas : Behaviour {
		public float scaleFactor { get; set; } = 1f;
	}

	public class CanvasGroup : Behaviour {
		float alphaValue = 1f;
		public float alpha { get { return alphaValue; } set { alphaValue = Mathf.Clamp(value, 0f, 1f); } }
	}
}

namespace UnityEngine.UI {

	public abstract class Graphic : UIBehaviour {
		public virtual Color color { get; set; } = Color.white;
		public bool raycastTarget { get; set; } = true;
		public Material material { get; set; }
		public RectTransform rectTransform { get { return transform as RectTransform; } }
	}

	public class Text : Graphic {
		string textValue = "";
		public virtual string text { get { return textValue; } set { textValue = value ?? ""; } }
		public Font font { get; set; }
		public int resizeTextMaxSize { get; set; } = 40;
	}

	public class Image : Graphic {
		float fill = 1f;
		public Sprite sprite { get; set; }
		public float fillAmount { get { return fill; } set { fill = Mathf.Clamp(value, 0f, 1f); } }
	}

	public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler {
		Image targetImage;
		public bool interactable { get; set; } = true;
		/// <summary>The selectable's target graphic as an Image; unset, the Image on its own object (as Unity sets it up).</summary>
		public Image image { get { return targetImage != null ? targetImage : GetComponent<Image>(); } set { targetImage = value; } }
		internal virtual bool IsInteractable() { return interactable; }
		public virtual void OnPointerDown(PointerEventData eventData) { }
		public virtual void OnPointerUp(PointerEventData eventData) { }
		public virtual void OnPointerExit(PointerEventData eventData) { }
	}

	public class Button : Selectable, IPointerClickHandler {
		public class ButtonClickedEvent : UnityEvent { }
		ButtonClickedEvent clicked;
		int clickedOwner;
		// Instantiate copies fields as they are; a copy gets its own event, without the runtime listeners, as in Unity.
		public ButtonClickedEvent onClick {
			get { if (clicked == null || clickedOwner != GetInstanceID()) { clicked = new ButtonClickedEvent(); clickedOwner = GetInstanceID(); } return clicked; }
			set { clicked = value; clickedOwner = GetInstanceID(); }
		}
		public virtual void OnPointerClick(PointerEventData eventData) {
			if (IsActive() && IsInteractable()) onClick.Invoke();
		}
	}

	public class Toggle : Selectable, IPointerClickHandler {
		public bool isOn { get; set; } = true;
		public virtual void OnPointerClick(PointerEventData eventData) {
			if (IsActive() && IsInteractable()) isOn = !isOn;
		}
	}

	public class Slider : Selectable {
		float min = 0f, max = 1f, current = 0f;
		public float minValue { get { return min; } set { if (min == value) return; min = value; Set(current); } }
		public float maxValue { get { return max; } set { if (max == value) return; max = value; Set(current); } }
		public virtual float value { get { return current; } set { Set(value); } }
		void Set(float v) {
			current = min <= max ? Mathf.Clamp(v, min, max) : Mathf.Clamp(v, max, min);
		}
	}

	public class InputField : Selectable {
		string textValue = "";
		public string text { get { return textValue; } set { textValue = value ?? ""; } }
	}

	public class Scrollbar : Selectable {
		float current;
		public float value { get { return current; } set { current = Mathf.Clamp(value, 0f, 1f); } }
	}

	public class ScrollRect : UIBehaviour {
		public enum MovementType { Elastic = 1, Clamped = 2 }
		Scrollbar vertical;
		public MovementType movementType { get; set; } = MovementType.Elastic;
		/// <summary>Scene data would hold the scroll view's scrollbar: unset, a blank placeholder child gives one.</summary>
		public Scrollbar verticalScrollbar {
			get {
				if (vertical == null && gameObject != null) {
					GameObject g = new GameObject("Scrollbar Vertical") { isPlaceholder = true };
					g.transform.parentTransform = transform;
					transform.placeholders.Add(g.transform);
					Engine.Batch(() => vertical = g.AddComponent<Scrollbar>());
				}
				return vertical;
			}
			set { vertical = value; }
		}
	}

	public class Outline : UIBehaviour { }
}
