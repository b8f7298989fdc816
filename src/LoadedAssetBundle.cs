using UnityEngine;

namespace AssetBundles
{
	/// <summary>
	/// ロード済みAssetBundle
	/// A loaded bundle and how many callers use it; LocalAssetLoader unloads it when the count reaches 0.
	/// </summary>
	public class LoadedAssetBundle
	{
		public AssetBundle m_AssetBundle;

		public int m_ReferencedCount;

		/// <summary>
		/// referencedCount carries the references gathered while the bundle was still loading.
		/// </summary>
		public LoadedAssetBundle(AssetBundle assetBundle, int referencedCount)
		{
			m_AssetBundle = assetBundle;
			m_ReferencedCount = referencedCount;
		}
	}
}
