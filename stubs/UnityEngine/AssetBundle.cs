// Stand-in for the Unity engine's AssetBundle: here a bundle is a plain JSON object of its assets
// ({ "AssetName": { field: value, ... }, ... }); an asset is read into the type asked for by its public
// fields (a ScriptableObject such as a master-data table). A name asked for as Sprite, Texture or
// AudioClip with no entry is a blank placeholder, as the game ships no art.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine {

	public class AssetBundle : Object {
		static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true, PropertyNameCaseInsensitive = true };
		JsonObject assets = new JsonObject();

		public static AssetBundle LoadFromMemory(byte[] binary) {
			AssetBundle bundle = new AssetBundle();
			string json = Encoding.UTF8.GetString(binary ?? new byte[0]).Trim();
			if (json.Length > 0) bundle.assets = JsonNode.Parse(json) as JsonObject ?? new JsonObject();
			return bundle;
		}

		public Object LoadAsset(string name, Type type) {
			JsonNode node = assets[name];
			if (node == null) {
				if (typeof(Sprite).IsAssignableFrom(type) || typeof(Texture).IsAssignableFrom(type) || typeof(AudioClip).IsAssignableFrom(type)) {
					Object blank = (Object)Activator.CreateInstance(type, true);
					blank.name = name;
					return blank;
				}
				return null;
			}
			Object asset = (Object)node.Deserialize(type, options);
			asset.name = name;
			return asset;
		}
		public Object[] LoadAllAssets(Type type) { return assets.Select(p => LoadAsset(p.Key, type)).Where(a => a != null).ToArray(); }
		public void Unload(bool unloadAllLoadedObjects) { }
	}
}
