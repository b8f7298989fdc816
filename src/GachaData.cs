/*
 * Holds one gacha entry as the gacha list reply describes it, and parses it from a reply
 * dictionary. Every field is required. The cost type is read as a number and must match a CostType
 * value before it is stored, and IsDiaGacha is derived from it. OutputText prints the fields as
 * one brace-wrapped line.
 */
using System.Collections.Generic;
using ServerDataDefine;

/// <summary>
/// ガチャ情報
/// </summary>
[System.Serializable]
public class GachaData
{
	protected int gachaID;
	protected string name;
	protected int gachaType;
	protected CostType costType;
	protected int costNum;
	protected int lotteryCount;
	protected int bannerID;
	protected int gachaGroupID;

	//==============================================================================
	// プロパティ
	//==============================================================================
	public GachaData() { }

	/// <summary>
	/// ガチャID
	/// </summary>
	public int GachaID { get { return gachaID; } }

	/// <summary>
	/// ガチャ名
	/// </summary>
	public string Name { get { return name; } }

	/// <summary>
	/// ガチャの種類
	/// </summary>
	public int GachaType { get { return gachaType; } }

	/// <summary>
	/// 費用の種類
	/// </summary>
	public CostType CostType { get { return costType; } }

	/// <summary>
	/// 1回の費用
	/// </summary>
	public int CostNum { get { return costNum; } }

	/// <summary>
	/// ダイヤで引くガチャか
	/// </summary>
	public bool IsDiaGacha { get { return costType == CostType.DiaPoint; } }

	/// <summary>
	/// 1回で引く数 (1 か 10)
	/// </summary>
	public int LotteryCount { get { return lotteryCount; } }

	/// <summary>
	/// バナーID
	/// </summary>
	public int BannerID { get { return bannerID; } }

	/// <summary>
	/// ガチャグループID (ピックアップバナー)
	/// </summary>
	public int GachaGroupID { get { return gachaGroupID; } }

	//==============================================================================
	// メソッド
	//==============================================================================

	/// <summary>
	/// レスポンス解析
	/// </summary>
	public virtual bool DeserializeResponse(Dictionary<string, object> dic)
	{
		// A null dictionary fails at once. GachaListResponse passes null for a non-dictionary list
		// element.
		if (dic == null)
		{
			return false;
		}
		if (!JsonConverter.TryParseInt(dic, JsonKey.GACHA_ID, out gachaID))
		{
			return false;
		}
		if (!JsonConverter.TryParseString(dic, JsonKey.GACHA_NAME, out name))
		{
			return false;
		}
		if (!JsonConverter.TryParseInt(dic, JsonKey.GACHA_TYPE, out gachaType))
		{
			return false;
		}
		int cost;
		// The number is checked against the enum before the cast, so a cost code with no CostType
		// member fails the parse instead of storing an unnamed value. In that case costType keeps
		// its old value.
		if (!JsonConverter.TryParseInt(dic, JsonKey.GACHA_COST_TYPE, out cost) || !System.Enum.IsDefined(typeof(CostType), cost))
		{
			return false;
		}
		costType = (CostType)cost;
		if (!JsonConverter.TryParseInt(dic, JsonKey.GACHA_COST_NUM, out costNum))
		{
			return false;
		}
		// Each out argument is written as it is read, so a failure leaves earlier fields already
		// replaced.
		if (!JsonConverter.TryParseInt(dic, JsonKey.GACHA_LOTTERY_COUNT, out lotteryCount))
		{
			return false;
		}
		if (!JsonConverter.TryParseInt(dic, JsonKey.GACHA_BANNER_ID, out bannerID))
		{
			return false;
		}
		if (!JsonConverter.TryParseInt(dic, JsonKey.GACHA_GROUP_ID, out gachaGroupID))
		{
			return false;
		}
		return true;
	}

	public virtual string OutputText()
	{
		// costType prints as its enum name, not as the number read from the reply.
		return string.Format("{{{0}:{1},{2}:{3},{4}:{5},{6}:{7},{8}:{9},{10}:{11},{12}:{13},{14}:{15}}}",
			JsonKey.GACHA_ID, gachaID, JsonKey.GACHA_NAME, name, JsonKey.GACHA_TYPE, gachaType, JsonKey.GACHA_COST_TYPE, costType,
			JsonKey.GACHA_COST_NUM, costNum, JsonKey.GACHA_LOTTERY_COUNT, lotteryCount, JsonKey.GACHA_BANNER_ID, bannerID, JsonKey.GACHA_GROUP_ID, gachaGroupID);
	}
}
