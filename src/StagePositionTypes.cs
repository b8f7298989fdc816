/// <summary>
/// Five stage positions: Center is 0, then the corners TopLeft 1 through BottomRight 4.
/// </summary>
public enum StagePositionTypes
{
	Center,
	TopLeft,
	TopRight,
	BottomLeft,
	BottomRight,
}
