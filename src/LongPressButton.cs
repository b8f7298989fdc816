/*
 * Tells a tap from a long press on a UI element. Pointer down sets a deadline longPressTime
 * seconds ahead, and Update fires the long-press events if the press is still held when that
 * deadline passes. OnClick fires the tap events only if no long press used up the touch.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

// ロングプレスボタン
public class LongPressButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler {

    // タップ時に呼ばれるイベント
    [System.Serializable]
	public class ItemPressEvent : UnityEvent<long>{};
    public ItemPressEvent OnItemPress;
    // ロングプレス時に呼ばれるイベント
    [System.Serializable]
    public class ItemLongPressEvent : UnityEvent<long> { };
    public ItemLongPressEvent OnItemLongPress;

	// Int型を引数に持つイベント利用時はこれを使ってください
	[System.Serializable]
	public class ItemPressEvent_Int : UnityEvent<int>{};
	public ItemPressEvent_Int OnItemPress_Int;
	[System.Serializable]
	public class ItemLongPressEvent_Int : UnityEvent<int> { };
	public ItemLongPressEvent_Int OnItemLongPress_Int;

	// ロングプレスになるまでの秒数
	[SerializeField]
	protected float longPressTime = 0.5f;
	[SerializeField]
    protected Button iconButton = null;
    [SerializeField]
    protected Image iconImage = null;
    [SerializeField]
    protected Text bottomText = null;

    protected long id = -1;
	protected int id_int = -1;
	protected bool pressed = false;
	protected bool tapped = false;
	protected float triggerTime = 0.0f;
	protected bool tapDisabled;

	public void OnClick()
	{
		// The tap events fire only while tapped is still set, meaning no long press has fired
		// since pointer down. Both flags are reset afterwards in every case.
		if (!tapDisabled && tapped)
		{
			if (OnItemPress != null)
			{
				OnItemPress.Invoke(id);
			}
			if (OnItemPress_Int != null)
			{
				OnItemPress_Int.Invoke(id_int);
			}
		}
        this.pressed = false;
        this.tapped = false;        
    }

	public void OnPointerDown(PointerEventData eventData)
	{
		this.PointerDown();
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		this.PointerUp();
	}

	public void OnPointerExit(PointerEventData eventData)
	{
		this.PointerExit();
	}

	/// <summary>
	/// Cancels a pending long press but leaves tapped set, so a later OnClick still counts as a
	/// tap.
	/// </summary>
	public void EndPress()
	{
		this.pressed = false;
	}

	protected virtual void PointerDown()
	{
		this.pressed = true;
		this.tapped = true;
		// With the default 0.5 and Time.time at 10, the long press fires on the first frame after
		// 10.5.
		this.triggerTime = Time.time + this.longPressTime;
	}

	protected virtual void PointerUp()
	{
		this.pressed = false;
	}

	protected virtual void PointerExit()
	{
		this.pressed = false;
	}

	protected virtual void Update()
	{
		if (this.pressed)
		{
			if (this.triggerTime < Time.time)
			{
				if (OnItemLongPress != null)
				{
					OnItemLongPress.Invoke(id);
				}
				if (OnItemLongPress_Int != null)
				{
					OnItemLongPress_Int.Invoke(id_int);
				}
				// Clearing both flags makes the long press fire once per press and blocks the
				// following tap.
				this.pressed = false;
				this.tapped = false;
			}
		}
	}
}
