/*
 * Packs the encrypted metrics log file into an XML message, together with the user's login,
 * framework version, developer flag, session cookie and authentication server mode, and posts it
 * over HTTP. The message is built once in the constructor and kept in Data, so every PostData call
 * sends that same snapshot. PostData picks a URL, sends the UTF-8 bytes and parses the reply into
 * a SynergyMetricsResponse. When a SynergyMetricsLog is passed in, the outcome is written back to
 * it: success clears the log, adds a code 5 record and saves the reply, while failure adds a code
 * 6 record carrying the reply's status.
 */
using System;
using System.Text;
using System.Net;
using System.Security;
using System.Web;
using GaldaLor.Synergy.BootStrap;
using GaldaLor.Synergy.Common;

namespace GaldaLor.Synergy.Metrics
{
    public class SynergyMetricsPost
    {
        private const string SynergyWebLocalUrl = "http://localhost/PostMetrics/PostMetrics.ashx";
        /// <summary>
        /// Both server URLs are built once per instance, from the framework's web IP, when the
        /// object is created.
        /// </summary>
        private string synergyWebPdbUrl = String.Format("http://{0}/PostHolaMetrics2/PostMetrics.ashx", FrameworkUtil.Instance.SynergyWebIp);
        private string synergyWebProductionUrl = String.Format("http://{0}/PostMetrics/PostMetrics.ashx", FrameworkUtil.Instance.SynergyWebIp);

        private string DefaultUrl
        {
            // Staging and test settings go to the PostHolaMetrics2 handler and anything else goes
            // to the production handler; this is read on every call, so a settings change affects
            // later posts.
            get { return (SynergySettings.Instance.IsStaging() || SynergySettings.Instance.IsTest()) ? synergyWebPdbUrl : synergyWebProductionUrl; }
        }

        private readonly string data;

        /// <summary>
        /// True only when the log file was encrypted into the payload; PostData uses it to decide
        /// whether clearing the log loses anything unsent.
        /// </summary>
        private readonly bool metricsEncrypted;

        /// <summary>
        /// Holds the last reply that parsed with a valid hash, and null until then.
        /// </summary>
        private SynergyMetricsResponse smrResponse;

        public SynergyMetricsPost()
        {
            string ActivationKey = string.Empty;

            Trace(string.Format( "SynergyMetricsPost {0}", SynergyMetricsLog.Instance.FileName));

            // read metrics file
            // convert to byte[]
            // encrypt data
            String encryptedMetricsData = null;
            // An encryption failure is traced and swallowed: the constructor still finishes,
            // encryptedMetricsData stays null and metricsEncrypted stays false.
            try
            {
                encryptedMetricsData = Crypto.Instance.EncryptFileForMCL(SynergyMetricsLog.Instance.FileName);
                metricsEncrypted = true;
            }
            catch(Exception exc)
            {
                String innerexc = (exc.InnerException != null) ? String.Format("InnerException: {0} {1} {2}", exc.InnerException, exc.InnerException.Message, exc.InnerException.StackTrace) : "null";
                Trace(String.Format("Failed to encrypt metrics file {0} {1} \ncaused by {2}", exc.Message, exc.StackTrace, innerexc));
            }

            Cookie cookie = SynergyUserCredentials.Instance.UserInfo.SessionCookie;

            // build xml
            //   ApplicationVersion
            //   UserName
            //   ActivationKey
            //   Data
            //   LoginName
            //   LoginCookie
            StringBuilder buf = new StringBuilder();
            buf.AppendLine("<SynergyMetricsPost>");
            buf.AppendFormat("<ApplicationVersion>{0}</ApplicationVersion>{1}", AssemblyUtil.Instance.GetSynergyFrameworkVersion().ToString(), "\r\n");
            // SecurityElement.Escape turns characters such as < and & into XML entities, so a
            // login cannot break the element structure.
            buf.AppendFormat("<UserName>{0}</UserName>{1}", SecurityElement.Escape(SynergyUserCredentials.Instance.UserInfo.Login), "\r\n");
            buf.AppendFormat("<DeveloperMode>{0}</DeveloperMode>{1}", ModCommon.DeveloperFlag.ToString(), "\r\n");
            buf.AppendFormat("<ActivationKey>{0}</ActivationKey>{1}", ActivationKey, "\r\n");
            // The encrypted text is URL-encoded rather than escaped; encoding turns < and & into
            // percent codes, so the result is also legal element text.
            buf.AppendFormat("<Metrics>{0}</Metrics>{1}", HttpUtility.UrlEncode(encryptedMetricsData), "\r\n");
            buf.AppendFormat("<LoginName>{0}</LoginName>{1}", SecurityElement.Escape(SynergyUserCredentials.Instance.UserInfo.Login), "\r\n");
            if (SynergyUserCredentials.Instance.UserInfo.SessionCookie != null)
            {
                buf.AppendLine("<LoginCookie>");
                buf.AppendFormat("<Name>{0}</Name>{1}", SecurityElement.Escape(cookie.Name), "\r\n");
                buf.AppendFormat("<Value>{0}</Value>{1}", SecurityElement.Escape(cookie.Value), "\r\n");
                buf.AppendFormat("<Path>{0}</Path>{1}", SecurityElement.Escape(cookie.Path), "\r\n");
                buf.AppendFormat("<Domain>{0}</Domain>{1}", SecurityElement.Escape(cookie.Domain), "\r\n");
                buf.AppendLine("</LoginCookie>");
            }
            buf.AppendFormat("<{0}>{1}</{0}>{2}", "TargetServerMode", SynergySettings.Instance.GetAuthenticationServerMode(), "\r\n");
            buf.AppendLine("</SynergyMetricsPost>");
            data = buf.ToString();
        }

