/// <summary>
/// ゲーム内定数
/// </summary>
public class NLConstant
{
	/// <summary>
	/// 報酬の種類 (PresentTypes と同じ値: マスタの reward_type)
	/// </summary>
	public enum RewardType
	{
		Character = PresentTypes.Unit,
		GameMoney = PresentTypes.Money,
		PaidMoney = PresentTypes.Diamond,
		FriendPoint = PresentTypes.FriendPoint,
	}
}
