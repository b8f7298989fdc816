/*
 * Holds one deck of three unit slots, each stored twice: as a nullable unique id parsed from a
 * server reply and as a UnitData object set afterwards. DeserializeResponse fills only the deck
 * number, the slot ids and the leader, so the UnitData fields stay null until SetUnits, SetUnit or
 * ReplaceUnit supplies them. SetUnit and ReplaceUnit change a slot's id and object together, while
 * SetUnits replaces only the objects. GetUnit and TotalAmbition read the objects, never the ids.
 */
using System.Collections.Generic;

/// <summary>
/// デッキ情報
/// </summary>
[System.Serializable]
public class UnitDeckData
{
	protected int deckNo;
	protected long? unit1UniqueId;
	protected long? unit2UniqueId;
	protected long? unit3UniqueId;
	protected int leader;
	/// <summary>
	/// Until units are set on a freshly parsed deck, GetUnit answers null and TotalAmbition answers
	/// 0.
	/// </summary>
	protected UnitData unit1;
	protected UnitData unit2;
	protected UnitData unit3;

	//==============================================================================
	// プロパティ
	//==============================================================================
	public UnitDeckData() { }

	/// <summary>
	/// デッキ番号 (1 から)
	/// </summary>
	public int DeckNo { get { return deckNo; } }

	/// <summary>
	/// 各枠のユニークID (空き枠は null)
	/// </summary>
	public long? Unit1UniqueId { get { return unit1UniqueId; } }
	public long? Unit2UniqueId { get { return unit2UniqueId; } }
	public long? Unit3UniqueId { get { return unit3UniqueId; } }

	/// <summary>
	/// リーダー枠 (DeckLeaderTypes)
	/// </summary>
	public int Leader { get { return leader; } }

	/// <summary>
	/// 各枠のユニット (空き枠は null)
	/// </summary>
	public UnitData Unit1 { get { return unit1; } }
	public UnitData Unit2 { get { return unit2; } }
	public UnitData Unit3 { get { return unit3; } }

	//==============================================================================
	// メソッド
	//==============================================================================

	/// <summary>
	/// 野心の合計
	/// </summary>
	public int TotalAmbition()
	{
		int total = 0;
		// Empty slots are skipped: units with ambition 3 and 5 plus one empty slot give 8, and an
		// all-empty deck gives 0.
		foreach (UnitData unit in new UnitData[] { unit1, unit2, unit3 })
		{
			if (unit != null)
			{
				total += unit.Ambition;
			}
		}
		return total;
	}

	/// <summary>
	/// 所持ユニットから各枠のユニットを設定
	/// </summary>
	public void SetUnits(UnitData u1, UnitData u2, UnitData u3)
	{
		unit1 = u1;
		unit2 = u2;
		unit3 = u3;
	}

	/// <summary>
	/// 枠 (1 から3) のユニット (空き枠は null)
	/// </summary>
	public UnitData GetUnit(int slot)
	{
		// A slot outside 1 to 3, such as 0 or 4, returns null just as an empty slot does.
		switch (slot)
		{
			case 1: return unit1;
			case 2: return unit2;
			case 3: return unit3;
			default: return null;
		}
	}

	/// <summary>
	/// 枠 (1 から3) にユニットを置く (null で空き枠)
	/// </summary>
	public void SetUnit(int slot, UnitData unit)
	{
		// A null unit clears the id and the object together; a slot outside 1 to 3 matches no case
		// and changes nothing.
		long? uniqueId = unit == null ? (long?)null : unit.UnitUniqueID;
		switch (slot)
		{
			case 1: unit1UniqueId = uniqueId; unit1 = unit; break;
			case 2: unit2UniqueId = uniqueId; unit2 = unit; break;
			case 3: unit3UniqueId = uniqueId; unit3 = unit; break;
		}
	}

	/// <summary>
	/// 枠のユニットを入れ替える (oldUniqueId の枠に newUniqueId のユニット)
	/// </summary>
	public void ReplaceUnit(long oldUniqueId, long newUniqueId, UnitData unit)
	{
		// Each slot is tested on its own, so every slot holding oldUniqueId is replaced; an empty
		// slot's null id never equals it, and with no match the deck stays unchanged.
		if (unit1UniqueId == oldUniqueId)
		{
			unit1UniqueId = newUniqueId;
			unit1 = unit;
		}
		if (unit2UniqueId == oldUniqueId)
		{
			unit2UniqueId = newUniqueId;
			unit2 = unit;
		}
		if (unit3UniqueId == oldUniqueId)
		{
			unit3UniqueId = newUniqueId;
			unit3 = unit;
		}
	}

	/// <summary>
	/// レスポンス解析
	/// </summary>
	public virtual bool DeserializeResponse(Dictionary<string, object> dic)
	{
		if (dic == null)
		{
			return false;
		}
		// deck_no and the leader are required; nothing is rolled back, so on a failed leader the
		// deck number and slot ids keep their new values.
		if (!JsonConverter.TryParseInt(dic, "deck_no", out deckNo))
		{
			return false;
		}
		// An empty slot is null or "".
		if (dic.ContainsKey(JsonKey.DECK_UNIT1) && !JsonConverter.TryParseNullableLong(dic, JsonKey.DECK_UNIT1, out unit1UniqueId)) unit1UniqueId = null;
		if (dic.ContainsKey(JsonKey.DECK_UNIT2) && !JsonConverter.TryParseNullableLong(dic, JsonKey.DECK_UNIT2, out unit2UniqueId)) unit2UniqueId = null;
		if (dic.ContainsKey(JsonKey.DECK_UNIT3) && !JsonConverter.TryParseNullableLong(dic, JsonKey.DECK_UNIT3, out unit3UniqueId)) unit3UniqueId = null;
		if (!JsonConverter.TryParseInt(dic, JsonKey.DECK_LEADER, out leader))
		{
			return false;
		}
		return true;
	}

	public virtual string OutputText()
	{
		// A null slot id formats as an empty string, so an empty slot prints as nothing after its
		// key.
		return string.Format("{{deck_no:{0},{1}:{2},{3}:{4},{5}:{6},{7}:{8}}}", deckNo, JsonKey.DECK_UNIT1, unit1UniqueId, JsonKey.DECK_UNIT2, unit2UniqueId, JsonKey.DECK_UNIT3, unit3UniqueId, JsonKey.DECK_LEADER, leader);
	}
}
