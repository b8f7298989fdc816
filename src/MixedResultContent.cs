/*
 * Shows the outcome of merging material units into one base unit. ContentActive blanks the screen
 * and, when given a SlammerMixedResultArgument, opens the MixedEffect modal with that same
 * argument. The result is drawn later: ContentCooperation receives a SlammerMixedResultArgument,
 * looks the base unit up by its id, stores it with the result type and calls SetUI. The screen
 * below gets back a SlammerMixedArgument built from the stored base unit through
 * ReturnContentsArgument. The confirm button stays hidden until SetUI has a unit to show.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 合体スラマー結果画面コンテンツ
/// </summary>
public class MixedResultContent : NLContents
{
	[SerializeField]
	private SlammerIconController baseUnitIcon;		// スラマーアイコン
	[SerializeField]
	private GameObject confirmButton;				// 決定ボタン
	[SerializeField]
	private Text nameText;							// 名前テキスト
	[SerializeField]
	private Text typeText;							// タイプテキスト
	[SerializeField]
	private Image typeImage;						// タイプイメージ
	[SerializeField]
	private Text hpText;							// ヒットポイントテキスト
	[SerializeField]
	private Text attackText;						// 攻撃力テキスト
	[SerializeField]
	private Text healText;							// 回復力テキスト
	[SerializeField]
	private Text hpAddText;							// ヒットポイントレベルアップテキスト
	[SerializeField]
	private Text attackAddText;						// 攻撃力レベルアップテキスト
	[SerializeField]
	private Text healAddText;						// 回復力レベルアップテキスト
	[SerializeField]
	private Text ambitionText;						// 野望テキスト
	[SerializeField]
	private Text levelText;							// レベルテキスト
	[SerializeField]
	private Text nextLevelText;						// 次のレベルテキスト
	[SerializeField]
	private Slider nextLevelSlider;					// 次のレベルスライダー
	[SerializeField]
	private GameObject levelupLogo;					// レベルアップロゴ
	[SerializeField]
	private GameObject successLogo;					// 合体成功ロゴ
	[SerializeField]
	private GameObject greatSuccessLogo;			// 大当たりロゴ
	[SerializeField]
	private GameObject superSuccessLogo;			// 超大当たりロゴ
	[SerializeField]
	private Text bonusExpText;						// 経験値ボーナステキスト

	/// <summary>
	/// Null until ContentCooperation resolves the id. It is cleared on both activation and
	/// deactivation, so a unit from an earlier result is never shown again or handed back.
	/// </summary>
	private UnitData baseUnit = null;				// ベーススラマー
	/// <summary>
	/// 1 turns on the great-success logo and the 1.5x bonus text, and 2 the super-success logo and
	/// the 2x text. Any other value shows the plain success logo with no bonus text. Only SetUI
	/// reads it.
	/// </summary>
	private int resultType;							// 変換率の結果

	/// <summary>
	/// コンテンツ表示
	/// </summary>	
	/// <param name="arg">引数</param>
	public override void ContentActive(ContentsArgument arg = null )
	{
		base.ContentActive(arg);
		
		// Blanking first means that if no result argument ever arrives, the screen stays empty
		// with the confirm button hidden.
		SetEmpty();
		baseUnit = null;
		
		if( arg is SlammerMixedResultArgument )
		{
			// Nothing is drawn here. The result waits for ContentCooperation to deliver the result
			// argument.
			Singleton<ContentsManager>.Instance.ShowModalContents(ContentTypes.MixedEffect, arg);
		}
	}

	/// <summary>
	/// コンテンツ非表示
	/// </summary>
	/// <param name="nextContent">移行先のコンテンツタイプ</param>
	public override void ContentDeactive(ContentTypes nextContent)
	{
		baseUnit = null;
		
		base.ContentDeactive(nextContent);
	}

	/// <summary>
	/// 他のコンテンツからのデータを受け取りたい場合に呼ぶ
	/// </summary>
	/// <param name="arg">引数</param>
	public override void ContentCooperation(ContentsArgument arg = null)
	{
		base.ContentCooperation(arg);
		
		if( arg is SlammerMixedResultArgument )
		{
			SlammerMixedResultArgument data = (SlammerMixedResultArgument)arg;
			// GetUnitDataOfId can give null for an unknown id, in which case SetUI falls back to
			// SetEmpty.
			baseUnit = Singleton<DataManager>.Instance.GetUnitDataOfId(data.BaseUnitUniqueId);
			resultType = data.ResultType;
			SetUI(data.IsLevelup);
		}
	}

	/// <summary>
	/// モーダルにしたコンテンツに表示されていたコンテンツの引数を返す
	/// </summary>
	public override ContentsArgument ReturnContentsArgument()
	{
		// With no resolved unit, for example after ContentDeactive, there is nothing to hand back.
		if( baseUnit == null )
		{
			return null;
		}
		
		// Only the base unit id and the sender are filled in; no material list is set here.
		SlammerMixedArgument arg = new SlammerMixedArgument();
		arg.BaseUnitUniqueId = baseUnit.UnitUniqueID;
		arg.Sender = contentType;
		
		return arg;
	}

	// ボタンタップ

	/// <summary>
	/// ベーススラマーのタップ
	/// </summary>
	public void BaseUnitTapped( long uniqueId )
	{
		LongPressIcon(uniqueId);
	}

	/// <summary>
	/// 長押し( スラマー詳細へ移動 )
	/// </summary>
	/// <param name="uniqueId">ユニークID</param>
	public void LongPressIcon(long uniqueId)
	{
		// -1 marks an empty icon, which is ignored without playing the tap sound.
		if( uniqueId == -1 )
		{
			return;
		}
		
		Singleton<NLSoundManager>.Instance.SEButtonPlay();
		
		SlammerDetailArgument param = new SlammerDetailArgument();
		
		param.UnitUniqueId = uniqueId;
		param.UnitId = null;
		param.Sender = ContentType;
		
		// The detail screen opens modally with the unit's unique id and a null UnitId.
		Singleton<ContentsManager>.Instance.ShowModalContents(ContentTypes.SlammerDetail, param);
	}

	/// <summary>
	/// 決定ボタンのタップ
	/// </summary>
	public void ConfirmButtonTapped()
	{
		Singleton<NLSoundManager>.Instance.SEButtonPlay();
		
		Singleton<ContentsManager>.Instance.ReturnContents();
	}

	// 表示のセット

	/// <summary>
	/// 表示を空にセット
	/// </summary>
	protected void SetEmpty()
	{
		confirmButton.SetActive(false);
		
		baseUnitIcon.SetEmpty();
		nameText.text = string.Empty;
		typeText.text = string.Empty;
		typeImage.sprite = null;
		
		hpText.text = string.Empty;
		attackText.text = string.Empty;
		healText.text = string.Empty;
		hpAddText.text = string.Empty;
		attackAddText.text = string.Empty;
		healAddText.text = string.Empty;
		ambitionText.text = string.Empty;
		levelText.text = string.Empty;
		nextLevelText.text = string.Empty;
		// With both max and value at 1, the bar is drawn full while the screen is empty.
		nextLevelSlider.maxValue = 1.0f;
		nextLevelSlider.value = 1.0f;
		
		levelupLogo.SetActive(false);
		successLogo.SetActive(false);
		greatSuccessLogo.SetActive(false);
		superSuccessLogo.SetActive(false);
		bonusExpText.text = string.Empty;
		// The bonus text is hidden as well as cleared, matching the default case in SetUI.
		bonusExpText.gameObject.SetActive(false);
	}

	/// <summary>
	/// 表示をセット
	/// </summary>
	protected void SetUI(bool isLevelup)
	{
		if( baseUnit != null )
		{
			// スラマー
			baseUnitIcon.SetupIcon(baseUnit, IconTextTypes.None);
			
			// Without character data, the name, type and type icon keep the blank values from
			// SetEmpty.
			if( baseUnit.UnitCharacter != null )
			{
				nameText.text = baseUnit.UnitCharacter.CharacterParam.name;
				typeText.text = baseUnit.UnitCharacter.TypeParam.name;
				typeImage.sprite = Singleton<NLResourceManager>.Instance.GetUnitTypeIconImage(baseUnit.UnitCharacter.TypeParam.type_id);
			}
			
			hpText.text = baseUnit.Hp.ToString();
			attackText.text = baseUnit.Attack.ToString();
			healText.text = baseUnit.Heal.ToString();
			// Bonus stats get a leading plus sign, so an HpAdd of 12 shows as "+12".
			hpAddText.text = string.Format( "+{0}", baseUnit.HpAdd );
			// Red means the bonus has reached its limit, yellow that it can still grow. This line
			// reads UnitCharacter with the same null check used above.
			if( baseUnit.UnitCharacter != null && baseUnit.HpAdd >= baseUnit.UnitCharacter.UnitParam.hp_add_limit )
			{
				hpAddText.color = Color.red;
			}
			else
			{
				hpAddText.color = Color.yellow;
			}
			attackAddText.text = string.Format( "+{0}", baseUnit.AttackAdd );
			if( baseUnit.UnitCharacter != null && baseUnit.AttackAdd >= baseUnit.UnitCharacter.UnitParam.atk_add_limit )
			{
				attackAddText.color = Color.red;
			}
			else
			{
				attackAddText.color = Color.yellow;
			}
			healAddText.text = string.Format( "+{0}", baseUnit.HealAdd );
			if( baseUnit.UnitCharacter != null && baseUnit.HealAdd >= baseUnit.UnitCharacter.UnitParam.heal_add_limit )
			{
				healAddText.color = Color.red;
			}
			else
			{
				healAddText.color = Color.yellow;
			}
			// The level reads "MAX" once IsLevelMax is true and shows the number otherwise.
			levelText.text = baseUnit.IsLevelMax() ? "MAX" : baseUnit.Level.ToString();
			ambitionText.text = baseUnit.Ambition.ToString();
			// An ambition of 99 or more is drawn red; anything below is white.
			if( baseUnit.Ambition >= 99 )
			{
				ambitionText.color = Color.red;
			}
			else
			{
				ambitionText.color = Color.white;
			}
			
			if( baseUnit.IsLevelMax() )
			{
				nextLevelText.text = "レベルMAX";
				nextLevelSlider.value = 1.0f;
			}
			else
			{
				// These values give the progress within the current level. For example, a
				// next-level total of 1000, a previous-level total of 600 and an Exp of 750 give
				// progressExp 400 and remainingExp 250. The bar value is then (400 - 250) / 400 =
				// 0.375.
				int totalExp = baseUnit.GetNextLevelTotalExp();
				int beforeExp = baseUnit.GetBeforeLevelExp();
				int progressExp = totalExp - beforeExp;
				int remainingExp = totalExp - baseUnit.Exp;
				nextLevelText.text = string.Format("あと {0}", remainingExp);
				
				// A zero or negative span would divide by zero, so the bar is shown full instead.
				if( progressExp > 0 )
				{
					double nowValue = (double)( progressExp - remainingExp ) / (double)progressExp;
					// If Exp already passes the next total, remainingExp is negative and the ratio
					// goes above 1; Min caps it at 1.
					nowValue = System.Math.Min(nowValue, 1.0d);
					nextLevelSlider.value = (float)nowValue;
				}
				else
				{
					nextLevelSlider.value = 1.0f;
				}
			}
			
			// The level-up logo follows the flag from the argument. All three result logos are
			// switched off first so that only the one chosen by the switch is shown.
			levelupLogo.SetActive(isLevelup);
			successLogo.SetActive(false);
			greatSuccessLogo.SetActive(false);
			superSuccessLogo.SetActive(false);
			switch( resultType )
			{
			case 1:
				greatSuccessLogo.SetActive(true);
				bonusExpText.text = "獲得経験値 1.5倍!";
				bonusExpText.gameObject.SetActive(true);
				break;
			case 2:
				superSuccessLogo.SetActive(true);
				bonusExpText.text = "獲得経験値 2倍!!";
				bonusExpText.gameObject.SetActive(true);
				break;
			default:
				successLogo.SetActive(true);
				bonusExpText.text = string.Empty;
				bonusExpText.gameObject.SetActive(false);
				break;
			}
			
			// The confirm button appears only after a unit has been drawn.
			confirmButton.SetActive(true);
		}
		else
		{
			// When no unit was found, everything is blanked, including the confirm button.
			SetEmpty();
		}
	}
}
