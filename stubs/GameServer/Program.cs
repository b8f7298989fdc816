// Stand-in for the game server (not a rebuilt server): an HTTP listener on 127.0.0.1 that keeps each
// player's state in memory and answers the game's requests from it and the master data.
// Settings: GAME_SERVER_PORT (default 8080), GAME_SERVER_APP_VERSION (the version app info reports,
// default 1.9, the app's own), GAME_SERVER_MAINTENANCE (a message: app info then reports maintenance),
// GAME_SERVER_INFORMATION (the notice text served at /information; default: no news),
// GAME_ASSETS_DIR (the AssetBundles folder; default: found above the program's folder).
using System;
using System.Threading;

namespace GameServer {
	public static class Program {
		public static int Main(string[] args) {
			Settings settings = Settings.FromEnvironment();
			using (Server server = new Server(settings)) {
				server.Start();
				Console.WriteLine("game server on " + server.Url + " (assets: " + settings.AssetsDir + ")");
				Thread.Sleep(Timeout.Infinite);
			}
			return 0;
		}
	}
}
