/*
 * Sends GET-style string downloads to the system search REST API. The constructor reads the
 * "Importer"/"Server" setting and picks a base URL from it. The constructor also sets up a caching
 * downloader that revalidates each request. GetRawResponse joins the base URL and a request path
 * with a slash and returns the response text.
 */
using System;
using System.Net.Cache;
using GaldaLor.Synergy.Asup.Fetch;
using GaldaLor.Synergy.Common;

namespace GaldaLor.Synergy.Asup.Wrangler
{
    public class MakesRawRequestsToTheAsupRestApi : IMakeRawRequestsToTheAsupRestApi
    {
        private const string Staging = "staging";
        private const string Production = "production";
        public const string StagingAsupRestApiBaseUrl = "http://asupnode-dev.example:3023";
        public const string ProductionAsupRestApiBaseUrl = "http://asupnode-prd.example:3023";
        public MakesRawRequestsToTheAsupRestApi()
        {
            var settings = SynergySettings.Instance;
            // Any configured value other than exactly "production" (case-sensitive) or a URL
            // selects the staging server.
            var AsupNodeAPIServer = settings.GetValue("Importer", "Server", Production);
            StringDownloader = new BasicCachingStringDownloader();
            // Revalidate lets the cache serve a stored copy only after the server confirms it is
            // still current.
            StringDownloader.CachePolicy = new RequestCachePolicy(RequestCacheLevel.Revalidate);
            if (Production.Equals(AsupNodeAPIServer))
            {
                AsupRestApiBaseUrl = ProductionAsupRestApiBaseUrl;
            }
            // A URL names the server itself, e.g. "http://127.0.0.1:3023" for a stand-in on this
            // machine.
            else if (AsupNodeAPIServer.StartsWith("http://") || AsupNodeAPIServer.StartsWith("https://"))
            {
                // Trailing slashes are removed so that joining with "/" does not produce a double
                // slash.
                AsupRestApiBaseUrl = AsupNodeAPIServer.TrimEnd('/');
            }
            else
            {
                AsupRestApiBaseUrl = StagingAsupRestApiBaseUrl;
            }
        }
        public string AsupRestApiBaseUrl { get; set; }
        public IDownloadStrings StringDownloader { get; set; }
        public string GetRawResponse(string requestPath)
        {
            var url = string.Format("{0}/{1}", AsupRestApiBaseUrl, requestPath);
            var rawResponse = StringDownloader.DownloadString(url);
            return rawResponse;
        }
        public string GetRawResponse(string fmt, params object[] args)
        {
            var result = GetRawResponse(string.Format(fmt, args));
            return result;
        }
    }
}
