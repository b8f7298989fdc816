/// <summary>
/// Holds the game's Japanese on-screen text as string constants: button captions, dialog bodies for
/// network, maintenance, shop, friend and battle flows, and the names of the five attributes. Some
/// entries are composite-format templates with {0}, {1} or {2} slots that a caller fills before
/// showing them. Many bodies begin with \n, so they open with an empty line. Being const, each
/// value is copied into any compiled code that reads it, so an edited string reaches other
/// assemblies only after they are rebuilt.
/// </summary>
public static class NLText
{
	/// <summary>
	/// Captions from RETRY to BASE_NOSELECT are single-line and have no format slots, so they can
	/// be shown as they are; RETRY reads "retry" and TITLE_SCENE "to title".
	/// </summary>
	public const string RETRY = "リトライ";
	public const string TITLE_SCENE = "タイトルへ";
	public const string OK = "OK";
	public const string CANCEL = "キャンセル";
	public const string AGREE = "同意する";
	public const string REJECT = "同意しない";
	public const string UPDATE = "更新する";
	public const string YES = "はい";
	public const string NO = "いいえ";
	public const string BOX_EXTENSION = "拡張する";
	public const string DELETE = "削除";
	public const string GIVE_UP = "あきらめる";
	public const string BTN_RETURN = "戻る";
	public const string CLOSE = "閉じる";
	public const string RETIRE = "リタイア";
	public const string SELL = "売却する";
	public const string MIXED = "合成する";
	public const string MATERIAL_NOSELECT = "素材未選択";
	public const string MATERIAL_SHORTAGE = "素材不足";
	public const string LEVEL_SHORTAGE = "レベル不足";
	public const string MONEY_SHORTAGE = "所持金不足";
	public const string EVOLUTION = "進化可能";
	public const string BASE_NOSELECT = "ベース未選択";
	
