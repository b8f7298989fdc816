/*
 * Parses the user_info reply into profile, currency, stamina and limit fields after the shared
 * APIResponse fields. Reading runs in a fixed order and stops at the first required key that is
 * missing or unparsable, returning false; values read before it keep their new contents, later
 * ones keep what they held. The comment, the stamina repair cost and the billing amount are
 * optional, and their parse results are ignored. An NG result returns true right after the base
 * step with no field read. OutputText prints every field, optional ones included, for an OK
 * result.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// ユーザー情報のレスポンスデータ (user_info): the player's profile, currencies, stamina and limits.
/// </summary>
public class UserInfoResponse : APIResponse
{
	/// <summary>
	/// All these fields are written only by DeserializeResponse and exposed read-only through the
	/// properties below.
	/// </summary>
	protected string userId;
	protected string nickName;
	protected string comment;
	protected int playerLevel;
	protected int exp;
	protected int nextExp;
	protected int money;
	/// <summary>
	/// point is parsed as its own value; nothing here checks that it equals freePoint plus
	/// paidPoint.
	/// </summary>
	protected int point;
	protected int freePoint;
	protected int paidPoint;
	protected int friendPoint;
	protected int stamina;
	protected int maxStamina;
	protected int nextUpdateStaminaSec;
	protected int updateStaminaSec;
	protected int staminaRepairPoint;
	protected int maxUnitCount;
	protected int maxFriendCount;
	protected int selectedDeck;
	protected int tutorialStatus;
	protected int billingAmount;

	//==============================================================================
	// プロパティ
	//==============================================================================

	/// <summary>
	/// ユーザーID
	/// </summary>
	public string UserId { get { return userId; } }

	/// <summary>
	/// ニックネーム
	/// </summary>
	public string NickName { get { return nickName; } }

	/// <summary>
	/// コメント
	/// </summary>
	public string Comment { get { return comment; } }

	/// <summary>
	/// プレイヤーレベル
	/// </summary>
	public int PlayerLevel { get { return playerLevel; } }

	/// <summary>
	/// 経験値
	/// </summary>
	public int Exp { get { return exp; } }

	/// <summary>
	/// 次のレベルまでの経験値
	/// </summary>
	public int NextExp { get { return nextExp; } }

	/// <summary>
	/// 所持金
	/// </summary>
	public int Money { get { return money; } }

	/// <summary>
	/// ダイヤ (無料 + 有料)
	/// </summary>
	public int Point { get { return point; } }

	/// <summary>
	/// 無料ダイヤ
	/// </summary>
	public int FreePoint { get { return freePoint; } }

	/// <summary>
	/// 有料ダイヤ
	/// </summary>
	public int PaidPoint { get { return paidPoint; } }

	/// <summary>
	/// フレンドポイント
	/// </summary>
	public int FriendPoint { get { return friendPoint; } }

	/// <summary>
	/// スタミナ
	/// </summary>
	public int Stamina { get { return stamina; } }

	/// <summary>
	/// 最大スタミナ
	/// </summary>
	public int MaxStamina { get { return maxStamina; } }

	/// <summary>
	/// 次のスタミナ回復までの秒数
	/// </summary>
	public int NextUpdateStaminaSec { get { return nextUpdateStaminaSec; } }

	/// <summary>
	/// スタミナ1回復の秒数
	/// </summary>
	public int UpdateStaminaSec { get { return updateStaminaSec; } }

	/// <summary>
	/// スタミナ全回復のダイヤ数
	/// </summary>
	public int StaminaRepairPoint { get { return staminaRepairPoint; } }

	/// <summary>
	/// 最大ユニット数
	/// </summary>
	public int MaxUnitCount { get { return maxUnitCount; } }

	/// <summary>
	/// 最大フレンド数
	/// </summary>
	public int MaxFriendCount { get { return maxFriendCount; } }

	/// <summary>
	/// 選択中のデッキ番号 (1 から)
	/// </summary>
	public int SelectedDeck { get { return selectedDeck; } }

	/// <summary>
	/// チュートリアル状態 (0: 未完了)
	/// </summary>
	public int TutorialStatus { get { return tutorialStatus; } }

	/// <summary>
	/// 今月の課金額
	/// </summary>
	public int BillingAmount { get { return billingAmount; } }

	//==============================================================================
	// メソッド
	//==============================================================================

	/// <summary>
	/// レスポンス解析
	/// </summary>
	public override bool DeserializeResponse(Dictionary<string, object> dic)
	{
		// The base call sets ResultCode used by the NG check; its failure is passed straight up.
		bool success = base.DeserializeResponse(dic);
		if (!success)
		{
			return success;
		}

		// An NG reply carries only result and error_cd.
		if (ResultCode == APIResultCode.NG)
		{
			// No other field is read, so every property keeps its default or earlier value for an
			// NG reply.
			return true;
		}

		// ユーザーID
		if (!JsonConverter.TryParseString(dic, JsonKey.USER_ID, out userId))
		{
			// Each required step returns at once on failure; a failure at the stamina key, for
			// example, leaves userId through friendPoint updated and the later fields unchanged.
			return false;
		}

		// ニックネーム
		if (!JsonConverter.TryParseString(dic, JsonKey.NICKNAME, out nickName))
		{
			return false;
		}

		// コメント (任意)
		JsonConverter.TryParseString(dic, JsonKey.PRESENT_COMMENT, out comment);

		// プレイヤーレベル
		if (!JsonConverter.TryParseInt(dic, JsonKey.PLAYER_LEVEL, out playerLevel))
		{
			// The comment just above was read unchecked, so when its key is absent it holds
			// whatever TryParseString puts in its out parameter on failure.
			return false;
		}

		// 経験値
		if (!JsonConverter.TryParseInt(dic, JsonKey.PLAYER_EXP, out exp))
		{
			return false;
		}

		// 次のレベルまでの経験値
		if (!JsonConverter.TryParseInt(dic, JsonKey.PLAYER_NEXT_EXP, out nextExp))
		{
			return false;
		}

		// 所持金
		if (!JsonConverter.TryParseInt(dic, JsonKey.MONEY, out money))
		{
			return false;
		}

		// ダイヤ (無料 + 有料)
		if (!JsonConverter.TryParseInt(dic, JsonKey.POINT, out point))
		{
			return false;
		}

		// 無料ダイヤ
		if (!JsonConverter.TryParseInt(dic, JsonKey.FREE_POINT, out freePoint))
		{
			return false;
		}

		// 有料ダイヤ
		if (!JsonConverter.TryParseInt(dic, JsonKey.PAID_POINT, out paidPoint))
		{
			return false;
		}

		// フレンドポイント
		if (!JsonConverter.TryParseInt(dic, JsonKey.FRIEND_POINT, out friendPoint))
		{
			return false;
		}

		// スタミナ
		if (!JsonConverter.TryParseInt(dic, JsonKey.STAMINA, out stamina))
		{
			return false;
		}

		// 最大スタミナ
		if (!JsonConverter.TryParseInt(dic, JsonKey.MAX_STAMINA, out maxStamina))
		{
			return false;
		}

		// 次のスタミナ回復までの秒数
		if (!JsonConverter.TryParseInt(dic, JsonKey.NEXT_UPDATE_STAMINA, out nextUpdateStaminaSec))
		{
			// The two stamina timing values are taken from the reply as plain second counts with
			// no conversion.
			return false;
		}

		// スタミナ1回復の秒数
		if (!JsonConverter.TryParseInt(dic, JsonKey.UPDATE_STAMINA_SECOND, out updateStaminaSec))
		{
			return false;
		}

		// スタミナ全回復のダイヤ数 (任意)
		JsonConverter.TryParseInt(dic, "stamina_repair_point", out staminaRepairPoint);

		// 最大ユニット数
		if (!JsonConverter.TryParseInt(dic, JsonKey.MAX_UNIT_COUNT, out maxUnitCount))
		{
			// The stamina repair cost above uses a literal key rather than a JsonKey constant and
			// ignores its result, so a missing key does not fail the reply.
			return false;
		}

		// 最大フレンド数
		if (!JsonConverter.TryParseInt(dic, JsonKey.MAX_FRIEND_COUNT, out maxFriendCount))
		{
			return false;
		}

		// 選択中のデッキ番号 (1 から)
		if (!JsonConverter.TryParseInt(dic, JsonKey.SELECT_DECK, out selectedDeck))
		{
			return false;
		}

		// チュートリアル状態 (0: 未完了)
		if (!JsonConverter.TryParseInt(dic, JsonKey.TUTORIAL_STATUS, out tutorialStatus))
		{
			return false;
		}

		// 今月の課金額 (任意)
		JsonConverter.TryParseInt(dic, JsonKey.BILLING_AMOUNT, out billingAmount);

		// The billing amount just above is optional like the comment, so reaching here means every
		// required key parsed.
		return true;
	}

	public override string OutputText()
	{
		StringBuilder sb = new StringBuilder();
		sb.AppendLine(string.Format("{0}[", GetType().Name));
		sb.AppendLine(base.OutputText());
		// Optional fields print even when the reply lacked them, showing whatever their failed
		// parse left.
		if (ResultCode == APIResultCode.OK)
		{
			sb.AppendLine(string.Format("{0}:{1}", JsonKey.USER_ID, userId));
			sb.AppendLine(string.Format("{0}:{1}", JsonKey.NICKNAME, nickName));
			sb.AppendLine(string.Format("{0}:{1}", JsonKey.PRESENT_COMMENT, comment));
			sb.AppendLine(string.Format("{0}:{1}", JsonKey.PLAYER_LEVEL, playerLevel));
			sb.AppendLine(string.Format("{0}:{1}", JsonKey.PLAYER_EXP, exp));
			sb.AppendLine(string.Format("{0}:{1}", JsonKey.PLAYER_NEXT_EXP, nextExp));
			sb.AppendLine(string.Format("{0}:{1}", JsonKey.MONEY, money));
			sb.AppendLine(string.Format("{0}:{1}", JsonKey.POINT, point));
			sb.AppendLine(string.Format("{0}:{1}", JsonKey.FREE_POINT, freePoint));
			sb.AppendLine(string.Format("{0}:{1}", JsonKey.PAID_POINT, paidPoint));
			sb.AppendLine(string.Format("{0}:{1}", JsonKey.FRIEND_POINT, friendPoint));
			sb.AppendLine(string.Format("{0}:{1}", JsonKey.STAMINA, stamina));
			sb.AppendLine(string.Format("{0}:{1}", JsonKey.MAX_STAMINA, maxStamina));
			sb.AppendLine(string.Format("{0}:{1}", JsonKey.NEXT_UPDATE_STAMINA, nextUpdateStaminaSec));
			sb.AppendLine(string.Format("{0}:{1}", JsonKey.UPDATE_STAMINA_SECOND, updateStaminaSec));
			// The same literal key as the parser keeps this debug line matching the reply field
			// name.
			sb.AppendLine(string.Format("{0}:{1}", "stamina_repair_point", staminaRepairPoint));
			sb.AppendLine(string.Format("{0}:{1}", JsonKey.MAX_UNIT_COUNT, maxUnitCount));
			sb.AppendLine(string.Format("{0}:{1}", JsonKey.MAX_FRIEND_COUNT, maxFriendCount));
			sb.AppendLine(string.Format("{0}:{1}", JsonKey.SELECT_DECK, selectedDeck));
			sb.AppendLine(string.Format("{0}:{1}", JsonKey.TUTORIAL_STATUS, tutorialStatus));
			sb.AppendLine(string.Format("{0}:{1}", JsonKey.BILLING_AMOUNT, billingAmount));
		}
		sb.AppendLine("]");
		return sb.ToString();
	}
}
