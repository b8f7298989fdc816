/// <summary>
/// APIエラーからの復帰結果
/// ChangeTitleScene: the data could not be brought up to date, so the caller returns to the title.
/// </summary>
public class RecoveryAPIErrorResponse
{
	public bool ChangeTitleScene { get; set; }
}
