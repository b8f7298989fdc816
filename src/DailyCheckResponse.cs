/*
 * Parses a response carrying a friend help point value and a list of login bonus entries, each
 * parsed by LoginBonusData. After the APIResponse codes are read, an NG result ends the parse
 * successfully. Otherwise "help_friend_point" and the "login_bonus_list" key are required.
 * OutputText prints the point and one line per bonus, and SetTestData runs a two-entry sample
 * through the parser.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;

public class DailyCheckResponse : APIResponse
{
    protected int helpFriendPoint;
    protected List<LoginBonusData> loginBonusList = new List<LoginBonusData>();

    //==============================================================================
    // プロパティ
    //==============================================================================

    public int HelpFriendPoint { get { return helpFriendPoint; } }
    public List<LoginBonusData> LoginBonusList { get { return loginBonusList; } }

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

        if (ResultCode == APIResultCode.NG)
        {
            return true;
        }

        if (!JsonConverter.TryParseInt(dic, "help_friend_point", out helpFriendPoint))
        {
            return false;
        }

        // The list is rebuilt on each parse, so it never mixes entries from two responses. A value
        // that is not an array gives an empty list and still succeeds.
        loginBonusList = new List<LoginBonusData>();
        if (dic.ContainsKey("login_bonus_list"))
        {
            IList valueList = dic["login_bonus_list"] as IList;
            if (valueList != null)
            {
                foreach (object value in valueList)
                {
                    LoginBonusData bonusData = new LoginBonusData();
                    // A failed entry ends the loop with false, and the entries parsed before it
                    // remain in the list.
                    if (bonusData.DeserializeResponse(value as Dictionary<string, object>))
                    {
                        loginBonusList.Add(bonusData);
                    }
                    else
                    {
                        success = false;
                        break;
                    }
                }
            }
        }
        else
        {
            success = false;
        }

        return success;
    }

    public override string OutputText()
    {
        StringBuilder sb = new StringBuilder();
        sb.AppendLine(string.Format("{0}[", GetType().Name));
        sb.AppendLine(base.OutputText());
        if (ResultCode == APIResultCode.OK)
        {
            sb.AppendLine(string.Format("{0}:{1}", "help_friend_point", helpFriendPoint));
            sb.AppendLine(string.Format("{0}:[", "login_bonus_list"));
            foreach (var bonusData in LoginBonusList)
            {
                sb.Append("{");
                // The two fields are appended with no separator between them.
                sb.Append(string.Format("{0}:{1}", "login_bonus_id", bonusData.LoginBonusId));
                sb.Append(string.Format("{0}:{1}", "add_no", bonusData.AddNo));
                sb.AppendLine("}");
            }
            // This uses Append rather than AppendLine, so the list's closing bracket and the
            // object's closing bracket share the last line as "]]".
            sb.Append("]");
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
        dic.Add("help_friend_point", 200);
        // The sample is built as a List<object> of Dictionary<string, object>, matching the IList
        // and dictionary casts the parser performs.
        dic.Add("login_bonus_list", new List<object>
        {
            new Dictionary<string, object>
            {
                { "login_bonus_id", 1 },
                { "add_no", 1 }
            },
            new Dictionary<string, object>
            {
                { "login_bonus_id", 2 },
                { "add_no", 1 }
            }
        });
        return DeserializeResponse(dic);
    }
}
