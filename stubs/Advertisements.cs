// Stand-in for the engine's ad network (UnityEngine.Advertisements): no ads are fetched. A placement
// is ready a second (unscaled) after it is loaded and until it is shown; showing prints what is shown
// with the consent metadata it was given, and a shown ad answers Finished when it ends a second later.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public class MetaData
    {
        public readonly string category;
        internal readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public MetaData(string category) { this.category = category; }
        public void Set(string key, object value) => values[key] = value;
    }

    public static class Advertisement
    {
        static readonly Dictionary<string, float> loadedAt = new Dictionary<string, float>();
        static string metaData = "";
        static bool initialized;

        public static void Initialize(string gameId, bool testMode = false)
        {
            initialized = true;
            Console.WriteLine("[Ads] initialized " + gameId);
        }

        public static void SetMetaData(MetaData data) => metaData = string.Join(" ", data.values.Select(v => data.category + "." + v.Key + "=" + v.Value));

        public static void Load(string placementId)
        {
            if (initialized) loadedAt[placementId] = Time.unscaledTime;
        }

        public static bool IsReady(string placementId) => loadedAt.TryGetValue(placementId, out float t) && Time.unscaledTime - t >= 1;

        public static void Show(string placementId, ShowOptions showOptions)
        {
            bool ready = IsReady(placementId);
            loadedAt.Remove(placementId);
            Console.WriteLine("[Ads] " + placementId + (ready ? " shown (" + metaData + ")" : " not ready"));
            Host.After(ready ? 1 : 0, () => showOptions?.resultCallback?.Invoke(ready ? ShowResult.Finished : ShowResult.Failed));
        }

        public static class Banner
        {
            static string placement;
            public static bool isLoaded => placement != null && IsReady(placement);

            public static void Load(string placementId)
            {
                placement = placementId;
                Advertisement.Load(placementId);
            }

            public static void Show(string placementId) => Console.WriteLine("[Ads] " + placementId + " shown (" + metaData + ")");

            public static void Hide(bool destroy = false)
            {
                if (destroy) placement = null;
                Console.WriteLine("[Ads] banner hidden");
            }
        }
    }
}
