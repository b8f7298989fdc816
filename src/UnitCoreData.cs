/*
 * Holds a unit's base stats, the amounts added on top of them, its ambition and optional master
 * data, filled either by the constructor or from a reply dictionary. Totals are worked out on each
 * read as base plus added value: hp 500 and hpAdd 40 give TotalHp 540. DeserializeResponse reads
 * ten keys in a fixed order and stops at the first missing or unparsable one, returning false and
 * keeping the fields already read. Master data never comes from the dictionary, only from the
 * constructor or SetUnitCharacter. OutputText prints the same ten fields as brace-wrapped
 * key:value pairs.
 */
using System.Collections.Generic;

/// <summary>
/// ユニットの基本パラメータ
/// </summary>
[System.Serializable]
public class UnitCoreData
{
	/// <summary>
	/// 野心の最大値
	/// </summary>
	public const int AMBITION_MAX = 99;

	/// <summary>
	/// This is the master unit ID; UnitData keeps the per-unit unique ID in a separate field.
	/// </summary>
	protected int unitID;
	protected int typeID;
	protected int level;
	protected int hp;
	protected int attack;
	protected int heal;
	protected int hpAdd;
	protected int attackAdd;
	protected int healAdd;
	protected int ambition;
	/// <summary>
	/// Null until it is set; the icon code checks both this and its CharacterParam before use.
	/// </summary>
	protected UnitCharacterData unitCharacter;

	//==============================================================================
	// プロパティ
	//==============================================================================
	public UnitCoreData() { }

	/// <summary>
	/// Stores every value as given, with no range check, so an ambition above AMBITION_MAX is kept.
	/// </summary>
	public UnitCoreData(int unitId, int typeId, int level, int hp, int attack, int heal, int hpAdd, int attackAdd, int healAdd, int ambition, UnitCharacterData unitCharacter)
	{
		unitID = unitId;
		typeID = typeId;
		this.level = level;
		this.hp = hp;
		this.attack = attack;
		this.heal = heal;
		this.hpAdd = hpAdd;
		this.attackAdd = attackAdd;
		this.healAdd = healAdd;
		this.ambition = ambition;
		this.unitCharacter = unitCharacter;
	}

	/// <summary>
	/// ユニットID (ユニットマスタの unit_id)
	/// </summary>
	public int UnitID { get { return unitID; } }

	/// <summary>
	/// タイプID
	/// </summary>
	public int TypeID { get { return typeID; } }

	/// <summary>
	/// レベル
	/// </summary>
	public int Level { get { return level; } }

	/// <summary>
	/// HP / 攻撃 / 回復 (レベルによる値)
	/// </summary>
	public int Hp { get { return hp; } }
	public int Attack { get { return attack; } }
	public int Heal { get { return heal; } }

	/// <summary>
	/// 加算値 (合成で増える)
	/// </summary>
	public int HpAdd { get { return hpAdd; } }
	public int AttackAdd { get { return attackAdd; } }
	public int HealAdd { get { return healAdd; } }

	/// <summary>
	/// 野心 (99 で最大)
	/// </summary>
	public int Ambition { get { return ambition; } }

	/// <summary>
	/// 加算値込みの値
	/// </summary>
	public int TotalHp { get { return hp + hpAdd; } }
	/// <summary>
	/// Plain int sums with no overflow check.
	/// </summary>
	public int TotalAttack { get { return attack + attackAdd; } }
	public int TotalHeal { get { return heal + healAdd; } }

	/// <summary>
	/// マスタ情報 (未設定なら null)
	/// </summary>
	public UnitCharacterData UnitCharacter { get { return unitCharacter; } }

	//==============================================================================
	// メソッド
	//==============================================================================

	/// <summary>
	/// マスタ情報の設定
	/// </summary>
	public void SetUnitCharacter(UnitCharacterData character)
	{
		unitCharacter = character;
	}

	/// <summary>
	/// レスポンス解析
	/// </summary>
	public virtual bool DeserializeResponse(Dictionary<string, object> dic)
	{
		// A null dictionary fails before any field is touched.
		if (dic == null)
		{
			return false;
		}
		if (!JsonConverter.TryParseInt(dic, JsonKey.UNIT_ID, out unitID))
		{
			return false;
		}
		if (!JsonConverter.TryParseInt(dic, JsonKey.UNIT_TYPE_ID, out typeID))
		{
			return false;
		}
		if (!JsonConverter.TryParseInt(dic, JsonKey.UNIT_LEVEL, out level))
		{
			return false;
		}
		if (!JsonConverter.TryParseInt(dic, JsonKey.UNIT_HP, out hp))
		{
			return false;
		}
		if (!JsonConverter.TryParseInt(dic, JsonKey.UNIT_ATTACK, out attack))
		{
			return false;
		}
		if (!JsonConverter.TryParseInt(dic, JsonKey.UNIT_HEAL, out heal))
		{
			return false;
		}
		if (!JsonConverter.TryParseInt(dic, JsonKey.UNIT_HP_ADD, out hpAdd))
		{
			return false;
		}
		if (!JsonConverter.TryParseInt(dic, JsonKey.UNIT_ATTACK_ADD, out attackAdd))
		{
			return false;
		}
		if (!JsonConverter.TryParseInt(dic, JsonKey.UNIT_HEAL_ADD, out healAdd))
		{
			return false;
		}
		// AMBITION_MAX is not applied here; the parsed value is stored as it is.
		if (!JsonConverter.TryParseInt(dic, JsonKey.UNIT_AMBITION, out ambition))
		{
			return false;
		}
		return true;
	}

	public virtual string OutputText()
	{
		// The doubled braces print the literal outer { and }, around twenty placeholders for the
		// ten key:value pairs.
		return string.Format("{{{0}:{1},{2}:{3},{4}:{5},{6}:{7},{8}:{9},{10}:{11},{12}:{13},{14}:{15},{16}:{17},{18}:{19}}}",
			JsonKey.UNIT_ID, unitID, JsonKey.UNIT_TYPE_ID, typeID, JsonKey.UNIT_LEVEL, level,
			JsonKey.UNIT_HP, hp, JsonKey.UNIT_ATTACK, attack, JsonKey.UNIT_HEAL, heal,
			JsonKey.UNIT_HP_ADD, hpAdd, JsonKey.UNIT_ATTACK_ADD, attackAdd, JsonKey.UNIT_HEAL_ADD, healAdd,
			JsonKey.UNIT_AMBITION, ambition);
	}
}
