/*
 * Keeps a save list of collected unit ids as JSON-ready data. Add refuses an id already in the
 * list.
 */
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class UnitCollectionData : ISaveData
{
	public List<int> UnitCollectionList = new List<int>();

	//JSONに変換するData
	public Dictionary<string, object> SerializeDictionary() {
		Dictionary<string, object> dic = new Dictionary<string, object>();
		
		dic.Add("UnitCollectionList", UnitCollectionList);
		
		return dic;
	}

	//JSONから変換するData
	public bool DeserializeDictionary(Dictionary<string, object> dic) {
		// The list is replaced before any check, so a null dictionary leaves it empty and returns
		// false, while a missing key or non-list value leaves it empty and returns true.
		UnitCollectionList = new List<int>();

		if(dic == null) {
			return false;
		}

		if(dic.ContainsKey("UnitCollectionList")) {
			IList unitLockList = dic["UnitCollectionList"] as IList;
			if(unitLockList != null) {
				foreach(var item in unitLockList) {
					int id;
					// Each item is parsed from its string form: 7 or "7" is kept, "x" is skipped
					// without failing the load.
					if(int.TryParse(item.ToString(), out id)) {
						UnitCollectionList.Add(id);
					}
				}
			}
		}

		return true;
	}

	/// <summary>
	/// Returns false and changes nothing when the id is already present.
	/// </summary>
	public bool Add(int id) {
		if(Exists(id)) {
			return false;
		}

		UnitCollectionList.Add(id);

		return true;
	}

	public bool Exists(int id) {		return UnitCollectionList.Exists(x => x == id);
	}
}
