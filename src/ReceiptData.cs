/*
 * Holds one purchase record: item id, age category, receipt text and signed data. It turns the
 * record into a key/value dictionary for JSON and reads it back, failing on the first key that
 * JsonConverter cannot parse.
 */
using System.Collections.Generic;

[System.Serializable]
public class ReceiptData : ISaveData
{
	//購入ID,年齢制限グループ
	public int ItemId;
	public int AgeCategory;
	//Receiptデータ、サーバの署名
	public string Receipt;
	public string SignedData;

	//JSONに変換するData
	public Dictionary<string, object> SerializeDictionary() {
		Dictionary<string, object> dic = new Dictionary<string, object>();

		dic.Add("ItemId", ItemId);
		dic.Add("AgeCategory", AgeCategory);
		dic.Add("Receipt", Receipt);
		dic.Add("SignedData", SignedData);
		
		return dic;
	}

	//JSONから変換するData
	public bool DeserializeDictionary(Dictionary<string, object> dic) {
		if(dic == null) {
			return false;
		}
		
		if(!JsonConverter.TryParseInt(dic, "ItemId", out ItemId)) {
			return false;
		}
		if(!JsonConverter.TryParseInt(dic, "AgeCategory", out AgeCategory))
		{
			return false;
		}

		if(!JsonConverter.TryParseString(dic, "Receipt", out Receipt)) {
			return false;
		}

		if (!JsonConverter.TryParseString(dic, "SignedData", out SignedData))
		{
			return false;
		}
		
		return true;
	}
}
