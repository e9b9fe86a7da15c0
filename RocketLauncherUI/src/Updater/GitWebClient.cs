using System.Net;
using System.Net.Cache;

namespace RocketLauncher.UI.Updater
{
    public static class GitWebClient
    {
        /// <summary>
        /// A new WebClient for the update server. Caching is off, because the updater compares
        /// a hash of the index with the last one applied and a cached copy would hide new
        /// updates. The caller disposes the client.
        /// </summary>
        public static WebClient getNewWebClient()
        {
            WebClient client = new WebClient();
            client.CachePolicy = new RequestCachePolicy(RequestCacheLevel.NoCacheNoStore);
            return client;
        }
    }
}
