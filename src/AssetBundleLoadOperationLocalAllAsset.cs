using System;
using UnityEngine;

namespace AssetBundles
{
	/// <summary>
	/// ローカルAssetBundleからの全アセット読み込み
	/// Waits until LocalAssetLoader has the bundle (or an error for it), then reads all of its
	/// assets as the type asked for; an empty result when the bundle failed.
	/// </summary>
	public class AssetBundleLoadOperationLocalAllAsset : AssetBundleLoadOperation
	{
		protected string m_AssetBundleName;
		protected Type m_Type;
		protected string m_DownloadingError;
		protected UnityEngine.Object[] m_Assets = new UnityEngine.Object[0];
		protected bool m_Done;

		public AssetBundleLoadOperationLocalAllAsset(string bundleName, Type type)
		{
			m_AssetBundleName = bundleName;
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
					m_Assets = bundle.m_AssetBundle.LoadAllAssets(m_Type);
				}
				catch (Exception e)
				{
					m_DownloadingError = e.Message;
				}
				m_Done = true;
				return false;
			}
			if (m_DownloadingError != null)
			{
				m_Done = true;
				return false;
			}
			return true;
		}

		public override bool IsDone()
		{
			return m_Done;
		}

		public T[] GetAllAssets<T>() where T : UnityEngine.Object
		{
			return Array.ConvertAll(m_Assets, a => a as T);
		}
	}
}
