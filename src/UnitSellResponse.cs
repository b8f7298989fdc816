using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// 売却のレスポンスデータ (unit_sell): the price paid and the money after it.
/// </summary>
public class UnitSellResponse : APIResponse
{
	protected int price;
	protected int money;

	//==============================================================================
	// プロパティ
	//==============================================================================

	/// <summary>
	/// 売却額
	/// </summary>
	public int Price { get { return price; } }

	/// <summary>
	/// 所持金
	/// </summary>
	public int Money { get { return money; } }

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

		// 売却額
		if (!JsonConverter.TryParseInt(dic, JsonKey.UNIT_SELL_PRICE, out price))
		{
			return false;
		}

		// 所持金
		if (!JsonConverter.TryParseInt(dic, JsonKey.MONEY, out money))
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
			sb.AppendLine(string.Format("{0}:{1}", JsonKey.UNIT_SELL_PRICE, price));
			sb.AppendLine(string.Format("{0}:{1}", JsonKey.MONEY, money));
		}
		sb.AppendLine("]");
		return sb.ToString();
	}
}
