/*
 * A second slot reel that follows a main SlotReelController through its events. It starts spinning
 * when the main reel starts, and it begins stopping when the main reel reports a stop with an
 * effect type. Two images, reelImage and subReelImage, scroll down together each frame, and
 * isSubReelImage tracks which of them is currently over the stop line. When a stop is requested,
 * it finds the first picture of the requested type and works out the offset that centres it. Once
 * the stop countdown runs out, it snaps both images into place, marks the picture as decided and
 * plays the stop sound.
 */
using UnityEngine;

public class SubSlotController : SlotReelController {

	[SerializeField]
	private SlotReelController controller;	// メインのリールを操作するやつ

	//停止時間の設定
	[SerializeField]
	private float	stopTime;

	protected override void Start () 
	{
		base.Start ();
		// controller must be assigned before Start, because Start subscribes to it directly.
		controller.slotStopEventHandler += SetReelStopPos;
		controller.slotStartEventHandler += SlotStart;
		isDecisionPicture = false;
	}

	protected override void Update () {
		switch (reelRotateState)
		{
		case REEL_ROTATE_STATE.NONE:
			break;
		case REEL_ROTATE_STATE.START_ROTATE:
			break;
		case REEL_ROTATE_STATE.ROTATE:
			// Distance per frame comes from unscaled time, so the reel keeps spinning while
			// Time.timeScale is slowed or zero.
			reelRotateSpeed = reelRotateMaxSpeed * Time.unscaledDeltaTime;
			this.reelImage.rectTransform.anchoredPosition -= new Vector2(0f, reelRotateSpeed);
			this.subReelImage.rectTransform.anchoredPosition -= new Vector2(0f, reelRotateSpeed);
			// The other image becomes current once the current image's top edge falls below the
			// stop line plus half a picture.
			if (isSubReelImage == false)
			{
				if (this.reelImage.rectTransform.anchoredPosition.y + this.reelImage.rectTransform.rect.yMax < reelPictureStopPosY + (pictureHeight / 2))
				{
					isSubReelImage = true;
				}
			}
			if (isSubReelImage == true)
			{
				if (this.subReelImage.rectTransform.anchoredPosition.y + this.subReelImage.rectTransform.rect.yMax < reelPictureStopPosY + (pictureHeight / 2))
				{
					isSubReelImage = false;
				}
			}
			break;
		case REEL_ROTATE_STATE.STOPPING_ROTATE:
			reelRotateSpeed = reelRotateMaxSpeed * Time.unscaledDeltaTime;
			this.reelImage.rectTransform.anchoredPosition -= new Vector2(0f, reelRotateSpeed);
			this.subReelImage.rectTransform.anchoredPosition -= new Vector2(0f, reelRotateSpeed);
			// Counts down the scroll that remains after the stop request; the stop finishes when
			// it reaches zero or less.
			adjustMoveY -= reelRotateSpeed;
			if (adjustMoveY <= 0f)
			{
				// Places the main image at reelPosY minus the saved offset and the sub image one
				// image height below it.
				this.reelImage.rectTransform.anchoredPosition = new Vector2(this.reelImage.rectTransform.anchoredPosition.x, reelPosY - adjustMoveYWork);
				this.subReelImage.rectTransform.anchoredPosition = new Vector2(this.reelImage.rectTransform.anchoredPosition.x, reelPosY - adjustMoveYWork - this.subReelImage.rectTransform.rect.height);
				reelRotateSpeed = 0f;
				reelRotateState = REEL_ROTATE_STATE.NONE;
				isDecisionPicture = true;
				Singleton<NLSoundManager>.Instance.PlayBattleSE("sfx_reel_stop", false);
			}
			break;
		}
		LoopReelImage();
	}
	private void SlotStart()
	{
		reelRotateState = REEL_ROTATE_STATE.ROTATE;
	}
	/// <summary>
	/// nowPictureIndex is not used. If no picture matches type, the state still becomes
	/// STOPPING_ROTATE, but adjustMoveY keeps its earlier value.
	/// </summary>
	private void SetReelStopPos(int nowPictureIndex, SlotSystem.SLOT_SYSTEM_EFFECT type)
	{
		// 止める直前に自分のイメージがどちらだったか
		if (isSubReelImage == true)
		{
			reelPosY = this.subReelImage.rectTransform.anchoredPosition.y;
		}
		else
		{
			reelPosY = this.reelImage.rectTransform.anchoredPosition.y;
		}
		reelRotateState = REEL_ROTATE_STATE.STOPPING_ROTATE;
		// 指定の種類の絵柄を探す
		for (int i = 0; i < pictureCount; i++)
		{
			if (reelPictureTypes[i] == type)
			{
				// 止めたい絵柄がセンターに来る位置を決める
				float stopPosY = reelPosY - (pictureHeight * i) + (this.reelImage.rectTransform.rect.height / 2);	// メインで使われるリールの絵柄を基準に

				adjustPictureIndex = i;	// 見つけたインデックスを保存
				// 自分のほうにする
				if (isSubReelImage == true)
				{
					// Example: picture height 100, index 2, image top at 600 and stop line at 0
					// give 600 - 200 - 50 = 350 units, which centres that picture on the stop
					// line.
					adjustMoveYWork = adjustMoveY = (this.subReelImage.rectTransform.anchoredPosition.y + this.subReelImage.rectTransform.rect.yMax) - pictureHeight * adjustPictureIndex - (pictureHeight / 2) - reelPictureStopPosY;// 絵柄止まる位置にもっていくために必要な移動量
				}
				else
				{
					adjustMoveYWork = adjustMoveY = (this.reelImage.rectTransform.anchoredPosition.y + this.reelImage.rectTransform.rect.yMax) - pictureHeight * adjustPictureIndex - (pictureHeight / 2) - reelPictureStopPosY;// 絵柄止まる位置にもっていくために必要な移動量
				}
				stopPictureType = type;
				// The countdown comes from stopTime, and the computed offset stays in
				// adjustMoveYWork for the final snap.
				adjustMoveY = stopTime;
				break;
			}
		}
	}
}
