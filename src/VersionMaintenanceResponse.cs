/// <summary>
/// バージョン・メンテナンスチェック結果
/// ChangeTitleScene: the app is out of date or the server is in maintenance (the dialog was shown),
/// so the caller returns to the title. IsError: the check itself failed and the caller stays.
/// </summary>
public class VersionMaintenanceResponse
{
	public bool ChangeTitleScene { get; set; }

	public bool IsError { get; set; }
}
