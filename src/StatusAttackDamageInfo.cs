/*
 * Wraps an AttackDamageInfo with five optional status effects: poison, paralysis, skill sealing,
 * zombie and skill-charge increase. Each is stored as an on flag, a chance and a turn count,
 * except the charge increase, which stores an amount; poison also keeps its PoisonTypes level. The
 * factory methods switch on one effect and fill every other group with false and zeros. A caller
 * then asks the Check methods one by one; each rolls separately, so an info with several effects
 * on can land any mix of them.
 */
using UnityEngine;

/// <summary>
/// ステータス異常にかかる攻撃用の情報クラス
/// </summary>
public class StatusAttackDamageInfo
{
	/// <summary>
	/// ダメージ攻撃の情報
	/// </summary>
	public AttackDamageInfo DamageInfo;
	/// <summary>
	/// 毒付加するか
	/// </summary>
	public bool IsPoison;
	/// <summary>
	/// 毒付加するターン
	/// </summary>
	public int PoisonTurn;
	/// <summary>
	/// 毒付加する確率
	/// </summary>
	public float PoisonRatio;
	/// <summary>
	/// 毒のタイプ
	/// </summary>
	public PoisonTypes PoisonType;
	/// <summary>
	/// 麻痺付加するか
	/// </summary>
	public bool IsParalysis;
	/// <summary>
	/// 麻痺付加するターン
	/// </summary>
	public int ParalysisTurn;
	/// <summary>
	/// 麻痺付加する確率
	/// </summary>
	public float ParalysisRatio;
	/// <summary>
	/// スキル封印付加するか
	/// </summary>
	public bool IsSkillSealed;
	/// <summary>
	/// スキル封印付加するターン
	/// </summary>
	public int SkillSealedTurn;
	/// <summary>
	/// スキル封印付加する確率
	/// </summary>
	public float SkillSealedRatio;
	/// <summary>
	/// ゾンビ付加するか
	/// </summary>
	public bool IsZombie;
	/// <summary>
	/// ゾンビ付加するターン
	/// </summary>
	public int ZombieTurn;
	/// <summary>
	/// ゾンビ付加する確率
	/// </summary>
	public float ZombieRatio;
	/// <summary>
	/// スキルチャージ増加付加するか
	/// </summary>
	public bool IsSkillCountUp;
	/// <summary>
	/// スキルチャージ増加付加量
	/// </summary>
	public int UpCount;
	/// <summary>
	/// スキルチャージ増加付加する確率
	/// </summary>
	public float SkillCountUpRatio;
	
	/// <summary>
	/// Arguments come in five groups of flag, length and chance, with the poison type second in the
	/// first group and the charge increase giving an amount in place of turns; positional calls
	/// must keep this order.
	/// </summary>
	public StatusAttackDamageInfo(bool poison, PoisonTypes poisonType, int poisonTurn, float poisonRatio, 
		bool paralysis, int paralysisTurn, float paralysisRatio, 
		bool skillSealed, int skillSealedTurn, float skillSealedRatio, 
		bool zombie, int zombieTurn, float zombieRatio, 
		bool skillCountUp, int upCount, float skillCountUpRatio, 
		AttackDamageInfo damageInfo)
	{
		this.DamageInfo = damageInfo;
		this.IsPoison = poison;
		this.PoisonType = poisonType;
		this.PoisonTurn = poisonTurn;
		this.PoisonRatio = poisonRatio;
		this.IsParalysis = paralysis;
		this.ParalysisTurn = paralysisTurn;
		this.ParalysisRatio = paralysisRatio;
		this.IsSkillSealed = skillSealed;
		this.SkillSealedTurn = skillSealedTurn;
		this.SkillSealedRatio = skillSealedRatio;
		this.IsZombie = zombie;
		this.ZombieTurn = zombieTurn;
		this.ZombieRatio = zombieRatio;
		this.IsSkillCountUp = skillCountUp;
		this.UpCount = upCount;
		this.SkillCountUpRatio = skillCountUpRatio;
	}

	#region check
	/// <summary>
	/// 毒を実行するかチェック.
	/// </summary>
	/// <returns>実行できるならtrue</returns>
	public bool CheckPoison()
	{
		// 毒効果がついていない場合
		if (!this.IsPoison)
		{
			return false;
		}

		// ターンが0以下の時.
		if (this.PoisonTurn <= 0)
		{
			// Guards run in the order flag, length, chance, and each returns before Random.value
			// is read, so only an effect with all three set draws a random number.
			return false;
		}

		// 毒の発動確率が0の場合.
		if (this.PoisonRatio <= 0f)
		{
			// A ratio of 0 or below is rejected here instead of being left to the roll, because
			// Random.value can itself return exactly 0, which would pass a 0 ratio.
			return false;
		}

		// 毒の発動確率チェック
		if (Random.value > this.PoisonRatio)
		{
			// Passes when the roll is at most PoisonRatio: with 0.4 about 40% of calls return
			// true, and any ratio of 1 or more always does.
			return false;
		}

		return true;
	}
	
	/// <summary>
	/// 麻痺を実行するかチェック.
	/// </summary>
	/// <returns>実行できるならtrue</returns>
	public bool CheckParalysis()
	{
		// 麻痺効果がついていない場合
		if (!this.IsParalysis)
		{
			return false;
		}
		
		// ターンが0以下の時.
		if (this.ParalysisTurn <= 0)
		{
			return false;
		}
		
		// 麻痺の発動確率が0の場合.
		if (this.ParalysisRatio <= 0f)
		{
			return false;
		}
		
		// 麻痺の発動確率チェック
		if (Random.value > this.ParalysisRatio)
		{
			return false;
		}
		
		// Same order of guards and roll as CheckPoison, reading the paralysis fields.
		return true;
	}
	
