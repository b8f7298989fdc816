/*
 * Parses the unit_list reply, whose unit key holds an array of unit objects, each read by
 * UnitData.DeserializeResponse into unitList. An NG result ends after the base step and counts as
 * success. A single bad entry fails the whole reply.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// ユニット一覧のレスポンスデータ (unit_list): every unit the player owns.
/// </summary>
public class UnitListResponse : APIResponse
{
	protected List<UnitData> unitList = new List<UnitData>();

	//==============================================================================
	// プロパティ
	//==============================================================================

	/// <summary>
	/// ユニットリスト
	/// </summary>
	public List<UnitData> UnitList { get { return unitList; } }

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

		// ユニットリスト
		unitList = new List<UnitData>();
		// The list was rebuilt just above, so earlier units are gone even if this parse fails; a
		// missing key or non-list value fails, an empty array gives an empty list.
		IList unitListArray = dic.ContainsKey(JsonKey.UNIT) ? dic[JsonKey.UNIT] as IList : null;
		if (unitListArray == null)
		{
			return false;
		}
		foreach (object value in unitListArray)
		{
			UnitData item = new UnitData();
			// A non-dictionary entry becomes null and fails; units parsed before it stay in
			// unitList.
			if (!item.DeserializeResponse(value as Dictionary<string, object>))
			{
				return false;
			}
			unitList.Add(item);
		}

		return true;
	}

	public override string OutputText()
	{
		StringBuilder sb = new StringBuilder();
		sb.AppendLine(string.Format("{0}[", GetType().Name));
		sb.AppendLine(base.OutputText());
		// The unit list prints only for OK, since an NG reply never filled it.
		if (ResultCode == APIResultCode.OK)
		{
			sb.AppendLine(string.Format("{0}:[", JsonKey.UNIT));
			foreach (var item in unitList)
			{
				sb.AppendLine(item.OutputText());
			}
			sb.AppendLine("]");
		}
		sb.AppendLine("]");
		return sb.ToString();
	}
}
