/*
 * Downloads a URL's text and lets callers set the request cache policy.
 */
using System.Net.Cache;

namespace GaldaLor.Synergy.Asup.Fetch
{
    public interface IDownloadStrings
    {
        RequestCachePolicy CachePolicy { get; set; }
        string DownloadString(string url);
    }
}
