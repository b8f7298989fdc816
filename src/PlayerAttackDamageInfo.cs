/*
 * Two plain holders that pair a target enemy with its damage data, one for normal damage and one
 * for status attack damage. Their constructors only assign the fields.
 */
using UnityEngine;

/// <summary>
/// 攻撃情報
/// </summary>
public class PlayerAttackDamageInfo {
    public EnemyComponent Target;
    public AttackDamageInfo DamageInfo;
    public PlayerAttackDamageInfo(EnemyComponent target, AttackDamageInfo damageInfo) {
        this.Target = target;
        this.DamageInfo = damageInfo;
    }
}

/// <summary>
/// ステータス攻撃情報
/// </summary>
public class PlayerStatusAttackDamageInfo {
    public EnemyComponent Target;
    public StatusAttackDamageInfo DamageInfo;
    public PlayerStatusAttackDamageInfo(EnemyComponent target, StatusAttackDamageInfo damageInfo) {
        this.Target = target;
        this.DamageInfo = damageInfo;
    }
}
