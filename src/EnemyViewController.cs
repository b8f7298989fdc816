/*
 * Drives one enemy's UI panel. Init loads the sprites, position and HP values and leaves the view
 * hidden but active, and Show then reveals it. Clean clears the sprites and deactivates the view,
 * so Show, SetHpAnimation, the status blinking and tap relaying do nothing. HP is kept as hp and
 * preHp with two fill bars: SetHp snaps both bars, SetPreHp moves only the rear bar, and
 * SetHpAnimation tweens the front bar through the iTween callbacks. UpdateStatus rebuilds a sprite
 * list from an enemy's states, and a once-a-second repeating call started in Start cycles the
 * status icon through that list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 敵画像View制御クラス
/// </summary>
public class EnemyViewController : MonoBehaviour {
	/// <summary>
	/// ターゲットタップ通知先
	/// </summary>
	public delegate void TargetTapped(int enemyNo);
	/// <summary>
	/// Raised by TargetButtonTapped with this view's enemyNo, and only while the view is active.
	/// </summary>
	public event TargetTapped targetHandler;

	/// <summary>敵No./// </summary>
	public int EnemyNo { get { return enemyNo; } }
	/// <summary>HP/// </summary>
	public int HP { get { return hp; } }
	/// <summary>自身のRectTransform</summary>
	public RectTransform _RectTransform {
		get {
			// Looks up the component once and caches it; Init relies on this getter to position
			// the view.
			if (rectTransform == null) {
				rectTransform = GetComponent<RectTransform>();
			}
			return rectTransform;
		}
	}
	/// <summary>自身の位置</summary>
	public Vector3 CenterPosition { get { return _RectTransform.position; } }
	/// <summary>HP変更アニメーション終了待ち/// </summary>
	public bool IsFinishDamage { get { return hp == preHp ? false : true; } }

	void Start()
	{
		// Calls BlinkStatusImage by name after a 1 second delay, then every second. Renaming that
		// method breaks the call without any compile error.
		InvokeRepeating("BlinkStatusImage", 1, 1);
	}

	#region 初期化
	/// <summary>
	/// 初期化
	/// </summary>
	/// <param name="no">敵No.</param>
	/// <param name="anchoredPosition">アンカー位置</param>
	/// <param name="characterSprite">キャラクタ画像</param>
	/// <param name="gaugeSprite">ゲージ画像</param>
	/// <param name="maxHpValue">最大HP</param>
	/// <param name="recastCount">再詠唱カウント</param>
	/// <param name="attributeColor">属性色</param>
	public void Init(int no, Vector2 anchoredPosition, Sprite characterSprite, Sprite gaugeSprite, int maxHpValue, int recastCount, UnityEngine.Color attributeColor) 
	{
		enemyNo = no;
		characterImage.sprite = characterSprite;
		// The character image is shown only when a sprite was supplied.
		characterImage.enabled = characterSprite == null ? false : true;
		characterImage.color = Color.white;
		// Scale and offset are reset so values set on an earlier use of this view do not carry
		// over.
		characterImageRectTransform.localScale = Vector3.one;
		characterImageRectTransform.anchoredPosition = Vector3.zero;
		_RectTransform.SetAnchoredPosition(anchoredPosition.x, anchoredPosition.y);
		gaugeImage.sprite = gaugeSprite;
		// maxHp must be set before SetHp, which divides by it.
		hp = maxHpValue;
		preHp = maxHpValue;
		maxHp = maxHpValue;
		SetHp(hp);
		SetRecastCount(recastCount);
		// Hide runs before isActive is set, so the view stays hidden until Show is called; Show
		// refuses to run while isActive is false.
		Hide();
		isActive = true;
	}

	/// <summary>
	/// View破棄
	/// </summary>
	public void DestroyView()
	{
		GameObject.Destroy(gameObject);
	}


	/// <summary>
	/// 表示
	/// </summary>
	public void Show()
	{
		// Does nothing before Init or after Clean.
		if (!isActive)
		{
			return;
		}

		// Enables the image only when a sprite is present, so a view initialised without a sprite
		// stays blank.
		characterImage.enabled = characterImage.sprite != null ? true : false;
		enemyInfo.SetActive(true);
		gameObject.SetActive(true);
	}

	/// <summary>
	/// 非表示
	/// </summary>
	public void Hide()
	{
		characterImage.enabled = false;
		enemyInfo.SetActive(false);
		gameObject.SetActive(false);
	}

	/// <summary>
	/// リソースクリーン
	/// </summary>
	public void Clean()
	{
		// isActive is cleared first, so the blinking tick, HP animation and tap relay stop at
		// once.
		isActive = false;
		characterImage.sprite = null;
		gaugeImage.sprite = null;
		statusIcon.sprite = null;
		Hide();
	}
	#endregion

	#region HPゲージ
	/// <summary>
	/// HP設定(アニメーションなし)
	/// </summary>
	/// <param name="hpValue">HP値</param>
	public void SetHp(int hpValue)
	{ 
		// Stops any running HP tween so its later callbacks cannot overwrite the bar that is
		// snapped here.
		iTween.Stop(gameObject, "value");
		hp = hpValue;
		preHp = hpValue;

		// The ratio is rounded to three decimals. For example, hp 37 and maxHp 120 give 0.30833,
		// stored as 0.308.
		float value = (float)Math.Round((double)hp / (double)maxHp, 3);
		hpBar.fillAmount = value;
		preHpBar.fillAmount = value;
	}

	/// <summary>
	/// PreHP設定
	/// </summary>
	/// <param name="hpValue">HP値</param>
	public void SetPreHp(int hpValue) {
		// Moves only the rear bar and leaves the front bar and hp as they are.
		preHp = hpValue;
		preHpBar.fillAmount = (float)Math.Round((double)preHp / (double)maxHp, 3);
	}

	/// <summary>
	/// HP設定(アニメーションあり)
	/// </summary>
	/// <param name="hpValue">HP値</param>
	public void SetHpAnimation(int hpValue)
	{
		if (!isActive) {
            return;
        }
        // An unchanged value returns early, so a running tween is not restarted.
        if (hp == hpValue) {
            return;
        }

		// A new tween starts from the bar's current fill, so an interrupted animation continues
		// from where it stopped rather than jumping.
		iTween.Stop(gameObject, "value");
        hp = hpValue;

		float value = (float)Math.Round((double)hp / (double)maxHp, 3);
        // Tweens the front bar to the new ratio over 0.75 s and calls UpdateHandler each step and
        // FinishHandler at the end, both by name on this object. preHp and the rear bar are left
        // for SetPreHp.
        iTween.ValueTo(gameObject, iTween.Hash("from", hpBar.fillAmount,
                                               "to", value,
                                               "time", 0.75f,
                                               "onupdate", "UpdateHandler",
                                               "onupdatetarget", gameObject,
                                               "oncomplete", "FinishHandler",
                                               "oncompletetarget", gameObject));
	}
	/// <summary>
	/// HPアニメーション更新
	/// </summary>
	/// <param name="value">value.</param>
	private void UpdateHandler(float value)
	{
		hpBar.fillAmount = value;
	}

	/// <summary>
	/// HPアニメーション終了処理
	/// </summary>
	private void FinishHandler()
	{
		// Snaps the bar to the exact rounded ratio so the last tween step cannot leave it slightly
		// off.
		hpBar.fillAmount = (float)Math.Round((double)hp / (double)maxHp, 3);
	}
	#endregion

	#region バフ・デバフ
	/// <summary>
	/// バフ・デバフ状態更新
	/// </summary>
	/// <param name="enemy">敵コンポーネント</param>
	public void UpdateStatus(EnemyComponent enemy)
	{
		// The state is reset before the null check, so passing null clears the icon.
		statusIcon.enabled = false;
		buffDebuffList.Clear();
		buffIndex = 0;

		if (enemy == null)
		{
			return;
		}

        if (enemy.IsPoison) {
            // The order of adds sets the display order: poison, paralysis, counter, special
            // counter, shield, then buffs and debuffs.
            buffDebuffList.Add(Singleton<NLParticleManager>.Instance.GetPoisonIconImage(enemy.PoisonLevel));
        }
        if(enemy.IsParalysis){
            buffDebuffList.Add(Singleton<NLParticleManager>.Instance.ParalysisSprite);
        }
        if (enemy.IsCounter) {
            buffDebuffList.Add(Singleton<NLParticleManager>.Instance.AttackCounterSprite);
        }
        if (enemy.IsSpecialCounter) {
            buffDebuffList.Add(Singleton<NLParticleManager>.Instance.AttackSpecialCounterSprite);
        }
        if (enemy.IsShield) {
            buffDebuffList.Add(Singleton<NLParticleManager>.Instance.ShieldSprite);
        }

        if (enemy.BuffList.Count > 0) { 
            // Distinct makes several effects of the same status type share one icon.
            var statusList = enemy.BuffList.Select(x => x.StatusType).Distinct();
            foreach(SlammerStatusTypes statusType in statusList) {
                buffDebuffList.Add(Singleton<NLParticleManager>.Instance.GetBuffStatusTypeImage(statusType));
            }
        }
		if (enemy.DeBuffList.Count > 0)
		{
            var statusList = enemy.DeBuffList.Select(x => x.StatusType).Distinct();
            foreach(SlammerStatusTypes statusType in statusList) {
                buffDebuffList.Add(Singleton<NLParticleManager>.Instance.GetDeBuffStatusTypeImage(statusType));
            }
		}

		// The first sprite is shown at once, and BlinkStatusImage rotates through the rest.
		if (buffDebuffList.Count > 0)
		{
			statusIcon.sprite = buffDebuffList[0];
			statusIcon.enabled = true;
		}
	}

	/// <summary>
	/// バフ・デバフ状態 交互に表示
	/// </summary>
	private void BlinkStatusImage()
	{
		if (!isActive) {
			return;
		}
		// With zero or one sprite the icon never changes. With three sprites, buffIndex starts at
		// 0 and the ticks show 0, 1, 2, 0 and so on, wrapping when the index reaches Count.
		if (buffDebuffList.Count > 1)
		{
			if (buffIndex >= buffDebuffList.Count)
			{
				buffIndex = 0;
			}
			statusIcon.sprite = buffDebuffList[buffIndex];
			buffIndex++;
		}
	}
	#endregion

	#region 再詠唱カウント
	/// <summary>
	/// 再詠唱カウント設定
	/// </summary>
	/// <param name="count">カウント</param>
	public void SetRecastCount(int count)
	{
        // Shows the count after the fixed prefix.
        recastText.text = string.Format("あと {0}", count);
	}
	#endregion

	#region ボタン通知
	/// <summary>
	/// ターゲットボタン押下
	/// </summary>
	public void TargetButtonTapped()
	{
		if (!isActive)
		{
			return;
		}
		if (targetHandler != null)
		{
            targetHandler(enemyNo);
		}
	}
	#endregion

	/// <summary>
	/// 逃げるアニメーション
	/// </summary>
	public void EscapeAnimation()
	{
		// This Unity object test is false when the reference is unassigned or destroyed, and then
		// the animation is skipped.
		if (enemyEscape)
		{
			enemyEscape.StartDead();
		}
	}
	/// <summary>
	/// 攻撃アニメーション
	/// </summary>
	public void AttackAnimation()
	{
		if (enemyEscape)
		{
			enemyEscape.StartAttack();
		}
	}

	#region フィールド
	/// <summary>キャラクタImage/// </summary>
	[SerializeField]
	private Image characterImage;
	/// <summary>キャラクタImageのRectTransform/// </summary>
	[SerializeField]
	private RectTransform characterImageRectTransform;
	/// <summary>敵情報/// </summary>
	[SerializeField]
	private GameObject enemyInfo;
	/// <summary>HPゲージBgImage/// </summary>
	[SerializeField]
	private Image gaugeImage;
	/// <summary>HPImage/// </summary>
	[SerializeField]
	private Image hpBar;
	/// <summary>PreHPImage/// </summary>
	[SerializeField]
	private Image preHpBar;
	/// <summary>バフ・デバフ状態Image/// </summary>
	[SerializeField]
	private Image statusIcon;
	/// <summary>再詠唱Text/// </summary>
	[SerializeField]
	private Text recastText;
	/// <summary>逃げるときのプレハブ/// </summary>
	[SerializeField]
	private EnemyEscape enemyEscape;

	/// <summary>敵No./// </summary>
	protected int	enemyNo;
	/// <summary>最大HP/// </summary>
	protected int	maxHp;
	/// <summary>PreHP/// </summary>
	protected int	preHp;
	/// <summary>HP/// </summary>
	protected int	hp;
	/// <summary>RectTransform</summary>
	protected RectTransform rectTransform;

	/// <summary>バフ・デバフ状態リスト/// </summary>
	protected List<Sprite> buffDebuffList = new List<Sprite>();
	/// <summary>アクティブ/// </summary>
	protected bool isActive;

	/// <summary>
	/// バフ・デバフ状態画像配列Index
	/// </summary>
	protected int buffIndex;
	#endregion
}
