using System.Collections.Generic;
using Xunit;

// The start rests on the server's replies read through JsonConverter (app info decides maintenance).
public class ResponseTests {
	static Dictionary<string, object> AppInfo(long maintenance) {
		return new Dictionary<string, object> {
			{ "result", 0L }, { "error_cd", "" }, { "app_ver", "1.0.0" }, { "next_app_ver", "" },
			{ "is_maintenance", maintenance },
			{ "maintenance_info", new Dictionary<string, object> { { "message", "closed" }, { "start_time", "2026-12-14 00:00:00" }, { "end_time", null } } },
			{ "gacha", 0L }, { "quest", 1L }, { "purchase", 0L }, { "server_time", "2026-12-14 10:00:00" }, { "asset_bundle_no", "3" },
		};
	}

	[Fact]
	public void AppInfoReadsAMaintenanceReply() {
		AppInfoResponse response = new AppInfoResponse();
		Assert.True(response.DeserializeResponse(AppInfo(1L)));
		Assert.Equal(APIResultCode.OK, response.ResultCode);
		Assert.Equal(APIErrorCode.None, response.ErrorCode);
		Assert.True(response.IsMaintenance);
		Assert.Equal("closed", response.Maintenance.Message);
		Assert.Equal("", response.Maintenance.EndTime);
		Assert.True(response.QuestDisabled);
		Assert.Equal("3", response.AssetBundleVersion);
	}

	[Fact]
	public void AppInfoRefusesAReplyWithoutItsFlags() {
		Dictionary<string, object> reply = AppInfo(0L);
		reply["is_maintenance"] = "yes"; // flags travel as integers; text fails the parse
		Assert.False(new AppInfoResponse().DeserializeResponse(reply));
		reply = AppInfo(0L);
		reply.Remove("server_time");
		Assert.False(new AppInfoResponse().DeserializeResponse(reply));
	}

	[Fact]
	public void AnNGReplyCarriesItsErrorCode() {
		AppInfoResponse response = new AppInfoResponse();
		Assert.True(response.DeserializeResponse(new Dictionary<string, object> { { "result", 1L }, { "error_cd", "E0007" } }));
		Assert.Equal(APIResultCode.NG, response.ResultCode);
		Assert.Equal(APIErrorCode.Maintenance, response.ErrorCode);
		Assert.Null(response.Maintenance);
	}
}
