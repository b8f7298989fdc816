/*
 * Parses the unit_evolution reply into the money left and the evolved unit, after the shared
 * APIResponse fields. An NG result returns true straight after the base step with neither field
 * read. For OK both money and a nested unit object are required, and OutputText prints them only
 * then.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// 進化のレスポンスデータ (unit_evolution): the evolved unit and the money left.
/// </summary>
public class UnitEvolutionResponse : APIResponse
{
	protected int money;
	protected UnitData unit;

	//==============================================================================
	// プロパティ
	//==============================================================================

	/// <summary>
	/// 所持金
	/// </summary>
	public int Money { get { return money; } }

	/// <summary>
	/// 進化後のユニット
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

		// 進化後のユニット
		unit = null;
		// The unit must be a nested dictionary; a missing key or another value type fails the
		// reply with unit left null.
		Dictionary<string, object> unitValue = dic.ContainsKey(JsonKey.UNIT) ? dic[JsonKey.UNIT] as Dictionary<string, object> : null;
		if (unitValue != null)
		{
			// If the nested parse fails, unit keeps this partly filled object rather than null.
			unit = new UnitData();
			if (!unit.DeserializeResponse(unitValue))
			{
				return false;
			}
		}
		else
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
			// A null unit prints as the word null instead of calling OutputText on it.
			sb.AppendLine(string.Format("{0}:{1}", JsonKey.UNIT, unit == null ? "null" : unit.OutputText()));
		}
		sb.AppendLine("]");
		return sb.ToString();
	}
}
