/*
 * Serializable data for scenarios. ScenarioData holds a situation number and its scenes.
 * ScenarioSceneData holds the performers and lines of one scene and fills them from a parsed JSON
 * dictionary, taking the "performer" and "words" arrays and passing each item to its own
 * DeserializeResponse. ScenarioPerformerData reads "id" and "name", and Serif reads "id" and
 * "words". A missing key, a value that is not a list or an item that fails to parse makes the
 * scene parse return false.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class ScenarioData {
	//シチュエーション
	protected int situationNo;
	//シーンリスト
	protected List<ScenarioSceneData> sceneList;

	public ScenarioData () { }

	public ScenarioData (int situation, List<ScenarioSceneData> scenes) {
		situationNo = situation;
		sceneList = scenes;
	}

	#region Property

	public int SituationNo{
		get{return situationNo;}
	}

	public List<ScenarioSceneData> SceneList{
		get{return sceneList;}
	}
	#endregion
}

[Serializable]
public class ScenarioSceneData {
	//登場人物セット
	protected List<ScenarioPerformerData> performerList;
	//セリフセット
	protected List<Serif> serifList;

	public ScenarioSceneData () { }

	public ScenarioSceneData (List<ScenarioPerformerData> performers, List<Serif> serifs) {
		performerList = performers;
		serifList = serifs;
	}
	#region Property

	public List<ScenarioPerformerData> PerformerList{
		get{return performerList;}
	}
	public List<Serif> SerifList{
		get{return serifList;}
	}

	#endregion

	#region Request procedure

	/// <summary>
	/// JSON解析
	/// </summary>
	public virtual bool DeserializeResponse(Dictionary<string, object> dic) {
		if (dic == null)
			return false;

		// success falls to false on the first problem, and the rest of the parse is skipped.
		bool success = true;
		//登場人物リスト作成
		performerList = new List<ScenarioPerformerData>();
		if (dic.ContainsKey("performer")) {
			// A value that is not a list, such as a single object, fails the parse.
			var performerListObject = dic["performer"] as System.Collections.IList; //ArrayList
			if (performerListObject != null) {
				foreach (var performerJson in performerListObject) {
					ScenarioPerformerData performerData = new ScenarioPerformerData();
					// An element that is not a dictionary is passed as null and fails. Parsing
					// stops there, and performerList keeps only the entries read before it.
					if (performerData.DeserializeResponse(performerJson as Dictionary<string, object>)) {
						performerList.Add(performerData);
					} else {
						success = false;
						break;
					}
				}
			} else {
				success = false;
			}
		} else {
			success = false;
		}
		// Lines are read only after every performer has parsed, so a bad performer leaves
		// serifList as it was.
		if (!success) {
			return false;
		}

		//セリフリスト作成
		serifList = new List<Serif>();
		// An empty "words" array is allowed and gives a scene with no lines.
		if (dic.ContainsKey("words")) {
			var serifListObject = dic["words"] as System.Collections.IList; //ArrayList
			if (serifListObject != null) {
				foreach (var serifJson in serifListObject) {
					Serif serifData = new Serif();
					if (serifData.DeserializeResponse(serifJson as Dictionary<string, object>)) {
						serifList.Add(serifData);
					} else {
						success = false;
						break;
					}
				}
			} else {
				success = false;
			}
		} else {
			success = false;
		}
		// True only when both arrays were present and every element parsed.
		return success;
	}
	#endregion
}

[Serializable]
public class ScenarioPerformerData {
	//登場人物ID
	protected int performerId;
	//登場人物名
	protected string performerName;

	public ScenarioPerformerData () { }

	public ScenarioPerformerData (int id, string name) {
		performerId = id;
		performerName = name;
	}

	#region Property
	public int PerformerId {
		get{ return performerId; }
	}
	public string PerformerName {
		get{ return performerName; }
	}
	#endregion

	#region Request procedure
	// JSON解析
	public virtual bool DeserializeResponse(Dictionary<string, object> dic) {
		// The ID is read before the name, so a bad name can still leave performerId set.
		if (dic == null)
			return false;

		//登場人物ID取得
		if (!JsonConverter.TryParseInt(dic, "id", out performerId))
			return false;

		//登場人物名取得
		if (!JsonConverter.TryParseString(dic, "name", out performerName))
			return false;

		// Both fields are needed for success.
		return true;
	}

	#endregion
}

[Serializable]
public class Serif {
	//登場人物 ID
	protected int performerId;
	//セリフ
	protected string serifText;
	public Serif () { }
	public Serif (int id, string text) {
		performerId = id;
		serifText = text;
	}
	#region Property
	public int PerformerId {
		get{ return performerId; }
	}
	public string SerifText {
		get{ return serifText; }
	}
	#endregion
	#region Request procedure
	// JSON解析
	public virtual bool DeserializeResponse(Dictionary<string, object> dic) {
		// A line's text is read from the "words" key, the same key name that holds the scene's
		// list of lines.
		if (dic == null)
			return false;

		//登場人物ID取得
		if (!JsonConverter.TryParseInt(dic, "id", out performerId))
			return false;

		//セリフ取得
		if (!JsonConverter.TryParseString(dic, "words", out serifText))
			return false;

		// Both the speaker ID and the text are needed.
		return true;
	}
	#endregion
}
