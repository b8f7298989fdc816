public enum PoisonTypes
{
	/// <summary>
	/// Starts at 1, so casting 0 gives no named level. Each level's number equals its value.
	/// </summary>
	Level1 = 1,		// Lv1毒
	Level2 = 2,		// Lv2毒
	Level3 = 3,		// Lv3毒
}
