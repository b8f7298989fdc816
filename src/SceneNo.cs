/// <summary>
/// Scene numbers 0 to 3, paired by member name with the strings in SceneName.
/// </summary>
public static class SceneNo
{
	public const int TITLE = 0;
	public const int MAIN = 1;
	public const int BATTLE = 2;

	public const int TUTORIAL = 3;
}
