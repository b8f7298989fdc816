/*
 * Drives one party member's icon in the battle HUD: portrait, a skill counter or skill mark, an
 * attribute-coloured point gauge, a raised or lowered pose, and a status slot that rotates through
 * buff and debuff sprites. SetPlayer prepares the icon and makes its parent visible. UpdateStatus
 * rebuilds the status sprite list from a SlammerPlayer, and the once-per-second BlinkImage timer
 * started in Start cycles through that list. An attack goes ReadyAttack then FinishAttack, which
 * greys the portrait until Reset. The parent RectTransform is optional, and every position change
 * skips it when it is unassigned.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Collections.Generic;
using System.Linq;

public class BattlePlayerIcon : MonoBehaviour
{
		[SerializeField]
		private Image iconImage;
		[SerializeField]
		private GameObject skillCount;
		[SerializeField]
		private Text skillCountText;
		[SerializeField]
		private GameObject attackerImage;
		[SerializeField]
		private Image statusImage;
		[SerializeField]
		private Sprite markNumber;
		[SerializeField]
		private Sprite markSkill;
		[SerializeField]
		private Sprite markSkillSealed;
		[SerializeField]
		private Image markImage;
		[SerializeField]
		private Image pointGaugeImage;
		[SerializeField]
		private Text pointGaugeText;
		[SerializeField]
		private RectTransform orbTarget;
		[SerializeField]
		private RectTransform parentRectTransform;

		/// <summary>
		/// Gauge fill bounds and step: an empty gauge shows a 0.05 sliver, each point adds 0.02,
		/// and the fill stops at 0.65, so 30 points reach the cap (0.05 + 0.6).
		/// </summary>
		private float minGaugeValue = 0.05f;
		private float maxGaugeValue = 0.65f;
		private float pips = 0.02f;

		protected int playerNo;
		public int PlayerNo {
				get {
						return playerNo;
				}
		}

		protected RectTransform rectTransform;
		/// <summary>
		/// Fetched from the same GameObject on first access and cached after that.
		/// </summary>
		protected RectTransform _RectTransform {
				get {
						if (rectTransform == null) {
								rectTransform = GetComponent<RectTransform> ();
						}
						return rectTransform;
				}
		}
		/// <summary>
		/// Index of the next sprite BlinkImage shows; it is reset to 0 whenever the list is
		/// rebuilt.
		/// </summary>
		private int buffIndex = 0;

		/// <summary>
		/// Status sprites in the order UpdateStatus adds them; index 0 is shown at once, and the
		/// rest only through BlinkImage.
		/// </summary>
		private List<Sprite> buffDebuffList = new List<Sprite> ();

	/// <summary>
	/// World position that orb effects fly to; it falls back to the origin when no target is
	/// assigned.
	/// </summary>
	public Vector3 OrbTargetPosition {
		get {
			if(orbTarget)
			{
				return orbTarget.position;
			}
			else
			{
				return Vector3.zero;
			}
		}
	}

	void Start(){
		// Repeats every second after a one-second wait; the call is by method name, so renaming
		// BlinkImage silently stops the cycling.
		InvokeRepeating ("BlinkImage", 1.0f, 1.0f);
	}

		void BlinkImage(){
				// With zero or one sprite there is nothing to cycle, so UpdateStatus's sprite
				// stays. The wrap check runs before the read so a shorter rebuilt list is never
				// indexed past its end. With 3 sprites the order is 0,1,2,0… Sprite 0 is already
				// on screen after UpdateStatus, so the first tick shows it again.
				if (buffDebuffList.Count > 1) {
						if (buffIndex >= buffDebuffList.Count) {
								buffIndex = 0;
						}
						statusImage.sprite = buffDebuffList [buffIndex];
						buffIndex++;
				}
		}

		/// <summary>
		/// A positive count shows the number with the number mark. Zero or less blanks the text and
		/// shows the skill mark instead, using the sealed form when skillSealed is true.
		/// </summary>
		void SetCounter (int count, bool skillSealed)
		{
				if (count <= 0) {
						skillCountText.text = string.Empty;
						markImage.sprite = skillSealed ? markSkillSealed : markSkill;
				} else {
						skillCountText.text = count.ToString ();
						markImage.sprite = markNumber;
				}
		}

		/// <summary>
		/// Resets the icon for a new player: gauge at its empty sliver with text "0", and gauge and
		/// text coloured by attr (0 green, 1 yellow, 2 cyan, 3 red; other values keep the current
		/// colours). The counter is shown unsealed, the attacker marker hidden, the icon lowered,
		/// and then the parent made visible.
		/// </summary>
		public void
		SetPlayer (Sprite sprite, int count, int playerNo, int attr)
		{
				this.playerNo = playerNo;
				this.iconImage.sprite = sprite;
				this.pointGaugeText.text = "0";
				this.pointGaugeImage.fillAmount = this.minGaugeValue;
				switch (attr) {
				case 0:
						this.pointGaugeImage.color = Color.green;
						this.pointGaugeText.color = Color.green;
						break;
				case 1:
						this.pointGaugeImage.color = Color.yellow;
						this.pointGaugeText.color = Color.yellow;
						break;
				case 2:
						this.pointGaugeImage.color = Color.cyan;
						this.pointGaugeText.color = Color.cyan;
						break;
				case 3:
						this.pointGaugeImage.color = Color.red;
						this.pointGaugeText.color = Color.red;
						break;
				}
				this.SetCounter (count, false);

				this.skillCount.SetActive (true);
				this.attackerImage.SetActive (false);

				this.DeffensivePosition ();

				if (this.parentRectTransform) {
						this.parentRectTransform.gameObject.SetActive (true);
				}
		}

		public void Hide ()
		{
				if (this.parentRectTransform) {
						this.parentRectTransform.gameObject.SetActive (false);
				}
		}

		/// <summary>
		/// Restores the portrait from FinishAttack's grey, lowers the icon and hides the attacker
		/// marker.
		/// </summary>
		public void Reset ()
		{
				iconImage.color = Color.white;

				if (parentRectTransform) {
			parentRectTransform.SetAnchoredPositionY(-5f);
				}

				attackerImage.SetActive (false);
		}

		/// <summary>
		/// Raises the parent by 5 and shows the attacker marker; FinishAttack or Reset undoes both.
		/// </summary>
		public void ReadyAttack ()
		{
				if (parentRectTransform) {
			parentRectTransform.SetAnchoredPositionY(5f);
				}
				attackerImage.SetActive (true);
		}

		public void FinishAttack ()
		{
				iconImage.color = Color.gray;


				if (parentRectTransform) {
			parentRectTransform.SetAnchoredPositionY(-5f);
				}

				attackerImage.SetActive (false);
		}

		/// <summary>
		/// Hides the counter; SetSkillCount or SetSkillCountNoAnimation turn it back on.
		/// </summary>
		public void EmptySkillCount ()
		{
				skillCount.SetActive (false);
				skillCountText.text = string.Empty;
		}

		public void SetSkillCount (int count, bool skillSealed)
		{
				skillCount.SetActive (true);

				SkillCountUpdateAnimation ();
				SetCounter (count, skillSealed);
		}

		public void SetSkillCountNoAnimation (int count, bool skillSealed)
		{
				skillCount.SetActive (true);
				SetCounter (count, skillSealed);
		}

		/// <summary>
		/// Enlarges the text and mark to 1.3x, and the named Invoke restores them one second later.
		/// Calling again within that second queues a second restore.
		/// </summary>
		private void SkillCountUpdateAnimation ()
		{
				skillCountText.transform.localScale = new Vector3 (1.3f, 1.3f, 1.3f);
				markImage.transform.localScale = new Vector3 (1.3f, 1.3f, 1.3f);

				Invoke ("FinishSkillCountUpdateAnimation", 1f);
		}

		private void FinishSkillCountUpdateAnimation ()
		{
				skillCountText.transform.localScale = Vector3.one;
				markImage.transform.localScale = Vector3.one;
		}

		private void SetEmpty ()
		{
				statusImage.enabled = false;
				buffDebuffList.Clear ();

				buffIndex = 0;
		}

		/// <summary>
		/// A null player clears the status slot through SetEmpty; otherwise UpdateStatus rebuilds
		/// it.
		/// </summary>
		public void UpdateStatusInfo (SlammerPlayer slammer)
		{
				if (slammer == null) {
						SetEmpty ();
				} else {
						UpdateStatus (slammer);
				}
		}

		public void UpdateStatus (SlammerPlayer slammer)
		{
				// Clears first so sprites from the previous state never linger; the slot stays
				// hidden unless something is added below.
				statusImage.enabled = false;
				buffDebuffList.Clear ();

				buffIndex = 0;

				if (slammer == null) {
						return;
				}

				// Sprite order is counter, special counter, poison (by level), paralysis, seal,
				// zombie, then buffs and debuffs; BlinkImage cycles in this order.
				if (slammer.IsCounter) {
						buffDebuffList.Add (NLParticleManager.Instance.AttackCounterSprite);
				}

				if (slammer.IsSpecialCounter) {
						buffDebuffList.Add (NLParticleManager.Instance.AttackSpecialCounterSprite);
				}

				if (slammer.IsPoison) {
						buffDebuffList.Add (NLParticleManager.Instance.GetPoisonIconImage (slammer.PoisonLevel));
				}

				if (slammer.IsParalysis) {
						buffDebuffList.Add (NLParticleManager.Instance.ParalysisSprite);
				}

				if (slammer.IsSkillSealed) {
						buffDebuffList.Add (NLParticleManager.Instance.SkillSealedSprite);
				}

				if (slammer.IsZombie) {
						buffDebuffList.Add (NLParticleManager.Instance.ZombieSprite);
				}

				if (slammer.BuffList.Count > 0) {
						// Distinct keeps one sprite per status type, so two buffs of the same type
						// show a single icon.
						IEnumerable<SlammerStatusTypes> buffTypes = slammer.BuffList.Select (x => x.StatusType).Distinct ();
						foreach (SlammerStatusTypes statusType in buffTypes) {
								buffDebuffList.Add (NLParticleManager.Instance.GetBuffStatusTypeImage (statusType));
						}
				}

				if (slammer.DeBuffList.Count > 0) {
						IEnumerable<SlammerStatusTypes> buffTypes = slammer.DeBuffList.Select (x => x.StatusType).Distinct ();
						foreach (SlammerStatusTypes statusType in buffTypes) {
								buffDebuffList.Add (NLParticleManager.Instance.GetDeBuffStatusTypeImage (statusType));
						}
				}

				// Shows the first sprite immediately; BlinkImage takes over the rotation once
				// there are two or more.
				if (buffDebuffList.Count > 0) {
						statusImage.sprite = buffDebuffList [0];
						statusImage.enabled = true;
				}
		}

	public void SetPointGauge(int gaugeCount)
	{
		// Negative points clamp to 0. For example, 10 points gives min(0.05 + 0.2, 0.65) = 0.25
		// fill, while 40 points gives 0.85, capped to 0.65, and the text still reads 40.
		if (gaugeCount < 0) gaugeCount = 0;
		this.pointGaugeText.text = gaugeCount.ToString ();
		this.pointGaugeImage.fillAmount = Mathf.Min (this.minGaugeValue + (this.pips * gaugeCount), this.maxGaugeValue);
	}

		/// <summary>
		/// Raised pose (+5 y) without the attacker marker; DeffensivePosition is the lowered −5
		/// pose that SetPlayer uses.
		/// </summary>
		public void OffensivePosition ()
		{
				if (parentRectTransform) {
			parentRectTransform.SetAnchoredPositionY(5f);
				}
		}

		public void DeffensivePosition ()
		{
				if (parentRectTransform) {
			parentRectTransform.SetAnchoredPositionY(-5f);
				}
		}

		public void ShowBuffAttack ()
		{
		}
}
