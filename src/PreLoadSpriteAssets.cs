using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// プリロードするスプライトアセット
/// The unit icons (named "iconimage{unit id}"); SettingDictionary must run before GetSlammerIcon.
/// </summary>
public class PreLoadSpriteAssets : ScriptableObject
{
	public List<Sprite> slammerIconList = new List<Sprite>();

	private Dictionary<string, Sprite> slammerIconDictionary = new Dictionary<string, Sprite>();

	/// <summary>
	/// 取り出し用Dictionaryの作成
	/// </summary>
	public void SettingDictionary()
	{
		slammerIconDictionary = new Dictionary<string, Sprite>();
		foreach (Sprite icon in slammerIconList)
		{
			if (icon != null && slammerIconDictionary.ContainsKey(icon.name) == false)
			{
				slammerIconDictionary.Add(icon.name, icon);
			}
		}
	}

	/// <summary>
	/// null when no icon has that name.
	/// </summary>
	public Sprite GetSlammerIcon(string name)
	{
		Sprite icon;
		if (name != null && slammerIconDictionary.TryGetValue(name, out icon))
		{
			return icon;
		}
		return null;
	}
}
