using System;
using UnityEngine;

namespace AssetBundles
{
	/// <summary>
	/// ローカルAssetBundleからのアセット読み込み
	/// Waits until LocalAssetLoader has the bundle (or an error for it), then reads the asset as
	/// the type asked for. GetAsset returns null when the bundle failed or does not hold the asset.
	/// </summary>
	public class AssetBundleLoadOperationLocalAsset : AssetBundleLoadOperation
	{
		protected string m_AssetBundleName;
		protected string m_AssetName;
		protected Type m_Type;
		protected string m_DownloadingError;
		protected UnityEngine.Object m_Asset;
		protected bool m_Done;

		public AssetBundleLoadOperationLocalAsset(string bundleName, string assetName, Type type)
		{
			m_AssetBundleName = bundleName;
			m_AssetName = assetName;
			m_Type = type;
		}

		public override bool Update()
		{
			if (m_Done)
			{
				return false;
			}

			LoadedAssetBundle bundle = LocalAssetLoader.Instance.GetLoadedAssetBundle(m_AssetBundleName, out m_DownloadingError);
			if (bundle != null)
			{
				try
				{
					m_Asset = bundle.m_AssetBundle.LoadAsset(m_AssetName, m_Type);
				}
				catch (Exception e)
				{
					m_DownloadingError = e.Message;
					m_Asset = null;
				}
				if (m_Asset == null)
				{
					NLDebug.AssetBundleLog("Asset Load Failed " + m_AssetBundleName + " : " + m_AssetName);
				}
				m_Done = true;
				return false;
			}
			if (m_DownloadingError != null)
			{
				NLDebug.AssetBundleLog("AssetBundle Load Error " + m_AssetBundleName + " : " + m_DownloadingError);
				m_Done = true;
				return false;
			}
			return true;
		}

		public override bool IsDone()
		{
			return m_Done;
		}

		public T GetAsset<T>() where T : UnityEngine.Object
		{
			return m_Asset as T;
		}
	}
}
