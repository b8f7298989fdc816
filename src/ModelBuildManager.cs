using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 報酬モデルの画像管理
/// One sprite per asset path, made once and kept for the scene (the art is not here: the sprite is blank, named after its path).
/// </summary>
public class ModelBuildManager : Singleton<ModelBuildManager>
{
	private readonly Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();

	public Sprite GetSprite(string assetPath)
	{
		string key = assetPath ?? string.Empty;
		Sprite sprite;
		if (!sprites.TryGetValue(key, out sprite)) {
			sprite = new Sprite { name = key };
			sprites.Add(key, sprite);
		}
		return sprite;
	}
}
