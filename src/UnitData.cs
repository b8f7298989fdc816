using System.Collections.Generic;

/// <summary>
/// 所持ユニット情報
/// Level and exp follow Utility.NextLevelTotalExp(level, EXP_RATIO): the total exp needed to leave a
/// level. The money and exp a unit is worth as a mix material or a sale are computed here (the server
/// stand-in pays with the same rules).
/// </summary>
[System.Serializable]
public class UnitData : UnitCoreData
{
	/// <summary>
	/// 経験値計算用係数
	/// </summary>
	public const double EXP_RATIO = 2.0;

	protected long unitUniqueID;
	protected int exp;
	protected bool locked;

	//==============================================================================
	// プロパティ
	//==============================================================================
	public UnitData() { }

	public UnitData(long uniqueId, int unitId, int typeId, int level, int exp, int hp, int attack, int heal, int hpAdd, int attackAdd, int healAdd, int ambition, bool locked, UnitCharacterData unitCharacter)
		: base(unitId, typeId, level, hp, attack, heal, hpAdd, attackAdd, healAdd, ambition, unitCharacter)
	{
		unitUniqueID = uniqueId;
		this.exp = exp;
		this.locked = locked;
	}

	/// <summary>
	/// ユニークID (サーバーの unit_id)
	/// </summary>
	public long UnitUniqueID { get { return unitUniqueID; } }

	/// <summary>
	/// 累計経験値
	/// </summary>
	public int Exp { get { return exp; } }

	/// <summary>
	/// ロック状態
	/// </summary>
	public bool Locked
	{
		get { return locked; }
		set { locked = value; }
	}

	/// <summary>
	/// レベル上限 (マスタがなければ現在レベル)
	/// </summary>
	protected int LevelMax
	{
		get {
			if (unitCharacter == null || unitCharacter.CharacterParam == null)
			{
				return level;
			}
			return unitCharacter.CharacterParam.level_max;
		}
	}

	/// <summary>
	/// レア度 (マスタがなければ 1)
	/// </summary>
	protected int Rarity
	{
		get {
			if (unitCharacter == null || unitCharacter.CharacterParam == null)
			{
				return 1;
			}
			return System.Math.Max(1, unitCharacter.CharacterParam.rarity);
		}
	}

	//==============================================================================
	// メソッド
	//==============================================================================

	/// <summary>
	/// レベルが最大か
	/// </summary>
	public bool IsLevelMax()
	{
		return level >= LevelMax;
	}

	/// <summary>
	/// 次のレベルまでの累計経験値
	/// </summary>
	public int GetNextLevelTotalExp()
	{
		return Utility.NextLevelTotalExp(level, EXP_RATIO);
	}

	/// <summary>
	/// 現在のレベルになった時の累計経験値
	/// </summary>
	public int GetBeforeLevelExp()
	{
		return level <= 1 ? 0 : Utility.NextLevelTotalExp(level - 1, EXP_RATIO);
	}

	/// <summary>
	/// 経験値を加えた時に到達するレベル
	/// </summary>
	public int AttainedLevel(int addExp)
	{
		long total = (long)exp + addExp;
		int attained = level;
		int max = LevelMax;
		while (attained < max && total >= Utility.NextLevelTotalExp(attained, EXP_RATIO))
		{
			attained++;
		}
		return attained;
	}

	/// <summary>
	/// 合成素材にした時に得られる経験値 (ベースと同じ属性なら 1.5 倍。baseAttribute -1 は属性なし)
	/// </summary>
	public int GetGainExp(int baseAttribute)
	{
		int gain = 100 * Rarity + 20 * level;
		if (baseAttribute >= 0 && unitCharacter != null && unitCharacter.CharacterParam != null && unitCharacter.CharacterParam.attribute == baseAttribute)
		{
			gain = Utility.Round(gain * 1.5);
		}
		return gain;
	}

	/// <summary>
	/// 合成素材にした時の費用
	/// </summary>
	public int GetMixedMoney()
	{
		return 100 * level;
	}

	/// <summary>
	/// 売却額
	/// </summary>
	public int GetSellMoney()
	{
		return 100 * Rarity + 50 * level;
	}

	/// <summary>
	/// レスポンス解析
	/// </summary>
	public override bool DeserializeResponse(Dictionary<string, object> dic)
	{
		if (!base.DeserializeResponse(dic))
		{
			return false;
		}
		if (!JsonConverter.TryParseLong(dic, JsonKey.UNIT_UNIQUE_ID, out unitUniqueID))
		{
			return false;
		}
		if (!JsonConverter.TryParseInt(dic, JsonKey.UNIT_EXP, out exp))
		{
			return false;
		}
		if (!JsonConverter.TryParseBool(dic, JsonKey.UNIT_LOCKED, out locked))
		{
			return false;
		}
		return true;
	}

	public override string OutputText()
	{
		return string.Format("{{{0}:{1},{2}:{3},{4}:{5},{6}}}", JsonKey.UNIT_UNIQUE_ID, unitUniqueID, JsonKey.UNIT_EXP, exp, JsonKey.UNIT_LOCKED, locked, base.OutputText());
	}
}
