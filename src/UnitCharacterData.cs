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
}
