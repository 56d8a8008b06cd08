/*
 * Starts the ad initializer and loads the cross-promotion list, which it shares with the rest of
 * the ad code through the static ZALDATOData fields. InitAdsRoutine copies the inspector settings
 * into the statics, creates any missing shared list and starts the session and update check. It
 * then waits until adListDone is set or AdListTimeout seconds pass, and only then calls acFinish.
 * CheckADSbyNetwork clears adListDone and starts LoadAdList, which sets it again on every way out,
 * so both the startup wait and the image loader resume once the list has been handled. Each
 * routine is wrapped in a LazyRoutine subclass, whose iterator is built only on its first
 * MoveNext.
 */
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;

namespace ZALDATO
{
    /// <summary>
    /// The startup routine of the ad initializer and the routines its factories hand out: copy the
    /// inspector ids to the statics, load the cross-promotion list and its images, then report the
    /// end of initialization through acFinish.
    /// </summary>
    public partial class ZALDATOInitAds : MonoBehaviour
    {
        /// <summary>
        /// Seconds the startup waits for the ad list before it reports the end anyway.
        /// </summary>
        private const float AdListTimeout = 10f;

        /// <summary>
        /// Only CheckADSbyNetwork (false) and LoadAdList (true) write this flag; the startup wait
        /// and ImageCacheBody read it. It starts false, so a startup that never triggers a load
        /// waits out the full timeout.
        /// </summary>
        private bool adListDone;

        private IEnumerator InitAdsRoutine()
        {
            ZALDATOData.gameID = GameID;
            ZALDATOData.isPortrait = isPortrait;
            ZALDATOData.isShowBannerBottom = isShowBannerBottom;
            // A null or empty inspector value keeps the existing ZALDATOData.GamePackage, which
            // LoadAdList then sends as the pn header.
            if (!string.IsNullOrEmpty(GamePackage))
                ZALDATOData.GamePackage = GamePackage;
            ZALDATOKeyID.admobBannerID = admobBannerID;
            ZALDATOKeyID.admobInterID = admobInterstitialID;
            ZALDATOKeyID.admobVideoID = admobVideoID;
            ZALDATOKeyID.fbBannerID = facebookBannerID;
            ZALDATOKeyID.fbInterID = facebookInterstitialID;
            ZALDATOKeyID.unityID = unityID;

            // Lists are created only when null, so a second run keeps the existing ones.
            // LoadAdList only appends, so items from an earlier load stay in them.
            if (ZALDATOData.lstItems == null) ZALDATOData.lstItems = new List<GameItem>();
            if (ZALDATOData.lstIcon == null) ZALDATOData.lstIcon = new List<GameItem>();
            if (ZALDATOData.lstMoreGame == null) ZALDATOData.lstMoreGame = new List<GameItem>();
            if (ZALDATOData.lstBanner == null) ZALDATOData.lstBanner = new List<GameItem>();
            if (ZALDATOData.lstInter == null) ZALDATOData.lstInter = new List<GameItem>();
            if (ZALDATOData.dicSpr == null) ZALDATOData.dicSpr = new Dictionary<int, Sprite>();

            ReadDeviceInfoFromAndroid();
            InitSession();
            // Started and not awaited, so the update check runs alongside the wait below.
            StartCoroutine(CheckUpdateLoop());

            // The clock uses unscaled time, so a time scale of 0 does not stall it. At 60 frames a
            // second, the wait ends after about 600 frames if the list never arrives.
            float waited = 0f;
            while (!adListDone && waited < AdListTimeout)
            {
                waited += Time.unscaledDeltaTime;
                yield return null;
            }
            // Called both when the list has been handled and when the timeout ran out, so
            // listeners cannot tell the two apart.
            if (acFinish != null)
                acFinish();
        }

        /// <summary>
        /// Fetches the cross-promotion list and sorts it into the per-format lists.
        /// </summary>
        private void CheckADSbyNetwork()
        {
            // Cleared before the load starts, so the waiters hold until this load finishes and not
            // an earlier one.
            adListDone = false;
            StartCoroutine(LoadAdList());
        }