	/// <summary>
	/// スキル封印を実行するかチェック.
	/// </summary>
	/// <returns>実行できるならtrue</returns>
	public bool CheckSkillSealed()
	{
		// スキル封印効果がついていない場合
		if (!this.IsSkillSealed)
		{
			return false;
		}
		
		// ターンが0以下の時.
		if (this.SkillSealedTurn <= 0)
		{
			return false;
		}
		
		// スキル封印の発動確率が0の場合.
		if (this.SkillSealedRatio <= 0f)
		{
			return false;
		}
		
		// スキル封印の発動確率チェック
		if (Random.value > this.SkillSealedRatio)
		{
			return false;
		}
		
		// Same order of guards and roll as CheckPoison, reading the skill-sealing fields.
		return true;
	}
	
	/// <summary>
	/// ゾンビを実行するかチェック.
	/// </summary>
	/// <returns>実行できるならtrue</returns>
	public bool CheckZombie()
	{
		// ゾンビ効果がついていない場合
		if (!this.IsZombie)
		{
			return false;
		}
		
		// ターンが0以下の時.
		if (this.ZombieTurn <= 0)
		{
			return false;
		}
		
		// ゾンビの発動確率が0の場合.
		if (this.ZombieRatio <= 0f)
		{
			return false;
		}
		
		// ゾンビの発動確率チェック
		if (Random.value > this.ZombieRatio)
		{
			return false;
		}
		
		// Same order of guards and roll as CheckPoison, reading the zombie fields.
		return true;
	}
	
	/// <summary>
	/// スキルチャージ増加を実行するかチェック.
	/// </summary>
	/// <returns>実行できるならtrue</returns>
	public bool CheckSkillCountUp()
	{
		// スキルチャージ増加効果がついていない場合
		if (!this.IsSkillCountUp)
		{
			return false;
		}
		
		// 増加量が0以下の時.
		if (this.UpCount <= 0)
		{
			// Here the gate is the increase amount, not a turn count: an UpCount of 0 or less ends
			// the check before rolling.
			return false;
		}
		
		// スキルチャージ増加の発動確率が0の場合.
		if (this.SkillCountUpRatio <= 0f)
		{
			return false;
		}
		
		// スキルチャージ増加の発動確率チェック
		if (Random.value > this.SkillCountUpRatio)
		{
			return false;
		}
		
		// Reaching here only tells the caller the increase fires; applying UpCount happens
		// elsewhere.
		return true;
	}
	#endregion check
	
	#region create
	/// <summary>
	/// The only factory with defaults: called with just a type and turns, it gets a ratio of 1,
	/// which always passes CheckPoison, and a null damageInfo.
	/// </summary>
	public static StatusAttackDamageInfo CreatePoisonAttackDamageInfo(PoisonTypes poisonType, int turn, float ratio = 1f, AttackDamageInfo damageInfo = null)
	{
		StatusAttackDamageInfo info = new StatusAttackDamageInfo(true, poisonType, turn, ratio, 
		                                           false, 0, 0, 
		                                           false, 0, 0, 
		                                           false, 0, 0, 
		                                           false, 0, 0, damageInfo);
		
		return info;
	}
	
	public static StatusAttackDamageInfo CreateParalysisAttackDamageInfo(int turn, float ratio, AttackDamageInfo damageInfo)
	{
		// The unused poison slot gets PoisonTypes.Level1 only to fill the parameter; no check here
		// reads PoisonType.
		StatusAttackDamageInfo info = new StatusAttackDamageInfo(false, PoisonTypes.Level1, 0, 0, 
		                                           true, turn, ratio, 
		                                           false, 0, 0, 
		                                           false, 0, 0, 
		                                           false, 0, 0, damageInfo);
		
		return info;
	}
	
	/// <summary>
	/// Only the skill-sealing group is on; its turn and ratio go into SkillSealedTurn and
	/// SkillSealedRatio.
	/// </summary>
	public static StatusAttackDamageInfo CreateSkillSealedAttackDamageInfo(int turn, float ratio, AttackDamageInfo damageInfo)
	{
		StatusAttackDamageInfo info = new StatusAttackDamageInfo(false, PoisonTypes.Level1, 0, 0, 
		                                           false, 0, 0, 
		                                           true, turn, ratio, 
		                                           false, 0, 0, 
		                                           false, 0, 0, damageInfo);
		
		return info;
	}
	
	/// <summary>
	/// Only the zombie group is on; its turn and ratio go into ZombieTurn and ZombieRatio.
	/// </summary>
	public static StatusAttackDamageInfo CreateZombieAttackDamageInfo(int turn, float ratio, AttackDamageInfo damageInfo)
	{
		StatusAttackDamageInfo info = new StatusAttackDamageInfo(false, PoisonTypes.Level1, 0, 0, 
		                                           false, 0, 0, 
		                                           false, 0, 0, 
		                                           true, turn, ratio, 
		                                           false, 0, 0, damageInfo);
		
		return info;
	}
	
	/// <summary>
	/// Takes an amount rather than turns; it lands in UpCount, which CheckSkillCountUp uses as its
	/// gate.
	/// </summary>
	public static StatusAttackDamageInfo CreateSkillCountUpAttackDamageInfo(int upCount, float ratio, AttackDamageInfo damageInfo)
	{
		StatusAttackDamageInfo info = new StatusAttackDamageInfo(false, PoisonTypes.Level1, 0, 0, 
		                                           false, 0, 0, 
		                                           false, 0, 0, 
		                                           false, 0, 0, 
		                                           true, upCount, ratio, damageInfo);

		return info;
	}
	#endregion create
	
}
