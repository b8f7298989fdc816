/*
 * Holds one hit's damage amount with the attacker's attribute, the damage attribute type and
 * killer, bonus and counter flags; the debuff and status-effect classes carry it as their
 * DamageInfo.
 */
using UnityEngine;

/// <summary>
/// 敵との攻撃用の情報クラス
/// </summary>
public class AttackDamageInfo
{
	/// <summary>
	/// ダメージ量
	/// </summary>
	public int Damage;
	/// <summary>
	/// ダメージ属性.どの属性でダメージを受けたか
	/// </summary>
	public DamageAttributeTypes DamageAttributeType;
	/// <summary>
	/// キラーアタックか
	/// </summary>
	public bool KillerAttack;
	/// <summary>
	/// 攻撃してきたslammerの属性.
	/// </summary>
	public int AttackerAttribute;
	/// <summary>
	/// ボーナスアタックか
	/// </summary>
	public bool IsBonusAttack;
	/// <summary>
	/// カウンターか
	/// </summary>
	public bool IsCounter;

	/// <summary>
	/// With only damage and attribute given, the type defaults to Normal and killer to false;
	/// IsBonusAttack and IsCounter start false.
	/// </summary>
	public AttackDamageInfo(int damage, int attribute, DamageAttributeTypes damageAttributeType = DamageAttributeTypes.Normal, bool killer = false)
	{
		this.Damage = damage;
		this.AttackerAttribute = attribute;
		this.DamageAttributeType = damageAttributeType;
		this.KillerAttack = killer;
		this.IsBonusAttack = false;
		this.IsCounter = false;
	}
	
	/// <summary>
	/// Same as the first constructor, but IsCounter comes from the caller.
	/// </summary>
	public AttackDamageInfo(int damage, int attribute, DamageAttributeTypes damageAttributeType, bool killer, bool counter)
	{
		this.Damage = damage;
		this.AttackerAttribute = attribute;
		this.DamageAttributeType = damageAttributeType;
		this.KillerAttack = killer;
		this.IsBonusAttack = false;
		this.IsCounter = counter;
	}
}