	/// <summary>
	/// Dialog bodies from here on mostly open with \n, giving an empty first line; NEW_VERSION
	/// tells the player a newer version exists and asks them to update.
	/// </summary>
	public const string NEW_VERSION								= "\n新しいバージョンがあります。\nアップデートを行ってください。";
	public const string MAINTENANCE								= "\nただいまメンテナンス中です。\n\n終了時間は未定となっております。";
	/// <summary>
	/// Unlike MAINTENANCE, this template has no leading newline and takes one slot, {0}, for text
	/// placed after a blank line below the maintenance notice.
	/// </summary>
	public const string MAINTENANCE_MESSAGE						= "ただいまメンテナンス中です。\n\n{0}";
	/// <summary>
	/// Needs three arguments in order: the two parts of code:{0}/{1}, then tag:{2}. string.Format
	/// with fewer throws FormatException; for example, supplying only 500 and 2 fails because {2}
	/// has no value.
	/// </summary>
	public const string NETWORK_ERROR							= "\n通信エラーが発生しました。\nもういちど通信環境のよい場所で\nおためしください。\ncode:{0}/{1}\ntag:{2}";
	public const string RESPONSE_ERROR							= "\nデータの取得に失敗しました。\nもういちど通信環境のよい場所で\nおためしください。\ntag:{0}";
	public const string RELOGIN_MESSAGE							= "\n再ログインが必要です。\nタイトル画面へ戻ります。";
	public const string NEW_ASSETBUNDLE							= "\n最新の更新データがあります。\nタイトル画面へ戻ります。";
	/// <summary>
	/// ERROR_HTTP_RETRY and ERROR_HTTP_RETRY_GIVEUP share the same shape and a single {0} code
	/// slot; the first asks to retry from a place with good reception, the second to wait a while
	/// before retrying.
	/// </summary>
	public const string ERROR_HTTP_RETRY						= "\n通信エラーが発生しました。\n通信環境の良い場所で\nもう一度お試しください。\ncode:{0}";
	public const string ERROR_HTTP_RETRY_GIVEUP					= "\n通信エラーが発生しました。\nしばらく時間を置いてから\nもう一度お試しください。\ncode:{0}";
	public const string ERROR_API_ERROR							= "\nエラーが発生しました。\ncode:{0}";
	/// <summary>
	/// Takes no arguments, unlike its neighbours, and ends with a trailing newline instead of a
	/// code line.
	/// </summary>
	public const string ERROR_API_LOGIN							= "\nログインエラーが発生しました。\n";
	public const string ERROR_HTTP_FATAL						= "\nエラーが発生しました。\nタイトル画面へ戻ります。\ncode:{0}";
	public const string ERROR_MAINTENANCE						= "\nただいまメンテナンス中です。\nタイトル画面へ戻ります。";
	public const string ERROR_ACCOUNT							= "\nご利用のアカウントは無効です。\nタイトル画面へ戻ります。";
	/// <summary>
	/// From here to ERROR_OPPFRIEND_FRAME_MAX each message ends with code:{0}, so each needs one
	/// argument; for example, 1203 gives a last line of code:1203.
	/// </summary>
	public const string ERROR_GACHA_POINT						= "\nガチャを実行できませんでした。\ncode:{0}";
	public const string ERROR_STAMINA_SHORTAGE					= "\nスタミナが足りません。\ncode:{0}";
	public const string ERROR_MONEY_SHORTAGE					= "\n所持金が足りません。\ncode:{0}";
	public const string ERROR_DIAMOND_SHORTAGE					= "\nダイヤが足りません。\ncode:{0}";
	public const string ERROR_STAMINA_MAX						= "\nスタミナはMAXです。\n回復の必要はありません。\ncode:{0}";
	public const string ERROR_PRESENT_ID						= "\n無効なプレゼントです。\ncode:{0}";
	public const string ERROR_PRESENT_RECEIVE					= "\n受取済のプレゼントです。\ncode:{0}";
	public const string ERROR_EVENTQUEST_TIMEOUT				= "\nイベントは終了しているため、\nクエストを開始できません。\ncode:{0}";
	public const string ERROR_QUEST_ID							= "\nクエストを開始できません。\ncode:{0}";
	public const string ERROR_UNIT_UNIQUEID						= "\nデータエラーが発生しました。\ncode:{0}";
	public const string ERROR_GACHA_TIMEOUT						= "\n無効なガチャです。\ncode:{0}";
	public const string ERROR_INVALID_USER						= "\n該当するプレイヤーがいません\ncode:{0}";
	public const string ERROR_ALREADY_FRIEND					= "\n既にフレンドになっています。\ncode:{0}";
	public const string ERROR_PERMIT_FRIEND						= "\n既にフレンド承認されています。\ncode:{0}";
	public const string ERROR_REJECT_FRIEND						= "\nフレンド申請を取り消しました。\ncode:{0}";
	public const string ERROR_OPPCANCEL_FRIEND					= "\nフレンド承認に失敗しました。\ncode:{0}";
	public const string ERROR_FRAME_MAX							= "\n既に最大まで拡張しています。\nこれ以上拡張できません。\ncode:{0}";
	public const string ERROR_FRIEND_FRAME_MAX					= "\nフレンド枠がいっぱいです。\ncode:{0}";
	public const string ERROR_OPPFRIEND_FRAME_MAX				= "\n相手のフレンド枠がいっぱいです。\ncode:{0}";
	/// <summary>
	/// Opens without a leading newline and, like USERENTRY_ERROR, takes two code values for
	/// code:{0}/{1}.
	/// </summary>
	public const string LOGIN_ERROR								= "ログインに失敗しました\nもういちど通信環境のよい場所で\nおためしください\ncode:{0}/{1}";
	public const string PASSWORD_NULL							= "\nパスワードを入力してください\n";
	/// <summary>
	/// {0} receives the new ID, which sits on its own line after the transfer-complete notice.
	/// </summary>
	public const string TRANSFER_REQUEST_SUCCESS				= "\n機種変更が完了しました。\n\n新しいあなたのIDは\n{0}\n";
	public const string ERROR_TRANSFER_PASSWORD					= "\n無効なパスワードです。\n";
	/// <summary>
	/// The three ADW header labels read as successive download stages: checking for update files,
	/// downloading data, and download complete.
	/// </summary>
	public const string ADW_HEADERLABEL1						= "更新ファイルチェック中";
	public const string ADW_HEADERLABEL2						= "データをダウンロードしています";
	public const string ADW_HEADERLABEL3						= "ダウンロードが完了しました";
	public const string APPLICATION_QUIT_CONFIRM                = "\nアプリケーションを終了します\nよろしいですか？\n\nクエスト途中で終了すると、\nリタイアとなります。";
	public const string ASSET_DOWNLOAD_ERROR					= "\nダウンロードに失敗しました\n通信環境の良い場所で\nもう一度お試しください";
	public const string ASSET_DOWNLOAD_RETRY_ERROR				= "\nダウンロードに失敗しました\nしばらく時間を置いてから\nもう一度お試しください";
	/// <summary>
	/// MASTER_LOAD_ERROR and RESOURCE_LOAD_ERROR differ only in what failed to load; both tell the
	/// player the data may be corrupt and that the process restarts from data repair.
	/// </summary>
	public const string MASTER_LOAD_ERROR						= "\nデータの読み込みに失敗しました\nデータが破損している可能性がある為\nデータ修復からやり直します";
	public const string RESOURCE_LOAD_ERROR						= "\nリソースの読み込みに失敗しました\nデータが破損している可能性がある為\nデータ修復からやり直します";
	public const string NAME_EMPTYERROR							= "\n名前が入力されていません。\n";
	public const string NAME_SURROGATE							= "\n特殊文字は使用できません。\n";
	public const string USERENTRY_ERROR							= "\nユーザ登録処理に失敗しました\nもういちど通信環境のよい場所で\nおためしください\ncode:{0}/{1}";
	public const string SLAMMER_MIXED_LEVELMAX					= "\nこのスラマーは既にLv.MAXです。\n本当によろしいですか？\n";
	public const string SLAMMER_BOX_OVER						= "\nスラマーがいっぱいです。\nBOXの拡張を行うかスラマーの\n合成売却を行ってください";
	public const string SLAMMER_MIXEDSELL						= "合成売却";
	public const string SHOP_STAMINA_MAX						= "\nスタミナはMAXです。\n回復の必要はありません。";
	/// <summary>
	/// {0} is the diamond cost of a full stamina refill. Unlike most bodies, this one starts with
	/// the title line スタミナ回復 instead of \n, the same text as STAMINA_SHOP_REPAIR.
	/// </summary>
	public const string SHOP_STAMINA_CONFIRM					= "スタミナ回復\n\nダイヤ{0}個を消費して\nスタミナを全回復できます。\nスタミナを回復しますか？";
	public const string SHOP_STAMINA_REPAIR						= "\nスタミナが全回復しました。\n";
	public const string SHOP_SLAMMERBOX_MAX						= "\n既にBOX枠を最大数拡張しています。\nこれ以上、拡張することはできません。\n";
	/// <summary>
	/// Two slots: {0} is the diamond cost and {1} the number of BOX slots gained; for example, 5
	/// and 10 read as 5 diamonds for 10 more slots.
	/// </summary>
	public const string SHOP_SLAMMERBOX_EXTENSION				= "スラマーBOX拡張\n\nダイヤ{0}個を消費して\nBOXを{1}枠拡張します";
	public const string SHOP_POINT_SHORTAGE						= "\nダイヤが足りません。\n";
	/// <summary>
	/// Same text as SHOP_STAMINA_REPAIR, yet a separate constant, so editing one leaves the other
	/// unchanged.
	/// </summary>
	public const string SHOP_STAMINAREPAIR_SUCCESS				= "\nスタミナが全回復しました。\n";
	/// <summary>
	/// {0} and {1} are the BOX capacity before and after, shown as "{0}  →  {1}"; for example, 50
	/// and 60 give "50  →  60".
	/// </summary>
	public const string SHOP_BOXEXTENSION_SUCCESS				= "\nBOX枠を拡張しました。\n\n{0}  →  {1}\n";
	
