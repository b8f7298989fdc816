/*
 * Holds one login bonus entry, built in two separate steps. DeserializeResponse reads the bonus id
 * and day number from a parsed response dictionary and reports whether both were found.
 * SetMasterData then attaches the matching master rows and the character data. Neither step calls
 * the other, so the master properties keep their defaults until SetMasterData runs.
 */
using System.Collections.Generic;

/// <summary>
/// ログインボーナス情報
/// </summary>
public class LoginBonusData
{
	protected int loginBonusId;
	protected int addNo;
	protected Entity_LoginBonusMaster.Param masterData;
	protected Entity_LoginBonusInfoMaster.Param infoMasterData;
	protected UnitCharacterData unitCharacter;

	//==============================================================================
	// プロパティ
	//==============================================================================
	public LoginBonusData() { }

	/// <summary>
	/// ログインボーナスID
	/// </summary>
	public int LoginBonusId { get { return loginBonusId; } }

	/// <summary>
	/// 何日目か
	/// </summary>
	public int AddNo { get { return addNo; } }

	/// <summary>
	/// ログインボーナスマスタ
	/// </summary>
	public Entity_LoginBonusMaster.Param MasterData { get { return masterData; } }

	/// <summary>
	/// ログインボーナス報酬マスタ
	/// </summary>
	public Entity_LoginBonusInfoMaster.Param InfoMasterData { get { return infoMasterData; } }

	/// <summary>
	/// 報酬がスラマーの時のキャラクター情報 (それ以外は null)
	/// </summary>
	public UnitCharacterData UnitCharacter { get { return unitCharacter; } }

	//==============================================================================
	// メソッド
	//==============================================================================

	/// <summary>
	/// レスポンス解析
	/// </summary>
	public virtual bool DeserializeResponse(Dictionary<string, object> dic)
	{
		// A null dictionary fails at once, and both fields keep their earlier values.
		if (dic == null)
		{
			return false;
		}
		// An out argument is always assigned, so loginBonusId is overwritten even when parsing
		// fails. A failure here returns before addNo is read.
		if (!JsonConverter.TryParseInt(dic, JsonKey.LOGIN_BONUS_ID, out loginBonusId))
		{
			return false;
		}
		if (!JsonConverter.TryParseInt(dic, JsonKey.LOGIN_BONUS_ADD_NO, out addNo))
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// マスタ情報の設定
	/// </summary>
	public void SetMasterData(Entity_LoginBonusMaster.Param master, Entity_LoginBonusInfoMaster.Param infoMaster, UnitCharacterData character)
	{
		// Stores the references as given, nulls included, so a second call replaces all three.
		masterData = master;
		infoMasterData = infoMaster;
		unitCharacter = character;
	}
}
