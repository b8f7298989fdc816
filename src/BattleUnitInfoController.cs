/*
 * Fills a unit detail panel with stats, growth bonuses, ambition, skill text, stat bars, and up to
 * ten buff rows and ten debuff rows. SetInfo is the entry point; a null player clears all fields
 * and hides every row. Show and Hide(int) tie visibility to a finger id, so only the touch that
 * opened the panel can close it through that overload. Rows fill from index 0 through
 * GetBuffControllerOfNo and GetDeBuffControllerOfNo, which return null past index 9, so extra
 * entries are not shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class BattleUnitInfoController : MonoBehaviour
{
	[SerializeField]
	private SlammerIconController	slammerIcon;

	[SerializeField]
	private Text	nameText;

    [SerializeField]
    private Text	typeText;

    [SerializeField]
    private Image	typeImage;

	[SerializeField]
	private Text	hpText;

	[SerializeField]
	private Text	attackText;

	[SerializeField]
	private Text	healText;

	[SerializeField]
	private Text	hpAddText;

	[SerializeField]
	private Text	attackAddText;

	[SerializeField]
	private Text	healAddText;

	[SerializeField]
	private Text	ambitionText;

	#region	skill

	[SerializeField]
	private Text	skillNameText;

	[SerializeField]
	private Text	skillTurnText;

	[SerializeField]
	private Text	skillDetailText;

	#endregion


	[SerializeField]
	private Slider	hpSlider;

	[SerializeField]
	private Slider	attackSlider;

	[SerializeField]
	private Slider	healSlider;

	[SerializeField]
	private BattleUnitStatusController	buffInfo1;

	[SerializeField]
	private BattleUnitStatusController	buffInfo2;

	[SerializeField]
	private BattleUnitStatusController	buffInfo3;

	[SerializeField]
	private BattleUnitStatusController	buffInfo4;

	[SerializeField]
	private BattleUnitStatusController	buffInfo5;

	[SerializeField]
	private BattleUnitStatusController	buffInfo6;

	[SerializeField]
	private BattleUnitStatusController	buffInfo7;

	[SerializeField]
	private BattleUnitStatusController	buffInfo8;

	[SerializeField]
	private BattleUnitStatusController	buffInfo9;

	[SerializeField]
	private BattleUnitStatusController	buffInfo10;

	[SerializeField]
	private BattleUnitStatusController	debuffInfo1;

	[SerializeField]
	private BattleUnitStatusController	debuffInfo2;

	[SerializeField]
	private BattleUnitStatusController	debuffInfo3;

	[SerializeField]
	private BattleUnitStatusController	debuffInfo4;

	[SerializeField]
	private BattleUnitStatusController	debuffInfo5;

	[SerializeField]
	private BattleUnitStatusController	debuffInfo6;

	[SerializeField]
	private BattleUnitStatusController	debuffInfo7;

	[SerializeField]
	private BattleUnitStatusController	debuffInfo8;

	[SerializeField]
	private BattleUnitStatusController	debuffInfo9;

	[SerializeField]
	private BattleUnitStatusController	debuffInfo10;

	/// <summary>
	/// Id stored by Show(int) and compared by Hide(int).
	/// </summary>
	private int	fingerId;

	#region	property

	/// 表示中かどうか
	public bool IsShow
	{
		get { return this.gameObject.activeSelf; }
	}

	#endregion

	#region	public method

	//	数値をクリア
	protected void	SetEmpty()
	{
		// Clears texts, icon, sprite and sliders but leaves text colors and the buff and debuff
		// rows as they were.
		slammerIcon.SetEmpty();
		nameText.text		= string.Empty;
		typeText.text		= string.Empty;
		typeImage.sprite	= null;
		hpText.text			= string.Empty;
		attackText.text		= string.Empty;
		healText.text		= string.Empty;

		hpAddText.text      = string.Empty;
		attackAddText.text  = string.Empty;
		healAddText.text    = string.Empty;
		ambitionText.text	= string.Empty;

		skillNameText.text	= string.Empty;
		skillTurnText.text	= string.Empty;
		skillDetailText.text = string.Empty;

		hpSlider.value		= 0f;
		attackSlider.value	= 0f;
		healSlider.value	= 0f;
	}

	//	ステータスをクリア
	protected void	SetEmptyStatus()
	{
		buffInfo1.HideInfo();
		buffInfo2.HideInfo();
		buffInfo3.HideInfo();
		buffInfo4.HideInfo();
		buffInfo5.HideInfo();
		buffInfo6.HideInfo();
		buffInfo7.HideInfo();
		buffInfo8.HideInfo();
		buffInfo9.HideInfo();
		buffInfo10.HideInfo();
		debuffInfo1.HideInfo();
		debuffInfo2.HideInfo();
		debuffInfo3.HideInfo();
		debuffInfo4.HideInfo();
		debuffInfo5.HideInfo();
		debuffInfo6.HideInfo();
		debuffInfo7.HideInfo();
		debuffInfo8.HideInfo();
		debuffInfo9.HideInfo();
		debuffInfo10.HideInfo();
	}

	/// 情報を設定
	public void	SetInfo(SlammerPlayer player)
	{
		// Null player clears the stat fields and all twenty rows before returning.
		if (player == null)
		{
			SetEmpty();
			SetEmptyStatus();
			return;
		}

		var unit = player.Unit;

		if (unit != null)
		{
			slammerIcon.SetupIconCoreData(unit, IconTextTypes.Level);

			hpText.text		= unit.Hp.ToString();
			attackText.text	= unit.Attack.ToString();
			healText.text	= unit.Heal.ToString();

			// Bonus text appears only when positive, as "+12" for HpAdd 12; zero or negative
			// leaves it blank.
			if (unit.HpAdd > 0)
			{
				hpAddText.text = string.Format("+{0}", unit.HpAdd);
			}
			else
			{
				hpAddText.text = string.Empty;
			}

			if (unit.AttackAdd > 0)
			{
				attackAddText.text = string.Format("+{0}", unit.AttackAdd);
			}
			else
			{
				attackAddText.text = string.Empty;
			}

			if (unit.HealAdd > 0)
			{
				healAddText.text = string.Format("+{0}", unit.HealAdd);
			}
			else
			{
				healAddText.text = string.Empty;
			}

			ambitionText.text = unit.Ambition.ToString();
			// Ambition of 99 or more turns red; anything lower is white.
			if (unit.Ambition >= 99)
			{
				ambitionText.color = Color.red;
			}
			else
			{
				ambitionText.color = Color.white;
			}

			// When UnitCharacter is null, the name, type and skill texts and the bonus colors keep
			// what an earlier SetInfo wrote.
			if (unit.UnitCharacter != null)
			{
				nameText.text		= unit.UnitCharacter.CharacterParam.name;
				typeText.text		= unit.UnitCharacter.TypeParam.name;
				typeImage.sprite	= NLResourceManager.Instance.GetUnitTypeIconImage(unit.UnitCharacter.TypeParam.type_id);

				skillNameText.text		= unit.UnitCharacter.SkillParam.name;
				skillDetailText.text	= unit.UnitCharacter.SkillParam.description;
				skillTurnText.text		= unit.UnitCharacter.SkillParam.turn.ToString();

				// A bonus at or above the unit's limit from UnitParam shows red; below it, yellow.
				if (unit.HpAdd >= unit.UnitCharacter.UnitParam.hp_add_limit)
				{
					hpAddText.color = Color.red;
				}
				else
				{
					hpAddText.color = Color.yellow;
				}

				if (unit.AttackAdd >= unit.UnitCharacter.UnitParam.atk_add_limit)
				{
					attackAddText.color = Color.red;
				}
				else
				{
					attackAddText.color = Color.yellow;
				}

				if (unit.HealAdd >= unit.UnitCharacter.UnitParam.heal_add_limit)
				{
					healAddText.color = Color.red;
				}
				else
				{
					healAddText.color = Color.yellow;
				}
			}

			// Bars scale totals against 10000, capped at 1. TotalHp 2500 gives 0.25, and 12000
			// gives 1.
			hpSlider.value		= Mathf.Min((unit.TotalHp/10000f), 1f);
			attackSlider.value	= Mathf.Min((unit.TotalAttack/10000f), 1f);
			healSlider.value	= Mathf.Min((unit.TotalHeal/10000f), 1f);
		}
		else
		{
			SetEmpty();
		}

		//	ステータス
		SetEmptyStatus();


		if (player != null)
		{
			// Buff rows share one running index: the counter row, then each special counter, then
			// each buff.
			var no = 0;
			if (player.IsCounter)
			{
				var ctrl = GetBuffControllerOfNo(no);
				// Past the tenth row ctrl is null and the counter is skipped, though no still
				// advances.
				if (ctrl != null)	ctrl.ShowInfoCounter(player.CounterTurn);
				no++;
			}

			if (player.IsSpecialCounter)
			{
				foreach (var counter in player.GetSpecialCounter())
				{
					var ctrl = GetBuffControllerOfNo(no);
					if (ctrl != null)	ctrl.ShowInfoSpecialCounter(counter);
					no++;
				}
			}

			foreach (var buff in player.BuffList)
			{
				var ctrl = GetBuffControllerOfNo(no);
				// Null means all ten buff rows are used, so any remaining buffs are dropped.
				if (ctrl == null)	break;
				ctrl.ShowInfoBuff(buff);

				no++;
			}


			// Debuff rows restart at 0 in the order poison, paralysis, skill seal, zombie, then
			// the DeBuffList entries.
			no = 0;
			if (player.IsPoison)
			{
				var ctrl = GetDeBuffControllerOfNo(no);
				if (ctrl != null)	ctrl.ShowInfoPoison(player.PoisonLevel, player.PoisonTurn);
				no++;
			}
			
			if (player.IsParalysis)
			{
				var ctrl = GetDeBuffControllerOfNo(no);
				if (ctrl != null)	ctrl.ShowInfoParalysis(player.ParalysisTurn);
				no++;
			}

			if (player.IsSkillSealed)
			{
				var ctrl = GetDeBuffControllerOfNo(no);
				if (ctrl != null)	ctrl.ShowInfoSkillSealed(player.SkillSealedTurn);
				no++;
			}

			if (player.IsZombie)
			{
				var ctrl = GetDeBuffControllerOfNo(no);
				if (ctrl != null)	ctrl.ShowInfoZombie(player.ZombieTurn);
				no++;
			}

			foreach (var debuff in player.DeBuffList)
			{
				var ctrl = GetDeBuffControllerOfNo(no);
				if (ctrl == null)	break;
				ctrl.ShowInfoDeBuff(debuff);
				no++;
			}
		}
	}

	/// 表示
	public void	Show(int id)
	{
		// Records which touch opened the panel so a Hide from a different finger id is ignored.
		fingerId = id;
		this.gameObject.SetActive(true);
	}

	/// 非表示
	public void	Hide(int id)
	{
		// Only the id from the most recent Show closes the panel; Hide() closes it
		// unconditionally.
		if (fingerId == id)
		{
			Hide();
		}
	}

	/// 非表示
	public void	Hide()
	{
		this.gameObject.SetActive(false);
	}

	#endregion

	#region	private method

	//	バフをnoから取得
	private BattleUnitStatusController	GetBuffControllerOfNo(int no)
	{
		// Maps 0 through 9 to buffInfo1 through buffInfo10; any other value returns null, which
		// callers treat as no row.
		BattleUnitStatusController	info = null;
		switch (no)
		{
		case 0:	info = buffInfo1;	break;
		case 1:	info = buffInfo2;	break;
		case 2:	info = buffInfo3;	break;
		case 3:	info = buffInfo4;	break;
		case 4:	info = buffInfo5;	break;
		case 5:	info = buffInfo6;	break;
		case 6:	info = buffInfo7;	break;
		case 7:	info = buffInfo8;	break;
		case 8:	info = buffInfo9;	break;
		case 9:	info = buffInfo10;	break;
		}

		return info;
	}
	
	//	デバフをnoから取得
	private BattleUnitStatusController	GetDeBuffControllerOfNo(int no)
	{
		// Same mapping as the buff lookup, onto debuffInfo1 through debuffInfo10, and null outside
		// 0 through 9.
		BattleUnitStatusController	info = null;
		switch (no)
		{
		case 0:	info = debuffInfo1;	break;
		case 1:	info = debuffInfo2;	break;
		case 2:	info = debuffInfo3;	break;
		case 3:	info = debuffInfo4;	break;
		case 4:	info = debuffInfo5;	break;
		case 5:	info = debuffInfo6;	break;
		case 6:	info = debuffInfo7;	break;
		case 7:	info = debuffInfo8;	break;
		case 8:	info = debuffInfo9;	break;
		case 9:	info = debuffInfo10;	break;
		}

		return info;
	}

	#endregion
}
