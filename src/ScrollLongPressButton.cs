using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// スクロールリスト内のロングプレスボタン
/// A press whose button moves further than the event system's drag threshold before the finger is
/// lifted (the list was scrolled) is neither a tap nor a long press.
/// </summary>
public class ScrollLongPressButton : LongPressButton
{
	/// <summary>
	/// ドラッグ判定の距離 (EventSystem がなければこの値)
	/// </summary>
	private const float DefaultDragThreshold = 10f;

	private Vector3 pressPosition;

	protected virtual void Awake()
	{
		// The scene wires the icon button's click to OnClick; with no scene data, it is wired here.
		if (iconButton != null)
		{
			iconButton.onClick.AddListener(OnClick);
		}
	}

	protected override void PointerDown()
	{
		base.PointerDown();
		pressPosition = transform.position;
	}

	protected override void Update()
	{
		if (pressed && IsScrolled())
		{
			// スクロール中はタップ・ロングプレスにしない
			pressed = false;
			tapped = false;
		}
		base.Update();
	}

	private bool IsScrolled()
	{
		float threshold = EventSystem.current != null ? EventSystem.current.pixelDragThreshold : DefaultDragThreshold;
		return (transform.position - pressPosition).magnitude > threshold;
	}

	//==============================================================================
	// リストからの操作 (指で触れた時と同じ順にイベントを送る)
	//==============================================================================

	/// <summary>
	/// タップ: 押して離してクリック (ボタンが押せない時はクリックにならない)
	/// </summary>
	internal void Tap()
	{
		PointerEventData data = new PointerEventData(EventSystem.current);
		OnPointerDown(data);
		OnPointerUp(data);
		if (iconButton != null)
		{
			iconButton.OnPointerClick(data);
		}
	}

	/// <summary>
	/// 長押し: 押したまま (longPressTime 経過後の Update でロングプレスになる)
	/// </summary>
	internal void Press()
	{
		OnPointerDown(new PointerEventData(EventSystem.current));
	}
}
