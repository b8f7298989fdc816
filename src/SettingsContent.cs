/*
 * Shows the BGM and SE switches from the stored settings and writes each change back through
 * DataManager.UpdateSetting, passing the other switch's current value unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>設定画面コンテンツ.</summary>
public class SettingsContent : NLContents {
	/// <summary>BGMトグル.</summary>
	[SerializeField] private Toggle bgmToggle;
	/// <summary>SEトグル.</summary>
	[SerializeField] private Toggle seToggle;

	/// <summary>起動.</summary>
	/// <param name="arg">初期化パラメータ.</param>
	public override void ContentActive(ContentsArgument arg = null) {
		base.ContentActive(arg);

		// The toggles are synced from the stored values each time the screen opens.
		bgmToggle.isOn = Singleton<DataManager>.Instance.Setting.BGM;
		seToggle.isOn = Singleton<DataManager>.Instance.Setting.SE;
	}

	/// <summary>非起動.</summary>
	/// <param name="nextContent">遷移先ID.</param>
	public override void ContentDeactive(ContentTypes nextContent) {
		base.ContentDeactive(nextContent);
	}

	/// <summary>OnValueChanged：BGMトグル.</summary>
	/// <param name="isOn">IsOn.</param>
	public void OnValueChangedBGM(bool isOn) {
		Singleton<NLSoundManager>.Instance.SEButtonPlay();

		// Writes only when the value differs from the stored one, so a toggle event that matches
		// the setting changes nothing; the button sound plays either way.
		if (Singleton<DataManager>.Instance.Setting.BGM != isOn) {
			Singleton<DataManager>.Instance.UpdateSetting(isOn, Singleton<DataManager>.Instance.Setting.SE);
		}
	}

	/// <summary>OnValueChanged：SEトグル.</summary>
	/// <param name="isOn">IsOn.</param>
	public void OnValueChangedSE(bool isOn) {
		Singleton<NLSoundManager>.Instance.SEButtonPlay();

		if (Singleton<DataManager>.Instance.Setting.SE != isOn) {
			Singleton<DataManager>.Instance.UpdateSetting(Singleton<DataManager>.Instance.Setting.BGM, isOn);
		}
	}
}
