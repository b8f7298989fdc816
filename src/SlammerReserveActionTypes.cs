/// <summary>
/// Two reserved action kinds: Paralysis is 0 and ChangeCoinSlammer is 1.
/// </summary>
public enum SlammerReserveActionTypes
{
	Paralysis,
	ChangeCoinSlammer,
}