	/// <summary>
	/// {0} is placed on its own line ahead of the purchase-complete message.
	/// </summary>
	public const string SHOP_PURCHASE_COMPLETE					= "\n{0}\n購入処理が完了しました。\n";
	public const string SHOP_PURCHASE_CANCEL					= "\n購入処理がキャンセルされました。\n";
	public const string SHOP_PURCHASE_ERROR						= "\n購入処理に失敗しました。\ncode:{0}";
	public const string SHOP_AVAILABLE_PURCHASE_ERROR			= "\n購入処理を開始できませんでした。\n";
	public const string SHOP_PURCHASE_RECEIPT_ERROR				= "\n購入情報が正しくありません。\n購入処理に失敗しました。\n";
	public const string SHOP_PURCHASE_RECEIPT_DUPLICATE			= "\n既に処理済みの購入情報です。\n";
	public const string SHOP_PURCHASE_RETRY_ERROR				= "\n購入処理に失敗しました。\n\n※購入は通信環境の良い場所で\n行ってください。";
	public const string SHOP_RESEND_DATAERROR					= "\n購入データが正しくないため、\n再送できませんでした。";
	public const string SHOP_RESEND_SUCCESS						= "\n未完了の購入分を反映しました。\n";
	public const string SHOP_RESEND_CONFIRM						= "\n未完了の購入データがあります。\n再送しますか？";
	/// <summary>
	/// SHOP_RESEND and SHOP_REMOVE are button captions ("resend" and "discard") with no leading
	/// newline, matching the choice offered by SHOP_RESEND_CONFIRM.
	/// </summary>
	public const string SHOP_RESEND								= "再送する";
	public const string SHOP_REMOVE								= "破棄する";
	public const string SHOP_AMOUNT_LIMIT						= "\n今月の購入限度額を超えているため、\n購入することができません。";
	public const string SHOP_PURCHASE_DISABLE					= "\nただいまのお時間は、\nダイヤ購入をご利用いただけません。\n";
	public const string SHOP_PURCHASING_UNAVAILABLE				= "\nシステムの購入機能が利用できません。\n";
	public const string SHOP_EXISTING_PURCHASEPENDING			= "\n新たに購入をリクエストしましたが、\nすでに購入処理中です。\n";
	public const string SHOP_PRODUCT_UNABAILABLE				= "\n購入できる商品ではありません。\n";
	/// <summary>
	/// Same text as SHOP_PURCHASE_RECEIPT_ERROR; SHOP_USER_CANCELLED likewise repeats
	/// SHOP_PURCHASE_CANCEL.
	/// </summary>
	public const string SHOP_SIGNATURE_INVALID					= "\n購入情報が正しくありません。\n購入処理に失敗しました。\n";
	public const string SHOP_USER_CANCELLED						= "\n購入処理がキャンセルされました。\n";
	public const string SHOP_PAYMENT_DECLINED					= "\n支払いに問題がありました。\n購入処理に失敗しました。\n";
	public const string SHOP_PURCHASE_UNKNOWN_ERROR				= "\n購入処理に失敗しました。\n";

