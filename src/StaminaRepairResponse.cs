using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// スタミナ回復のレスポンスデータ (stamina_repair): the diamonds left after paying and the refilled stamina.
/// </summary>
public class StaminaRepairResponse : APIResponse
{
	protected int point;
	protected int freePoint;
	protected int paidPoint;
	protected int stamina;
	protected int maxStamina;

	//==============================================================================
	// プロパティ
	//==============================================================================

	/// <summary>
	/// ダイヤ (無料 + 有料)
	/// </summary>
	public int Point { get { return point; } }

	/// <summary>
	/// 無料ダイヤ
	/// </summary>
	public int FreePoint { get { return freePoint; } }

	/// <summary>
	/// 有料ダイヤ
	/// </summary>
	public int PaidPoint { get { return paidPoint; } }

	/// <summary>
	/// 回復後のスタミナ
	/// </summary>
	public int Stamina { get { return stamina; } }

	/// <summary>
	/// スタミナ上限
	/// </summary>
	public int MaxStamina { get { return maxStamina; } }

	//==============================================================================
	// メソッド
	//==============================================================================

	/// <summary>
	/// レスポンス解析
	/// </summary>
	public override bool DeserializeResponse(Dictionary<string, object> dic)
	{
		bool success = base.DeserializeResponse(dic);
		if (!success)
		{
			return success;
		}

		// An NG reply carries only result and error_cd.
		if (ResultCode == APIResultCode.NG)
		{
			return true;
		}

		// ダイヤ (無料 + 有料)
		if (!JsonConverter.TryParseInt(dic, JsonKey.POINT, out point))
		{
			return false;
		}

		// 無料ダイヤ
		if (!JsonConverter.TryParseInt(dic, JsonKey.FREE_POINT, out freePoint))
		{
			return false;
		}

		// 有料ダイヤ
		if (!JsonConverter.TryParseInt(dic, JsonKey.PAID_POINT, out paidPoint))
		{
			return false;
		}

		// スタミナ
		if (!JsonConverter.TryParseInt(dic, JsonKey.STAMINA, out stamina))
		{
			return false;
		}

		// スタミナ上限
		if (!JsonConverter.TryParseInt(dic, JsonKey.MAX_STAMINA, out maxStamina))
		{
			return false;
		}

		return true;
	}

	public override string OutputText()
	{
		StringBuilder sb = new StringBuilder();
		sb.AppendLine(string.Format("{0}[", GetType().Name));
		sb.AppendLine(base.OutputText());
		if (ResultCode == APIResultCode.OK)
		{
			sb.AppendLine(string.Format("{0}:{1}", JsonKey.POINT, point));
			sb.AppendLine(string.Format("{0}:{1}", JsonKey.FREE_POINT, freePoint));
			sb.AppendLine(string.Format("{0}:{1}", JsonKey.PAID_POINT, paidPoint));
			sb.AppendLine(string.Format("{0}:{1}", JsonKey.STAMINA, stamina));
			sb.AppendLine(string.Format("{0}:{1}", JsonKey.MAX_STAMINA, maxStamina));
		}
		sb.AppendLine("]");
		return sb.ToString();
	}
}
