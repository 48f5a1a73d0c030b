namespace GaldaLor.Synergy.Common
{
    using System;
    using System.IO;
    using System.Net;
    using System.Net.Security;
    using System.Security.Cryptography.X509Certificates;
    using System.Text.RegularExpressions;
    using System.Threading;
    using System.Runtime.InteropServices;
    using GaldaLor.Synergy.BootStrap;

    /// <summary>
    /// This class contains Internet utility methods.
    /// </summary>
    public class InternetUtil
    {
        #region DLL Functions

        /// <summary>
        /// The InternetSetCookie function creates a cookie whose name is cookieName and whose
        /// data is cookieData, and associates that cookie with the URL userName.
        /// </summary>
        /// <param name="userName">The URL to create the cookie.</param>
        /// <param name="cookieName">The name of the cookie.</param>
        /// <param name="cookieData">The data of the cookie.</param>
        /// <returns>Returns a Boolean value indicating success or failure.</returns>
        [DllImport("wininet.dll", EntryPoint = "InternetSetCookie")]
        private static extern Boolean InternetSetCookie(string userName, string cookieName, string cookieData);

        #endregion

        #region Initialization

        /// <summary>
        /// Reference to the singleton instance of this class.
        /// </summary>
        private static InternetUtil instance = null;

        /// <summary>
        /// Lock object for the Instance property.
        /// </summary>
        private static object objLock = new object();

        /// <summary>
        /// The certificate validation callback that was active when this instance was created.
        /// </summary>
        private RemoteCertificateValidationCallback origHttpsCallback;

        /// <summary>
        /// Get the singleton instance of this class.
        /// </summary>
        public static InternetUtil Instance
        {
            // The global callback is assigned on every access, before the lock, so each read of
            // Instance replaces whatever callback another caller installed with
            // ValidateServerCertficate.
            get
            {
                // Initialize the server certificate validation callback for this application
                ServicePointManager.ServerCertificateValidationCallback = ValidateServerCertficate;
                // The lock makes sure only one instance is ever created when several threads read
                // Instance at the same time.
                lock (objLock)
                {
                    if (instance == null)
                        instance = new InternetUtil();
                }

                // The return sits outside the lock; once instance is set it is never reassigned,
                // so the read is stable.
                return instance;
            }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Private constructor.
        /// </summary>
        private InternetUtil()
        {
            // This runs inside the Instance getter, after the global callback was set, so the
            // saved callback is always ValidateServerCertficate. RestoreHttpsCallback puts that
            // callback back.
            this.origHttpsCallback = ServicePointManager.ServerCertificateValidationCallback;
        }

        /// <summary>
        /// Validates the server certificate.
        /// </summary>
        /// <param name="sender">(not used)</param>
        /// <param name="cert">(not used)</param>
        /// <param name="chain">(not used)</param>
        /// <param name="sslPolicyErrors">The policy errors found for the certificate.</param>
        /// <returns>True if the certificate has no policy errors.</returns>
        private static bool ValidateServerCertficate(
            object sender,
            X509Certificate cert,
            X509Chain chain,
            SslPolicyErrors sslPolicyErrors)
        {
            // A certificate is accepted only when the framework found no name, chain or
            // availability errors. Any error flag rejects the connection.
            return sslPolicyErrors == SslPolicyErrors.None;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Gets the HttpWebResponse ignoring errors.
        /// </summary>
        /// <param name="request">The HttpWebRequest.</param>
        /// <returns>Accepts an HttpWebRequest and returns an HttpWebResponse. The logic traps web exceptions 
        /// and returns the HttpWebResponse response of the web exception. This allows users to process web 
        /// responses that do not return a 200 status code.  This method was created after the accidental 
        /// discovery that web responses with a non 200 status code trigger WebException rather than a 
        /// HttpWebResponse.</returns>
        public object GetHttpWebResponse(HttpWebRequest request)
        {
            // Stays null when the request is null, or when the failure carries no HTTP response,
            // such as a DNS failure or a timeout.
            HttpWebResponse response = null;

            if (request != null)
            {
                try
                {
                    // GetResponse throws WebException for status codes outside the success range,
                    // so a 404 or 500 ends up in the catch below, not here.
                    response = (HttpWebResponse)request.GetResponse();
                }
                catch (WebException err)
                {
                    // Takes the server's response from the exception so callers can still read the
                    // status and body. For connection-level failures this is null.
                    response = (HttpWebResponse)err.Response;
                }
                catch
                {
                    // Do nothing
                }
            }

            // Returned as object, so callers must cast it to HttpWebResponse and check for null.
            return response;
        }

        /// <summary>
        /// Append trailing slash to URL if necessary
        /// </summary>
        /// <param name="url">URL for webapplication</param>
        /// <returns>Returns the URL with trailing slash appended</returns>
        public string AddTrailingSlashToUrl(string url)
        {
            if (!string.IsNullOrEmpty(url) && !url.EndsWith("/"))
            {
                return string.Format("{0}/", url);
            }

            return url;
        }

        /// <summary>
        /// This sets a cookie in the IE Web Browser Control
        /// </summary>
        /// <param name="url">The URL to create the cookie.</param>
        /// <param name="name">The name of the cookie.</param>
        /// <param name="data">The data of the cookie.</param>        
        public bool SetWebBrowserControlCookie(string url, string name, string data)
        {
            // Writes through WinINet, the cookie store used by the IE browser control in this
            // process. The result is false when WinINet rejects the cookie.
            return InternetSetCookie(url, name, data);
        }

        /// <summary>
        /// Set the HTTPS certificate validation callback
        /// </summary>
        /// <param name="newCallback"></param>
        public void SetHttpsCallback(System.Net.Security.RemoteCertificateValidationCallback newCallback = null)
        {
            // With no argument, a callback is installed that accepts only certificates with no
            // policy errors. The setting is process-wide until RestoreHttpsCallback runs.
            if (newCallback == null)
            {
                ServicePointManager.ServerCertificateValidationCallback = this.DummyServerCertificateValidationCallback;
            }
            else
            {
                ServicePointManager.ServerCertificateValidationCallback = newCallback;
            }            
        }

        /// <summary>
        /// Restore the HTTPS certificate validation callback
        /// </summary>
        public void RestoreHttpsCallback()
        {
            // This restores the callback captured when the singleton was built, not the one active
            // just before SetHttpsCallback was called.
            ServicePointManager.ServerCertificateValidationCallback = this.origHttpsCallback;
        }

        /// <summary>        
        /// Create a POST HttpWebRequest
        /// </summary>
        /// <param name="url"></param>
        /// <param name="contentType"></param>
        /// <param name="contentLength"></param>
        /// <returns></returns>
        public HttpWebRequest CreateHttpPostRequest(string url, string contentType, int contentLength)
        {
            HttpWebRequest theWebRequest = this.CreateHttpRequest(url, "POST");
            // ContentLength must equal the number of bytes later written to the request stream. If
            // it does not, writing or closing the stream throws.
            theWebRequest.ContentLength = contentLength;
            theWebRequest.ContentType = contentType;
            return theWebRequest;
        }

        /// <summary>
        /// Create a POST HttpWebRequest with content type set to "application/x-www-form-urlencoded"
        /// </summary>
        /// <param name="url"></param>
        /// <param name="contentLength"></param>
        /// <returns></returns>
        public HttpWebRequest CreateHttpPostRequest(string url, int contentLength)
        {
            // This is the same as the overload above, with the form-encoded content type fixed.
            HttpWebRequest theWebRequest = this.CreateHttpRequest(url, "POST");
            theWebRequest.ContentLength = contentLength;
            theWebRequest.ContentType = "application/x-www-form-urlencoded";
            return theWebRequest;
        }

        /// <summary>        
        /// Perform an HTTP POST
        /// </summary>
        /// <param name="request"></param>
        /// <param name="byteData"></param>
        /// <param name="response"></param>
        /// <returns></returns>
        public HttpWebResponse PostHttpData(HttpWebRequest request, byte[] byteData, ref string response)
        {
            HttpWebResponse theResponse = null;

            // Nothing is sent unless all three arguments are non-null. In that case null is
            // returned and response keeps its value, so callers must pass a non-null string, such
            // as an empty one.
            if (request != null && byteData != null && response != null)
            {
                // Getting the request stream opens the connection. Method and headers cannot
                // change after this point.
                using (Stream postData = request.GetRequestStream())
                {
                    int contentLength = byteData.Length;
                    postData.Write(byteData, 0, contentLength);
                    // The body must be closed before reading the response, otherwise the request is
                    // not complete.
                    postData.Close();
                }

                // Non-success responses are returned as well, so a 4xx or 5xx body is also read
                // into response.
                theResponse = (HttpWebResponse)this.GetHttpWebResponse(request);
                if (theResponse != null)
                {                    
                    StreamReader loResponseStream = new StreamReader(theResponse.GetResponseStream());
                    response = loResponseStream.ReadToEnd();
                }
            }

            return theResponse;
        }

        /// <summary>        
        /// Create an HttpWebRequest
        /// </summary>
        /// <param name="url"></param>
        /// <param name="method">Typicall POST or GET</param>
        /// <returns></returns>
        public HttpWebRequest CreateHttpRequest(string url, string method)
        {
            // An empty header means no extra header is added.
            return this.CreateHttpRequest(url, method, string.Empty);
        }

        /// <summary>        
        /// Create an HttpWebRequest
        /// </summary>
        /// <param name="url"></param>
        /// <param name="method">Typicall POST or GET</param>
        /// <param name="addHeader">An additional HTTP header (if not needed use CreateHttpRequest above) (i.e. "accesskey: someAccessKeyValue")</param>
        /// <returns></returns>
        public HttpWebRequest CreateHttpRequest(string url, string method, string addHeader)
        {
            // WebRequest.Create throws on a null or malformed URL. The cast fails for schemes that
            // are not http or https.
            HttpWebRequest theRequest = (HttpWebRequest)WebRequest.Create(url);

            string theVersionString = string.Empty;

            // A failed version lookup still lets the request be built; the user agent then ends
            // with an empty version.
            try
            {
                theVersionString = AssemblyUtil.Instance.GetSynergyFrameworkVersion().ToString();
            }
            catch
            {
                theVersionString = string.Empty;
            }

            theRequest.Method = method;
            // Sends the signed-in Windows user's credentials when the server challenges for
            // integrated authentication.
            theRequest.Credentials = CredentialCache.DefaultCredentials;
            theRequest.UserAgent = string.Format("Mozilla/4.0 (compatible; GaldaLor Synergy {0})", theVersionString);
            // Redirects are not followed, so a 3xx reaches the caller as the response itself, with
            // its Set-Cookie headers readable.
            theRequest.AllowAutoRedirect = false;
            // A fresh container per request means no cookies carry over between requests unless a
            // caller adds them.
            theRequest.CookieContainer = new CookieContainer();            

            // The header must be in "name: value" form, or Headers.Add throws. It is compared
            // against empty only, so a null header reaches Add.
            if (addHeader != string.Empty)
            {
                theRequest.Headers.Add(addHeader);
            }

            return theRequest;
        }

        /// <summary>
        /// This method performs an http get to the url passed in.  
        /// Typically requests made with the ModCommon.GetHttpWebRequest() are set up
        /// to authenticate against the local network with
        /// "theRequestFRUServer.Credentials = CredentialCache.DefaultCredentials;",
        /// when that is not desirable or a connection is outside of the company network please
        /// use this method
        /// </summary>
        /// <param name="url"></param>
        /// <param name="cookie"></param>
        /// <returns></returns>
        public object GetHttpResponse(string url, Cookie cookie)
        {
            // Sends a GET with no extra header.
            return this.GetHttpResponse(url, cookie, string.Empty);
        }

        /// <summary>
        /// This method performs an http get to the url passed in.  
        /// Typically requests made with the ModCommon.GetHttpWebRequest() are set up
        /// to authenticate against the local network with
        /// "theRequestFRUServer.Credentials = CredentialCache.DefaultCredentials;",
        /// when that is not desirable or a connection is outside of the company network please
        /// use this method
        /// </summary>
        /// <param name="url"></param>
        /// <param name="cookie"></param>
        /// <param name="addHeader">An additional HTTP header (i.e. "accesskey: someAccessKeyValue")</param>
        /// <returns></returns>
        public object GetHttpResponse(string url, Cookie cookie, string addHeader)
        {
            string response = null;

            // The callback is changed process-wide for the duration of this call. Other requests
            // running at the same time are affected.
            this.SetHttpsCallback();

            try
            {
                HttpWebRequest request = this.CreateHttpRequest(url, "GET", addHeader);

                if (cookie != null)
                {
                    // The cookie needs a domain that matches the URL host, or the container will
                    // not send it.
                    request.CookieContainer.Add(cookie);
                }

                // A failure with no HTTP response leaves resp null. The next line then throws, and
                // the catch turns that into a null result.
                using (HttpWebResponse resp = (HttpWebResponse)this.GetHttpWebResponse(request))
                using (StreamReader loResponseStream = new StreamReader(resp.GetResponseStream()))
                {
                    string retVal = loResponseStream.ReadToEnd();

                    // Only a 200 body is returned. Any other status, including redirects, which are
                    // not followed, yields null even though the body was read.
                    if (resp.StatusCode == HttpStatusCode.OK)
                    {
                        response = retVal;
                    }
                }
            }
            catch
            {
                response = null;
            }            

            // This runs after the catch, so the callback is restored on both the success path and
            // the failure path.
            this.RestoreHttpsCallback();
            return response;
        }

        /// <summary>
        /// Validates the server certificate while a request made by this class is running.
        /// </summary>
        /// <param name="sender">(not used)</param>
        /// <param name="certificate">(not used)</param>
        /// <param name="chain">(not used)</param>
        /// <param name="sslPolicyErrors">The policy errors found for the certificate.</param>
        /// <returns>True if the certificate has no policy errors.</returns>
        private bool DummyServerCertificateValidationCallback(
            object sender,
            X509Certificate certificate,
            X509Chain chain,
            SslPolicyErrors sslPolicyErrors)
        {
            // Same rule as ValidateServerCertficate: only certificates with no policy errors pass.
            return sslPolicyErrors == SslPolicyErrors.None;
        }        

        /// <summary>
        /// Parses the cookie from the above cookie header.
        /// </summary>
        /// <param name="setCookieValue">Value of the header for a set cookie.</param>
        /// <returns>A new System.Net.Cookie object created from the header.</returns>
        public Cookie ParseCookieFromSetCookieHeader(string setCookieValue)
        {
            Cookie cookie = new Cookie();

            // Cookies only have 4 components: path, domain, name, value
            // see http://msdn2.microsoft.com/en-us/library/microsoft.visualstudio.services.samples.rwt.browserservice.browserservicetooldevelopment.cookiedata.aspx
            // expires is also a common part of the set cookie value
            char[] delimiter = { ';' };
            // A null argument throws here. Attributes are taken in order, so the first segment
            // must be the name=value pair.
            string[] parts = setCookieValue.Split(delimiter);

            for (int i = 0; i < parts.Length; i++)
            {
                char[] equalSeparator = { '=' };
                // A segment is split at its first '=' only, so a value containing '=' is kept
                // whole. A segment with no '=' is skipped.
                string[] cookiePair = parts[i].Split(equalSeparator, 2);
                if (cookiePair.Length == 2)
                {
                    string key = cookiePair[0].Trim();
                    string val = cookiePair[1].Trim();
                    // Only the first segment names the cookie. Later segments set path and domain
                    // only, so expires, secure and similar attributes are ignored.
                    if (i == 0)
                    {
                        // The Cookie setters throw CookieException on an empty name or on
                        // disallowed characters, which ends the parse.
                        cookie.Name = key;
                        cookie.Value = val;
                    }
                    else if (StringComparer.InvariantCultureIgnoreCase.Compare(key, "path") == 0)
                    {
                        cookie.Path = val;
                    }
                    else if (StringComparer.InvariantCultureIgnoreCase.Compare(key, "domain") == 0)
                    {
                        cookie.Domain = val;
                    }
                }
            }

            // if domain is still null... default it to the company domain
            if (string.IsNullOrEmpty(cookie.Domain))
            {
                // Cookies without a domain attribute fall back to this fixed domain, so they are
                // sent only to hosts under it.
                cookie.Domain = ".corp.example";
            }

            return cookie;
        }

        /// <summary>
        /// Converts the cookies returned in the response from an HTTP request into a cookie object.
        /// This method is intended for use with IWR auth and ssl authentication
        /// interactive auth uses IE for authentication and setting cookies
        /// </summary>
        /// <param name="headers">Response headers from an http request.</param>
        /// <param name="cookieName">The name of the cookie which should be converted to an object.</param>
        /// <returns>A System.Net.Cookie object with all the cookies specified in the header.</returns>
        public Cookie GetCookieFromResponseHeaders(WebHeaderCollection headers, string cookieName)
        {
            try
            {
                // A missing Set-Cookie header gives null here. Split then throws, the catch
                // swallows it, and the method returns null.
                string setCookie = headers[HttpResponseHeader.SetCookie];
                char[] delimiter = { ',' };
                // Several cookies in one header are joined by commas. Only commas followed by a
                // name=value pair start a new cookie, so the comma in an "expires" date is kept.
                string[] multipleCookies = Regex.Split(setCookie, ",(?=\\s*[^;,\\s]+=)");
                foreach (string thisCookie in multipleCookies)
                {
                    Cookie newCookie;
                    try
                    {
                        newCookie = ParseCookieFromSetCookieHeader(thisCookie);
                    }
                    catch (CookieException)
                    {
                        continue;
                    }
                    // The name match ignores case. The first matching cookie wins.
                    if (StringComparer.InvariantCultureIgnoreCase.Compare(cookieName, newCookie.Name) == 0)
                    {
                        return newCookie;
                    }
                }
            }
            catch
            {
            }

            // Null covers three cases: no header, no cookie with that name, or a parse error.
            return null;
        }

        #endregion
    }
}
