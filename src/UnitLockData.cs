/*
 * Keeps a save list of locked unit ids as JSON-ready data.
 */
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class UnitLockData : ISaveData
{
	public List<long> LockList = new List<long>();

	//JSONに変換するData
	public Dictionary<string, object> SerializeDictionary() {
		Dictionary<string, object> dic = new Dictionary<string, object>();
		
		dic.Add("LockList", LockList);
		
		return dic;
	}

	//JSONから変換するData
	public bool DeserializeDictionary(Dictionary<string, object> dic) {
		// Cleared first: null input returns false with an empty list, a missing key returns true
		// with an empty list.
		LockList = new List<long>();

		if(dic == null) {
			return false;
		}

		if(dic.ContainsKey("LockList")) {
			IList unitLockList = dic["LockList"] as IList;
			if(unitLockList != null) {
				foreach(var item in unitLockList) {
					long id;
					// Items are parsed from their string form, and any that fail to parse as long
					// are skipped.
					if(long.TryParse(item.ToString(), out id)) {
						LockList.Add(id);
					}
				}
			}
		}

		return true;
	}

	/// <summary>
	/// Returns false and adds nothing if the id is already locked.
	/// </summary>
	public bool Add(long id) {
		if(IsLock(id)) {
			return false;
		}

		LockList.Add(id);

		return true;
	}

	public bool Remove(long id) {		
		// Removes every copy of the id; returns true if at least one was removed.
		return LockList.RemoveAll(x => x == id) > 0;
	}

	public bool IsLock(long id) {		return LockList.Exists(x => x == id);
	}
}