        private IEnumerator LoadAdList()
        {
            // Without a connection, the lists are left as they are and the flag is set at once, so
            // the startup wait ends without its timeout.
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                adListDone = true;
                yield break;
            }
            Dictionary<string, string> headers = new Dictionary<string, string>();
            headers.Add("pn", ZALDATOData.GamePackage);
            headers.Add("d", ZALDATOData.deviceID);
            // The address is zaldatoGetAds, then the game id, then /ads, so game id 42 gives
            // zaldatoGetAds + "42/ads".
            WWW www = new WWW(ZALDATOData.zaldatoGetAds + ZALDATOData.gameID + "/ads", null, headers);
            yield return www;
            if (!string.IsNullOrEmpty(www.error))
            {
                Debug.LogError("ZALDATO ads: " + www.error);
                adListDone = true;
                yield break;
            }
            // Only the result array is read. When it is absent the loop does nothing, but
            // totalIcon is still updated and the flag is still set.
            JSONNode result = JSON.Parse(www.text)["result"];
            for (int i = 0; result != null && i < result.Count; i++)
            {
                GameItem item = new GameItem();
                item.id = result[i]["id"].AsInt;
                item.title = result[i]["title"];
                item.uri = result[i]["uri"];
                item.imageUrl = result[i]["imageUrl"];
                // An adsType number that matches none of the four cases still goes into lstItems,
                // but into no per-format list.
                item.adsType = (AdConfig.AdFormat)result[i]["adsType"].AsInt;
                ZALDATOData.lstItems.Add(item);
                switch (item.adsType)
                {
                    case AdConfig.AdFormat.ICON:
                        ZALDATOData.lstIcon.Add(item);
                        break;
                    case AdConfig.AdFormat.MOREGAME:
                        ZALDATOData.lstMoreGame.Add(item);
                        break;
                    case AdConfig.AdFormat.BANNER:
                        ZALDATOData.lstBanner.Add(item);
                        break;
                    case AdConfig.AdFormat.INTERESTITIAL:
                        ZALDATOData.lstInter.Add(item);
                        break;
                }
            }
            // Counts the whole icon list, including items kept from earlier loads.
            ZALDATOData.totalIcon = ZALDATOData.lstIcon.Count;
            adListDone = true;
        }

        /// <summary>
        /// Loads the item images (from the cache, or downloads them) once the ad list is in.
        /// </summary>
        private void LoadImgCache()
        {
            // StartCoroutine gets the wrapper, which builds ImageCacheBody on its first MoveNext.
            StartCoroutine(new ImageCacheLoader { Owner = this });
        }

        /// <summary>
        /// Raises acCheckUpdate when the ad SDK reports a newer version of the game.
        /// </summary>
        private IEnumerator CheckUpdateBody()
        {
            // Polls once a frame until ZALDATOScripts sets THIS, then subscribes and ends. There
            // is no timeout.
            while (ZALDATOScripts.THIS == null)
                yield return null;
            ZALDATOScripts.THIS.BannerEvent += RaiseCheckUpdateIfSet;
        }

        private void RaiseCheckUpdateIfSet()
        {
            // The event is passed on only when something listens to acCheckUpdate.
            if (acCheckUpdate != null)
                RaiseCheckUpdateOnReady();
        }

        private IEnumerator ImageCacheBody()
        {
            // Waits with no timeout until LoadAdList is done, so the image download sees the
            // finished lists.
            while (!adListDone)
                yield return null;
            // Yielding an IEnumerator makes Unity run GetMoreAppImage as a nested coroutine and
            // resume here when it ends.
            yield return GetMoreAppImage();
        }

        private sealed class InitAdsCoroutine : LazyRoutine
        {
            internal ZALDATOInitAds Owner;

            /// <summary>
            /// Owner must be set before the first MoveNext, because Create dereferences it only
            /// then.
            /// </summary>
            protected override IEnumerator Create()
            {
                return Owner.InitAdsRoutine();
            }
        }

        private sealed class CheckUpdateRoutine : LazyRoutine
        {
            internal ZALDATOInitAds Owner;

            protected override IEnumerator Create()
            {
                return Owner.CheckUpdateBody();
            }
        }

        private sealed class ImageCacheLoader : LazyRoutine
        {
            internal ZALDATOInitAds Owner;

            protected override IEnumerator Create()
            {
                return Owner.ImageCacheBody();
            }
        }

        /// <summary>
        /// Downloads the images of the given items (LoadGameIconsCached of the running initializer).
        /// </summary>
        private sealed class ImageCacheIterator : LazyRoutine
        {
            internal List<GameItem> Items;

            protected override IEnumerator Create()
            {
                // The initializer is looked up on the first MoveNext, not when the wrapper is
                // made. With none in the scene, an empty enumerator ends the coroutine at once.
                ZALDATOInitAds owner = FindObjectOfType<ZALDATOInitAds>();
                return owner != null ? owner.LoadGameIconsCached(Items) : ((IEnumerable)new object[0]).GetEnumerator();
            }
        }
    }

    /// <summary>
    /// Runs an iterator made on first MoveNext (the routines of ZALDATOInitAds and ZALDATOScripts).
    /// </summary>
    internal abstract class LazyRoutine : IEnumerator
    {
        /// <summary>
        /// Null until the first MoveNext, and again after Reset.
        /// </summary>
        private IEnumerator inner;

        protected abstract IEnumerator Create();

        public object Current
        {
            // Null before the first MoveNext, since nothing has run yet.
            get { return inner != null ? inner.Current : null; }
        }

        public bool MoveNext()
        {
            if (inner == null)
                inner = Create();
            return inner.MoveNext();
        }

        public void Reset()
        {
            // Drops the iterator rather than resetting it, so the next MoveNext calls Create again
            // and starts a fresh run.
            inner = null;
        }
    }
}
