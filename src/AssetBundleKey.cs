/*
 * Holds the asset bundle keys as string constants: one for preload sprites, one for the initial
 * load bundle, and fifteen master data keys that all start with "master/". GetMasterKeyList
 * gathers the master keys so that callers can walk through all of them in a fixed order without
 * naming each one.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// アセットバンドルのキーを纏めるクラス
/// </summary>
public static class AssetBundleKey
{
	/// <summary>リソース関連</summary>
	public const string RESOURCE_PRELOAD_SPRITES = "resource/preloadsprites";				// 先読み画像

	/// <summary>初期読み込みバンドル</summary>
	public const string RESOURCE_INITIALLOAD = "resource/initialload";			// 初期読み込み
	
	public const string MASTER_CHARACTER = "master/character";
	public const string MASTER_UNIT = "master/unit";
	public const string MASTER_TYPE = "master/type";
	public const string MASTER_SKILL = "master/skill";
	public const string MASTER_EVOLUTION = "master/evolution";
	public const string MASTER_AREA = "master/area";
	public const string MASTER_SCHOOL = "master/school";
	public const string MASTER_QUEST = "master/quest";
	public const string MASTER_EVENT = "master/event";
	public const string MASTER_EVENTQUEST = "master/eventquest";
	public const string MASTER_PRODUCT = "master/product";
	public const string MASTER_MISSION = "master/mission";
	public const string MASTER_LOGIN_BONUS = "master/loginbonus";
	public const string MASTER_LOGIN_BONUS_INFO = "master/loginbonusinfo";
	public const string MASTER_SETTING = "master/setting";

	/// <summary>
	/// Builds a new list on every call, so a caller may change it freely, and the order matches the
	/// declarations above. A new master key constant is only returned if it is also added here.
	/// </summary>
	public static List<string> GetMasterKeyList()
	{
		List<string> value = new List<string>();
		value.Add(MASTER_CHARACTER);
		value.Add(MASTER_UNIT);
		value.Add(MASTER_TYPE);
		value.Add(MASTER_SKILL);
		value.Add(MASTER_EVOLUTION);
		value.Add(MASTER_AREA);
		value.Add(MASTER_SCHOOL);
		value.Add(MASTER_QUEST);
		value.Add(MASTER_EVENT);
		value.Add(MASTER_EVENTQUEST);
		value.Add(MASTER_PRODUCT);
		value.Add(MASTER_MISSION);
		value.Add(MASTER_LOGIN_BONUS);
		value.Add(MASTER_LOGIN_BONUS_INFO);
		value.Add(MASTER_SETTING);
		return value;
	}
}
