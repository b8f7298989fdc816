// Stand-in for the game server: the listener, the wire format and the dispatch to the [Api] handlers.
// A request is a POST to /<api name> with form fields; the reply is a JSON object with "result"
// (0 OK, 1 NG) and "error_cd" ("E0013" form, empty when none) beside the handler's own fields.
// GET /AssetBundles/... serves the asset bundle files (the master data), GET /information the notice text.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Text.Json;
using System.Threading;

namespace GameServer {

	/// <summary>Marks a static handler `object Name(ApiRequest request)` for one API name.</summary>
	[AttributeUsage(AttributeTargets.Method)]
	public sealed class ApiAttribute : Attribute {
		public readonly string Name;
		public ApiAttribute(string name) { Name = name; }
	}

	/// <summary>Thrown by a handler to answer NG with the game's APIErrorCode number.</summary>
	public sealed class ApiError : Exception {
		public readonly int Code;
		public ApiError(int code) : base("API error " + code) { Code = code; }
	}

	/// <summary>The game's APIErrorCode numbers the handlers answer with.</summary>
	public static class ErrorCode {
		public const int Parameter = 2, Login = 4, GachaPoint = 5, Account = 9,
			InvalidPresentId = 11, ReceivePresent = 12, StaminaShortage = 13, InvalidQuestId = 15, InvalidUnitUniqueId = 16,
			MoneyShortage = 17, StaminaMax = 18, DiaShortage = 19, GachaTimeout = 20, FrameMax = 21, InvalidUser = 22, AlreadyFriend = 23,
			FriendFrameMax = 24, OppFriendFrameMax = 25, PermitFriend = 26, RejectFriend = 27, OppCancelFriend = 28,
			ReceiptError = 29, ReceiptDuplicate = 30;
	}

	public sealed class Settings {
		public int Port = 8080;
		public string AppVersion = "1.9";
		public string MaintenanceMessage;
		public string Information = "新着のお知らせはありません。";
		public string AssetsDir;

		public static Settings FromEnvironment() {
			Settings s = new Settings();
			string port = Environment.GetEnvironmentVariable("GAME_SERVER_PORT");
			if (!string.IsNullOrEmpty(port)) s.Port = int.Parse(port);
			string version = Environment.GetEnvironmentVariable("GAME_SERVER_APP_VERSION");
			if (!string.IsNullOrEmpty(version)) s.AppVersion = version;
			s.MaintenanceMessage = Environment.GetEnvironmentVariable("GAME_SERVER_MAINTENANCE");
			string information = Environment.GetEnvironmentVariable("GAME_SERVER_INFORMATION");
			if (!string.IsNullOrEmpty(information)) s.Information = information;
			s.AssetsDir = Environment.GetEnvironmentVariable("GAME_ASSETS_DIR");
			return s;
		}

