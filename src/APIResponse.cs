/*
 * Base class for API response objects. DeserializeResponse reads the shared "result" and
 * "error_cd" keys from a parsed JSON dictionary into read-only codes. Subclasses override it, call
 * this version first, and read their own keys only when it succeeds. OutputText and OutputDebug
 * format and log the parsed state, and SetTestData lets subclasses push sample dictionaries
 * through the same parsing path.
 */
using System.Collections.Generic;

public class APIResponse
{
    /// <summary>
    /// Starts as NG, so an object that was never parsed, or was given a null dictionary, reports
    /// failure.
    /// </summary>
    protected APIResultCode resultCode = APIResultCode.NG;
    protected APIErrorCode errorCode = APIErrorCode.None;

    //==============================================================================
    // プロパティ
    //==============================================================================

    /// <summary>
    /// 結果コード
    /// </summary>
    public APIResultCode ResultCode { get { return resultCode; } }

    /// <summary>
    /// エラーコード
    /// </summary>
    public APIErrorCode ErrorCode { get { return errorCode; } }

    //==============================================================================
    // メソッド
    //==============================================================================

    /// <summary>
    /// レスポンス解析
    /// </summary>
    /// <param name="dic"></param>
    public virtual bool DeserializeResponse(Dictionary<string, object> dic)
    {
        if (dic == null)
        {
            return false;
        }

        bool success = true;

        int resultValue;
        if(JsonConverter.TryParseInt(dic, "result", out resultValue))
        {
            resultCode = NLEnumUtility.GetResultCode(resultValue);
        }
        else
        {
            // A missing or non-integer "result" does not stop "error_cd" from being read below;
            // the caller only gets false.
            success = false;
        }

        string errorValue;
        // The return value is ignored. A missing key yields string.Empty, which is passed to
        // GetErrorCode unchanged.
        JsonConverter.TryParseString(dic, "error_cd", out errorValue);
        errorCode = NLEnumUtility.GetErrorCode(errorValue);

        return success;
    }

    public virtual string OutputText()
    {
        return string.Format("Respons:[{0}={1},{2}={3}]",
            "result", System.Enum.GetName(typeof(APIResultCode), ResultCode),
            "error_cd", System.Enum.GetName(typeof(APIErrorCode), ErrorCode));
    }

    public virtual void OutputDebug()
    {
        NLDebug.APILog(OutputText());
    }

    /// <summary>
    /// テスト用データの取得
    /// </summary>
    public virtual bool SetTestData()
    {
        return true;
    }
}
