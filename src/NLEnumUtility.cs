using System;

/// <summary>
/// サーバーの値を列挙型へ変換する
/// A value that the enum does not define maps to its default (NG, None, Unknown).
/// </summary>
public static class NLEnumUtility
{
	/// <summary>
	/// 結果コード (0:OK, 1:NG)
	/// </summary>
	public static APIResultCode GetResultCode(int value)
	{
		return Enum.IsDefined(typeof(APIResultCode), value) ? (APIResultCode)value : APIResultCode.NG;
	}

	/// <summary>
	/// エラーコード ("E0010" の形式、空文字はエラーなし)
	/// </summary>
	public static APIErrorCode GetErrorCode(string value)
	{
		int code;
		if (string.IsNullOrEmpty(value) || !int.TryParse(value.TrimStart('E', 'e'), out code))
		{
			return APIErrorCode.None;
		}
		return Enum.IsDefined(typeof(APIErrorCode), code) ? (APIErrorCode)code : APIErrorCode.Another;
	}

	/// <summary>
	/// 敵の行動タイプ
	/// </summary>
	public static EnemyActionTypes GetEnemyActionType(int value)
	{
		return Enum.IsDefined(typeof(EnemyActionTypes), value) ? (EnemyActionTypes)value : EnemyActionTypes.None;
	}

	/// <summary>
	/// コインスラマーのタイプ
	/// </summary>
	public static CoinSlammerTypes GetCoinSlammerType(int value)
	{
		return Enum.IsDefined(typeof(CoinSlammerTypes), value) ? (CoinSlammerTypes)value : CoinSlammerTypes.Unknown;
	}
}
