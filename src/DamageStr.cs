using UnityEngine;
using System.Collections;

/// <summary>
/// ダメージ表示の基底クラス
/// The tween tables are created here and filled by each popup's Awake; visibleTime is how long a popup stays before it fades.
/// </summary>
public abstract class DamageStr : MonoBehaviour
{
	/// <summary>
	/// ダメージの種類 (色と登場の動き)
	/// </summary>
	public enum DamageType
	{
		NORMAL,
		BAD,
		GOOD,
		KILLER,
	}

	/// <summary>
	/// ダメージの属性 (フォントのマテリアルの番号)
	/// </summary>
	public enum DamageAttribute
	{
		RED,
		BLUE,
		GREEN,
		YELLOW,
	}

	[SerializeField]
	protected float visibleTime = 1.0f;

	protected bool m_isFirstDamage;

	protected Hashtable appearHash = new Hashtable();
	protected Hashtable damageHash = new Hashtable();
	protected Hashtable bonusDamageHash = new Hashtable();
	protected Hashtable disappearHash = new Hashtable();

	public abstract void ResetPosition();

	public abstract void Damage(bool isBonus, int damage);

	public abstract IEnumerator Disappear();
}
