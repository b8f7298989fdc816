/// <summary>
/// Scene names as strings, paired by member name with the numbers in SceneNo.
/// </summary>
public static class SceneName
{
	public const string TITLE = "Title";
	public const string MAIN = "Main";
	public const string BATTLE = "Battle";

	public const string TUTORIAL = "Tutorial";
}
