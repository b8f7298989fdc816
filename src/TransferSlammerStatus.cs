using UnityEngine;

/// <summary>
/// スラマーフレームデータクラス
/// </summary>
public class TransferSlammerStatus
{
	/// <summary>
	/// 回転だけか
	/// </summary>
	protected bool isFlame;

	/// <summary>
	/// The flag is fixed at construction and has no setter.
	/// </summary>
	public TransferSlammerStatus(bool flame)
	{
		isFlame = flame;
	}

	public bool IsFlame
	{
		get
		{
			return isFlame;
		}
	}
}
