using UnityEngine;

/// <summary>
/// 攻撃対象のslammerと攻撃の情報クラス
/// </summary>
public class EnemyAttackDamageInfo
{
	/// <summary>
	/// 攻撃対象のslammer
	/// </summary>
	public SlammerPlayer Target;

	/// <summary>
	/// 攻撃の情報
	/// </summary>
	public AttackDamageInfo DamageInfo;

	/// <summary>
	/// Binds one target to one hit, so a multi-target attack needs one instance per target.
	/// </summary>
	public EnemyAttackDamageInfo(SlammerPlayer target, AttackDamageInfo damageInfo)
	{
		this.Target = target;
		this.DamageInfo = damageInfo;
	}
}

/// <summary>
/// 攻撃対象のslammerと状態異常付き攻撃の情報クラス
/// </summary>
public class EnemyStatusAttackDamageInfo
{
	/// <summary>
	/// 攻撃対象のslammer
	/// </summary>
	public SlammerPlayer Target;
	
	/// <summary>
	/// 攻撃の情報
	/// </summary>
	public StatusAttackDamageInfo DamageInfo;
	
	/// <summary>
	/// The status info is held by reference, so several targets built from the same instance share
	/// it. A change through one is seen through all.
	/// </summary>
	public EnemyStatusAttackDamageInfo(SlammerPlayer target, StatusAttackDamageInfo damageInfo)
	{
		this.Target = target;
		this.DamageInfo = damageInfo;
	}
}

/// <summary>
/// 攻撃対象のslammerとデバフ付き攻撃の情報クラス
/// </summary>
public class EnemyDebuffAttackDamageInfo
{
	/// <summary>
	/// 攻撃対象のslammer
	/// </summary>
	public SlammerPlayer Target;
	
	/// <summary>
	/// 攻撃の情報
	/// </summary>
	public DebuffAttackDamageInfo DamageInfo;
	
	/// <summary>
	/// Effect rolls run per Check call, not at construction, so each target's debuff is rolled on
	/// its own when checked.
	/// </summary>
	public EnemyDebuffAttackDamageInfo(SlammerPlayer target, DebuffAttackDamageInfo damageInfo)
	{
		this.Target = target;
		this.DamageInfo = damageInfo;
	}
}
