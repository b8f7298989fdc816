using System.Collections.Generic;
using Xunit;

// The start rests on the server's app info reply read through JsonConverter: a malformed one (no test's server sends one) is refused.
public class ResponseTests {
	static Dictionary<string, object> AppInfo() {
		return new Dictionary<string, object> {
			{ "result", 0L }, { "error_cd", "" }, { "app_ver", "1.0.0" }, { "next_app_ver", "" },
			{ "is_maintenance", 0L },
			{ "maintenance_info", new Dictionary<string, object> { { "message", "closed" }, { "start_time", "2026-12-14 00:00:00" }, { "end_time", null } } },
			{ "gacha", 0L }, { "quest", 1L }, { "purchase", 0L }, { "server_time", "2026-12-14 10:00:00" }, { "asset_bundle_no", "3" },
		};
	}

	[Fact]
	public void AppInfoRefusesAReplyWithoutItsFlags() {
		Dictionary<string, object> reply = AppInfo();
		reply["is_maintenance"] = "yes"; // flags travel as integers; text fails the parse
		Assert.False(new AppInfoResponse().DeserializeResponse(reply));
		reply = AppInfo();
		reply.Remove("server_time");
		Assert.False(new AppInfoResponse().DeserializeResponse(reply));
	}
}
