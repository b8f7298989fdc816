/*
 * Scrolls one slot reel built from two stacked copies of the same strip image. Each frame it moves
 * both copies down and moves whichever copy falls off the bottom back on top. Start derives the
 * picture height and the stop position, then Initialize places the strip at a random picture and
 * enters ROTATE. After AcceptInput, the first touch that begins while rotating picks the picture
 * crossing the stop line, raises slotStopEventHandler and switches to STOPPING_ROTATE. Update then
 * scrolls the remaining distance, snaps to the exact position and sets IsDecisionPicture.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class SlotReelController : MonoBehaviour
{
	public enum REEL_ROTATE_STATE
	{
		NONE,
		START_ROTATE,
		ROTATE,
		STOPPING_ROTATE
	}

	public delegate void SlotStartEventHandler();

	/// <summary>
	/// Receives the index of the stopped picture within the strip and that picture's entry in
	/// reelPictureTypes.
	/// </summary>
	public delegate void SlotStopEventHandler(int nowPictureIndex, SlotSystem.SLOT_SYSTEM_EFFECT type);

	protected SlotReelController.REEL_ROTATE_STATE reelRotateState;

	[SerializeField]
	protected Image reelImage;

	[SerializeField]
	protected Image subReelImage;

	[SerializeField]
	protected Image slotBGImage;

	[SerializeField]
	protected int pictureCount;

	[SerializeField]
	protected SlotSystem.SLOT_SYSTEM_EFFECT[] reelPictureTypes;

	[SerializeField]
	protected float reelRotateMaxSpeed = 50f;

	protected float reelRotateSpeed;

	protected SlotSystem.SLOT_SYSTEM_EFFECT stopPictureType;

	/// <summary>
	/// Start overwrites this default with minus half a picture height, so reelPictureStopPosY +
	/// pictureHeight / 2, used below as the stop line, works out to 0.
	/// </summary>
	protected float reelPictureStopPosY = 473.5f;

	protected float completePictureCenterY;

	/// <summary>
	/// True while subReelImage is the copy crossing the stop line; Update flips it as each copy's
	/// top edge passes below that line, and the stop search measures from the copy it names.
	/// </summary>
	protected bool isSubReelImage;

	protected float pictureHeight;

	protected int adjustPictureIndex;

	/// <summary>
	/// adjustMoveY counts down the distance still to travel while stopping, and adjustMoveYWork
	/// keeps the full distance so the final snap can ignore the last frame's overshoot.
	/// </summary>
	protected float adjustMoveY;

	protected float adjustMoveYWork;

	/// <summary>
	/// Y of the active copy at the moment of the tap; the snap target is reelPosY -
	/// adjustMoveYWork.
	/// </summary>
	protected float reelPosY;

	protected bool isDecisionPicture;

	/// <summary>
	/// Cleared in OnEnable, so each time the object is enabled the reel ignores touches until
	/// AcceptInput is called.
	/// </summary>
	private bool canInput;

	public event SlotReelController.SlotStopEventHandler slotStopEventHandler;

	public event SlotReelController.SlotStartEventHandler slotStartEventHandler;

	public SlotSystem.SLOT_SYSTEM_EFFECT StopPictureType
	{
		get
		{
			return this.stopPictureType;
		}
	}

	public bool IsDecisionPicture
	{
		get
		{
			return this.isDecisionPicture;
		}
	}

	protected virtual void Start()
	{
		this.reelRotateSpeed = this.reelRotateMaxSpeed;
		// Example: a strip 600 high with 6 pictures gives pictureHeight 100 and a stop position of
		// -50; pictureCount must not be zero.
		this.pictureHeight = this.reelImage.rectTransform.rect.height / this.pictureCount;
		this.reelPictureStopPosY = -this.pictureHeight / 2f;
		this.Initialize();
	}

	private void OnEnable()
	{
		this.canInput = false;
	}

	public void Initialize()
	{
		Rect rect = this.reelImage.rectTransform.rect;
		// Picks a random picture k in [0, pictureCount): with k 2, height 100, stop -50 and yMax
		// 300, startPosY = 200 - 50 - 300 = -150. This relies on Start having already set
		// pictureHeight.
		float startPosY = UnityEngine.Random.Range(0, this.pictureCount) * this.pictureHeight + this.reelPictureStopPosY - rect.yMax;
		this.reelImage.rectTransform.SetAnchoredPositionY(startPosY);
		// The second copy sits exactly one strip height above, so the two tile without a gap.
		this.subReelImage.rectTransform.SetAnchoredPositionY(startPosY + this.reelImage.rectTransform.rect.height);
		this.reelRotateState = SlotReelController.REEL_ROTATE_STATE.ROTATE;
		this.isSubReelImage = false;
		// Clearing this lets SlotSystem wait on this reel again.
		this.isDecisionPicture = false;
	}

	protected virtual void Update()
	{
		switch (this.reelRotateState)
		{
		case SlotReelController.REEL_ROTATE_STATE.ROTATE:
			// Unscaled time keeps the reel moving at reelRotateMaxSpeed units per second even when
			// Time.timeScale is 0.
			this.reelRotateSpeed = this.reelRotateMaxSpeed * Time.unscaledDeltaTime;
			this.reelImage.rectTransform.anchoredPosition -= new Vector2(0f, this.reelRotateSpeed);
			this.subReelImage.rectTransform.anchoredPosition -= new Vector2(0f, this.reelRotateSpeed);
			// A copy's top edge is its anchored y plus yMax; once reelImage's top sinks below the
			// stop line, the copy above it is the one covering the line.
			if (!this.isSubReelImage && this.reelImage.rectTransform.anchoredPosition.y + this.reelImage.rectTransform.rect.yMax < this.reelPictureStopPosY + this.pictureHeight / 2f)
			{
				this.isSubReelImage = true;
			}
			if (this.isSubReelImage && this.subReelImage.rectTransform.anchoredPosition.y + this.subReelImage.rectTransform.rect.yMax < this.reelPictureStopPosY + this.pictureHeight / 2f)
			{
				this.isSubReelImage = false;
			}
			break;
		case SlotReelController.REEL_ROTATE_STATE.STOPPING_ROTATE:
			this.reelRotateSpeed = this.reelRotateMaxSpeed * Time.unscaledDeltaTime;
			this.reelImage.rectTransform.anchoredPosition -= new Vector2(0f, this.reelRotateSpeed);
			this.subReelImage.rectTransform.anchoredPosition -= new Vector2(0f, this.reelRotateSpeed);
			// The stop ends on the first frame the counted distance reaches zero or less.
			this.adjustMoveY -= this.reelRotateSpeed;
			if (this.adjustMoveY <= 0f)
			{
				if (this.isSubReelImage)
				{
					// The snap is measured from reelPosY by the full distance rather than by the
					// summed frame steps, so any overshoot disappears; the other copy goes one
					// strip height below.
					this.subReelImage.rectTransform.anchoredPosition = new Vector2(this.subReelImage.rectTransform.anchoredPosition.x, this.reelPosY - this.adjustMoveYWork);
					this.reelImage.rectTransform.anchoredPosition = new Vector2(this.subReelImage.rectTransform.anchoredPosition.x, this.reelPosY - this.adjustMoveYWork - this.reelImage.rectTransform.rect.height);
				}
				else
				{
					this.reelImage.rectTransform.anchoredPosition = new Vector2(this.reelImage.rectTransform.anchoredPosition.x, this.reelPosY - this.adjustMoveYWork);
					this.subReelImage.rectTransform.anchoredPosition = new Vector2(this.reelImage.rectTransform.anchoredPosition.x, this.reelPosY - this.adjustMoveYWork - this.subReelImage.rectTransform.rect.height);
				}
				this.reelRotateSpeed = 0f;
				this.reelRotateState = SlotReelController.REEL_ROTATE_STATE.NONE;
				this.isDecisionPicture = true;
				Singleton<NLSoundManager>.Instance.PlayBattleSE("sfx_reel_stop", false);
			}
			break;
		}
		// Runs in every state, so the copies stay stacked even after the final snap.
		this.LoopReelImage();
		if (this.canInput)
		{
			this.StopReelAsInput();
		}
	}

	private void StopReelAsInput()
	{
		bool touched = false;
		// Only the first touch counts, and only on the frame it begins; the ROTATE check below
		// turns later taps into no-ops once stopping has started.
		if (Input.touchCount > 0)
		{
			Touch touch = Input.GetTouch(0);
			if (touch.phase == TouchPhase.Began)
			{
				touched = true;
			}
		}
		if (touched && this.reelRotateState == SlotReelController.REEL_ROTATE_STATE.ROTATE)
		{
			this.reelRotateState = SlotReelController.REEL_ROTATE_STATE.STOPPING_ROTATE;
			float picturePosY;
			if (this.isSubReelImage)
			{
				this.reelPosY = this.subReelImage.rectTransform.anchoredPosition.y;
			}
			else
			{
				this.reelPosY = this.reelImage.rectTransform.anchoredPosition.y;
			}
			// Picture i's top is the strip top minus i picture heights, and the loop takes the
			// picture whose span holds the line at 0. With reelPosY -120 and height 600 the top is
			// 180: picture 0 spans 80..180 and misses, picture 1 spans -20..80 and is chosen.
			for (int i = 0; i < this.pictureCount; i++)
			{
				picturePosY = this.reelPosY - this.pictureHeight * i;
				Rect rect = this.reelImage.rectTransform.rect;
				float pictureTopY = picturePosY + rect.height / 2f;
				if (pictureTopY >= this.reelPictureStopPosY + this.pictureHeight / 2f && pictureTopY - this.pictureHeight < this.reelPictureStopPosY + this.pictureHeight / 2f)
				{
					this.adjustPictureIndex = i;
					if (this.isSubReelImage)
					{
						float y = this.subReelImage.rectTransform.anchoredPosition.y;
						Rect rect2 = this.subReelImage.rectTransform.rect;
						// Distance from the chosen picture's centre down to the stop position.
						// Continuing the example with yMax 300: -120 + 300 - 100 - 50 + 50 = 80,
						// which moves centre 30 down to -50.
						float moveY = y + rect2.yMax - this.pictureHeight * this.adjustPictureIndex - this.pictureHeight / 2f - this.reelPictureStopPosY;
						this.adjustMoveY = moveY;
						this.adjustMoveYWork = moveY;
					}
					else
					{
						this.adjustMoveYWork = (this.adjustMoveY = this.reelImage.rectTransform.anchoredPosition.y + this.reelImage.rectTransform.rect.yMax - this.pictureHeight * this.adjustPictureIndex - this.pictureHeight / 2f - this.reelPictureStopPosY);
					}
					// Indexed by the same picture index, so reelPictureTypes needs at least
					// pictureCount entries.
					this.stopPictureType = this.reelPictureTypes[this.adjustPictureIndex];
					if (this.slotStopEventHandler != null)
					{
						this.slotStopEventHandler(this.adjustPictureIndex, this.stopPictureType);
					}
					break;
				}
			}
		}
	}

	public void AcceptInput()
	{
		this.canInput = true;
	}

	protected void LoopReelImage()
	{
		// A copy that has sunk a full strip height below the origin is placed directly on top of
		// the other copy.
		if (this.reelImage.rectTransform.anchoredPosition.y <= -this.subReelImage.rectTransform.rect.height)
		{
			Vector2 anchoredPosition = this.subReelImage.rectTransform.anchoredPosition;
			anchoredPosition.y += this.subReelImage.rectTransform.rect.height;
			this.reelImage.rectTransform.anchoredPosition = anchoredPosition;
		}
		if (this.subReelImage.rectTransform.anchoredPosition.y <= -this.subReelImage.rectTransform.rect.height)
		{
			Vector2 anchoredPosition2 = this.reelImage.rectTransform.anchoredPosition;
			anchoredPosition2.y += this.reelImage.rectTransform.rect.height;
			this.subReelImage.rectTransform.anchoredPosition = anchoredPosition2;
		}
	}
}
