/*
 * Loads asset bundles from a local folder through WWW requests, shares each bundle between callers
 * by reference count, and drives queued load operations every frame. LoadAsset and LoadAllAssets
 * start or reuse a bundle request and queue an operation. Update moves finished requests into the
 * loaded table or the error table, then polls the operations until they report done. The count
 * built up while downloading carries into the loaded entry, so each load needs one matching
 * UnloadAsset; CompulsoryClean drops everything regardless of counts.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;

namespace AssetBundles
{
    /// <summary>
    /// Pairs an in-flight WWW with the number of callers waiting on it; the count starts at 1 for
    /// the caller that created it.
    /// </summary>
    public class DownloadRequest
    {
        public WWW m_WWW;

        public int m_ReferencedCount;

        public DownloadRequest(WWW www)
        {
            m_WWW = www;
            m_ReferencedCount = 1;
        }
        
        /// <summary>
        /// Called both when the last caller unloads before completion and when Update retires a
        /// finished request.
        /// </summary>
        public void WWWDispose()
        {
            if (m_WWW != null)
            {
                m_WWW.Dispose();
            }
        }
    }

    public class LocalAssetLoader : Singleton<LocalAssetLoader>
    {
        /// <summary>
        /// Bundles that finished loading, keyed by bundle name, each with its own reference count.
        /// </summary>
        private Dictionary<string, LoadedAssetBundle> m_LoadedAssetBundles = new Dictionary<string, LoadedAssetBundle>();

        /// <summary>
        /// Requests still in flight, keyed by bundle name; LoadAssetBundle adds a name only when it
        /// is neither loaded nor already downloading.
        /// </summary>
        private Dictionary<string, DownloadRequest> m_DownloadingWWWs = new Dictionary<string, DownloadRequest>();

        /// <summary>
        /// Failure messages written by Update; an entry here makes GetLoadedAssetBundle report the
        /// error instead of a bundle until a new LoadAssetBundle for that name removes it.
        /// </summary>
        private Dictionary<string, string> m_DownloadingErrors = new Dictionary<string, string>();

        /// <summary>
        /// Operations polled by Update after the download step; each stays until its own Update
        /// returns false.
        /// </summary>
        private List<AssetBundleLoadOperation> m_InProgressOperations = new List<AssetBundleLoadOperation>();

        void Awake()
        {
            //	このクラスはシーンを跨いでいても残したい系なので、HogeSceneBehaviorをHogeLocalAssetLoader.Instance != thisの時に破壊しつつ
            //	DontDestroyするといい形になると思う。
            if (this != Singleton<LocalAssetLoader>.Instance)
            {
                // A second copy destroys its own game object so the shared instance stays the only
                // one.
                Destroy(gameObject);
                return;
            }

            DontDestroyOnLoad(gameObject);
        }

        /// <summary>
        /// Tears down all state at once, ignoring reference counts; Unload(false) frees bundles but
        /// keeps assets already taken from them. Any exception is logged and swallowed, which can
        /// leave the tables partly cleared.
        /// </summary>
        public void CompulsoryClean()
        {
            try
            {
                foreach(DownloadRequest req in m_DownloadingWWWs.Values)
                {
                    req.WWWDispose();
                    NLDebug.AssetBundleLog("DownloadRequest Remove " + (req.m_WWW == null ? "null" : req.m_WWW.url));
                }
                m_DownloadingWWWs.Clear();
                m_DownloadingErrors.Clear();

                foreach (var pair in m_LoadedAssetBundles)
                {
                    pair.Value.m_AssetBundle.Unload(false);
                    NLDebug.AssetBundleLog("Loading AssetBundle Remove " + pair.Key);
                }
                m_LoadedAssetBundles.Clear();
                m_InProgressOperations.Clear();

                NLDebug.AssetBundleLog("LoaclAssetLoad Clean");
            }
            catch(System.Exception e)
            {
                NLDebug.AssetBundleLog(e.Message);
            }
        }

        public LoadedAssetBundle GetLoadedAssetBundle(string assetBundleName, out string error)
        {
            // A recorded error wins: the caller gets null and the message; on a miss, TryGetValue
            // leaves error null.
            if (m_DownloadingErrors.TryGetValue(assetBundleName, out error))
                return null;

            // Null here means the bundle is still downloading or was never requested; the return
            // value alone does not tell these apart.
            LoadedAssetBundle bundle = null;
            m_LoadedAssetBundles.TryGetValue(assetBundleName, out bundle);
            if (bundle == null)
                return null;

            return bundle;
        }

        public AssetBundleLoadOperationLocalAsset LoadAsset<T>(string bundleName, string assetName) where T : UnityEngine.Object
        {
            // The bundle request is started or reused first; the returned operation is then polled
            // by Update each frame until it reports done.
            LoadAssetBundle(bundleName);

            var request = new AssetBundleLoadOperationLocalAsset(bundleName, assetName, typeof(T));
            m_InProgressOperations.Add(request);
            return request;
        }

        public AssetBundleLoadOperationLocalAllAsset LoadAllAssets<T>(string bundleName) where T : UnityEngine.Object
        {
            LoadAssetBundle(bundleName);

            var request = new AssetBundleLoadOperationLocalAllAsset(bundleName, typeof(T));
            m_InProgressOperations.Add(request);
            return request;
        }

        /// <summary>
        /// Releases one reference; the request is disposed or the bundle unloaded only when its
        /// count reaches zero.
        /// </summary>
        public void UnloadAsset(string bundleName)
        {
            UnloadAssetBundle(bundleName);
        }

        //	AssetBundleの取得開始。
        protected void LoadAssetBundle(string assetBundleName)
        {
            // The do-while(false) block lets each check leave early with break, so only a name
            // found in neither table gets a new request.
            do
            {
                //	ロード済みチェックその１。
                LoadedAssetBundle loadedBundle = null;
                m_LoadedAssetBundles.TryGetValue(assetBundleName, out loadedBundle);
                if (loadedBundle != null)
                {
                    loadedBundle.m_ReferencedCount++;
                    break;
                }
                //	ロード済みチェックその２。
                DownloadRequest downloadingWWW = null;
                m_DownloadingWWWs.TryGetValue(assetBundleName, out downloadingWWW);
                if (downloadingWWW != null)
                {
                    NLDebug.AssetBundleLog("既にリクエストされてますよ。 " + assetBundleName);
                    downloadingWWW.m_ReferencedCount++;
                    break;
                }
                var dlPath = Path.Combine(Singleton<AssetBatchLoader>.Instance.LocalDownLoadURL, assetBundleName);
                NLDebug.AssetBundleLog(dlPath);
                var www = new WWW("file://" + dlPath);
                m_DownloadingWWWs.Add(assetBundleName, new DownloadRequest(www));
                // Clearing an old error lets a previously failed name be retried; otherwise
                // GetLoadedAssetBundle would keep returning that error.
                m_DownloadingErrors.Remove(assetBundleName);
            } while (false);
            return;
        }

        //	AssetBundleの開放。
        protected void UnloadAssetBundle(string assetBundleName)
        {
            do
            {
                //	ダウンロード中その１。
                DownloadRequest downloadingBundle = null;
                if (m_DownloadingWWWs.TryGetValue(assetBundleName, out downloadingBundle))
                {
                    NLDebug.AssetBundleLog("WWW " + assetBundleName + " ReferencedCount = " + downloadingBundle.m_ReferencedCount);
                    // Example: two loads during download give a count of 2; the first unload
                    // leaves 1, the second reaches 0 and drops the request.
                    if (--downloadingBundle.m_ReferencedCount == 0)
                    {
                        downloadingBundle.WWWDispose();
                        m_DownloadingWWWs.Remove(assetBundleName);
                        NLDebug.AssetBundleLog("DownloadRequest Remove " + assetBundleName);
                        NLDebug.AssetBundleLog("DownloadingWWW Count = " + m_DownloadingWWWs.Count);
                    }
                }
                //	ダウンロード済みチェックその２。
                string tmp;
                // The loaded table is checked too; names with a recorded error come back null here
                // and end the unload.
                var loadedBundle = GetLoadedAssetBundle(assetBundleName, out tmp);
                if (loadedBundle == null)
                    break;
                NLDebug.AssetBundleLog(assetBundleName + " ReferencedCount = " + loadedBundle.m_ReferencedCount);
                if (--loadedBundle.m_ReferencedCount == 0)
                {
                    loadedBundle.m_AssetBundle.Unload(false);
                    m_LoadedAssetBundles.Remove(assetBundleName);
                    NLDebug.AssetBundleLog("Loading AssetBundle Remove " + assetBundleName);
                    NLDebug.AssetBundleLog("Loading Bundle Count = " + m_LoadedAssetBundles.Count);
                }
            } while (false);
            return;
        }

        // process queued operations.
        void Update()
        {
            // Nothing is processed until AssetBatchLoader reports its bundles complete, so
            // requests and operations wait until then.
            if (!Singleton<AssetBatchLoader>.Instance.AssetBundlesLoadCompleted)
            {
                return;
            }

            #region AssetBundleDownload

            // Finished names are removed after the loop because removing from a Dictionary while
            // enumerating it throws.
            List<string> finishedKeys = new List<string>();

            foreach (var item in m_DownloadingWWWs)
            {
                var www = item.Value.m_WWW;
                // Error is checked before isDone, so a failed request lands in the error table
                // instead of being read as a bundle.
                if (www.error != null)
                {
                    NLDebug.AssetBundleLog("Load Error..." + www.error);
                    m_DownloadingErrors[item.Key] = www.error;
                    finishedKeys.Add(item.Key);
                }
                else if (www.isDone)
                {
                    AssetBundle bundle = www.assetBundle;
                    if (bundle == null)
                    {
                        // A request that finished without a bundle is recorded as an error so
                        // GetLoadedAssetBundle reports why.
                        m_DownloadingErrors[item.Key] = string.Format("{0} is not a valid asset bundle.", item.Key);
                        finishedKeys.Add(item.Key);
                        continue;
                    }

                    NLDebug.AssetBundleLog("Load Complete..." + item.Key);
                    // The request's count carries over, so references taken while downloading
                    // still need matching unloads.
                    m_LoadedAssetBundles.Add(item.Key, new LoadedAssetBundle(www.assetBundle, item.Value.m_ReferencedCount));
                    finishedKeys.Add(item.Key);
                }
            }
            foreach (var name in finishedKeys)
            {
                m_DownloadingWWWs[name].WWWDispose();
                m_DownloadingWWWs.Remove(name);
                NLDebug.AssetBundleLog("DownloadingWWW Count = " + m_DownloadingWWWs.Count);
            }

            #endregion

            int i = 0;
            while (i < m_InProgressOperations.Count)
            {
                // RemoveAt shifts the next entry into slot i, so the index advances only when the
                // operation stays.
                if (!m_InProgressOperations[i].Update())
                {
                    m_InProgressOperations.RemoveAt(i);
                }
                else
                {
                    i++;
                }
            }
        }
    }
}   //	end of namespace
//	end of file
