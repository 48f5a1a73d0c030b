/*
 * Wraps HttpWebRequest and HttpWebResponse work for the rest of the program. A lazily created
 * single instance builds each request with default credentials, a user agent carrying the
 * framework version, no automatic redirects and its own cookie container, then sends a GET or POST
 * and reads the body. Certificate checks go through the process-wide ServicePointManager callback.
 * The Instance getter installs that callback on every read, and GetHttpResponse swaps one in and
 * back around each call, so these settings reach every HTTPS call in the process. Cookie helpers
 * turn Set-Cookie header text into Cookie objects and push a cookie into the WinINet store used by
 * the browser control.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Runtime.InteropServices;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace GaldaLor.Synergy.Common
{
    /// <summary>
    /// Helper methods for doing low-level Internet-related tasks.
    /// </summary>
    public class InternetUtil
    {    
        /// <summary>
        /// DLL Import for the wininet to set an "internet cookie". This is the 
        /// mechanism by which the SM_USER attrubute is connveyed to the webbrowser 
        /// control this allows Ajax JS to be authentication enabled.
        /// </summary>
        [DllImport("wininet.dll", EntryPoint = "InternetSetCookie")]
        static extern bool InternetSetCookie(string userName, string cookieName, string cookieData);

        /// <summary>
        /// A field initializer runs inside the constructor. The Instance getter installs
        /// ValidateServerCertficate just before it first constructs the object, so unless something
        /// replaces the callback in between, this captures that same callback. RestoreHttpsCallback
        /// puts back whatever was captured here.
        /// </summary>
        private RemoteCertificateValidationCallback origHttpsCallback = ServicePointManager.ServerCertificateValidationCallback;

        private static InternetUtil instance = null;
        private static object objLock = new object();

        /// <summary>
        /// The global validation callback is reassigned on every read and outside the lock, so a
        /// callback set by any other code is replaced whenever Instance is touched. The lock only
        /// guards the one-time creation, so every caller gets the same object.
        /// </summary>
        public static InternetUtil Instance
        {
            get
            {
                // Install the server certificate validation callback for webservice calls
                ServicePointManager.ServerCertificateValidationCallback = ValidateServerCertficate;
      
                lock (objLock)
                {
                    if (instance == null)
                        instance = new InternetUtil();
                }

                return instance;
            }
        }

        /// <summary>
        /// Validates the server certificate, accepting it only when there are no SSL policy errors.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="cert"></param>
        /// <param name="chain"></param>
        /// <param name="sslPolicyErrors"></param>
        /// <returns></returns>
        private static bool ValidateServerCertficate(object sender, X509Certificate cert, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            // A name mismatch, an untrusted chain or a missing certificate makes the flags
            // non-zero, and the connection is then refused.
            return sslPolicyErrors == SslPolicyErrors.None;
        }

        private InternetUtil()
        {
        }

        /// <summary>
        /// A general purpose method for being able to obtain an HttpWebResponse
        /// without having to like worry about WebExceptions
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public object GetHttpWebResponse(HttpWebRequest request)
        {
            // Callers cast the returned object back to HttpWebResponse. A normal reply returns
            // that response. An HTTP error status such as 404 arrives as a WebException that
            // carries the response, and that response is returned so callers can still read its
            // status code and body. Failures with no reply at all, such as a DNS failure, a
            // timeout or a refused connection, leave ex.Response null. Any other exception is
            // swallowed. In all of those cases, and for a null request, the result is null.
            HttpWebResponse configDataResponse = null;

            if (request != null)
            {
                try
                {
                    configDataResponse = (HttpWebResponse)request.GetResponse();
                }
                catch (WebException ex)
                {
                    // When a WebException is thrown, we can still access the HttpWebResponse through the Response property.
                    configDataResponse = (HttpWebResponse)ex.Response;
                }
                catch
                {

                }
            }

            return configDataResponse;
        }

        public string AddTrailingSlashToUrl(string url)
        {
            if (!String.IsNullOrEmpty(url) && !url.EndsWith("/"))
                return string.Format("{0}/", url);

            return url;
        }
        
        public bool SetWebBrowserControlCookie(string url, string name, string data)
        {
            // Calls WinINet directly, so the cookie goes into the per-user store shared with the
            // WebBrowser control and not into any CookieContainer. The first argument is the URL
            // the cookie applies to, and the result is the native success flag.
            return InternetSetCookie(url, name, data);
        }

        /// <summary>
        /// Ensures that an SSL certificate validation callback gets installed
        /// before making an Https call that might require it.
        /// </summary>
        /// <param name="newCallback"></param>
        public void SetHttpsCallback(RemoteCertificateValidationCallback newCallback = null)
        {
            // With no callback given, DummyServerCertificateValidationCallback is installed; it
            // also accepts only certificates with no policy errors. The setting is global and
            // stays in force until RestoreHttpsCallback or another assignment replaces it.
            if (newCallback == null)
            {
                ServicePointManager.ServerCertificateValidationCallback = DummyServerCertificateValidationCallback;
            }
            else
                ServicePointManager.ServerCertificateValidationCallback = newCallback;
        }
        public void RestoreHttpsCallback()
        {
            // Puts back the callback captured when the single instance was built, not whatever was
            // installed just before SetHttpsCallback.
            ServicePointManager.ServerCertificateValidationCallback = origHttpsCallback;
        }

        /// <summary>
        /// A generic way of making an HttpPost.
        /// The contentType is typically "application/x-www-form-urlencoded".
        /// </summary>
        /// <param name="url"></param>
        /// <param name="contentType"></param>
        /// <param name="contentLength"></param>
        /// <returns></returns>
        public HttpWebRequest CreateHttpPostRequest(string url, string contentType, int contentLength)
        {
            // ContentLength must equal the number of bytes later written to the request stream;
            // writing more or fewer makes the upload fail with an exception.
            HttpWebRequest request = this.CreateHttpRequest(url, "POST");

            request.ContentLength = contentLength;
            request.ContentType = contentType;

            return request;
        }

        /// <summary>
        /// A generic way of making an HttpPost.
        /// The contentType is forced to "application/x-www-form-urlencoded".
        /// </summary>
        /// <param name="url"></param>
        /// <param name="contentLength"></param>
        /// <returns></returns>
        public HttpWebRequest CreateHttpPostRequest(string url, int contentLength)
        {
            // Same as the three-argument overload, but the content type is always form-encoded.
            HttpWebRequest request = this.CreateHttpRequest(url, "POST");

            request.ContentLength = contentLength;
            request.ContentType = "application/x-www-form-urlencoded";

            return request;
        }

        /// <summary>
        /// When you want to make an HTTP POST, here's how to do it.
        /// </summary>
        /// <param name="request"></param>
        /// <param name="byteData"></param>
        /// <param name="response"></param>
        /// <returns></returns>
        public HttpWebResponse PostHttpData(HttpWebRequest request, byte[] byteData, ref string response)
        {
            // All three arguments must be non-null; otherwise nothing is sent and null is
            // returned, so callers pass an empty string to receive the body. The whole buffer is
            // written and the request stream is closed, which completes the upload before the
            // reply is fetched. The reply comes through GetHttpWebResponse, so error statuses
            // still yield a response whose body lands in response. When there is no reply,
            // response keeps its previous value.
            HttpWebResponse configDataResponse = null;

            if ((request != null) && (byteData != null) && (response != null))
            {
                using (Stream stream = request.GetRequestStream())
                {
                    int length = byteData.Length;
                    stream.Write(byteData, 0, length);
                    stream.Close();
                }

                configDataResponse = (HttpWebResponse)this.GetHttpWebResponse(request);

                if (configDataResponse != null)
                {
                    // The body is read for any status, including errors. The returned response is
                    // not closed here, so the caller must close it.
                    StreamReader reader = new StreamReader(configDataResponse.GetResponseStream());
                    response = reader.ReadToEnd();
                }
            }

            return configDataResponse;
        }

        /// <summary>
        /// Create an HttpWebRequest, using the stipulated url and HTTP method,
        /// with Default Credentials and a UserAgent string that includes version information.
        /// </summary>
        /// <param name="url"></param>
        /// <param name="method"></param>
        /// <returns></returns>
        public HttpWebRequest CreateHttpRequest(string url, string method)
        {
            // Passing string.Empty means no extra header is added.
            return CreateHttpRequest(url, method, string.Empty);
        }

        /// <summary>
        /// Create an HttpWebRequest, using the stipulated url and HTTP method,
        /// with Default Credentials and a UserAgent string that includes version information.
        /// </summary>
        /// <param name="url"></param>
        /// <param name="method"></param>
        /// <returns></returns>
        public HttpWebRequest CreateHttpRequest(string url, string method, string addHeader)
        {
            // WebRequest.Create picks the request type from the URL scheme. The cast expects http
            // or https; other schemes fail the cast, and a malformed URL throws before any of the
            // setup below.
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);

            string synergyVerNumber = string.Empty;

            // If the version lookup throws for any reason, the version stays empty: the user agent
            // then carries a blank version slot, and the request is still built.
            try
            {
                synergyVerNumber = BootStrap.AssemblyUtil.Instance.GetSynergyFrameworkVersion().ToString();
            }
            catch
            {
                synergyVerNumber = string.Empty;
            }


            request.Method = method;
            request.Credentials = CredentialCache.DefaultCredentials;
            request.UserAgent = string.Format("Mozilla/4.0 (compatible; GaldaLor Synergy {0})", synergyVerNumber);
            // Redirect replies are handed back as 3xx responses and are not followed. For example,
            // a 302 reaches GetHttpResponse as a response whose status is not OK, so that method
            // returns null.
            request.AllowAutoRedirect = false;
            // A container must exist for added cookies to be sent and for response cookies to be
            // recorded; GetHttpResponse adds to it directly and would fail without one. Each
            // request gets a new container, so no cookies carry over between requests.
            request.CookieContainer = new CookieContainer();

            // The whole string goes to WebHeaderCollection.Add, so it must be in "Name: value"
            // form. Restricted headers such as User-Agent are rejected by that call with an
            // exception.
            if( addHeader != string.Empty )
            {
                request.Headers.Add(addHeader);
            }
               

            return request;
        }

        /// <summary>
        /// Make an HttpWebRequest for the indicated url (using the GET method),
        /// get the response, and if it's valid, return the response content as a string.  
        /// A cookie can be added to the request to enhance access permission.
        /// </summary>
        /// <param name="url"></param>
        /// <param name="cookie"></param>
        /// <returns></returns>
        public object GetHttpResponse(string url, Cookie cookie)
        {
            return GetHttpResponse(url, cookie, string.Empty);
        }


        /// <summary>
        /// Make an HttpWebRequest for the indicated url (using the GET method),
        /// get the response, and if it's valid, return the response content as a string.  
        /// A cookie can be added to the request to enhance access permission.
        /// </summary>
        /// <param name="url"></param>
        /// <param name="cookie"></param>
        /// <returns></returns>
        public object GetHttpResponse(string url, Cookie cookie, string addHeader)
        {
            // The result is the body text only for a 200 OK status. Any other status gives null,
            // and so does a null response, since reading its stream throws into the catch. Any
            // other exception also gives null.
            string responseString = null;

            // Install the certificate validation callback for the duration of the call.
            SetHttpsCallback(null);

            try
            {
                HttpWebRequest request = CreateHttpRequest(url, "GET", addHeader);

                // The cookie goes into this request's own container and is sent only if its Domain
                // and Path match the URL. A cookie with an empty Domain makes Add throw, which the
                // catch turns into a null result.
                if (cookie != null)
                    request.CookieContainer.Add(cookie);

                using (HttpWebResponse configDataResponse = (HttpWebResponse)GetHttpWebResponse(request))
                {
                    // if the get request is successful, retrieve the stream response
                    using (StreamReader reader = new StreamReader(configDataResponse.GetResponseStream()))
                    {
                        // The body is read before the status check, so for example a 404 page is fully
                        // read and then discarded.
                        string responseText = reader.ReadToEnd();

                        if (configDataResponse.StatusCode == HttpStatusCode.OK)
                            responseString = responseText;
                    }
                }

            }
            catch
            {
                responseString = null;
            }

            // This runs after both the success path and the catch, because the catch swallows
            // every exception and nothing above returns early.
            RestoreHttpsCallback();

           return responseString;
        }

        /// <summary>
        /// Approves the server certificate only when there are no SSL policy errors.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="certificate"></param>
        /// <param name="chain"></param>
        /// <param name="sslPolicyErrors"></param>
        /// <returns></returns>
        bool DummyServerCertificateValidationCallback(Object sender, X509Certificate certificate, 
            X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            // Applies the same test as ValidateServerCertficate. It is an instance method, so
            // SetHttpsCallback installs it as a delegate bound to the single instance.
            return sslPolicyErrors == SslPolicyErrors.None;
        }

        /// <summary>
        /// Fill a Cookie with information extracted from a "Set-Cookie" header string...
        /// </summary>
        /// <param name="setCookieValue"></param>
        /// <returns></returns>
        public Cookie ParseCookieFromSetCookieHeader(string setCookieValue)
        {
            // Splits on ';', takes the first name=value pair as the cookie, and reads only path
            // and domain from the later pairs. Trace: "S=a=b; Path=/; domain=.x.com; secure" gives
            // name S and value "a=b", because the split limit of 2 keeps later '=' signs in the
            // value. Path becomes "/" through a case-insensitive match, and Domain becomes
            // ".x.com". "secure" is skipped because it has no '='. Attributes such as expires are
            // ignored. A null argument throws from Split.
            Cookie setCookie = new Cookie();    // An empty Cookie

            // Here's an example Set-Cookie header value...
            // "SMSESSION=<session token>; path=/; domain=.galdalor.com"

            char[] valueDelimiter = new char[] { ';' };

            // Crazy guessing the delimiters for name/value pairs
            // is the right thing to do. This should remain
            // flexible enough to avoid changes to the server
            // response without causing a .NET update.

            string[] pairs = setCookieValue.Split(valueDelimiter);

            for (int pairId = 0; pairId < pairs.Length; pairId++)
            {
                char[] pairDelimiter = new char[] {'='};

                string[] nameValue = pairs[pairId].Split(pairDelimiter, 2);

                if (nameValue.Length == 2)
                {
                    string name = nameValue[0].Trim();
                    string val = nameValue[1].Trim();

                    // If the first segment has no '=', the name and value stay at the Cookie
                    // defaults, but path and domain are still read from the later segments.
                    if (pairId == 0)
                    {
                        // The first pair is the name/value pair
                        // of the cookie. Extract it and set the
                        // CookieName and CookieValue properties.
                        setCookie.Name = name;
                        setCookie.Value = val;
                    }
                    else
                    {
                        // The header value is the name/value pair
                        // followed by a series of keyword/attribute
                        // settings.

                        if (StringComparer.InvariantCultureIgnoreCase.Compare(name, "path") == 0)
                        {
                            // "path" is one of the values we know about...
                            // Add it to the CookiePath property.
                            setCookie.Path = val;
                        }
                        else if (StringComparer.InvariantCultureIgnoreCase.Compare(name, "domain") == 0)
                        {
                            // "domain" is one of the values we know about...
                            // Add it to the CookieDomain property.
                            setCookie.Domain = val;
                        }
                    }
                }
            }

            // A cookie with no domain attribute gets the fixed domain below, so Domain is never
            // empty on return.
            if (string.IsNullOrEmpty(setCookie.Domain))
            {
                setCookie.Domain = ".galdalor.com";
            }

            return setCookie;
        }

        /// <summary>
        /// Extracts a Cookie from an HTTP response's headers.
        /// </summary>
        /// <param name="headers"></param>
        /// <param name="cookieName"></param>
        /// <returns></returns>
        public Cookie GetCookieFromResponseHeaders(WebHeaderCollection headers, string cookieName)
        {
            try
            {
                // WebHeaderCollection joins several Set-Cookie headers into one comma-separated
                // string, so splitting on ',' (keeping commas inside expires dates) gives one
                // header value per cookie, each parsed
                // separately. A missing header gives null, Split then throws, and the catch
                // returns null; a cookie that fails to parse is skipped.
                string connectCookieValue = headers[System.Net.HttpResponseHeader.SetCookie];

                char[] cookieSeparator = new char[] {','};
                string[] cookies = SplitSetCookieHeader(connectCookieValue, cookieSeparator);

                foreach (string cookieString in cookies)
                {
                    Cookie nextCookie;
                    try
                    {
                        nextCookie = ParseCookieFromSetCookieHeader(cookieString);
                    }
                    catch (CookieException)
                    {
                        continue;
                    }

                    // Names are compared case-insensitively and the first match wins; later
                    // cookies with the same name are ignored. Leading spaces left by the comma
                    // split are removed by the Trim in the parser.
                    if (0 == StringComparer.InvariantCultureIgnoreCase.Compare(cookieName, nextCookie.Name))
                    {
                        return nextCookie;
                    }
                }
            }
            catch
            {
            }

            return null;
        }

        private static string[] SplitSetCookieHeader(string headerValue, char[] separator)
        {
            List<string> cookies = new List<string>();
            foreach (string piece in headerValue.Split(separator))
            {
                if (cookies.Count > 0)
                {
                    string last = cookies[cookies.Count - 1];
                    string lastAttr = last.Substring(last.LastIndexOf(';') + 1).Trim();
                    if (lastAttr.StartsWith("expires=", StringComparison.OrdinalIgnoreCase) && lastAttr.IndexOf(',') < 0)
                    {
                        cookies[cookies.Count - 1] = last + "," + piece;
                        continue;
                    }
                }
                cookies.Add(piece);
            }
            return cookies.ToArray();
        }
    }
}
