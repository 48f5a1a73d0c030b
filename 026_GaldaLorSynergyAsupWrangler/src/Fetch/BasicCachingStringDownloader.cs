using System.Collections.Generic;
using System.Net;
using System.Net.Cache;
using System.Text;

namespace GaldaLor.Synergy.Asup.Fetch
{
    /// <summary>
    /// Downloads text over HTTP as UTF-8 and keeps each answer by URL, so asking again for the
    /// same URL costs nothing.
    /// </summary>
    public class BasicCachingStringDownloader : IDownloadStrings
    {
        private readonly Dictionary<string, string> downloaded = new Dictionary<string, string>();

        public RequestCachePolicy CachePolicy { get; set; }

        public string DownloadString(string url)
        {
            lock (downloaded)
            {
                string content;
                if (downloaded.TryGetValue(url, out content))
                    return content;
            }

            using (var client = new WebClient { Encoding = Encoding.UTF8 })
            {
                if (CachePolicy != null)
                    client.CachePolicy = CachePolicy;
                var content = client.DownloadString(url);
                lock (downloaded)
                {
                    downloaded[url] = content;
                }
                return content;
            }
        }
    }
}