        public string Data
        {
            get { return data; }
        }

        public SynergyMetricsResponse Response
        {
            get { return smrResponse; }
        }

        public bool PostData(SynergyMetricsLog metricsLog = null)
        {
            return PostData(metricsLog, null);
        }

        public bool PostData(string url)
        {
            return PostData(null, url);
        }

        public bool PostData(SynergyMetricsLog metricsLog, string url)
        {
            bool success = false;

            if (url == null)
            {
                url = this.DefaultUrl;
            }

            Trace(string.Format( "PostData to {0}", url));

            try
            {
                InternetUtil iu = InternetUtil.Instance;
                // The length passed on is the UTF-8 byte count, not the string length; an "é" in a
                // login counts as two bytes.
                byte[] dataBytes = UTF8Encoding.UTF8.GetBytes(data);
                int dataLength = dataBytes.Length;

                HttpWebRequest webRequest = iu.CreateHttpPostRequest(url, dataLength);
                // DefaultCredentials supplies the Windows credentials of the current security
                // context, for servers that ask for integrated authentication.
                webRequest.Credentials = CredentialCache.DefaultCredentials;
                webRequest.ContentType = "text/xml; charset=utf-8"; // don't know otherwise

                if (SynergyUserCredentials.Instance.UserInfo.SessionCookie != null)
                {
                    webRequest.CookieContainer.Add(SynergyUserCredentials.Instance.UserInfo.SessionCookie);
                }

                string postResults = string.Empty;
                Trace(string.Format( "PostHttpData {0} bytes", dataLength));
                // Closed once read, so that the post does not hold one of the host's connections.
                using (HttpWebResponse webResponse = iu.PostHttpData(webRequest, dataBytes, ref postResults))
                if (webResponse != null && !string.IsNullOrEmpty(postResults))
                {
                    smrResponse = SynergyMetricsResponse.CreateFromString(postResults);
                    Trace(string.Format("SynergyMetricsResponse {0}", postResults));
                    // A reply without a valid hash gives no response and counts as a failed post.
                    success = smrResponse != null;
                }
                else
                {
                    Trace(string.Format("PostHttpData no response {0}", webResponse));
                }
            }
            catch (Exception exc)
            {
                // Any exception, from building the request to parsing the reply, leaves success
                // false and falls through to the failure logging below.
                Trace(string.Format("PostData Exception {0}", exc));
                // caller will view success == false
            }


            // log success or failure
            if (metricsLog != null)
            {
                if (success)
                {
                    Trace("MetricsPostSucceeded");
                    // The log is cleared only when its records actually went out encrypted; a post
                    // made after a failed encryption carries none of them, so they stay for the
                    // next try.
                    if (metricsEncrypted)
                    {
                        metricsLog.ClearLog();
                    }
                    // Written after ClearLog, so the fresh log file starts with this success
                    // record.
                    metricsLog.Log("com.galdalor.pelnevan.synergy.SynergyApp", 5);

                    if (smrResponse != null)
                    {
                        try
                        {
                            // A failure to save the reply is only traced and does not turn the
                            // post into a failure.
                            smrResponse.SaveToDefaultFile();
                        }
                        catch (Exception exc)
                        {
                            Trace(string.Format("SaveToDefaultFile Exception {0}", exc));
                        }
                    }
                }
                else
                {
                    string subCodeData = string.Empty;
                    if (smrResponse != null)
                    {
                        // addedd to diagnose stubborn problem posting metrics. No customer data, not a privacy issue.
                        subCodeData = string.Format("{0} | {1}", smrResponse.StatusCode, smrResponse.StatusMessage);
                        Trace(string.Format("MetricsPostFailed {0} {1}", smrResponse.StatusCode, smrResponse.StatusMessage));
                    }
                    else
                    {
                        Trace("MetricsPostFailed");
                    }

                    metricsLog.Log("com.galdalor.pelnevan.synergy.SynergyApp", 6, 0, subCodeData);
                }
            }

            return success;
        }

        private static void Trace(string data)
        {
            Tracing.Instance.Trace(data, "GaldaLor.Synergy.Metrics.SynergyMetricsPost", Tracing.TraceLevel.Verbose);
        }
    }
}
