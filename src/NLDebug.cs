using UnityEngine;

/// <summary>
/// デバッグ出力
/// </summary>
public static class NLDebug
{
	public static void Log(string message)
	{
		Debug.Log(message);
	}

	/// <summary>
	/// 通信ログ
	/// </summary>
	public static void APILog(string message)
	{
		Debug.Log("[API] " + message);
	}

	/// <summary>
	/// アセットバンドルのログ
	/// </summary>
	public static void AssetBundleLog(string message)
	{
		Debug.Log("[AssetBundle] " + message);
	}

	/// <summary>
	/// 計測開始時刻
	/// </summary>
	public static float StartTime()
	{
		return Time.realtimeSinceStartup;
	}

	/// <summary>
	/// 経過時間の出力
	/// </summary>
	public static void ElapsedTime(float startTime, string message)
	{
		Log(message + " : " + (Time.realtimeSinceStartup - startTime) + "s");
	}
}
