/*
 * Holds the BGM and SE on/off switches, both on by default. Save writes each as 1 or 0 under its
 * key in PlayerPrefs and flushes it to storage.
 */
using UnityEngine;

public class SettingData {
	//音声とサウンド
	public const string BGM_Key = "bgm";
	public const string SE_Key = "se";

	//----------------------------------------
	//表示オプション
	//----------------------------------------
	//音声とサウンド
	protected bool bgm = true;
	protected bool se = true;

	//----------------------------------------
	public bool BGM {
		get { return bgm; }
		set { bgm = value; }
	}
	public bool SE {
		get { return se; }
		set { se = value; }
	}

	//外部から変更
	public void Save() {
		PlayerPrefs.SetInt(BGM_Key, bgm ? 1 : 0);
		PlayerPrefs.SetInt(SE_Key, se ? 1 : 0);
		PlayerPrefs.Save();
	}
}
