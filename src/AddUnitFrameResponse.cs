/*
 * Parses a response carrying three point balances and a maximum unit count, on top of the
 * APIResponse result and error codes. DeserializeResponse runs the base parse first and stops with
 * success when the result is NG. Otherwise it requires four integer keys in a fixed order.
 * OutputText prints those values only for an OK result, and SetTestData drives a sample dictionary
 * through the same parser.
 */
using System.Collections.Generic;
using System.Text;

public class AddUnitFrameResponse : APIResponse
{
    protected int point;
    protected int paidPoint;
    protected int freePoint;
    protected int maxUnitCount;

    //==============================================================================
    // プロパティ
    //==============================================================================
    public int Point { get { return point; } }
    public int PaidPoint { get { return paidPoint; } }
    public int FreePoint { get { return freePoint; } }

    /// <summary>
    /// 最大ユニット所持数
    /// </summary>
    public int MaxUnitCount { get { return maxUnitCount; } }

    //==============================================================================
    // メソッド
    //==============================================================================

    /// <summary>
    /// レスポンス解析
    /// </summary>
    /// <param name="dic"></param>
    public override bool DeserializeResponse(Dictionary<string, object> dic)
    {
        if (!base.DeserializeResponse(dic))
        {
            return false;
        }

        // An NG result still counts as a successful parse, and the point fields and max count keep
        // whatever values they held before.
        if (ResultCode == APIResultCode.NG)
        {
            return true;
        }

        // 最大ユニット所持数
        if (!JsonConverter.TryParseInt(dic, "max_unit_count", out maxUnitCount))
        {
            // Reached when "max_unit_count" is missing or not an integer. Each failed read stops
            // the method, and TryParseInt has already written 0 into that field, while fields
            // later in the order keep their previous values. For example, a missing "paid_point"
            // leaves paidPoint at 0 and point unchanged.
            return false;
        }

        // 無償ポイント
        if (!JsonConverter.TryParseInt(dic, "free_point", out freePoint))
        {
            return false;
        }

        // 有償ポイント
        if (!JsonConverter.TryParseInt(dic, "paid_point", out paidPoint))
        {
            return false;
        }

        // 合計購入ポイント
        if (!JsonConverter.TryParseInt(dic, "rest_point", out point))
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
            sb.AppendLine(string.Format("{0}:{1}", "free_point", FreePoint));
            sb.AppendLine(string.Format("{0}:{1}", "paid_point", PaidPoint));
            sb.AppendLine(string.Format("{0}:{1}", "rest_point", Point));
            sb.AppendLine(string.Format("{0}:{1}", "max_unit_count", MaxUnitCount));
        }
        sb.AppendLine("]");

        return sb.ToString();
    }

    /// <summary>
    /// テスト用データの取得
    /// </summary>
    public override bool SetTestData()
    {
        base.SetTestData();
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("result", 0);
        dic.Add("error_cd", string.Empty);
        dic.Add("free_point", 0);
        dic.Add("paid_point", 0);
        dic.Add("rest_point", 0);
        // Whether these four values are read depends on how GetResultCode maps a result of 0; if
        // it maps to NG, only the codes are set.
        dic.Add("max_unit_count", 65);
        return DeserializeResponse(dic);
    }
}