    public const string GACHA_DISABLE                           = "\nただいまのお時間は、\nガチャをご利用いただけません。\n";

	/// <summary>
	/// The FRIEND_SEARCH_ messages take no arguments. FRIEND_CONFIRM_RELEASE through
	/// FRIEND_PERMITCANCEL_SUCCESS each put one value, {0}, at the head of the text.
	/// </summary>
	public const string FRIEND_SEARCH_NOTFOUND					= "\n該当IDのプレイヤーは\n見つかりませんでした。";
	public const string FRIEND_SEARCH_IDNULL					= "\nIDを入力してください。\n";
	public const string FRIEND_SEARCH_MYUSERID					= "\nあなたのIDです。\n";
	public const string FRIEND_CONFIRM_RELEASE					= "\n{0}を\nフレンドから削除しますか？";
	public const string FRIEND_RELEASE_SUCCESS					= "\n{0}を\nフレンドから削除しました。\n";
	public const string FRIEND_REQUEST_SUCCESS					= "\n{0}に\nフレンド申請を行いました。\n";
	public const string FRIEND_REQUESTCANCEL_SUCCESS			= "\n{0}への\nフレンド申請を取り消しました。\n";
	public const string FRIEND_PERMIT_SUCCESS					= "\n{0}と\nフレンドになりました。";
	public const string FRIEND_PERMITCANCEL_SUCCESS				= "\n{0}の\nフレンド申請を拒否しました。";
	public const string FRIEND_PERMIT_ERROR						= "\n承認ができませんでした。\n";
	public const string FRIEND_REQUEST_ERROR					= "\nフレンド申請できませんでした。\n";

	public const string USER_NAME_UPDATE						= "\n名前を変更しました。\n";
	public const string PRESENT_COUNT_ZERO						= "\nプレゼントはありません\n";
	/// <summary>
	/// Says the main slot of deck 1 is unset, so the update cannot go ahead.
	/// </summary>
	public const string DECK1_EMPTY								= "\nデッキ１のメインが未設定のため、\n更新できません。";

	/// <summary>
	/// The five attribute names; the first four match the Genbu, Byakko, Seiryu and Suzaku members
	/// of SlammerStatusTypes, which has no Kirin entry.
	/// </summary>
	public const string ATTR_GENBU								= "玄武";
	public const string ATTR_BYAKKO								= "白虎";
	public const string ATTR_SEIRYU								= "青龍";
	public const string ATTR_SUZAKU								= "朱雀";
	public const string ATTR_KIRIN								= "麒麟";

	/// <summary>
	/// Tells the player the stamina cap is too low and that raising their rank raises it.
	/// </summary>
	public const string STAMINA_MAXSHORTAGE						= "\nスタミナの上限値が足りません\nランクを上げて上限値を増やそう。";
	public const string STAMINA_SHORTAGE						= "\nスタミナが足りません\n";
	public const string STAMINA_SHOP_REPAIR						= "スタミナ回復";

	public const string BATTLE_RETIRE							= "\nクエストリタイア\n取得した経験値、お金、宝箱は\n入手できなくなります。";
	public const string BATTLE_RETIRE_CONFIRM					= "\nリタイアします。\n本当によろしいですか？\n";
	/// <summary>
	/// {0} is the number of diamonds the player holds; the text states that one diamond restores
	/// all HP.
	/// </summary>
	public const string BATTLE_CONTINUE							= "\nコンティニュー確認\n\nダイヤ１個でHP全回復\n所持ダイヤ数:{0}個\n\nコンティニューしますか？";
	public const string BATTLE_CONTINUE_DIASHOTAGE				= "\nダイヤが不足しています。\nコンティニューできません。";
	public const string QUEST_DISABLE                           = "\nただいまのお時間は、\nバトルをご利用いただけません。\n";
	/// <summary>
	/// {0} is the friend points earned as a helper reward.
	/// </summary>
	public const string GET_HELPER_FRIENDPOINT					= "\n助っ人報酬として\nフレンドポイント{0}獲得";
}
