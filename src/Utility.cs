/*
 * Static helpers for the game, in five groups: file storage under Application.persistentDataPath,
 * with optional Rijndael encryption keyed from a built-in passphrase and salt; Japanese display
 * text for byte counts, time spans, enum values and server error codes; masking of listed words
 * with asterisks; platform names for asset bundles; and integer formulas for experience, parameter
 * growth and gauge attack values. The file-name overloads of Write and Read pass to the path
 * overloads with encryption on, so a file saved by Write(data, name) must be loaded by Read(name).
 * Write, Read and Delete log failures through NLDebug.Log and report them as false or null instead
 * of throwing. The experience, parameter and gauge formulas all round through Round and turn its
 * OverflowException into Int32.MaxValue.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

/// <summary>
/// 汎用処理クラス
/// </summary>
public static class Utility {

	//パスフレーズ
	private const string PASS = "YOUR_PASSPHRASE_HERE";
	//AssetBundlesの出力先パス
	public const string AssetBundlesOutputPath = "AssetBundles";
	//AssetBundlesのバージョン管理ファイル
	public const string AssetVersionFileName = "AssetVersionList.json";
	//ファイル保存方法
	private static Encoding EncUTF8N = new UTF8Encoding(false);

	#region ファイル管理

	/// <summary>
	/// ファイルを保存する（書き出し）
	/// </summary>
	/// <param name="saveData">保存したいデータ</param>
	/// <param name="fileName">保存ファイル</param>
	/// <returns>成功した場合にtrue、それ以外でfalse</returns>
	public static bool Write(string saveData, string fileName) {
		// The path is resolved under persistentDataPath and the data is always encrypted, so only
		// Read(fileName) or Read(path, true) can load it back. Unlike the byte overload, this path
		// creates no folders, so any subfolder in fileName must already exist.
		return Write(saveData, Path.Combine(Application.persistentDataPath, fileName), true);
	}

	/// <summary>
	/// ファイルを保存する（書き出し）
	/// </summary>
	/// <param name="saveData">保存したいデータ</param>
	/// <param name="filePath">保存ファイルのパス</param>
	/// <param name="encrypt">暗号化フラグ</param>
	/// <returns>成功した場合にtrue、それ以外でfalse</returns>
	public static bool Write(string saveData, string filePath, bool encrypt) {
		bool ret = true;

		// Encryption runs inside the try, so its failures also become a false return. For example,
		// a null saveData makes Encoding.GetBytes throw ArgumentNullException, which is a
		// SystemException.
		try {
			string saveString;

			//暗号化フラグが立っていれば保存データを暗号化して格納
			if (encrypt) {
				saveString = Encrypt(saveData);
			} else {
				saveString = saveData;
			}
			// EncUTF8N writes UTF-8 without a byte-order mark. WriteAllText replaces any existing
			// file completely rather than appending to it.
			File.WriteAllText(filePath, saveString, EncUTF8N);
		} catch (SystemException e) {
			// Only the message is logged. The caller sees false and never the exception.
			NLDebug.Log(e.Message);
			ret = false;
		}

		return ret;
	}

	/// <summary>
	/// ファイルを保存する（バイナリで書き出し）
	/// </summary>
	/// <param name="bytes">保存したいデータ</param>
	/// <param name="filePath">保存ファイルのパス</param>
	/// <returns>成功した場合にtrue、それ以外でfalse</returns>
	public static bool Write(byte[] bytes, string filePath) {
		bool ret = true;

		try {
			// The parent folder is created first. CreateDirectory also creates any missing
			// intermediate folders, so nested paths can be written in one call.
			string dirName = Path.GetDirectoryName(filePath);
			if (!Directory.Exists(dirName)) {
				Directory.CreateDirectory(dirName);
			}
			// Bytes are written unchanged, with no encryption, and an existing file is
			// overwritten.
			File.WriteAllBytes(filePath, bytes);
		} catch (SystemException e) {
			NLDebug.Log(e.Message);
			ret = false;
		}

		return ret;
	}

	/// <summary>
	/// ファイル名を指定しファイルを読み込む
	/// </summary>
	/// <param name="fileName">読み込むファイル名</param>
	/// <returns>読み込んだファイルのデータ。（失敗した場合、nullを返す）</returns>
	public static string Read(string fileName) {
		// This mirrors Write(saveData, fileName): the same base folder and decryption always on.
		return Read(Path.Combine(Application.persistentDataPath, fileName), true);
	}

	/// <summary>
	/// ファイル名を指定しファイルを読み込む
	/// </summary>
	/// <param name="filePath">読み込むファイルのパス</param>
	/// <param name="decrypt">暗号復号化フラグ</param>
	/// <returns>読み込んだファイルのデータ。（失敗した場合、nullを返す）</returns>
	public static string Read(string filePath, bool decrypt) {
		string retString = null;

		//指定されたファイルが存在しない場合は抜ける
		if (!File.Exists(filePath)) {
			return null;
		}

		try
		{
			// Encoding.UTF8 skips a leading byte-order mark if one is present, so files written
			// with or without one load the same way.
			string loadString = File.ReadAllText(filePath, Encoding.UTF8);
			if (decrypt) {
				// Decrypt expects the Base64 text produced by Encrypt. Other text, such as a file
				// written with encrypt false, normally throws in FromBase64String or in the
				// padding check, and the catch turns that into null.
				retString = Decrypt(loadString);
			} else {
				retString = loadString;
			}
		} catch (SystemException e) {
			NLDebug.Log(e.Message);
			retString = null;
		}

		return retString;
	}

	/// <summary>
	/// ファイル名を指定し、保存したファイルを削除する
	/// </summary>
	/// <param name="fileName">削除するファイル名</param>
	/// <returns>成功した場合にtrue、それ以外でfalse</returns>
	public static bool DeleteByFileName(string fileName) {
		return Delete(Path.Combine(Application.persistentDataPath, fileName));
	}

	/// <summary>
	/// ファイル名を指定し、保存したファイルを削除する
	/// </summary>
	/// <param name="filePath">削除するファイルのパス</param>
	/// <returns>成功した場合にtrue、それ以外でfalse</returns>
	public static bool Delete(string filePath) {
		// A file that is already absent counts as success, so deleting the same name twice returns
		// true both times.
		if (!File.Exists(filePath)) {
			return true;
		}
		bool ret = true;

		try {
			File.Delete(filePath);
		} catch (SystemException e) {
			NLDebug.Log(e.Message);
			ret = false;
		}
		return ret;
	}

	/// <summary>
	/// ファイルが存在するかを確認する
	/// </summary>
	/// <param name="fileName">存在確認ファイル</param>
	/// <returns>ファイルがあればtrue、無ければfalse</returns>
	public static bool ExistsFile(string fileName) {
		// File.Exists returns false for invalid or inaccessible paths instead of throwing, so this
		// needs no try/catch.
		return File.Exists(Path.Combine(Application.persistentDataPath, fileName));
	}

	#endregion

	#region 暗号化・復号化

	/// <summary>
	/// テキストの暗号化
	/// </summary>
	/// <param name="text">暗号化したいテキスト</param>
	/// <returns>暗号化されたテキスト</returns>
	public static string Encrypt(string text) {
		// A fresh algorithm object is built on each call. RijndaelManaged defaults to a 256-bit
		// key, a 128-bit block, CBC mode and PKCS7 padding, so the derivation below produces 32
		// key bytes and 16 IV bytes.
		RijndaelManaged algorithm = new RijndaelManaged();

		byte[] key, iv;
		// The key and IV come only from PASS and the fixed salt, so every call produces the same
		// pair. That is how Decrypt can rebuild them without anything being stored beside the
		// ciphertext.
		GenerateKeyFromPassword(PASS, algorithm.KeySize, out key, algorithm.BlockSize, out iv);
		algorithm.Key = key;
		algorithm.IV = iv;

		byte[] binIn = Encoding.UTF8.GetBytes(text);
		string cryptText = null;
		using (ICryptoTransform encryptor = algorithm.CreateEncryptor())
		{
			// TransformFinalBlock pads and encrypts the whole input in one call. For example, 20
			// UTF-8 bytes pad to 32 bytes of ciphertext, which Base64 makes 44 characters; exactly
			// 16 bytes also become 32, because PKCS7 then adds a whole block.
			byte[] binOut = encryptor.TransformFinalBlock(binIn, 0, binIn.Length);
			cryptText = Convert.ToBase64String(binOut);
		}

		return cryptText;
	}

	/// <summary>
	/// テキストの復号化
	/// </summary>
	/// <param name="cryptText">暗号化されたテキスト</param>
	/// <returns>復号化されたテキスト</returns>
	public static string Decrypt(string cryptText) {
		RijndaelManaged algorithm = new RijndaelManaged();

		byte[] key, iv;
		// This must match Encrypt exactly: same passphrase, same default sizes and same derivation
		// order. Any change makes previously saved files unreadable.
		GenerateKeyFromPassword(PASS, algorithm.KeySize, out key, algorithm.BlockSize, out iv);
		algorithm.Key = key;
		algorithm.IV = iv;

		// Input that is not Base64 throws FormatException here. Decrypt does not catch it, so
		// direct callers must handle it; Read turns it into null.
		byte[] binIn = Convert.FromBase64String(cryptText);
		string text = null;
		using (ICryptoTransform decryptor = algorithm.CreateDecryptor())
		{
			// A wrong key or corrupted ciphertext usually shows up as a CryptographicException
			// from the padding check at this point.
			byte[] binOut = decryptor.TransformFinalBlock(binIn , 0 , binIn.Length);
			text = Encoding.UTF8.GetString(binOut);
		}

		return text;
	}

	/// <summary>
	/// 暗号化に使う情報の作成
	/// </summary>
	/// <param name="password">暗号化キー</param>
	/// <param name="KeySize">作成するキー長さ</param>
	/// <param name="key">作成したキーが格納される変数</param>
	/// <param name="blockSize">暗号化するデータのブロックのビット数</param>
	/// <param name="iv">作成したベクトルが格納される変数</param>
	private static void GenerateKeyFromPassword(string password, int KeySize, out byte[] key, int blockSize , out byte[] iv) {
		// With a fixed salt the derivation is fully deterministic. Rfc2898DeriveBytes is PBKDF2
		// with HMAC-SHA1, run here for 1000 iterations on every Encrypt and Decrypt call.
		byte[] salt = Encoding.UTF8.GetBytes("YOUR_SALT_HERE");
		Rfc2898DeriveBytes deriveBytes = new Rfc2898DeriveBytes(password, salt, 1000);
		// Successive GetBytes calls continue one output stream. The key takes the first KeySize/8
		// bytes (32 by default) and the IV the next blockSize/8 (16), so swapping these two calls
		// would change both values and break existing data.
		key = deriveBytes.GetBytes(KeySize / 8);
		iv = deriveBytes.GetBytes(blockSize / 8);
	}

	#endregion

	#region 文字列変換

	/// <summary>
	/// バイト数を単位付きのテキストに変換する
	/// </summary>
	public static string GetByteString(int size) {
		string resultText = string.Empty;

		// The comparisons are strictly greater. Exactly 1024 prints "1024B" and exactly 1048576
		// prints "1024KB", while 1536 prints "1.5KB" and 3145728 prints "3MB". The float quotient
		// uses default formatting with no fixed decimal places, and negative sizes fall through to
		// the B branch.
		if (size > 1024 * 1024) {
			resultText = string.Format("{0}MB", size / (1024f * 1024f));
		} else if (size > 1024) {
			resultText = string.Format("{0}KB", size / (1024f));
		} else {
			resultText = string.Format("{0}B", size);
		}

		return resultText;
	}


	/// <summary>
	/// 時間からカウントダウンのテキストに変換する
	/// </summary>
	public static string GetCountDownString(TimeSpan timeSpan) {
		string resultText = string.Empty;

		// The largest nonzero unit is shown with the next unit below it. For example, 1 day 3
		// hours 20 minutes gives "1日 3時間" and 5 minutes 7 seconds gives "5分 7秒". Fractions of a
		// second are dropped, and a span with a negative seconds part, such as -30 seconds,
		// matches no branch and returns the empty string.
		if (timeSpan.Days > 0) {
			resultText = string.Format("{0}日 {1}時間", timeSpan.Days, timeSpan.Hours);
		} else if (timeSpan.Hours > 0) {
			resultText = string.Format("{0}時間 {1}分", timeSpan.Hours, timeSpan.Minutes);
		} else if (timeSpan.Minutes > 0) {
			resultText = string.Format("{0}分 {1}秒", timeSpan.Minutes, timeSpan.Seconds);
		} else if (timeSpan.Seconds >= 0) {
			resultText = string.Format("{0}秒", timeSpan.Seconds);
		}

		return resultText;
	}

	/// <summary>
	/// 時間から作成時間のテキストに変換する
	/// </summary>
	public static string GetBuildingTimeString(int totalSeconds) {
		// The seconds are normalized into larger units, so 3700 becomes 1 hour, 1 minute and 40
		// seconds.
		TimeSpan timeSpan = new TimeSpan(0, 0, totalSeconds);
		System.Text.StringBuilder sb = new System.Text.StringBuilder();

		// Only the largest unit is written, always followed by a space. 3700 gives "1時間 ", 59
		// gives "59秒 " and 0 gives "0秒 ", while negative totals give the empty string.
		if (timeSpan.Days > 0) {
			sb.AppendFormat("{0}日 ", timeSpan.Days);
		}else if (timeSpan.Hours > 0) {
			sb.AppendFormat("{0}時間 ", timeSpan.Hours);
		} else if (timeSpan.Minutes > 0) {
			sb.AppendFormat("{0}分 ", timeSpan.Minutes);
		} else if (timeSpan.Seconds >= 0) {
			sb.AppendFormat("{0}秒 ", timeSpan.Seconds);
		}

		return sb.ToString();
	}


	/// <summary>
	/// 時間から経過時間のテキストに変換する
	/// </summary>
	public static string GetElapsedTimeString(int totalMinutes) {
		// The count is treated as minutes of a TimeSpan, so 1500 becomes 1 day 1 hour before the
		// overload below formats it.
		return GetElapsedTimeString(new TimeSpan(0, totalMinutes, 0));
	}

	/// <summary>
	/// 時間から経過時間のテキストに変換する
	/// </summary>
	public static string GetElapsedTimeString(TimeSpan timeSpan) {
		System.Text.StringBuilder sb = new System.Text.StringBuilder();

		// Only the largest unit is shown, with lower units dropped. 1500 minutes gives "1日前", 59
		// gives "59分前" and 0 gives "0分前". Seconds are ignored, so 90 seconds gives "1分前", and a
		// span with negative minutes returns the empty string.
		if (timeSpan.Days > 0) {
			sb.AppendFormat("{0}日前", timeSpan.Days);
		} else if (timeSpan.Hours > 0) {
			sb.AppendFormat("{0}時間前", timeSpan.Hours);
		} else if (timeSpan.Minutes >= 0) {
			sb.AppendFormat("{0}分前", timeSpan.Minutes);
		}

		return sb.ToString();
	}

	/// <summary>
	/// 時間から有効期限
	/// </summary>
	public static string GetLimitTimeString(int totalMinutes) {
		TimeSpan timeSpan = new TimeSpan(0, totalMinutes, 0);
		System.Text.StringBuilder sb = new System.Text.StringBuilder();

		// The unit is chosen as in GetElapsedTimeString with a prefix. 1500 gives "あと 1日", 61
		// gives "あと 1時間" and 0 gives "あと 0分", while negative minute counts return the empty
		// string.
		if (timeSpan.Days > 0) {
			sb.AppendFormat("あと {0}日", timeSpan.Days);
		} else if (timeSpan.Hours > 0) {
			sb.AppendFormat("あと {0}時間", timeSpan.Hours);
		} else if (timeSpan.Minutes >= 0) {
			sb.AppendFormat("あと {0}分", timeSpan.Minutes);
		}

		return sb.ToString();
	}

	/// <summary>
	/// 属性を属性テキストに変換する
	/// </summary>
	public static string GetAttributeString(int attribute) {
		string attributeName = "属性";
		// Values outside 0 to 3 keep the generic label assigned above instead of becoming empty.
		switch (attribute) {
			case 0:
				attributeName = "玄武";
				break;
			case 1:
				attributeName = "白虎";
				break;
			case 2:
				attributeName = "青龍";
				break;
			case 3:
				attributeName = "朱雀";
				break;
		}
		return attributeName;
	}

	/// <summary>
	/// 毒の状態を毒テキストに変換する
	/// </summary>
	public static string GetPoisonString(PoisonTypes poisonType) {
		string poisonName = string.Empty;
		// Any PoisonTypes value not listed returns the empty string.
		switch (poisonType) {
			case PoisonTypes.Level1:
				poisonName = "毒";
				break;
			case PoisonTypes.Level2:
				poisonName = "猛毒";
				break;
			case PoisonTypes.Level3:
				poisonName = "激毒";
				break;
		}
		return poisonName;
	}

	/// <summary>
	/// ソートタイプを文字列に変換します。
	/// </summary>
	public static string GetSortString(SortTypes sortType) {
		string name = string.Empty;
		// Every label is the same heading, a line break, then the sort key's name. Unlisted values
		// return the empty string.
		switch (sortType) {
			case SortTypes.Attribute:
				name = string.Format("表示順変更\n{0}" , "属性");
				break;
			case SortTypes.Level:
				name = string.Format("表示順変更\n{0}" , "レベル");
				break;
			case SortTypes.Rare:
				name = string.Format("表示順変更\n{0}" , "レア");
				break;
			case SortTypes.Hp:
				name = string.Format("表示順変更\n{0}" , "体力");
				break;
			case SortTypes.Attack:
				name = string.Format("表示順変更\n{0}" , "攻撃力");
				break;
			case SortTypes.Heal:
				name = string.Format("表示順変更\n{0}" , "回復力");
				break;
			case SortTypes.Ambition:
				name = string.Format("表示順変更\n{0}" , "覇気");
				break;
			case SortTypes.Type:
				name = string.Format("表示順変更\n{0}" , "タイプ");
				break;
			case SortTypes.Number:
				name = string.Format("表示順変更\n{0}" , "取得順");
				break;

		}
		return name;
	}

	/// <summary>
	/// コインスラマーを文字列に変換します。
	/// </summary>
	public static string GetCoinSlammerString(CoinSlammerTypes coinType) {
		string name = string.Empty;
		// Each listed type maps to a fixed display name. Any unlisted type returns the empty
		// string, so a new enum member shows no name until a case is added.
		switch (coinType) {
			case CoinSlammerTypes.AttributeNormalGenbu:
				name = "玄武スラマー";
				break;
			case CoinSlammerTypes.AttributeNormalByakko:
				name = "白虎スラマー";
				break;
			case CoinSlammerTypes.AttributeNormalSeiryu:
				name = "青龍スラマー";
				break;
			case CoinSlammerTypes.AttributeNormalSuzaku:
				name = "朱雀スラマー";
				break;
			case CoinSlammerTypes.Heal:
				name = "回復スラマー";
				break;
			case CoinSlammerTypes.Jammer:
				name = "お邪魔スラマー";
				break;
			case CoinSlammerTypes.Explosion:
				name = "爆発スラマー";
				break;
			case CoinSlammerTypes.AttributeBigGenbu:
				name = "玄武大スラマー";
				break;
			case CoinSlammerTypes.AttributeBigByakko:
				name = "白虎大スラマー";
				break;
			case CoinSlammerTypes.AttributeBigSeiryu:
				name = "青龍大スラマー";
				break;
			case CoinSlammerTypes.AttributeBigSuzaku:
				name = "朱雀大スラマー";
				break;
			case CoinSlammerTypes.SprayGenbu:
				name = "玄武ペイント";
				break;
			case CoinSlammerTypes.SprayByakko:
				name = "白虎ペイント";
				break;
			case CoinSlammerTypes.SpraySeiryu:
				name = "青龍ペイント";
				break;
			case CoinSlammerTypes.SpraySuzaku:
				name = "朱雀ペイント";
				break;
			case CoinSlammerTypes.DopingHp:
				name = "ドーピングスラマー";
				break;
			case CoinSlammerTypes.PoisonGas:
				name = "毒ガススラマー";
				break;
			case CoinSlammerTypes.Decay:
				name = "腐敗スラマー";
				break;
			case CoinSlammerTypes.Bucket:
				name = "バケツスラマー";
				break;
			case CoinSlammerTypes.Torch:
				name = "たいまつスラマー";
				break;
			case CoinSlammerTypes.Light:
				name = "ライトスラマー";
				break;
		}
		return name;
	}

	#endregion

	/// <summary>
	/// エラーコードからエラーメッセージを取得する
	/// </summary>
	/// <param name="httpError">HTTPエラー</param>
	/// <param name="apiError">APIエラー</param>
	public static string GetErrorMessage(NLHTTPError httpError, APIErrorCode apiError) {
		// Only ResultError defers to the API code. Every other HTTP value, including None, is
		// formatted from the HTTP code, and ResultError paired with APIErrorCode.None yields the
		// empty string.
		if (httpError == NLHTTPError.ResultError) {
			return GetAPIErrorMessage(apiError);
		}
		return GetHttpErrorMessage(httpError);
	}

	/// <summary>
	/// HTTPエラーコードからエラーメッセージを取得する
	/// </summary>
	/// <param name="httpError">HTTPエラー</param>
	public static string GetHttpErrorMessage(NLHTTPError httpError) {
		// None yields the empty string. Any other value prints its integer enum value after
		// "code:".
		if (httpError == NLHTTPError.None) {
			return string.Empty;
		}
		return string.Format("\nエラーが発生しました。\nタイトル画面へ戻ります。\ncode:{0}", (int)httpError);
	}

	/// <summary>
	/// APIエラーコードからエラーメッセージを取得する
	/// </summary>
	/// <param name="apiError">APIエラー</param>
	public static string GetAPIErrorMessage(APIErrorCode apiError) {
		if (apiError == APIErrorCode.None) {
			return string.Empty;
		}
		
		string message;
		// The first group of cases shares the return-to-title message with the code. Login,
		// Maintenance and Account omit the code. The later cases give a specific message plus the
		// code but no return-to-title line, and unknown codes get a generic message with the code.
		switch (apiError) {
			case APIErrorCode.Another:
			case APIErrorCode.DB:
			case APIErrorCode.Parameter:
			case APIErrorCode.Hash:
			case APIErrorCode.Inconsistent:
			case APIErrorCode.ServiceEnd:
			case APIErrorCode.PHPError:
				message = string.Format("\nエラーが発生しました。\nタイトル画面へ戻ります。\ncode:{0}",(int)apiError);
				break;
			case APIErrorCode.Login:
				message = string.Format("\nログインエラーが発生しました。\n");
				break;
			case APIErrorCode.Maintenance:
				message = string.Format("\nただいまメンテナンス中です。\nタイトル画面へ戻ります。");
				break;
			case APIErrorCode.Account:
				message = string.Format("\nご利用のアカウントは無効です。\nタイトル画面へ戻ります。");
				break;
			//ガチャ.
			case APIErrorCode.GachaPoint:
				message = string.Format("\nガチャを実行できませんでした。\ncode:{0}", (int)apiError);
				break;
			case APIErrorCode.StaminaShortage:
				message = string.Format("\nスタミナが足りません。\ncode:{0}", (int)apiError);
				break;
			case APIErrorCode.MoneyShortage:
				message = string.Format("\n所持金が足りません。\ncode:{0}", (int)apiError);
				break;
			case APIErrorCode.DiaShortage:
				message = string.Format("\nダイヤが足りません。\ncode:{0}", (int)apiError);
				break;
			case APIErrorCode.StaminaMax:
				message = string.Format("\nスタミナはMAXです。\n回復の必要はありません。\ncode:{0}", (int)apiError);
				break;
			case APIErrorCode.InvalidPresentId:
				message = string.Format("\n無効なプレゼントです。\ncode:{0}", (int)apiError);
				break;
			case APIErrorCode.ReceivePresent:
				message = string.Format("\n受取済のプレゼントです。\ncode:{0}", (int)apiError);
				break;
			case APIErrorCode.EventQuestTimeout:
				message = string.Format("\nイベントは終了しているため、\nクエストを開始できません。\ncode:{0}", (int)apiError);
				break;
			case APIErrorCode.InvalidQuestId:
				message = string.Format("\nクエストを開始できません。\ncode:{0}", (int)apiError);
				break;
			case APIErrorCode.InvalidUnitUniqueId:
				message = string.Format("\nデータエラーが発生しました。\ncode:{0}", (int)apiError);
				break;
			case APIErrorCode.GachaTimeout:
				message = string.Format("\n無効なガチャです。\ncode:{0}", (int)apiError);
				break;
			//フレンド関連.
			case APIErrorCode.InvalidUser:
				message = string.Format("\n該当するプレイヤーがいません\ncode:{0}", (int)apiError);
				break;
			case APIErrorCode.AlreadyFriend:
				message = string.Format("\n既にフレンドになっています。\ncode:{0}", (int)apiError);
				break;
			case APIErrorCode.PermitFriend:
				message = string.Format("\n既にフレンド承認されています。\ncode:{0}", (int)apiError);
				break;
			case APIErrorCode.RejectFriend:
				message = string.Format("\nフレンド申請を取り消しました。\ncode:{0}", (int)apiError);
				break;
			case APIErrorCode.OppCancelFriend:
				message = string.Format("\nフレンド承認に失敗しました。\ncode:{0}", (int)apiError);
				break;
			case APIErrorCode.FrameMax:
				message = string.Format("\n既に最大まで拡張しています。\nこれ以上拡張できません。\ncode:{0}", (int)apiError);
				break;
			case APIErrorCode.FriendFrameMax:
				message = string.Format("\nフレンド枠がいっぱいです。\ncode:{0}", (int)apiError);
				break;
			case APIErrorCode.OppFriendFrameMax:
				message = string.Format("\n相手のフレンド枠がいっぱいです。\ncode:{0}", (int)apiError);
				break;
			default:
				message = string.Format("\nエラーが発生しました。\ncode:{0}", (int)apiError);
				break;
		}

		return message;
	}

	/// <summary>
	/// NGワードを*に置き換えた文字列を返します
	/// </summary>
	/// <param name="word">対象文字列</param>
	/// <returns>置き換え文字列</returns>
	public static string ReplaceIllegalCharacters(string word) {
		// Null and empty input are returned as they are, so Replace is never called on null.
		if (string.IsNullOrEmpty(word)) {
			return word;
		}

		// Each Replace is an ordinal, case-sensitive pass over the whole string, run in this fixed
		// order. Hiragana, katakana and half-width katakana forms must each be listed because
		// Replace does not fold them together, and Latin entries match only the exact casing
		// written. An earlier pass can remove text that a later pattern would have matched, so
		// order decides which entry masks overlapping words. Most replacements keep the pattern's
		// character count, but not all, so the output length can differ from the input.
		word = word.Replace("しね", "**");
		word = word.Replace("死ね", "**");
		word = word.Replace("市ね", "**");
		word = word.Replace("氏ね", "**");
		word = word.Replace("シネ", "**");
		word = word.Replace("ｼﾈ", "**");
		word = word.Replace("あいえき", "****");
		word = word.Replace("アイエキ", "****");
		word = word.Replace("ｱｲｴｷ", "****");
		word = word.Replace("愛液", "**");
		word = word.Replace("せいえき", "****");
		word = word.Replace("セイエキ", "****");
		word = word.Replace("ｾｲｴｷ", "****");
		word = word.Replace("精液", "**");
		word = word.Replace("ADHD", "****");
		word = word.Replace("ファック", "****");
		word = word.Replace("Fuck", "****");
		word = word.Replace("FUCK", "****");
		word = word.Replace("いぬごろし", "*****");
		word = word.Replace("いんもう", "****");
		word = word.Replace("インモウ", "****");
		word = word.Replace("ｲﾝﾓｳ", "****");
		word = word.Replace("陰毛", "**");
		word = word.Replace("うんこ", "***");
		word = word.Replace("ウンコ", "***");
		word = word.Replace("ｳﾝｺ", "***");
		word = word.Replace("うんち", "***");
		word = word.Replace("ウンチ", "***");
		word = word.Replace("ｳﾝﾁ", "***");
		word = word.Replace("おめこ", "***");
		word = word.Replace("オメコ", "***");
		word = word.Replace("ｵﾒｺ", "***");
		word = word.Replace("かたわ", "***");
		word = word.Replace("カタワ", "***");
		word = word.Replace("ｶﾀﾜ", "***");
		word = word.Replace("きちがい", "****");
		word = word.Replace("キチガイ", "****");
		word = word.Replace("ｷﾁｶﾞｲ", "****");
		word = word.Replace("基地外", "***");
		word = word.Replace("くろんぼ", "****");
		word = word.Replace("クロンボ", "****");
		word = word.Replace("ｸﾛﾝﾎﾞ", "****");
		word = word.Replace("けとう", "***");
		word = word.Replace("ケトウ", "***");
		word = word.Replace("ｹﾄｳ", "***");
		word = word.Replace("ころす", "***");
		word = word.Replace("コロス", "***");
		word = word.Replace("ｺﾛｽ", "***");
		word = word.Replace("殺す", "**");
		word = word.Replace("ごうかん", "****");
		word = word.Replace("ゴウカン", "****");
		word = word.Replace("ｺﾞｳｶﾝ", "****");
		word = word.Replace("強姦", "**");
		word = word.Replace("さんごくじん", "******");
		word = word.Replace("サンゴクジン", "******");
		word = word.Replace("ｻﾝｺﾞｸｼﾞﾝ", "******");
		word = word.Replace("しなじん", "****");
		word = word.Replace("シナジン", "****");
		word = word.Replace("ｼﾅｼﾞﾝ", "****");
		word = word.Replace("支那人", "***");
		word = word.Replace("しな", "**");
		word = word.Replace("支那", "**");
		word = word.Replace("せっくす", "****");
		word = word.Replace("SEX", "***");
		word = word.Replace("セックス", "****");
		word = word.Replace("ｾｯｸｽ", "****");
		word = word.Replace("ちゃんころ", "*****");
		word = word.Replace("チャンコロ", "*****");
		word = word.Replace("ﾁｬﾝｺﾛ", "*****");
		word = word.Replace("ちんこ", "***");
		word = word.Replace("チンコ", "***");
		word = word.Replace("ﾁﾝｺ", "***");
		word = word.Replace("ちんちん", "****");
		word = word.Replace("チンチン", "****");
		word = word.Replace("ﾁﾝﾁﾝ", "****");
		word = word.Replace("ちんぽ", "***");
		word = word.Replace("チンポ", "***");
		word = word.Replace("ﾁﾝﾎﾟ", "***");
		word = word.Replace("ちんば", "***");
		word = word.Replace("チンバ", "***");
		word = word.Replace("ﾁﾝﾊﾞ", "***");
		word = word.Replace("つんぼ", "***");
		word = word.Replace("ツンボ", "***");
		word = word.Replace("ﾂﾝﾎﾞ", "***");
		word = word.Replace("とさつ", "***");
		word = word.Replace("トサツ", "***");
		word = word.Replace("ﾄｻﾂ", "***");
		word = word.Replace("どもり", "***");
		word = word.Replace("ドモリ", "***");
		word = word.Replace("ﾄﾞﾓﾘ", "***");
		word = word.Replace("にぐろ", "***");
		word = word.Replace("ニグロ", "***");
		word = word.Replace("ﾆｸﾞﾛ", "***");
		word = word.Replace("にんぴにん", "*****");
		word = word.Replace("ニンピニン", "*****");
		word = word.Replace("ﾆﾝﾋﾟﾆﾝ", "*****");
		word = word.Replace("びっこ", "***");
		word = word.Replace("ビッコ", "***");
		word = word.Replace("ﾋﾞｯｺ", "***");
		word = word.Replace("ひにん", "***");
		word = word.Replace("ヒニン", "***");
		word = word.Replace("ﾋﾆﾝ", "***");
		word = word.Replace("ふぇら", "***");
		word = word.Replace("フェラ", "***");
		word = word.Replace("ﾌｪﾗ", "***");
		word = word.Replace("ふぇらちお", "*****");
		word = word.Replace("フェラチオ", "*****");
		word = word.Replace("ﾌｪﾗﾁｵ", "*****");
		word = word.Replace("ぶらく", "***");
		word = word.Replace("ブラク", "***");
		word = word.Replace("ﾌﾞﾗｸ", "***");
		word = word.Replace("部落", "**");
		word = word.Replace("ぺにす", "***");
		word = word.Replace("ペニス", "***");
		word = word.Replace("ﾍﾟﾆｽ", "***");
		word = word.Replace("まんこ", "***");
		word = word.Replace("マンコ", "***");
		word = word.Replace("ﾏﾝｺ", "***");
		word = word.Replace("めくら", "***");
		word = word.Replace("メクラ", "***");
		word = word.Replace("ﾒｸﾗ", "***");
		word = word.Replace("やらせろ", "****");
		word = word.Replace("ヤラセロ", "****");
		word = word.Replace("ﾔﾗｾﾛ", "****");
		word = word.Replace("やりまん", "****");
		word = word.Replace("ヤリマン", "****");
		word = word.Replace("ﾔﾘﾏﾝ", "****");
		word = word.Replace("りょうじょく", "******");
		word = word.Replace("リュウジョク", "******");
		word = word.Replace("ﾘｭｳｼﾞｮｸ", "******");
		word = word.Replace("凌辱", "**");
		word = word.Replace("陵辱", "**");
		word = word.Replace("れいぷ", "***");
		word = word.Replace("レイプ", "***");
		word = word.Replace("ﾚｲﾌﾟ", "***");
		word = word.Replace("あなる", "***");
		word = word.Replace("アナル", "***");
		word = word.Replace("ｱﾅﾙ", "***");
		word = word.Replace("あへん", "***");
		word = word.Replace("アヘン", "***");
		word = word.Replace("ｱﾍﾝ", "***");
		word = word.Replace("阿片", "***");
		word = word.Replace("いんぽ", "***");
		word = word.Replace("インポ", "***");
		word = word.Replace("ｲﾝﾎﾟ", "***");
		word = word.Replace("いんも", "***");
		word = word.Replace("インモ", "***");
		word = word.Replace("ｲﾝﾓ", "***");
		word = word.Replace("いんらん", "****");
		word = word.Replace("インラン", "****");
		word = word.Replace("ｲﾝﾗﾝ", "****");
		word = word.Replace("淫乱", "**");
		word = word.Replace("おしっこ", "****");
		word = word.Replace("オシッコ", "****");
		word = word.Replace("ｵｼｯｺ", "****");
		word = word.Replace("おっぱい", "****");
		word = word.Replace("オッパイ", "****");
		word = word.Replace("ｵｯﾊﾟｲ", "****");
		word = word.Replace("ぱいおつ", "****");
		word = word.Replace("パイオツ", "****");
		word = word.Replace("ﾊﾟｲｵﾂ", "****");
		word = word.Replace("おめこ", "***");
		word = word.Replace("オメコ", "***");
		word = word.Replace("ｵﾒｺ", "***");
		word = word.Replace("がんしゃ", "****");
		word = word.Replace("ガンシャ", "****");
		word = word.Replace("ｶﾞﾝｼｬ", "****");
		word = word.Replace("顔射", "**");
		word = word.Replace("菊門", "***");
		word = word.Replace("くんに", "***");
		word = word.Replace("クンニ", "***");
		word = word.Replace("ｸﾝﾆ", "***");
		word = word.Replace("しょじょ", "****");
		word = word.Replace("ショジョ", "****");
		word = word.Replace("ｼｮｼﾞｮ", "****");
		word = word.Replace("処女", "**");
		word = word.Replace("射精", "**");
		word = word.Replace("しゃせい", "****");
		word = word.Replace("シャセイ", "****");
		word = word.Replace("ｼｬｾｲ", "****");
		word = word.Replace("すまた", "***");
		word = word.Replace("スマタ", "***");
		word = word.Replace("ｽﾏﾀ", "***");
		word = word.Replace("素股", "**");
		word = word.Replace("せくはら", "****");
		word = word.Replace("セクハラ", "****");
		word = word.Replace("ｾｸﾊﾗ", "****");
		word = word.Replace("すかとろ", "****");
		word = word.Replace("スカトロ", "****");
		word = word.Replace("ｽｶﾄﾛ", "****");
		word = word.Replace("ちんた", "***");
		word = word.Replace("チンタ", "***");
		word = word.Replace("ﾁﾝﾀ", "***");
		word = word.Replace("つんぼ", "***");
		word = word.Replace("ツンボ", "***");
		word = word.Replace("ﾂﾝﾎﾞ", "***");
		word = word.Replace("まりふぁな", "*****");
		word = word.Replace("マリファナ", "*****");
		word = word.Replace("ﾏﾘﾌｧﾅ", "*****");
		word = word.Replace("大麻", "**");
		word = word.Replace("覚せい剤", "****");
		word = word.Replace("覚醒剤", "***");
		word = word.Replace("まんちょ", "****");
		word = word.Replace("マンチョ", "****");
		word = word.Replace("ﾏﾝﾁｮ", "****");
		word = word.Replace("ヴァギナ", "****");
		word = word.Replace("ヴぁぎな", "****");
		word = word.Replace("ｳﾞｧｷﾞﾅ", "****");
		word = word.Replace("陰茎", "**");
		word = word.Replace("インケイ", "****");
		word = word.Replace("いんけい", "****");
		word = word.Replace("ｲﾝｹｲ", "****");
		word = word.Replace("ちん毛", "***");
		word = word.Replace("チンゲ", "***");
		word = word.Replace("ちんげ", "***");
		word = word.Replace("自殺", "**");

		return word;
	}

	/// <summary>
	/// プラットフォーム名を取得。
	/// </summary>
	/// <returns>プラットフォーム名</returns>
	public static string GetPlatformName() {
		// This maps the running Application.platform. Any platform not listed, such as the Unity
		// Editor's own platform values, yields null.
		return GetPlatformForAssetBundles(Application.platform);
	}

	/// <summary>
	/// プラットフォーム名を取得。
	/// </summary>
	/// <returns>プラットフォーム名</returns>
	public static string GetVersionPlatformName() {
		// This uses the same platform mapping but returns the version-file naming.
		return GetVersionPlatformForAssetBundles(Application.platform);
	}

	/// <summary>
	/// プラットフォーム名を取得します。
	/// </summary>
	private static string GetPlatformForAssetBundles(RuntimePlatform platform) {
		// Both web-player values share one name. This switch and GetVersionPlatformForAssetBundles
		// list the same platforms, so a platform added to one needs a case in the other to keep
		// bundle and version names paired.
		switch (platform) {
			case RuntimePlatform.Android:
				return "AndroidBundles";
			case RuntimePlatform.IPhonePlayer:
				return "iOSBundles";
			case RuntimePlatform.WebGLPlayer:
				return "WebGLBundles";
			case RuntimePlatform.OSXWebPlayer:
			case RuntimePlatform.WindowsWebPlayer:
				return "WebPlayerBundles";
			case RuntimePlatform.WindowsPlayer:
				return "WindowsBundles";
			case RuntimePlatform.OSXPlayer:
				return "OSXBundles";
		}
		return null;
	}

	/// <summary>
	/// プラットフォーム名を取得します。
	/// </summary>
	private static string GetVersionPlatformForAssetBundles(RuntimePlatform platform) {
		// Any platform without a case returns null, just as in GetPlatformForAssetBundles.
		switch (platform) {
			case RuntimePlatform.Android:
				return "AndroidVersion";
			case RuntimePlatform.IPhonePlayer:
				return "iOSVersion";
			case RuntimePlatform.WebGLPlayer:
				return "WebGLVersion";
			case RuntimePlatform.OSXWebPlayer:
			case RuntimePlatform.WindowsWebPlayer:
				return "WebPlayerVersion";
			case RuntimePlatform.WindowsPlayer:
				return "WindowsVersion";
			case RuntimePlatform.OSXPlayer:
				return "OSXVersion";
		}
		return null;
	}

	/// <summary>
	/// 小数値を四捨五入して整数で返す
	/// </summary>
	/// <param name="value">対象の値</param>
	public static int Round(double value) {
		// Adding 0.5 and flooring rounds halves toward positive infinity: 2.5 gives 3, -2.5 gives
		// -2 and -2.6 gives -3. Convert.ToInt32 throws OverflowException for results outside int
		// range and for NaN, which the formula methods below catch.
		return Convert.ToInt32(Math.Floor(value + 0.5));
	}

	/// <summary>
	/// 次のレベルまでの必要経験値を計算する
	/// </summary>
	/// <param name="level">現在レベル</param>
	/// <param name="baseRatio">経験値計算用係数</param>
	public static int NextLevelTotalExp(int level, double baseRatio) {
		int exp;
		try {
			// Example: level 10 with baseRatio 1.0 gives 10^2.8, about 630.96, which rounds to
			// 631. A negative product raised to the non-integer power gives NaN.
			double nextExp = Math.Pow(level * baseRatio, 2.8);
			exp = Round(nextExp);
		} catch (OverflowException) {
			// Very large results, and the NaN from a negative base, both end here as
			// Int32.MaxValue.
			exp = Int32.MaxValue;
		}
		return exp;
	}

	/// <summary>
	/// パラメータの加算値を求める
	/// </summary>
	/// <param name="level">現在のレベル</param>
	/// <param name="valueRange">加算するパラメータの上限加算値</param>
	/// <param name="maxLevel">レベルの上限</param>
	/// <returns>計算したパラメータ加算値</returns>
	public static int AddtionalParameterValue(int level, int valueRange, int maxLevel) {
		int value;
		try {
			// Example: level 10, valueRange 100 and maxLevel 10 give 100/9/10 × 9 × 2 = 20; level
			// 1 always gives 0. With maxLevel 1 the floating division by zero yields infinity or
			// NaN, Round throws, and the result is Int32.MaxValue.
			double val = (valueRange / (maxLevel - 1.0) / maxLevel) * (level - 1.0) * 2.0;
			value = Round(val);
		} catch (OverflowException) {
			value = Int32.MaxValue;
		}
		return value;
	}
	
	/// <summary>
	/// ゲージの参照攻撃力を求める
	/// F(x) = ATK × (1 + 1 / 13) ^ (x - 1)
	/// </summary>
	/// <param name="attack">攻撃力</param>
	/// <param name="point">gauge_*の値(0 もしくは 1 は無視する)</param>
	public static int DamageGaugePoint(int attack, int point) {
		int gauge = 0;
		// A zero or negative attack or point returns 0 before the loop runs.
		if (attack <= 0 || point <= 0) {
			return gauge;
		}

		try {
			double val = attack;
			// The loop runs point − 1 times, each time multiplying by 14/13, so point 1 returns
			// the attack unchanged. Example: attack 130 with point 3 goes 130 → 140 → about
			// 150.77, which rounds to 151.
			for (int i = 1; i < point; i++) {
				val = val + (val / 13.0);
			}
			gauge = Round(val);
		} catch (OverflowException) {
			// Double arithmetic does not throw. A value beyond int range is rejected by Round, and
			// that rejection lands here.
			gauge = Int32.MaxValue;
		}
		return gauge;
	}

	/// <summary>
	/// ゲージの参照攻撃力を求める
	/// F(x) = ATK × (1 + 1 / 8) ^ (x - 1)
	/// </summary>
	/// <param name="attack">攻撃力</param>
	/// <param name="point">gauge_*の値(0 もしくは 1 は無視する)</param>
	public static int BonusDamageGaugePoint(int attack, int point) {
		int gauge = 0;
		// This uses the same guard as DamageGaugePoint: zero or negative inputs return 0.
		if (attack <= 0 || point <= 0) {
			return gauge;
		}

		try {
			double val = attack;
			// Each step multiplies by 9/8 instead of 14/13, so growth is faster. Example: attack
			// 80 with point 3 goes 80 → 90 → 101.25, which rounds to 101.
			for (int i = 1; i < point; i++) {
				val = val + (val / 8.0);
			}
			gauge = Round(val);
		} catch (OverflowException) {
			gauge = Int32.MaxValue;
		}
		return gauge;
	}

}
