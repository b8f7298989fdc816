/// <summary>
/// Quest achievement tiers counting up from None 0 through Bronze and Silver to Gold 3.
/// </summary>
public enum QuestAchievementTypes
{
	None,
	Bronze,
	Silver,
	Gold,
}
