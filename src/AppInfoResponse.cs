/*
 * MaintenanceInfo and AppInfoResponse parse an application status response: version strings, a
 * maintenance flag with optional details, three feature switches, the server time and an asset
 * bundle version. AppInfoResponse.DeserializeResponse first lets APIResponse read the result and
 * error codes, and returns early on failure or NG. It then reads each key in order and stops at
 * the first missing or unparseable one. The nested "maintenance_info" dictionary goes to a fresh
 * MaintenanceInfo, whose own parse has no failure result. OutputText prints every field only when
 * the result is OK.
 */
using System.Collections.Generic;
using System;
using System.Text;


public class MaintenanceInfo
{
    protected string message;
    protected string startTime;
    protected string endTime;

    //==============================================================================
    // プロパティ
    //==============================================================================

    /// <summary>
    /// メンテナンスメッセージ
    /// </summary>
    public string Message { get { return message; } }

    /// <summary>
    /// 開始時刻
    /// </summary>
    public string StartTime { get { return startTime; } }

    /// <summary>
    /// 終了時刻
    /// </summary>
    public string EndTime { get { return endTime; } }

    //==============================================================================
    // メソッド
    //==============================================================================

    /// <summary>
    /// レスポンス解析
    /// </summary>
    /// <param name="dic"></param>
    public void DeserializeResponse(Dictionary<string, object> dic)
    {
        // A null dictionary, including a "maintenance_info" value that is not a dictionary, leaves
        // all three strings null rather than empty.
        if (dic == null)
        {
            return;
        }

        // Missing keys are not errors here; TryParseString sets the field to string.Empty.
        JsonConverter.TryParseString(dic, "message", out message);
        JsonConverter.TryParseString(dic, "start_time", out startTime);
        JsonConverter.TryParseString(dic, "end_time", out endTime);
    }
}
/// <summary>
/// アプリ情報を通知するレスポンスデータ
/// </summary>
public class AppInfoResponse : APIResponse
{
    protected string appVersion;
    protected string reviewAppVersion;
    protected bool isMaintenance;
    protected MaintenanceInfo maintenance;
    protected bool gachaDisabled;
    protected bool questDisabled;
    protected bool purchaseDisabled;
    protected DateTime? serverTime;
    protected string assetBundleVersion;

    //==============================================================================
    // プロパティ
    //==============================================================================

    /// <summary>
    /// アプリのバージョン
    /// </summary>
    public string AppVersion { get { return appVersion; } }

    /// <summary>
    /// 審査用のアプリバージョン
    /// 審査用ビルドの時のみ設定
    /// </summary>
    public string ReviewAppVersion { get { return reviewAppVersion; } }

    /// <summary>
    /// メンテ中か（true:メンテナンス中）
    /// </summary>
    public bool IsMaintenance { get { return isMaintenance; } }

    /// <summary>
    /// メンテナンス時のみ存在
    /// </summary>
    public MaintenanceInfo Maintenance { get { return maintenance; } }

    /// <summary>
    /// ガチャ無効か
    /// </summary>
    public bool GachaDisabled { get { return gachaDisabled; } }

    /// <summary>
    /// クエスト無効か
    /// </summary>
    public bool QuestDisabled { get { return questDisabled; } }

    /// <summary>
    /// 購入処理無効
    /// </summary>
    public bool PurchaseDisabled { get { return purchaseDisabled; } }

    /// <summary>
    /// サーバー時刻
    /// </summary>
    public DateTime? ServerTime { get { return serverTime; } }

    /// <summary>
    /// アセットバンドルバージョン
    /// </summary>
    public string AssetBundleVersion { get { return assetBundleVersion; } }

    //==============================================================================
    // メソッド
    //==============================================================================

    /// <summary>
    /// レスポンス解析
    /// </summary>
    /// <param name="dic"></param>
    public override bool DeserializeResponse(Dictionary<string, object> dic)
    {
        bool success = base.DeserializeResponse(dic);

        if (!success)
        {
            return success;
        }

        // NG counts as a successful parse. Every application field keeps its previous value, so a
        // fresh object still has a null Maintenance.
        if (ResultCode == APIResultCode.NG)
        {
            return true;
        }

        // アプリバージョン
        if (!JsonConverter.TryParseString(dic, "app_ver", out appVersion))
        {
            // Every failed read below returns the same way. The failing field has already been set
            // to the parser's default (empty string, false or null), and the fields after it are
            // left unchanged.
            return false;
        }

        // 審査用のアプリバージョン
        if (!JsonConverter.TryParseString(dic, "next_app_ver", out reviewAppVersion))
        {
            // Reached when "next_app_ver" is absent. The key is required even though the property
            // holds a meaningful value only for review builds, so without it the whole parse
            // fails.
            return false;
        }

        // メンテフラグ
        if (!JsonConverter.TryParseBool(dic, "is_maintenance", out isMaintenance))
        {
            // Reached only when "is_maintenance" is not an integer. TryParseBool treats just the
            // integer 1 as true, so 0 and 2 both parse as false.
            return false;
        }

        // メンテ時のみ存在
        maintenance = new MaintenanceInfo();
        // A new MaintenanceInfo is created on every pass through here, so after this point
        // Maintenance is never null, even with no maintenance in progress. Its strings stay null
        // when "maintenance_info" is absent.
        if (dic.ContainsKey("maintenance_info"))
        {
            maintenance.DeserializeResponse(dic["maintenance_info"] as Dictionary<string, object>);
        }

        // ガチャ無効
        if (!JsonConverter.TryParseBool(dic, "gacha", out gachaDisabled))
        {
            return false;
        }

        // クエスト無効
        if (!JsonConverter.TryParseBool(dic, "quest", out questDisabled))
        {
            return false;
        }

        // 購入処理無効
        if (!JsonConverter.TryParseBool(dic, "purchase", out purchaseDisabled))
        {
            return false;
        }

        // サーバー時刻
        if (!JsonConverter.TryParseTime(dic, "server_time", out serverTime))
        {
            // Reached when "server_time" is missing or DateTime.TryParse rejects it, so after a
            // successful parse ServerTime always has a value.
            return false;
        }

        // アセットバンドルバージョン
        if (!JsonConverter.TryParseString(dic, "asset_bundle_no", out assetBundleVersion))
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
            sb.AppendLine(string.Format("{0}:{1}", "app_ver", AppVersion));
            sb.AppendLine(string.Format("{0}:{1}", "next_app_ver", ReviewAppVersion));
            sb.AppendLine(string.Format("{0}:{1}", "is_maintenance", IsMaintenance.ToString()));
            sb.AppendLine(string.Format("{0}:[{1}:{2}, {3}:{4}, {5}:{6}]", "maintenance_info", "message", Maintenance.Message, "start_time", Maintenance.StartTime, "end_time", Maintenance.EndTime));
            sb.AppendLine(string.Format("{0}:{1}", "gacha", GachaDisabled.ToString()));
            sb.AppendLine(string.Format("{0}:{1}", "quest", QuestDisabled.ToString()));
            sb.AppendLine(string.Format("{0}:{1}", "purchase", PurchaseDisabled.ToString()));
            sb.AppendLine(string.Format("{0}:{1}", "server_time", ServerTime.ToString()));
            sb.AppendLine(string.Format("{0}:{1}", "asset_bundle_no", AssetBundleVersion));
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
        // The sample has result 1 with an error code and no other keys. It returns true only if 1
        // maps to NG; any other code reaches the "app_ver" check and fails.
        dic.Add("result", 1);
        dic.Add("error_cd", "E0010");
        return DeserializeResponse(dic);
    }
}
