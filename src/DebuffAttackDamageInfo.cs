/*
 * Wraps an AttackDamageInfo with three optional debuffs, each stored as an on flag, a chance and a
 * turn count: an attack debuff that also carries a multiplier, an AttackOne debuff and a HealOne
 * debuff. The long constructor sets all three groups; the short constructor and the two factory
 * methods switch on one group and zero the rest. Each Check method rolls for its own debuff on its
 * own, so a caller that asks about several may get any mix of them.
 */
using UnityEngine;

public class DebuffAttackDamageInfo
{
	/// <summary>
	/// ダメージ攻撃の情報
	/// </summary>
	public AttackDamageInfo DamageInfo;
	/// <summary>
	/// 攻撃デバフ付加するか
	/// </summary>
	public bool IsAttackDebuff;
	/// <summary>
	/// 攻撃デバフ付加する確率
	/// </summary>
	public float AttackDebuffRatio;
	/// <summary>
	/// 攻撃デバフ付加するターン
	/// </summary>
	public int AttackDebuffTurn;
	/// <summary>
	/// 攻撃デバフ付加する倍率
	/// </summary>
	public float AttackDebuffValue;
	
	/// <summary>
	/// 確定キラー付加するか
	/// </summary>
	public bool IsAttackOneDebuff;
	/// <summary>
	/// 確定キラー付加する確率
	/// </summary>
	public float AttackOneDebuffRatio;
	/// <summary>
	/// 確定キラー付加するターン
	/// </summary>
	public int AttackOneDebuffTurn;

	/// <summary>
	/// 回復半減付加するか
	/// </summary>
	public bool IsHealOneDebuff;
	/// <summary>
	/// 回復半減付加する確率
	/// </summary>
	public float HealOneDebuffRatio;
	/// <summary>
	/// 回復半減付加するターン
	/// </summary>
	public int HealOneDebuffTurn;
	
	/// <summary>
	/// Only the attack-debuff group comes from the arguments; the AttackOne and HealOne groups get
	/// false, zero chance and zero turns, so their checks return false.
	/// </summary>
	public DebuffAttackDamageInfo(bool isAttackDebuff, float attackDebuffRatio, int attackDebuffTurn, float attackDebuffValue, AttackDamageInfo damageInfo)
	{
		this.IsAttackDebuff = isAttackDebuff;
		this.AttackDebuffRatio = attackDebuffRatio;
		this.AttackDebuffTurn = attackDebuffTurn;
		this.AttackDebuffValue = attackDebuffValue;
		this.IsAttackOneDebuff = false;
		this.AttackOneDebuffRatio = 0f;
		this.AttackOneDebuffTurn = 0;
		this.IsHealOneDebuff = false;
		this.HealOneDebuffRatio = 0f;
		this.HealOneDebuffTurn = 0;
		this.DamageInfo = damageInfo;
	}
	
	/// <summary>
	/// Takes every group in the order attack, AttackOne, HealOne, with the damage info last.
	/// </summary>
	public DebuffAttackDamageInfo(bool isAttackDebuff, float attackDebuffRatio, int attackDebuffTurn, float attackDebuffValue, 
	                              bool isAttackOneDebuff, float attackOneDebuffRatio, int attackOneDebuffTurn,
	                              bool isHealOneDebuff, float healOneDebuffRatio, int healOneDebuffTurn,
	                              AttackDamageInfo damageInfo)
	{
		this.IsAttackDebuff = isAttackDebuff;
		this.AttackDebuffRatio = attackDebuffRatio;
		this.AttackDebuffTurn = attackDebuffTurn;
		this.AttackDebuffValue = attackDebuffValue;
		this.IsAttackOneDebuff = isAttackOneDebuff;
		this.AttackOneDebuffRatio = attackOneDebuffRatio;
		this.AttackOneDebuffTurn = attackOneDebuffTurn;
		this.IsHealOneDebuff = isHealOneDebuff;
		this.HealOneDebuffRatio = healOneDebuffRatio;
		this.HealOneDebuffTurn = healOneDebuffTurn;
		this.DamageInfo = damageInfo;
	}

	#region create
	/// <summary>
	/// Turn comes before ratio here, while the constructor takes ratio before turn; the call puts
	/// them back in constructor order.
	/// </summary>
	public static DebuffAttackDamageInfo CreateAttackOneAttackDamageInfo(int turn, float ratio, AttackDamageInfo damageInfo)
	{
		DebuffAttackDamageInfo info = new DebuffAttackDamageInfo(false, 0f, 0, 0f, 
		                                                         true, ratio, turn,
		                                                         false, 0f, 0, damageInfo);
		
		return info;
	}
	
	/// <summary>
	/// Only the HealOne group is switched on; damageInfo is passed straight through and none of the
	/// checks read it.
	/// </summary>
	public static DebuffAttackDamageInfo CreateHealOneAttackDamageInfo(int turn, float ratio, AttackDamageInfo damageInfo)
	{
		DebuffAttackDamageInfo info = new DebuffAttackDamageInfo(false, 0f, 0, 0f, 
		                                                           false, 0f, 0,
		                                                           true, ratio, turn, damageInfo);
		
		return info;
	}
	#endregion create

	#region check
	/// <summary>
	/// 攻撃デバフを実行するかチェック.
	/// </summary>
	/// <returns>実行できるならtrue</returns>
	public bool CheckAttackDebuff()
	{
		// 攻撃デバフ効果がついていない場合
		if (!this.IsAttackDebuff)
		{
			return false;
		}
		
		// ターンが0以下、または倍率が0の時.
		if (this.AttackDebuffTurn <= 0 || this.AttackDebuffValue == 0f)
		{
			// Both guards end the check before Random.value is read, so an unset debuff never
			// draws a random number.
			return false;
		}
		
		// 攻撃デバフの発動確率チェック
		if (Random.value > this.AttackDebuffRatio)
		{
			// Random.value lies in 0..1 inclusive, so the debuff fires when the roll is at most
			// AttackDebuffRatio: a ratio of 0.25 passes about a quarter of the time, and 1 or more
			// always passes.
			return false;
		}
		
		return true;
	}
	
	/// <summary>
	/// 確定キラーを実行するかチェック.
	/// </summary>
	/// <returns>実行できるならtrue</returns>
	public bool CheckAttackOneDebuff()
	{
		// 確定キラー効果がついていない場合
		if (!this.IsAttackOneDebuff)
		{
			return false;
		}
		
		// ターンが0以下の時.
		if (this.AttackOneDebuffTurn <= 0)
		{
			// Checked before rolling, so a turn count of 0 or less never draws a random number.
			return false;
		}
		
		// 確定キラーの発動確率チェック
		if (Random.value > this.AttackOneDebuffRatio)
		{
			// Same roll as CheckAttackDebuff; this check has no multiplier to test.
			return false;
		}
		
		return true;
	}
	
	/// <summary>
	/// 回復半減を実行するかチェック.
	/// </summary>
	/// <returns>実行できるならtrue</returns>
	public bool CheckHealOneDebuff()
	{
		// 回復半減効果がついていない場合
		if (!this.IsHealOneDebuff)
		{
			return false;
		}
		
		// ターンが0以下の時.
		if (this.HealOneDebuffTurn <= 0)
		{
			return false;
		}
		
		// 回復半減の発動確率チェック
		if (Random.value > this.HealOneDebuffRatio)
		{
			// As in the other checks, a HealOneDebuffRatio of 1 always passes since Random.value
			// never exceeds 1.
			return false;
		}
		
		return true;
	}
	#endregion check
}
