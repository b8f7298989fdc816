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
