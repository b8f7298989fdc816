// The Other tab: the settings (BGM / SE) and the nickname change.
using System.Reflection;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using Xunit;

public class OtherTests {
	/// <summary>
	/// Reads a private instance field by reflection and casts it to T; an unknown name makes
	/// GetField return null, so the call throws instead of returning a default.
	/// </summary>
	static T Field<T>(object owner, string name) {
		return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
	}

	static float Volume(string parameter) {
		float value;
		// GetFloat returns false when the mixer has no such exposed parameter, so the assertion
		// catches a misspelled name before the value is used.
		Assert.True(Field<AudioMixer>(NLSoundManager.Instance, "audioMixer").GetFloat(parameter, out value));
		return value;
	}

	[Fact]
	public void ABgmSwitchedOffStaysOffAfterARestart() {
		TestGame game = TestGame.ReturningPlayer("Hana");
		game.Run("click MenuContent.MenuButtonTapped 500", "wait 1", "click MenuContent.MenuButtonTapped 510", "wait 1",
			"click SettingsContent.OnValueChangedBGM False", "wait 1");
		// A switched-off BGM shows on the mixer as -80.
		Assert.Equal(-80f, Volume("BGMVolume"));

		// A restart on the same device: the settings come back from PlayerPrefs and mute the BGM again.
		TestGame again = new TestGame(game.DataDir);
		again.Run("wait 1", "tap 300 500");
		Assert.True(again.Until(() => again.Scene == "Main" && ContentsManager.Instance != null && ContentsManager.Instance.CurrentContent != null));
		again.Run("wait 1", "click UIModalManager.InformationCloseButtonTapped");
		Assert.False(DataManager.Instance.Setting.BGM);
		Assert.True(DataManager.Instance.Setting.SE);
		// SE was never touched, so it stays on at -5 while BGM stays at -80.
		Assert.Equal(-80f, Volume("BGMVolume"));
		Assert.Equal(-5f, Volume("SEVolume"));
		again.Run("click MenuContent.MenuButtonTapped 500", "wait 1", "click MenuContent.MenuButtonTapped 510", "wait 1");
		SettingsContent settings = TestGame.Find<SettingsContent>();
		// The toggles are private fields, read by reflection to confirm that the settings screen
		// shows the restored values.
		Assert.False(Field<Toggle>(settings, "bgmToggle").isOn);
		Assert.True(Field<Toggle>(settings, "seToggle").isOn);
	}

	[Fact]
	public void ANewNicknameReachesTheServerAndTheHeader() {
		TestGame game = TestGame.ReturningPlayer("Kaito");
		// The name is entered with spaces around it; the server and DataManager both end up with
		// the trimmed "Rin".
		game.Run("click MenuContent.MenuButtonTapped 500", "wait 1", "click MenuContent.MenuButtonTapped 530", "wait 1",
			"click InputField.set_text \" Rin \"", "click UserInfoEditContent.OkButtonTapped", "wait 1");
		Assert.Contains("名前を変更しました", game.Screen());
		Assert.Equal("Rin", TestGame.Server.State.FindPlayer(DataManager.Instance.PlayerId.Value).NickName);
		Assert.Equal("Rin", DataManager.Instance.NickName);
		game.Run("click NLModalWindow.SingleButtonTapped", "wait 1");
		string screen = game.Screen();
		Assert.Contains("Canvas/Header/playerNameText: Rin", screen);
		Assert.Contains("現在の名前: <color=yellow>Rin</color>", screen);
	}

	[Fact]
	public void AnEmptyOrSpecialCharacterNicknameIsRefusedBeforeTheServer() {
		TestGame game = TestGame.ReturningPlayer("Sora");
		// A name made only of spaces counts as empty, and a name with an emoji is refused as well;
		// neither reaches the server, whose NickName stays Sora.
		game.Run("click MenuContent.MenuButtonTapped 500", "wait 1", "click MenuContent.MenuButtonTapped 530", "wait 1",
			"click InputField.set_text \"   \"", "click UserInfoEditContent.OkButtonTapped", "wait 1");
		Assert.Contains("名前が入力されていません", game.Screen());
		game.Run("click NLModalWindow.SingleButtonTapped", "wait 1",
			"click InputField.set_text Sora\U0001F600", "click UserInfoEditContent.OkButtonTapped", "wait 1");
		Assert.Contains("特殊文字は使用できません", game.Screen());
		Assert.Equal("Sora", TestGame.Server.State.FindPlayer(DataManager.Instance.PlayerId.Value).NickName);
		Assert.Equal("Sora", DataManager.Instance.NickName);
	}
}