		/// <summary>The repository's AssetBundles folder, looked for above the program's folder.</summary>
		public static string FindAssetsDir() {
			for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent) {
				string candidate = Path.Combine(d.FullName, "AssetBundles");
				if (Directory.Exists(candidate) && File.Exists(Path.Combine(d.FullName, "Game.sln"))) return candidate;
			}
			throw new DirectoryNotFoundException("AssetBundles folder not found; set GAME_ASSETS_DIR");
		}
	}

	/// <summary>One request: its form fields, the server's state and the player it names.</summary>
	public sealed class ApiRequest {
		public readonly Dictionary<string, string> Form;
		public readonly State State;
		public readonly Master Master;
		public readonly Settings Settings;
		public ApiRequest(Dictionary<string, string> form, State state, Master master, Settings settings) {
			Form = form; State = state; Master = master; Settings = settings;
		}
		public string Str(string key) {
			if (!Form.TryGetValue(key, out string v)) throw new ApiError(ErrorCode.Parameter);
			return v;
		}
		public int Int(string key) {
			if (!int.TryParse(Str(key), out int v)) throw new ApiError(ErrorCode.Parameter);
			return v;
		}
		public long Long(string key) {
			if (!long.TryParse(Str(key), out long v)) throw new ApiError(ErrorCode.Parameter);
			return v;
		}
		/// <summary>A field sent as a JSON array of numbers (the game's lists).</summary>
		public List<long> LongList(string key) {
			try { return JsonSerializer.Deserialize<List<long>>(Str(key)); }
			catch (JsonException) { throw new ApiError(ErrorCode.Parameter); }
		}
		/// <summary>The player named by player_id (NG Account when unknown).</summary>
		public Player Player {
			get {
				Player p = State.FindPlayer(Int("player_id"));
				if (p == null) throw new ApiError(ErrorCode.Account);
				return p;
			}
		}
	}

	public sealed class Server : IDisposable {
		readonly HttpListener listener = new HttpListener();
		readonly Settings settings;
		readonly Dictionary<string, MethodInfo> handlers;
		public readonly State State = new State();
		public readonly Master Master;
		Thread thread;

		public string Url { get { return "http://127.0.0.1:" + settings.Port + "/"; } }

		public Server(Settings settings) {
			this.settings = settings;
			if (string.IsNullOrEmpty(settings.AssetsDir)) settings.AssetsDir = Settings.FindAssetsDir();
			Master = new Master(settings.AssetsDir);
			handlers = typeof(Server).Assembly.GetTypes().SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				.Where(m => m.IsDefined(typeof(ApiAttribute), false))
				.ToDictionary(m => m.GetCustomAttribute<ApiAttribute>().Name, m => m);
			listener.Prefixes.Add(Url);
		}

		public void Start() {
			listener.Start();
			thread = new Thread(Loop) { IsBackground = true };
			thread.Start();
		}

		void Loop() {
			while (listener.IsListening) {
				HttpListenerContext context;
				try { context = listener.GetContext(); } catch (Exception) { return; }
				try { Handle(context); } catch (Exception e) { Console.Error.WriteLine(e); }
				finally { context.Response.Close(); }
			}
		}

		void Handle(HttpListenerContext context) {
			string path = Uri.UnescapeDataString(context.Request.Url.AbsolutePath).TrimStart('/');
			if (path.StartsWith("AssetBundles/")) {
				string file = Path.GetFullPath(Path.Combine(settings.AssetsDir, path.Substring("AssetBundles/".Length)));
				if (!file.StartsWith(Path.GetFullPath(settings.AssetsDir)) || !File.Exists(file)) { context.Response.StatusCode = 404; return; }
				byte[] bytes = File.ReadAllBytes(file);
				context.Response.OutputStream.Write(bytes, 0, bytes.Length);
				return;
			}
			if (path == "information") {
				byte[] notice = Encoding.UTF8.GetBytes(settings.Information);
				context.Response.OutputStream.Write(notice, 0, notice.Length);
				return;
			}
			string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
			Dictionary<string, string> form = body.Split('&', StringSplitOptions.RemoveEmptyEntries)
				.Select(p => p.Split('=', 2)).ToDictionary(p => Uri.UnescapeDataString(p[0].Replace('+', ' ')), p => p.Length > 1 ? Uri.UnescapeDataString(p[1].Replace('+', ' ')) : "");
			byte[] reply = Encoding.UTF8.GetBytes(JsonSerializer.Serialize(Answer(path, form)));
			context.Response.ContentType = "application/json";
			context.Response.OutputStream.Write(reply, 0, reply.Length);
		}

		/// <summary>Answers one API call (also callable without the listener).</summary>
		public Dictionary<string, object> Answer(string api, Dictionary<string, string> form) {
			Dictionary<string, object> reply = new Dictionary<string, object> { { "result", 0 }, { "error_cd", "" } };
			if (!handlers.TryGetValue(api, out MethodInfo handler)) return Error(ErrorCode.Parameter);
			try {
				object data;
				lock (State) data = handler.Invoke(null, new object[] { new ApiRequest(form, State, Master, settings) });
				if (data is Dictionary<string, object> fields) foreach (KeyValuePair<string, object> f in fields) reply[f.Key] = f.Value;
				return reply;
			} catch (TargetInvocationException e) when (e.InnerException is ApiError error) {
				return Error(error.Code);
			}
		}

		static Dictionary<string, object> Error(int code) {
			return new Dictionary<string, object> { { "result", 1 }, { "error_cd", "E" + code.ToString("0000") } };
		}

		public void Dispose() {
			if (listener.IsListening) listener.Stop();
			listener.Close();
		}
	}
}
