/*
 * Keeps one CRC per asset bundle path, so that a stored CRC can be compared with a new one to tell
 * whether a bundle has changed. AddAssetBundle leaves an existing entry as it is,
 * UpdateAssetBundle overwrites or inserts, and RemoveAssetBundle and AllClear drop entries. The
 * two dictionary methods turn the map into string-to-object form for ISaveData and read it back.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class AssetVersion : ISaveData {
	public Dictionary<string, uint> AssetVersionList = new Dictionary<string, uint>();
	public int Count
	{
		get
		{
			return AssetVersionList.Count;
		}
	}
	public bool ContainsAssetKey(string key)
	{
		if (Count == 0)
		{
			return false;
		}
		return AssetVersionList.ContainsKey(key);
	}
	/// <summary>
	/// True only when the key exists and its stored CRC equals crc. For example, stored 123 and crc
	/// 124 give false, and so does a missing key.
	/// </summary>
	public bool ContainsAsset(string key, uint crc)
	{
		if (Count == 0)
		{
			return false;
		}
		bool result = false;
		if (AssetVersionList.ContainsKey(key))
		{
			result = (AssetVersionList[key] == crc);
		}
		return result;
	}
	/// <summary>
	/// An existing path keeps its old CRC here; UpdateAssetBundle replaces it. Null or empty paths
	/// are ignored.
	/// </summary>
	public void AddAssetBundle(string path, uint crc)
	{
		if (string.IsNullOrEmpty(path))
		{
			return;
		}
		if (AssetVersionList.ContainsKey(path) == false)
		{
			AssetVersionList.Add(path, crc);
		}
	}
	
	public void UpdateAssetBundle(string path, uint crc)
	{
		if (string.IsNullOrEmpty(path))
		{
			return;
		}
		if (AssetVersionList.ContainsKey(path))
		{
			AssetVersionList[path] = crc;
		}
		else
		{
			AssetVersionList.Add(path, crc);
		}
	}
	public void RemoveAssetBundle(string path)
	{
		if (string.IsNullOrEmpty(path))
		{
			return;
		}
		AssetVersionList.Remove(path);
	}
	public void AllClear()
	{
		AssetVersionList.Clear();
	}
	public Dictionary<string, object> SerializeDictionary()
	{
		Dictionary<string, object> dic = new Dictionary<string, object>();
		foreach (KeyValuePair<string, uint> pair in AssetVersionList)
		{
			dic.Add(pair.Key, pair.Value);
		}
		return dic;
	}
	public bool DeserializeDictionary(Dictionary<string, object> dic)
	{
		if (dic == null)
			return false;
		bool isError = false;
		// The map is replaced before parsing starts, so if a value fails to parse, the entries
		// read before it remain and the rest are not loaded.
		this.AssetVersionList = new Dictionary<string, uint>();
		uint value;
		foreach (KeyValuePair<string, object> pair in dic)
		{
			// Each value goes through ToString, so any boxed number or string whose text is a
			// valid uint is accepted.
			if (uint.TryParse(pair.Value.ToString(), out value) == false)
			{
				isError = true;
				break;
			}
			this.AssetVersionList.Add(pair.Key, value);
		}
		return !isError;

	}
}
