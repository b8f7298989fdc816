/// <summary>
/// クラッシュクラブキャラクター情報インスタンスクラス
/// </summary>
[System.Serializable]
public class UnitCharacterData
{
	protected int unitId;
	protected Entity_UnitMaster.Param unitParam;
	protected Entity_CharacterMaster.Param characterParam;
	protected Entity_TypeMaster.Param typeParam;
	protected Entity_SkillMaster.Param skillParam;

	/// <summary>
	/// Holds the master rows for one unit, set once here; the properties have no setters.
	/// </summary>
	public UnitCharacterData(int id, Entity_UnitMaster.Param unitData, Entity_CharacterMaster.Param characterData, Entity_TypeMaster.Param typeData, Entity_SkillMaster.Param skillData)
	{
		unitId = id;
		unitParam = unitData;
		characterParam = characterData;
		typeParam = typeData;
		skillParam = skillData;
	}

	public int UnitId
	{
		get { return unitId; }
	}

	public Entity_UnitMaster.Param UnitParam
	{
		get { return unitParam; }
	}

	public Entity_CharacterMaster.Param CharacterParam
	{
		get { return characterParam; }
	}

	public Entity_TypeMaster.Param TypeParam
	{
		get { return typeParam; }
	}

	public Entity_SkillMaster.Param SkillParam
	{
		get { return skillParam; }
	}

	/// <summary>
	/// 登場区分 (EntryType: the character master's entry_type; a value past Normal is a school's own character).
	/// </summary>
	public int entry_type
	{
		get { return characterParam.entry_type; }
	}

	/// <summary>
	/// 所属校の名前 (演出オブジェクトの名前: the character master's school).
	/// </summary>
	public string GetSchoolString()
	{
		return characterParam.school;
	}
}
