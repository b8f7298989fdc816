/*
 * Parses a response carrying three point balances and a billing total, on top of the APIResponse
 * codes. DeserializeResponse runs the base parse and accepts an NG result with these fields
 * untouched. Otherwise it reads four required integers in order, stopping at the first failure.
 * OutputText prints them only for an OK result, and SetTestData feeds a sample through the same
 * parser.
 */
using System.Collections.Generic;
using System.Text;

public class BuyDiamondResponse : APIResponse
{
    protected int point;
    protected int paidPoint;
    protected int freePoint;
    protected int billingAmount;

    //==============================================================================
    // プロパティ
    //==============================================================================
    public int Point { get { return point; } }
    public int PaidPoint { get { return paidPoint; } }
    public int FreePoint { get { return freePoint; } }

    /// <summary>
    /// 課金総額
    /// </summary>
    public int BillingAmount { get { return billingAmount; } }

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

        // NG still returns true, so callers must check ResultCode before trusting the balances.
        if (ResultCode == APIResultCode.NG)
        {
            return true;
        }

        // 無償ポイント
        if (!JsonConverter.TryParseInt(dic, "free_point", out freePoint))
        {
            // Reads stop at the first failure. That field becomes 0 through TryParseInt, and later
            // fields keep their earlier values; for example, a missing "rest_point" leaves
            // billingAmount from any previous parse.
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

        // 課金総額
        if (!JsonConverter.TryParseInt(dic, "billing_amount", out billingAmount))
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
            sb.AppendLine(string.Format("{0}:{1}", "billing_amount", BillingAmount));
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
        // The sample keeps rest_point equal to free_point plus paid_point (1 + 5 = 6); the parser
        // itself does not check that relation.
        dic.Add("free_point", 1);
        dic.Add("paid_point", 5);
        dic.Add("rest_point", 6);
        dic.Add("billing_amount", 19500);
        return DeserializeResponse(dic);
    }
}
