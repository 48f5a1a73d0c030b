/*
 * Signs users in against a remote token service and turns the issued token into a user record.
 * GetCredentials posts a URL-encoded password grant to the configured endpoint's "token" path and
 * maps the JSON reply into ApplicationCredentials. GetAuthenticatedUser later sends that token in
 * a bearer header to the "verify" path and hands the body to the JSON parse helper. Both request
 * helpers catch whatever is thrown while sending, reword it through
 * GetExceptionMessageForHTTPFail, trace it and rethrow it as ApplicationException, which the
 * public methods turn into a failed credential or null. The endpoint is read from settings on each
 * call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using GaldaLor.Synergy.Common.Model;
using GaldaLor.Synergy.Common.Utility;
using System.Net;
using System.Security.Authentication;
using Newtonsoft.Json;
using System.Web;
using System.IO;

namespace GaldaLor.Synergy.Common.Providers
{
    public class AnodeCredentialProvider : IProvideApplicationCredentials, IProvideUserDetails
    {
        #region IProvideApplicationCredentials Members

        public string ProviderName
        {
            get { return "AUTHNODE"; }
        }

        /// <summary>
        /// A 400 reply is not an error here: RequestTokenFromProvider returns it with its body, so
        /// BuildCredentialsFromResponse can read the service's error_description. Only
        /// ApplicationException is turned into an unauthenticated credential with an empty token
        /// and expiry 0; other exceptions, such as a JSON parse error, pass to the caller.
        /// </summary>
        public ApplicationCredentials GetCredentials(string username, string password, string clientId)
        {
            try
            {
                Tuple<HttpStatusCode, string> rawResult = RequestTokenFromProvider(username, password, clientId);
                return BuildCredentialsFromResponse(rawResult.Item1, rawResult.Item2);    
            }
            catch(ApplicationException exp)
            {
                return new ApplicationCredentials(false, exp.Message, string.Empty, 0);
            }
        }

        /// <summary>
        /// Only ApplicationException becomes a null user. InvalidCredentialException, raised for an
        /// expired login or a non-OK verify reply, is not an ApplicationException, so it reaches
        /// the caller.
        /// </summary>
        public User GetAuthenticatedUser(ApplicationCredentials credentials)
        {
            try
            {
                return QueryProviderForUserDetails(credentials);
            }
            catch (ApplicationException exp)
            {
                Trace(string.Format("AnodeCredentialProvider encountered an ApplicationException. {0} [Stack Trace] {1}", exp.Message, exp.StackTrace));
                return null;
            }
        }

        /// <summary>
        /// Sends a GET to the base endpoint and counts only a 200 status as reachable. Any
        /// exception on the way is traced and gives false.
        /// </summary>
        public bool IsProviderReachable()
        {
            string authAddress = GetConfiguredAuthEndpointFromConfig();
            try
            {
                InternetUtil intUtil = InternetUtil.Instance;
                HttpWebRequest request = intUtil.CreateHttpRequest(authAddress, "GET");
                // Closed at once: an open response keeps the connection, and the next calls to
                // this host would wait for it.
                using (HttpWebResponse response = (HttpWebResponse)intUtil.GetHttpWebResponse(request))

                if (response.StatusCode == HttpStatusCode.OK)
                    return true;
            }
            catch (Exception exp)
            {
                Trace(string.Format("IsProviderReachable() fails with request to {0}. Message: {1} Stack Trace: {2}", 
                                    authAddress, exp.Message, exp.StackTrace));
            }

            return false;
        }

        #endregion IProvideApplicationCredentials Members

        #region RequestUtilities

        private User QueryProviderForUserDetails(ApplicationCredentials credentials)
        {
            // Both checks must pass before any network call is made, so a stale or failed login
            // never reaches the verify endpoint.
            if (credentials.Authenticated && credentials.HasNotExpiredYet)
            {
                var result = RequestRawUserVerifyObjectFromProvider(credentials);
                // Only a 200 reply is parsed; any other status is traced and reported as invalid
                // credentials together with its code.
                if (result != null && result.Item1 == HttpStatusCode.OK)
                    return AnodeJsonParseHelper.ConvertVerifyResponseIntoSynergyUser(result.Item2);
                else
                {
                    Trace(string.Format("Request to /verify failed, HTTP Status Code {0} with message {1}.", result.Item1, result.Item2));
                    throw new InvalidCredentialException(string.Format("Unable to obtain user information from auth service, invalid credentials. Code: {0}", result.Item1));
                }

            }
            else
                throw new InvalidCredentialException("Login is invalid or expired. Please login again.");
        }

        /// <summary>
        /// Returns the status together with the body. The body is read only for a 200 reply and is
        /// the empty string otherwise. Null comes back only when the caught exception yields an
        /// empty message.
        /// </summary>
        private Tuple<HttpStatusCode, string> RequestRawUserVerifyObjectFromProvider(ApplicationCredentials credentials)
        {
            InternetUtil intUtil = InternetUtil.Instance;
            string requestUrl = ComposeProviderRequestUrl("verify");
            if (string.IsNullOrEmpty(requestUrl))
                throw new ArgumentNullException("Unable to request user information, no web service endpoint was configured.");

            string exceptionMessage = string.Empty;
            Exception exceptionThrown = null;

            try
            {
                // encode the issued token and compose authorization bearer header
                string encodedToken = HttpUtility.HtmlEncode(ComposeAuthHeader(credentials.Token));

                // create the request object
                HttpWebRequest request = intUtil.CreateHttpRequest(requestUrl, "GET", encodedToken);
                // A non-success status may surface as an exception from this call instead of as a
                // status code. In that case it is handled by the catch below.
                HttpWebResponse response = (HttpWebResponse)intUtil.GetHttpWebResponse(request);

                // read the body of the response    
                string responseBody = string.Empty;
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    using (StreamReader sr = new StreamReader(response.GetResponseStream()))
                        responseBody = sr.ReadToEnd();
                }

                return new Tuple<HttpStatusCode, string>(response.StatusCode, responseBody);
            }
            catch (Exception exp)
            {
                exceptionThrown = exp;
                exceptionMessage = GetExceptionMessageForHTTPFail(exceptionThrown);
            }

            // if we have gotten this far, then we need to set up to throw an ApplicationException
            if (!string.IsNullOrEmpty(exceptionMessage))
            {
                Trace(string.Format("{0} [Stack Trace] {1}", exceptionMessage, exceptionThrown));
                throw new ApplicationException(exceptionMessage);
            }

            return null;
        }

        /// <summary>
        /// Both 200 and 400 are returned to the caller, so a rejected password still carries the
        /// service's JSON error text. A null response or any other status throws
        /// ApplicationException inside the try. Because GetExceptionMessageForHTTPFail keeps an
        /// ApplicationException message as it is, that text, including the service's raw reply, is
        /// what gets traced and rethrown.
        /// </summary>
        private Tuple<HttpStatusCode, string> RequestTokenFromProvider(string username, string password, string clientId)
        {
            InternetUtil intUtil = InternetUtil.Instance;
            string rawResponse = string.Empty;

            // create url, construct payload, check for errors
            string requestUrl = ComposeProviderRequestUrl("token");
            // Each field is URL-encoded, so a password such as "a&b=c" is sent as "a%26b%3dc" and
            // cannot split or add form fields.
            byte[] data = CreatePayloadForTokenRequest(username, password, clientId);
            if (string.IsNullOrEmpty(requestUrl))
                throw new ArgumentNullException("Unable to request authentication token, no web service endpoint configured.");

            // initialize exception
            string exceptionMessage = string.Empty;
            Exception exceptionThrown = null;

            // construct and fire post request
            try
            {
                HttpWebRequest request = intUtil.CreateHttpPostRequest(requestUrl, data.Length);
                // rawResponse is filled through the ref parameter by PostHttpData, and that is the
                // body used below, not a stream read here.
                using (HttpWebResponse response = intUtil.PostHttpData(request, data, ref rawResponse))

                if (response != null)
                {
                    if (response.StatusCode.Equals(HttpStatusCode.OK) || response.StatusCode.Equals(HttpStatusCode.BadRequest))
                        return new Tuple<HttpStatusCode, string>(response.StatusCode, rawResponse);
                }

                // throw error if not returned above
                throw new ApplicationException(string.Format("Error contacting authentication service at {0}. {1}", requestUrl, rawResponse));
            }
            catch (Exception exp)
            {
                exceptionThrown = exp;
                exceptionMessage = GetExceptionMessageForHTTPFail(exceptionThrown);
            }

            // if we have gotten this far, then we need to set up to throw an ApplicationException
            if (!string.IsNullOrEmpty(exceptionMessage))
            {
                Trace(string.Format("{0} [Stack Trace] {1}", exceptionMessage, exceptionThrown));
                throw new ApplicationException(exceptionMessage);
            }

            return null;
        }

        #endregion RequestUtilities

        #region HelperMethods

        /// <summary>
        /// For a 200 reply such as {"access_token":"abc","expires_in":3600}, the result is
        /// authenticated with token "abc" and expiresIn 3600. Any other status reaching here (only
        /// 400 does) reads error_description instead. An empty body deserializes to null and gives
        /// the fixed failure message.
        /// </summary>
        private ApplicationCredentials BuildCredentialsFromResponse(HttpStatusCode statusCode, string response)
        {
            dynamic payloadObject = JsonConvert.DeserializeObject(response);

            if (payloadObject != null)
            {
                if (statusCode.Equals(HttpStatusCode.OK))
                {
                    bool authenticated = true;
                    string exceptionMessage = string.Empty;
                    // The fields are read dynamically from the parsed JSON, so a missing
                    // access_token or expires_in throws at this point instead of giving a default.
                    string accessToken = ((string)payloadObject.access_token.Value);
                    int expiresIn = ((int)payloadObject.expires_in.Value);
                    return new ApplicationCredentials(authenticated, exceptionMessage, accessToken, expiresIn);
                }
                else
                {
                    bool authenticated = false;
                    string exceptionMessage = (string)payloadObject.error_description.Value;
                    return new ApplicationCredentials(authenticated, exceptionMessage, string.Empty, 0);
                }
            }
            else
                return new ApplicationCredentials(false, "Unable to handle response from authentication service.", string.Empty, 0);
        }

        /// <summary>
        /// The order of checks matters. An ApplicationException keeps its message verbatim, so text
        /// composed earlier is not wrapped a second time. Network exceptions get a connectivity
        /// hint, and anything else gets its type name added to aid tracing.
        /// </summary>
        private string GetExceptionMessageForHTTPFail(Exception exceptionThrown)
        {
            if (exceptionThrown is ApplicationException)
                return exceptionThrown.Message;
            else if (exceptionThrown is HttpException || exceptionThrown is WebException)
                return string.Format("Issue occured when trying to contact the authentication service. Please check to be sure you are connected to the internet, and can access GaldaLor resources. {0}", exceptionThrown.Message);
            else
                return string.Format("Issue was a general exception, {0}, please restart the application and try again. {1}", exceptionThrown.GetType(), exceptionThrown.Message);
        }

        /// <summary>
        /// The returned text includes the header name itself, for example "Authorization: Bearer
        /// abc", and not only the value.
        /// </summary>
        private string ComposeAuthHeader(string authToken)
        {
            return string.Format("Authorization: Bearer {0}", authToken);
        }

        private string ComposeProviderRequestUrl(string method)
        {
      string composedAddress = GetConfiguredAuthEndpointFromConfig().EndsWith("/") ? GetConfiguredAuthEndpointFromConfig() : GetConfiguredAuthEndpointFromConfig() + "/";
      if (string.IsNullOrEmpty(composedAddress))
        return string.Empty;

      return string.Format("{0}{1}", composedAddress, method);
        }

        private byte[] CreatePayloadForTokenRequest(string username, string password, string clientId)
        {
            return StringToUTF8ByteArray(string.Format("grant_type=password&username={0}&password={1}&client_id={2}",
                                                        HttpUtility.UrlEncode(username), HttpUtility.UrlEncode(password), HttpUtility.UrlEncode(clientId)));
        }

        private byte[] StringToUTF8ByteArray(string stringToConvert)
        {
            return Encoding.UTF8.GetBytes(stringToConvert);
        }

        private string UTF8ByteArrayToString(byte[] byteArray)
        {
            return Encoding.UTF8.GetString(byteArray);
        }

        /// <summary>
        /// A missing or empty AuthenticationEndpoint setting falls back to the built-in address.
        /// The result then goes through AddTrailingSlashToUrl before it is returned.
        /// </summary>
        private string GetConfiguredAuthEndpointFromConfig()
        {
            SynergySettings settings = SynergySettings.Instance;
            string authEndpoint = settings.GetValue("WebServices", "AuthenticationEndpoint", string.Empty);
            if (string.IsNullOrEmpty(authEndpoint))
                authEndpoint = "https://auth.example/";

            return InternetUtil.Instance.AddTrailingSlashToUrl(authEndpoint);
        }

        #endregion HelperMethods

        /// <summary>
        /// Every trace from this class is tagged with its full type name at level ALL.
        /// </summary>
        private void Trace(string data)
        {
            Tracing.Instance.Trace(data, "GaldaLor.Synergy.Common.Providers.AnodeCredentialProvider", Tracing.TraceLevel.ALL);
        }

    }
}
