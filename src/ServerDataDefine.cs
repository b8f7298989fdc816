// The game's server-data definitions namespace ServerDataDefine (missing from the first commit), written from its callers: the cost kinds of a gacha.

namespace ServerDataDefine
{
	/// <summary>
	/// ガチャの費用の種類 (サーバーの cost_type)
	/// </summary>
	public enum CostType
	{
		FreePoint = 0,
		FriendPoint = 1,
		DiaPoint = 2,
	}
}
