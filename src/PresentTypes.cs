/// <summary>
/// Present kinds: Unknown is -1, then Unit 0, Money 1, Diamond 2 and FriendPoint 3.
/// </summary>
public enum PresentTypes
{
	Unknown = -1,
	Unit = 0,
	Money,
	Diamond,
	FriendPoint,
}
