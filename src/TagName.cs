/// <summary>
/// Unity GameObject tag strings. Tags match by exact name, so each value must also be registered in
/// the project's tag list.
/// </summary>
public static class TagName
{
	/// <summary>
	/// UNTAGGED through GAME_CONTROLLER are Unity's built-in tags; objects tagged EditorOnly are
	/// stripped from player builds.
	/// </summary>
	public const string UNTAGGED = "Untagged";
	public const string RESPAWN = "Respawn";
	public const string FINISH = "Finish";
	public const string EDITOR_ONLY = "EditorOnly";
	public const string MAIN_CAMERA = "MainCamera";
	public const string PLAYER = "Player";
	public const string GAME_CONTROLLER = "GameController";
	/// <summary>
	/// From here on, the tags are specific to this project.
	/// </summary>
	public const string GAME_MANAGER = "GameManager";
	public const string UIMODAL = "UIModal";
	public const string SLAMMER_SCROLL_RECT = "SlammerScrollRect";
	public const string SLAMMER = "Slammer";
	public const string GROUND = "Ground";
	public const string PAGE_CONTENT = "PageContent";
	public const string NLPLAYER = "NLPlayer";
	public const string NLENEMY = "NLEnemy";
	public const string SLAMMER_PLAYER = "SlammerPlayer";
	public const string SLAMMER_ENEMY = "SlammerEnemy";
	public const string ENEMY = "Enemy";
	public const string BATTLE_ICON = "BattleIcon";
	public const string HEAL_ITEM = "HealItem";
	public const string FIRE = "Fire";
	public const string TUTORIAL_SWIPE = "TutorialSwipe";
}
