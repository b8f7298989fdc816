/*
 * Runs the battle HUD's shared readouts: the party HP bar with a second bar for HP above the
 * maximum, turn and stage counters, a speed-clear turn countdown, the fever gauge, and the slot
 * bet count and lamps. Init must run first, because it sets maxHp, the speed-clear limit and the
 * fever maximum that later calls divide by or count down from. The HP and fever bars move through
 * iTween value tweens, whose per-frame callbacks write fillAmount. FinishFeverGauge runs when the
 * fever tween ends and lights the logo once the gauge is full.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class BattlePlayerInfo : MonoBehaviour
{
		[SerializeField]
		private GameObject parentHpBar;
		[SerializeField]
		private Image hpBar;
		[SerializeField]
		private Image overHpBar;
		[SerializeField]
		private GameObject hpText;
		[SerializeField]
		private Text hpNumerText;
		[SerializeField]
		private Text hpDenomText;
		[SerializeField]
		private Transform center;
		[SerializeField]
		private Text turnCountText;
		[SerializeField]
		private Text stageCountText;

		[SerializeField]
		private Text speedClearText;
		[SerializeField]
		private Image speedClearImage;

		[SerializeField]
		private Image feverGaugeImage;
		[SerializeField]
		private Image feverLogoImage;
		[SerializeField]
		private Animator feverLogoAnimator;

		[SerializeField]
		private Button slotBetButton;
		[SerializeField]
		private Text slotBetCountText;
		[SerializeField]
		private TypefaceAnimator slotBetCountTextAnimator;
		[SerializeField]
		private Image[] slotLampImages;
		[SerializeField]
		private Color slotLampOnColor;
		[SerializeField]
		private Color slotLampOffColor;

		/// <summary>
		/// maxHp is the base HP the bars are scaled to; beforeHp is the last HP passed to SetHp,
		/// used to tell healing from damage.
		/// </summary>
		private int maxHp;
		private int beforeHp;

		/// <summary>
		/// Turns allowed for a speed clear; 0 or less means no countdown is shown.
		/// </summary>
		private int speedClearTurnCount;

		private int maxFeverGaugePoint;
		private int currentFeverGaugePoint;

		/// <summary>
		/// Colour of the maximum-HP text while doping HP raises the displayed maximum.
		/// </summary>
		[SerializeField]
		private Color overHpTextColor = new Color (1f, 0.7529412f, 0.79607844f, 1f);

		public Vector3 CenterPosition {
				get {
						if (center) {
								return center.position;
						} else {
								return Vector3.zero;
						}
				}
		}

		public Vector3 HPSliderPosition {
				get {
						if (parentHpBar) {
								return parentHpBar.transform.position;
						} else {
								return Vector3.zero;
						}
				}
		}

		public void Init (int totalHp, int speedClearCount, int feverGaugePoint)
		{
				maxHp = totalHp;
				// Clamped to 1 so the hp / maxHp ratios in SetHp never divide by zero.
				if (maxHp <= 0) {
						maxHp = 1;
				}
				hpBar.fillAmount = 1f;
				overHpBar.fillAmount = 0;
				hpNumerText.text = maxHp.ToString ("N0");
				SetOverHpText (0);
				turnCountText.text = "1";
				stageCountText.text = string.Empty;

				speedClearText.text = string.Empty;
				// The speed-clear icon and the "あと N" countdown appear only when a positive turn
				// limit is given.
				speedClearImage.enabled = speedClearCount > 0;
				speedClearTurnCount = speedClearCount;
				if (speedClearTurnCount > 0) {
						speedClearText.text = speedClearText.text = string.Format ("あと {0}", speedClearTurnCount);
				}

				// Fever starts empty with the logo hidden; a fever maximum of 0 makes
				// SetFeverGauge do nothing.
				feverLogoAnimator.enabled = false;
				feverLogoImage.enabled = false;
				feverGaugeImage.fillAmount = 0f;
				maxFeverGaugePoint = feverGaugePoint;
				currentFeverGaugePoint = 0;
				beforeHp = maxHp;

				slotBetButton.interactable = false;
				// A zero bet also keeps the button disabled, and the count is written without
				// playing its animation.
				SetSlotBetCount (0, false);
		}

		public void Revival (int hp, int dopingHp)
		{
				SetHp (hp, dopingHp);
		}

		public void SetHp (int hp, int dopingHp)
		{
				// Stops any running bar tweens and the text punch, so the new update starts from
				// the current fill and normal text scale instead of competing with an old tween.
				iTween.Stop (hpBar.gameObject, "value");
				iTween.Stop (overHpBar.gameObject, "value");
				iTween.Stop (hpText, "punch");

				hpText.transform.localScale = Vector3.one;
				hpNumerText.text = hp.ToString ("N0");
				SetOverHpText(dopingHp);

				// Only a rise above the last HP counts as healing. An equal value takes the damage
				// branch, where bars that already match start no tween.
				bool isPlus = beforeHp < hp;
				beforeHp = hp;

				float toValue;
				float toOverValue;
				// Up to maxHp only the main bar moves. Above it, the main bar is full and the
				// overflow bar holds the excess as a fraction of maxHp. Example: maxHp 1000 with
				// hp 1500 gives main 1.0 and overflow 0.5; hp 250 gives 0.25 and 0.
				if (hp <= maxHp) {
						toValue = (float)Math.Round ((double)hp / (double)maxHp, 3);
						toOverValue = 0f;
				} else {
						toValue = 1f;
						toOverValue = (float)Math.Round ((double)(hp - maxHp) / (double)maxHp, 3);
				}

				iTween.PunchScale (hpText, iTween.Hash (
			    "x", 0.2f,
			    "y", 0.2,
			    "time", 2f

		    ));

				float delayTime;
				float moveTime;
				// Healing fills the main bar first and then the overflow bar. Damage drains the
				// overflow bar first and then the main bar. Each second tween is delayed by the
				// first one's duration, so the two run back to back.
				if (isPlus) {
						// HP回復だった
						delayTime = 0f;
						if (hpBar.fillAmount != toValue) {
								// Duration is 3 seconds per full bar, clamped to 0.2–1 s: a 0.1
								// change takes 0.3 s, a 0.05 change 0.2 s, and anything over a
								// third of the bar 1 s.
								moveTime = Mathf.Abs (toValue - hpBar.fillAmount) * 3.0f;
								moveTime = Mathf.Max (moveTime, 0.2f);
								moveTime = Mathf.Min (moveTime, 1f);
								iTween.ValueTo (hpBar.gameObject, iTween.Hash (
						    "from", hpBar.fillAmount,
						    "to", toValue,
						    "time", moveTime,
								"onupdate", "UpdateHandler",
								"onupdatetarget", gameObject
					    ));
								delayTime = moveTime;
						}

			if (overHpBar.fillAmount != toOverValue) {
								moveTime = Mathf.Abs (toOverValue - overHpBar.fillAmount) * 3.0f;
								moveTime = Mathf.Max (moveTime, 0.2f);
								moveTime = Mathf.Min (moveTime, 1f);
								iTween.ValueTo (overHpBar.gameObject, iTween.Hash (
						    "from", overHpBar.fillAmount,
						    "to", toOverValue,
						    "time", moveTime,
								"onupdate", "UpdateOverHpBarHandler",
								"onupdatetarget", gameObject,
						    "delay", delayTime
					    ));
						}
				} else {
						// ダメージだった
						delayTime = 0;
						if (overHpBar.fillAmount != toOverValue) {
								moveTime = Mathf.Abs (overHpBar.fillAmount - toOverValue) * 3.0f;
								moveTime = Mathf.Max (moveTime, 0.2f);
								moveTime = Mathf.Min (moveTime, 1f);
								iTween.ValueTo (overHpBar.gameObject, iTween.Hash (
						    "from", overHpBar.fillAmount,
						    "to", toOverValue,
						    "time", moveTime,
								"onupdate", "UpdateOverHpBarHandler",
								"onupdatetarget", gameObject
					    ));
								delayTime = moveTime;
						}

			if (hpBar.fillAmount != toValue) {
								moveTime = Mathf.Abs (hpBar.fillAmount - toValue) * 3.0f;
								moveTime = Mathf.Max (moveTime, 0.2f);
								moveTime = Mathf.Min (moveTime, 1f);
								iTween.ValueTo (hpBar.gameObject, iTween.Hash (
						    "from", hpBar.fillAmount,
						    "to", toValue,
						    "time", moveTime,
								"onupdate", "UpdateHandler",
								"onupdatetarget", gameObject,
						    "delay", delayTime
					    ));
						}
				}
		}

		public void SetTurnCount (int turn)
		{
				if(turnCountText)
				{
					turnCountText.text = turn.ToString ();
				}

				// Turn 1 is taken as the first turn. With a 5-turn limit, turn 1 shows 5 and turn
				// 5 shows 1; from turn 6 on, the text and icon are hidden.
				if (speedClearText && turn > 0 && speedClearTurnCount > 0) {
						int turnCount = speedClearTurnCount - (turn - 1);
						speedClearImage.enabled = turnCount > 0;
						if (turnCount > 0) {
								speedClearText.text = string.Format ("あと {0}", turnCount);
						} else {
								speedClearText.text = string.Empty;
						}
				}
		}

		public void SetStageCount (int currentStage, int totalStage)
		{
			if(stageCountText)
			{
				stageCountText.text = string.Format ("BATTLE {0}/{1}", currentStage, totalStage);
			}
		}

		/// <summary>
		/// Called by name from SetHp's iTween onupdate entries, so renaming it silently stops the
		/// bar animation.
		/// </summary>
		private void UpdateHandler (float value)
		{
				hpBar.fillAmount = value;
		}

		private void UpdateOverHpBarHandler (float value)
		{
				overHpBar.fillAmount = value;
		}

		/// <summary>
		/// Greys the fever logo and gauge and stops the logo animation; EnableFeverGaugePoint
		/// reverses all three.
		/// </summary>
		public void DisableFeverGaugePoint ()
		{
				feverLogoAnimator.enabled = false;
				feverLogoImage.color = Color.gray;
				feverGaugeImage.color = Color.gray;
		}

		public void EnableFeverGaugePoint ()
		{
				feverLogoImage.color = Color.white;
				feverGaugeImage.color = Color.white;
				feverLogoAnimator.enabled = true;
		}

		public void ResetFeverGauge ()
		{
				currentFeverGaugePoint = 0;

				feverLogoImage.enabled = false;
				feverLogoAnimator.enabled = false;
				feverGaugeImage.fillAmount = 0f;
		}

		public void SetFeverGauge (int point)
		{
				// With no fever maximum the gauge never moves, and this also keeps the division
				// below off zero.
				if (maxFeverGaugePoint == 0) {
						return;
				}

				currentFeverGaugePoint = point;

				// Fill is the points over the maximum, rounded to 3 places; for example, 30 of 80
				// gives 0.375.
				float toValue = (float)Math.Round ((double)point / (double)maxFeverGaugePoint, 3);

				// The tween runs on this object, and its completion callback FinishFeverGauge
				// checks whether the gauge has reached its maximum.
				iTween.ValueTo (gameObject, iTween.Hash (
			    "from", feverGaugeImage.fillAmount,
			    "to", toValue,
			    "time", 0.5f,
				"onupdate", "UpdateGaugeHandler",
				"onupdatetarget", gameObject,
				"oncomplete", "FinishFeverGauge"
				));
		}

		private void UpdateGaugeHandler (float value)
		{
				feverGaugeImage.fillAmount = value;
		}

		private void FinishFeverGauge ()
		{
		    // The ready sound and logo fire only the first time the gauge is full. The logo stays
		    // enabled until ResetFeverGauge, so later full-gauge updates stay silent.
		    if (currentFeverGaugePoint >= maxFeverGaugePoint && !feverLogoImage.enabled) {
				Singleton<NLSoundManager>.Instance.PlayBattleSE ("sfx_fever_ready", false);
		        feverLogoImage.enabled = true;
				feverGaugeImage.fillAmount = 1f;
				feverLogoAnimator.enabled = true;
		    }
		}

		private void SetOverHpText (int dopingHp)
		{
				if (dopingHp > 0) {
						hpDenomText.color = overHpTextColor;
				} else {
						hpDenomText.color = Color.white;
				}

				// The displayed maximum includes doping HP; for example, 1000 base plus 200 doping
				// shows 1,200 in the override colour.
				hpDenomText.text = (maxHp + dopingHp).ToString ("N0");
		}

		public void DisableSlotBetButton ()
		{
			slotBetButton.interactable = false;
		}

		public void EnableSlotBetButton ()
		{
			slotBetButton.interactable = true;
		}

		public void SetSlotBetCount (int betCount, bool isAnimation = true)
		{
			// Zero or less disables the button, but a positive count does not enable it;
			// EnableSlotBetButton must be called separately.
			if(betCount <= 0) {
				DisableSlotBetButton ();
			}
			slotBetCountText.text = betCount.ToString ();
			if (isAnimation) {
				slotBetCountTextAnimator.Play ();
			}
		}

		public void SetMaxSlotSetCount ()
		{
			slotBetCountText.text = "MAX";
			slotBetCountTextAnimator.Play ();
		}

		public void LightOnSlotLamp (int lampIndex)
		{
			// Indexes outside the lamp array are ignored.
			if (lampIndex < 0 || lampIndex >= slotLampImages.Length) {
				return;
			}

			slotLampImages [lampIndex].color = slotLampOnColor;
		}

		public void AllLightOffSlotLamp ()
		{
			// Each lamp spawns a coin arrival effect at its position before it is switched off.
			for (int i = 0; i < slotLampImages.Length; i++) {
				var image = slotLampImages [i];

				NLParticleManager.Instance.GenerateCoinArrivalEffect (image.transform.position);
				image.color = slotLampOffColor;
			}
		}

		/// <summary>
		/// Sends a coin orb from startPoint to the lamp at endPointLampIndex; the index must be a
		/// valid lamp index.
		/// </summary>
		public void GenerateCoinOrb (Vector3 startPoint, int endPointLampIndex)
		{
			NLParticleManager.Instance.GenerateCoinOrbEffect (startPoint, slotLampImages [endPointLampIndex].transform.position, endPointLampIndex, false);
		}
}
