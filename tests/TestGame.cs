// Test helper: the game as the README runs it — the server stand-in (in-process, on a free loopback
// port), then the host's scene table from the Title scene, driven by the host's own commands.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class TestGame {
	static GameServer.Server server;
	public static GameServer.Settings Settings { get; private set; }
	public static GameServer.Server Server { get { StartServer(); return server; } }
	public readonly string DataDir;

	static void StartServer() {
		if (server != null) return;
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		Settings = new GameServer.Settings { Port = port };
		server = new GameServer.Server(Settings);
		server.Start();
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", server.Url);
	}

	/// <summary>Starts the game from the Title scene on a data folder (a new one: a new device).</summary>
	public TestGame(string dataDir = null) {
		StartServer();
		DataDir = dataDir ?? Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(DataDir);
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", DataDir);
		Engine.Reset();
		PlayerPrefs.Reload();
		SceneTable.Register();
		Engine.LoadScene("Title");
	}

	/// <summary>A player who signed up and finished the tutorial, started again from the title into Main.</summary>
	public static TestGame ReturningPlayer(string nickName) {
		TestGame first = new TestGame();
		first.Run("wait 1", "tap 300 500");
		Assert.True(first.Until(() => Find<UserTermsWindow>() != null));
		first.Run("click UserTermsWindow.AgreeButtonTapped", "wait 1", "click UserEntryWindow.NameInputEnded " + nickName, "click UserEntryWindow.OkButtonTapped");
		Assert.True(first.Until(() => first.Scene == "Tutorial"));
		Server.State.FindPlayer(DataManager.Instance.PlayerId.Value).TutorialStatus = 1;
		TestGame game = new TestGame(first.DataDir);
		game.Run("wait 1", "tap 300 500");
		Assert.True(game.Until(() => game.Scene == "Main" && ContentsManager.Instance != null && ContentsManager.Instance.CurrentContent != null));
		game.Run("wait 1", "click UIModalManager.InformationCloseButtonTapped");
		return game;
	}

	/// <summary>Runs host commands, one a line; returns what they printed.</summary>
	public string Run(params string[] lines) {
		StringWriter output = new StringWriter();
		foreach (string line in lines) Commands.Execute(line, output);
		return output.ToString();
	}

	/// <summary>Runs frames until the condition holds (at most the given seconds of game time).</summary>
	public bool Until(Func<bool> condition, float seconds = 30f) { return Engine.RunUntil(condition, seconds); }

	public string Screen() { return Run("screen"); }
	public string Scene { get { return Engine.ActiveScene; } }
	public static T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }
}
