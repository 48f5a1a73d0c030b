using System;
using System.Collections.Generic;
using System.Text;
using Newtonsoft.Json;
using GaldaLor.Synergy.Common.Model;
using System.Net;
using System.Web;

namespace GaldaLor.Synergy.Common.Providers
{
    /// <summary>
    /// Implements device clipboard syncing to/from cloud to local app
    /// </summary>
    public class TclipSendToProvider : IProvideModelSendTo
    {
        #region IProvideModelSendTo Implementation

        /// <summary>
        /// Expose offical name for UI display concerns
        /// </summary>
        public string ProviderName
        {
            get
            {
                return "Tool Clipboard Service";
            }
        }
        /// <summary>
        /// Serialized object provided and target rendered
        /// </summary>
        /// <param name="model">serialized model</param>
        /// <param name="clientId">identifier for client registration</param>
        /// <param name="credentials">tokens that identify validity of request</param>
        /// <param name="previousReceipt">evidence of a previous send to for overwrites/updates</param>
        /// <returns></returns>
        public SendToReceipt Send(string model, string clientId, ApplicationCredentials credentials, SendToReceipt previousReceipt)
        {
            // Credentials must be authenticated, unexpired and carry a non-empty token, or no
            // request is made and an unposted receipt with a zero status comes back.
            if (EnsureCredentialsExistAndAreCurrent(credentials))
            {
                // Tuple order is location, uuid, version, status code; the receipt constructor
                // takes them as status, message, uuid, version, location.
                Tuple<string, string, int, int> response = PostModelToTclipAndGetResponse(model, credentials, previousReceipt);

                // return populated model with token and id
                return new SendToReceipt(true,response.Item4,string.Empty,response.Item2,response.Item3,response.Item1);
            }
            
            // credentials not valid; report failure so caller can try again
            return new SendToReceipt(false, 0, "Credentials have expired", string.Empty, 0, string.Empty);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Retrieve token posted model 
        /// </summary>
        /// <param name="model"></param>
        /// <param name="credentials"></param>
        /// <param name="previousReceipt"></param>
        /// <returns>location,uuid,version,status code</returns>
        private Tuple<string,string,int,int> PostModelToTclipAndGetResponse(string model, ApplicationCredentials credentials, SendToReceipt previousReceipt)
        {

            // setup 
            var internetUtil = InternetUtil.Instance;

            // compose url
            string url = ComposeTclipPostUrl(previousReceipt);

            // format data to send to end point
            byte[] dataToPost = GetPayloadForPostToTclip(model);

            // prepare outgoing
            string responseText = string.Empty;

            // The endpoint always falls back to a default, so this only trips if composing the URL
            // yields an empty string.
            if (string.IsNullOrEmpty(url))
            {
                throw new ArgumentNullException("Unable to process sendto, no web service endpoint configured.");
            }

            // pre-exception
            string exceptionError = string.Empty;

            // Create try catch block to verify that we know it worked
            Exception ex = null;

            // Get valid http response
            HttpWebResponse response = null;
            try
            {
                // Launch request to end point and get response
                HttpWebRequest request = internetUtil.CreateHttpPostRequest(url, "application/json", dataToPost.Length);

                // inject token into request
                InjectAuthorizationHeaderIntoRequest(request, credentials);

                // response headers 'location' determines auth/new paths
                response = internetUtil.PostHttpData(request, dataToPost, ref responseText);

                // Only 201 Created counts as success; any other status, including 200, is turned
                // into an error carrying the server's body text.
                if (response != null && response.StatusCode == HttpStatusCode.Created)
                {
                    // no response headers? odd, location needed for subsequent updates to version
                    if (response.Headers["Location"] != null)
                    {
                        // turn JSON response into valid object
                        dynamic theResponse = ParseTclipJsonResponse(responseText);

                        // The resource path is read from the "_sendto" field of the JSON body, not
                        // from the Location header, which is only checked for presence.
                        if (theResponse._sendto != null)
                        {
                            // pull meta data needed for communication back
                            return ParseResponseLocationHeaderForMetadata((string)theResponse._sendto.Value, response.StatusCode);
                        }
                        else
                        {
                            throw new ApplicationException(string.Format("Response from {0} for sendto request did not provide location of the resource. Please try sending again.", ProviderName));
                        }
                    }
                    else
                    {
                        throw new ApplicationException(string.Format("Response from {0} was missing location of the newly posted model.", ProviderName));
                    }
                }
                else if (response != null)
                {
                    throw new ApplicationException(string.Format("Unable to process {0} response for sendto, server reported code {1} with message {2}", ProviderName, response.StatusCode, string.IsNullOrEmpty(responseText) ? "N/A" : responseText));
                }
                else
                {
                    throw new ApplicationException(string.Format("Unable to process {0} response for sendto, server at {1} did not respond to request.", ProviderName, url));
                }
            }
            catch (Exception e)
            {
                // store away for safe keeping..
                ex = e;

                // Provide root cause and friendlier message to user to help diagnosis
                if (e is ApplicationException)
                {
                    // Messages raised inside the try are already user-facing and are passed
                    // through unchanged.
                    exceptionError = e.Message;
                }
                else if (e is HttpException || e is WebException)
                {
                    // Network and HTTP failures get a hint to check connectivity, with the
                    // original message appended.
                    exceptionError = string.Format("Issue occured when trying to contact the tool clipboard/authentication service. Please check to be sure you are connected to the internet, and can access GaldaLor resources. {0}",e.Message);
                }
                else
                {
                    exceptionError = string.Format("Issue was a general exception, {0}, please restart the application and try again. {1}",e.GetType(),e.Message);
                }
            }
            finally
            {
                // PostHttpData leaves the reply open; an open reply holds one of the host's two connections.
                if (response != null)
                    response.Close();
            }
            // did we have an exception previously set?
            if (!string.IsNullOrEmpty(exceptionError))
            {
                // The full exception including its stack goes to the trace, while the caller sees
                // only the friendly message.
                Trace(string.Format("{0} [Stack Trace] {1}", exceptionError, ex));

                // critical error, bad
                throw new ApplicationException(exceptionError);
            }

            // Reached only if the try block finishes without returning or throwing, which none of
            // its branches allow.
            return null;
        }

        /// <summary>
        /// Returns a dynamic JSON tree so fields like "_sendto" can be probed without a fixed type;
        /// malformed JSON becomes an ApplicationException.
        /// </summary>
        private dynamic ParseTclipJsonResponse(string jsonResponse)
        {
            try
            {
                return JsonConvert.DeserializeObject(jsonResponse);
            }
            catch (Exception e)
            {
                throw new ApplicationException(string.Format("Unable to process the JSON response from {0}, there was likely an application error -- please try again. If this issue persists please contact support. {1}", ProviderName, e));
            }
        }

        /// <summary>
        /// Uses previous Tclip service record to donate server info for new updates
        /// </summary>
        /// <param name="previousReceipt"></param>
        /// <returns></returns>
        private string ComposeTclipPostUrl(SendToReceipt previousReceipt)
        {
            // A first send posts to "{endpoint}new"; a repeat send targets
            // "{endpoint}d/{uuid}/{version}" so the server updates the existing record.
            if (previousReceipt == null)
            {

                return string.Format("{0}{1}", GetConfiguredSendToEndpointFromConfig(), "new");
            }
            else
            {
                return string.Format("{0}{1}/{2}/{3}", GetConfiguredSendToEndpointFromConfig(), "d", previousReceipt.UUID, previousReceipt.Version);
            }
        }

        private void InjectAuthorizationHeaderIntoRequest(HttpWebRequest request, ApplicationCredentials credentials)
        {
            request.Headers.Add("Authorization",FormatTokenForAuthorizationHeader(credentials));
        }

        private string FormatTokenForAuthorizationHeader(ApplicationCredentials credentials)
        {
            return string.Format("Bearer {0}", credentials.Token);
        }

        /// <summary>
        /// Tclip prvodies a 'location' header in the form of..
        /// {endpoint}/d/{uuid}/{version} 
        /// </summary>
        /// <param name="locationHeader"></param>
        /// <param name="statusCode"></param>
        /// <returns></returns>
        private Tuple<string,string,int,int> ParseResponseLocationHeaderForMetadata(string locationHeader, HttpStatusCode statusCode)
        {
            // An empty location cannot yield a uuid or version, so it is rejected before
            // splitting.
            if (string.IsNullOrEmpty(locationHeader))
            {
                throw new ArgumentOutOfRangeException(string.Format("Unable to process {0} response for sendto, server did not response.", ProviderName));
            }

            string[] parts = locationHeader.Split('/');

            if (parts.Length >= 6)
            {
                // int.Parse throws if the last segment is not a whole number, so a non-numeric
                // version fails here.
                return new Tuple<string, string, int, int>(locationHeader, parts[parts.Length-2], int.Parse(parts[parts.Length-1]),(int)statusCode);
            }
            else
            {
                throw new ArgumentOutOfRangeException(string.Format("Unable to process {0} response for sendto, server provided an unknown response.", ProviderName));
            }
        }

        private bool EnsureCredentialsExistAndAreCurrent(ApplicationCredentials credentials)
        {
            // All three conditions must hold; a token alone is not enough if the credentials are
            // expired or not authenticated.
            if (credentials.Authenticated && credentials.HasNotExpiredYet && !string.IsNullOrEmpty(credentials.Token))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        private string GetConfiguredSendToEndpointFromConfig()
        {
            SynergySettings settings = SynergySettings.Instance;
            string endpoint = settings.GetValue("WebServices", "SendToEndpoint", string.Empty);
            if (string.IsNullOrEmpty(endpoint))
            {
                // Used whenever the setting is absent or empty, so the endpoint is never empty.
                endpoint = "https://tclip.example/";
            }

            // The trailing slash is required because ComposeTclipPostUrl appends path segments
            // directly after it.
            return InternetUtil.Instance.AddTrailingSlashToUrl(endpoint);
        }

        private byte[] GetPayloadForPostToTclip(string json)
        {
            return Encoding.UTF8.GetBytes(json);
        }

        #endregion

        #region Private Methods - Utility

        /// <summary>
        /// Utility method to make tracing convenient.
        /// </summary>
        /// <param name="data"></param>
        private void Trace(string data)
        {
            Tracing.Instance.Trace(data, GetType().FullName, Tracing.TraceLevel.ALL);
        }

        #endregion

    }
}
