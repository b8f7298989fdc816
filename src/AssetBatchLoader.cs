using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace AssetBundles
{
	/// <summary>
	/// AssetBundle一括ダウンロード
	/// The server's version list ({BaseURL}AssetBundles/&lt;version platform&gt;/AssetVersionList.json, a JSON
	/// object bundle → CRC) is compared with the one saved on the device; each new or changed bundle
	/// is downloaded from {BaseURL}AssetBundles/&lt;platform&gt;/&lt;bundle&gt; into LocalDownLoadURL, checked
	/// against its CRC and recorded. LocalAssetLoader reads the bundles from there once
	/// AssetBundlesLoadCompleted is true.
	/// </summary>
	public class AssetBatchLoader : Singleton<AssetBatchLoader>
	{
		private const float DownloadTimeout = 62f;

		private AssetVersion localAssetVersion = new AssetVersion();

		private bool assetBundlesLoadCompleted = false;

		private string downloadError = null;

		void Awake()
		{
			if (this != Singleton<AssetBatchLoader>.Instance)
			{
				Destroy(gameObject);
				return;
			}
			DontDestroyOnLoad(gameObject);
		}

		/// <summary>
		/// True once the bundles on the device match the server's list (set by DownloadAssetBundles).
		/// </summary>
		public bool AssetBundlesLoadCompleted
		{
			get { return assetBundlesLoadCompleted; }
		}

		/// <summary>
		/// Why the last DownloadAssetBundles failed; null when it succeeded.
		/// </summary>
		public string DownloadError
		{
			get { return downloadError; }
		}

		/// <summary>
		/// ダウンロード先フォルダ
		/// </summary>
		public string LocalDownLoadURL
		{
			get { return Path.Combine(Application.persistentDataPath, Utility.AssetBundlesOutputPath, Utility.GetPlatformName()); }
		}

		/// <summary>
		/// 初期化: reads the saved version list; the next DownloadAssetBundles checks it again.
		/// </summary>
		public void Initialize()
		{
			assetBundlesLoadCompleted = false;
			downloadError = null;
			localAssetVersion = LoadLocalAssetVersion();
		}

		/// <summary>
		/// キャッシュクリア: forgets every downloaded version, so the next start downloads all bundles again.
		/// </summary>
		public void DeleteLocalAssetVersion()
		{
			Utility.DeleteByFileName(Utility.AssetVersionFileName);
			localAssetVersion = new AssetVersion();
			assetBundlesLoadCompleted = false;
		}

		/// <summary>
		/// AssetBundleのダウンロード
		/// Ends with AssetBundlesLoadCompleted true, or false and DownloadError set. Bundles
		/// downloaded before a failure stay recorded, so a retry fetches only the rest.
		/// </summary>
		public IEnumerator DownloadAssetBundles()
		{
			assetBundlesLoadCompleted = false;
			downloadError = null;

			string versionUrl = string.Format("{0}{1}/{2}/{3}", HTTPConnection.BaseURL, Utility.AssetBundlesOutputPath, Utility.GetVersionPlatformName(), Utility.AssetVersionFileName);
			NLDebug.AssetBundleLog("Version List " + versionUrl);
			WWW versionRequest = new WWW(versionUrl);
			yield return versionRequest;
			if (string.IsNullOrEmpty(versionRequest.error) == false)
			{
				downloadError = versionRequest.error;
				yield break;
			}

			AssetVersion serverAssetVersion = new AssetVersion();
			Dictionary<string, object> serverList = JsonParser.Deserialize(versionRequest.text) as Dictionary<string, object>;
			if (serverList == null || serverAssetVersion.DeserializeDictionary(serverList) == false)
			{
				downloadError = "invalid asset version list";
				yield break;
			}

			// Bundles the server no longer lists are forgotten.
			foreach (string key in new List<string>(localAssetVersion.AssetVersionList.Keys))
			{
				if (serverAssetVersion.ContainsAssetKey(key) == false)
				{
					localAssetVersion.RemoveAssetBundle(key);
				}
			}

			foreach (KeyValuePair<string, uint> pair in serverAssetVersion.AssetVersionList)
			{
				string localPath = Path.Combine(LocalDownLoadURL, pair.Key);
				if (localAssetVersion.ContainsAsset(pair.Key, pair.Value) && File.Exists(localPath))
				{
					continue;
				}

				string bundleUrl = string.Format("{0}{1}/{2}/{3}", HTTPConnection.BaseURL, Utility.AssetBundlesOutputPath, Utility.GetPlatformName(), pair.Key);
				NLDebug.AssetBundleLog("Download " + bundleUrl);
				WWW bundleRequest = new WWW(bundleUrl);
				yield return bundleRequest;
				if (string.IsNullOrEmpty(bundleRequest.error) == false)
				{
					downloadError = pair.Key + " : " + bundleRequest.error;
					SaveLocalAssetVersion();
					yield break;
				}
				byte[] bytes = bundleRequest.bytes;
				if (Crc32(bytes) != pair.Value)
				{
					downloadError = pair.Key + " : crc mismatch";
					SaveLocalAssetVersion();
					yield break;
				}
				if (Utility.Write(bytes, localPath) == false)
				{
					downloadError = pair.Key + " : write failed";
					SaveLocalAssetVersion();
					yield break;
				}
				localAssetVersion.UpdateAssetBundle(pair.Key, pair.Value);
			}

			SaveLocalAssetVersion();
			assetBundlesLoadCompleted = true;
		}

		private AssetVersion LoadLocalAssetVersion()
		{
			AssetVersion version = new AssetVersion();
			string saved = Utility.Read(Utility.AssetVersionFileName);
			if (string.IsNullOrEmpty(saved))
			{
				return version;
			}
			Dictionary<string, object> dic = null;
			try
			{
				dic = JsonParser.Deserialize(saved) as Dictionary<string, object>;
			}
			catch (System.Exception e)
			{
				NLDebug.AssetBundleLog(e.Message);
			}
			if (dic == null || version.DeserializeDictionary(dic) == false)
			{
				return new AssetVersion();
			}
			return version;
		}

		private void SaveLocalAssetVersion()
		{
			Utility.Write(JsonParser.Serialize(localAssetVersion.SerializeDictionary()), Utility.AssetVersionFileName);
		}

		private static uint[] crcTable;

		/// <summary>
		/// CRC-32 (IEEE 802.3) of the bundle's bytes, as the version list records it.
		/// </summary>
		private static uint Crc32(byte[] bytes)
		{
			if (crcTable == null)
			{
				uint[] table = new uint[256];
				for (uint n = 0; n < 256; n++)
				{
					uint c = n;
					for (int k = 0; k < 8; k++)
					{
						c = ((c & 1) != 0) ? (0xEDB88320u ^ (c >> 1)) : (c >> 1);
					}
					table[n] = c;
				}
				crcTable = table;
			}
			uint crc = 0xFFFFFFFFu;
			foreach (byte b in bytes)
			{
				crc = crcTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
			}
			return crc ^ 0xFFFFFFFFu;
		}
	}
}
