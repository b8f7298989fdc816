using System.Collections;

namespace AssetBundles
{
	/// <summary>
	/// AssetBundleからの読み込み処理
	/// LocalAssetLoader calls Update once a frame until it returns false; a caller waits on the
	/// operation as a coroutine (yield return StartCoroutine(operation)), which ends when IsDone.
	/// </summary>
	public abstract class AssetBundleLoadOperation : IEnumerator
	{
		public object Current
		{
			get { return null; }
		}

		public bool MoveNext()
		{
			return !IsDone();
		}

		public void Reset()
		{
		}

		/// <summary>
		/// true while the operation still has to be polled.
		/// </summary>
		public abstract bool Update();

		public abstract bool IsDone();
	}
}
