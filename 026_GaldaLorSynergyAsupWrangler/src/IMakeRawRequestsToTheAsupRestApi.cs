/*
 * Gets raw REST response strings, either from a path or from a format string with arguments,
 * through a replaceable string downloader.
 */
using GaldaLor.Synergy.Asup.Fetch;

namespace GaldaLor.Synergy.Asup.Wrangler
{
    public interface IMakeRawRequestsToTheAsupRestApi
    {
        string GetRawResponse(string requestPath);
        string GetRawResponse(string fmt, params object[] args);
        IDownloadStrings StringDownloader { get; set; }
    }
}
