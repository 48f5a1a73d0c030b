/*
 * Decides whether the machine is inside the internal network, outside it, or cut off, by probing
 * URLs over HTTP. DetectNetworkContext resets the stored context to Unknown. Unless told to skip,
 * it first probes the portal address, which is skipped when ModCommon.ForceExternalContext is set,
 * and then probes the update-info URL if the context is still Unknown. GetLoginContext treats any
 * non-empty reply as reachable. Only the portal probe resolves addresses to tell Internal from
 * External.
 */
using System;
using System.Linq;
using GaldaLor.Synergy.Common.Model;
using System.Net;
using GaldaLor.Synergy.BootStrap;

namespace GaldaLor.Synergy.Common.Providers
{
  public class SynergyNetworkContextProvider : IProvideNetworkContextDetection
  {
    private InteractiveLoginResult.LoginContext networkContext;

    public SynergyNetworkContextProvider()
    {
      networkContext = InteractiveLoginResult.LoginContext.Unknown;
    }

    #region IProvideNetworkContextDetection Members

    /// <summary>
    /// With skipNetworkCheck set, no request is made and Unknown is returned, because the field is
    /// reset first.
    /// </summary>
    public InteractiveLoginResult.LoginContext DetectNetworkContext(bool skipNetworkCheck = false)
    {
      networkContext = InteractiveLoginResult.LoginContext.Unknown;
      if (!skipNetworkCheck)
      {
        if (!ModCommon.ForceExternalContext)
        {
          var ntapNetworkContext = GetLoginContext("http://portal.example/");
          networkContext = ntapNetworkContext;
        }

        if (networkContext == InteractiveLoginResult.LoginContext.Unknown)
        {
          var synUpdateInfoNetworkContext = GetLoginContext(UpdateUtil.UrlSynergyUpdateInfo);
          networkContext = synUpdateInfoNetworkContext;
        }
      }
      return networkContext;
    }
    #endregion IProvideNetworkContextDetection Members

    #region Utility methods
    private InteractiveLoginResult.LoginContext GetLoginContext(string url)
    {
      string getResponse = GetHTTPResponse(url);
      if (!string.IsNullOrEmpty(getResponse) && getResponse.Length > 0)
      {
        // compare input url with portal url to validate network properly
        if (string.Compare(url, "http://portal.example/") == 0)
        {
          // get host address from url and resolve it to ip addresses
          var dnsHostEntry = InternetUtil.Instance.CreateHttpRequest(url, "get").Host;
          // The host is taken from a request object built for the portal URL and then resolved
          // through DNS.
          IPAddress[] ipv4Addresses = Dns.GetHostAddresses(dnsHostEntry);

          // determine if internal or external based on resolved host ip address
          foreach (IPAddress ipAddress in ipv4Addresses)
          {
            if (ipAddress.GetAddressBytes()[0] != 10)
            {
              return InteractiveLoginResult.LoginContext.External;
            }
          }
          return InteractiveLoginResult.LoginContext.Internal;
        }
        // Any URL other than the portal counts as External as soon as it answers.
        return InteractiveLoginResult.LoginContext.External;
      }
      else
      {
        Trace("LoginContext.Unknown");
        return InteractiveLoginResult.LoginContext.Unknown;
      }
    }

    private string GetHTTPResponse(string url)
    {
      InternetUtil intUtil = InternetUtil.Instance;
      // The session cookie is sent with the probe only over HTTPS.
      Cookie cookie = url.StartsWith("https://", StringComparison.OrdinalIgnoreCase) ? SynergyUserCredentials.Instance.UserInfo.SessionCookie : null;
      object response = intUtil.GetHttpResponse(url, cookie);
      // A null response becomes the empty string, which GetLoginContext maps to Unknown.
      return response != null ? response.ToString() : String.Empty;
    }
    #endregion Utility methods

    private void Trace(string data)
    {
      Tracing.Instance.Trace(data, "GaldaLor.Synergy.Common.Providers.SynergyNetworkContextProvider", Tracing.TraceLevel.ALL);
    }
  }
}
