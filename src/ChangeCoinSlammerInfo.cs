using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 変更対象のコインスラマーを管理するクラス
/// </summary>
public class ChangeCoinSlammerInfo
{
	/// <summary>
	/// 対象のコイン種類
	/// </summary>
	protected CoinSlammerTypes coinType;
	/// <summary>
	/// 変更数
	/// </summary>
	protected int? count;
	/// <summary>
	/// 対象外にするコイン種類
	/// </summary>
	protected List<CoinSlammerTypes> ignoreCoinTypes;

	public ChangeCoinSlammerInfo(CoinSlammerTypes type, int? targetCount)
	{
		coinType = type;
		// A null count is stored as null and is kept distinct from 0.
		count = targetCount;
		ignoreCoinTypes = new List<CoinSlammerTypes>();
	}

	public ChangeCoinSlammerInfo(CoinSlammerTypes type, int? targetCount, List<CoinSlammerTypes> ignoreList)
	{
		coinType = type;
		count = targetCount;
		// A null list becomes an empty list, so IgnoreCoinTypes is never null. A given list is
		// stored as is, so the caller's later changes show here.
		ignoreCoinTypes = (ignoreList == null) ? new List<CoinSlammerTypes>() : ignoreList;
	}

	/// <summary>
	/// 対象のコイン種類
	/// </summary>
	public CoinSlammerTypes CoinType
	{
		get
		{
			return coinType;
		}
	}

	/// <summary>
	/// 変更数
	/// </summary>
	public int? Count
	{
		get
		{
			return count;
		}
	}

	/// <summary>
	/// 対象外にするコイン種類
	/// </summary>
	public List<CoinSlammerTypes> IgnoreCoinTypes
	{
		get
		{
			// This returns the stored list itself, so adding to it changes this object's
			// exclusions.
			return ignoreCoinTypes;
		}
	}
}
