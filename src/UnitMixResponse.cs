using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// 合体のレスポンスデータ (unit_mix): the base unit after the merge, the bonus drawn and the money left.
/// </summary>
public class UnitMixResponse : APIResponse
{
	protected int money;
	protected int resultType;
	protected UnitData unit;

	//==============================================================================
	// プロパティ
	//==============================================================================

	/// <summary>
	/// 所持金
	/// </summary>
	public int Money { get { return money; } }

	/// <summary>
	/// 変換率の結果 (0: 通常, 1: 経験値 1.5 倍, 2: 経験値 2 倍)
	/// </summary>
	public int ResultType { get { return resultType; } }

	/// <summary>
	/// 合体後のベースユニット
	/// </summary>
	public UnitData Unit { get { return unit; } }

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

		// 所持金
		if (!JsonConverter.TryParseInt(dic, JsonKey.MONEY, out money))
		{
			return false;
		}

		// 変換率の結果
		if (!JsonConverter.TryParseInt(dic, JsonKey.MIXED_RESULT_TYPE, out resultType))
		{
			return false;
		}

		// 合体後のユニット
		unit = null;
		Dictionary<string, object> unitValue = dic.ContainsKey(JsonKey.UNIT) ? dic[JsonKey.UNIT] as Dictionary<string, object> : null;
		if (unitValue == null)
		{
			return false;
		}
		unit = new UnitData();
		if (!unit.DeserializeResponse(unitValue))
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
			sb.AppendLine(string.Format("{0}:{1}", JsonKey.MONEY, money));
			sb.AppendLine(string.Format("{0}:{1}", JsonKey.MIXED_RESULT_TYPE, resultType));
			sb.AppendLine(string.Format("{0}:{1}", JsonKey.UNIT, unit == null ? "null" : unit.OutputText()));
		}
		sb.AppendLine("]");
		return sb.ToString();
	}
}
