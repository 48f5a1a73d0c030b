/*
 * Validates the transport, builds the CLI URL and sends one POST whose body is the command text,
 * returning the reply text as the command's output. Basic credentials are attached up front, and
 * the timeout covers both writing the request and waiting for the reply. A bad URL and web
 * failures are turned into CommandRunnerException with a status chosen by StatusOf.
 */
using System;
using System.IO;
using System.Net;
using System.Text;

namespace GaldaLor.Synergy.Asup.Fetch
{
    /// <summary>
    /// Runs one CLI command on a live storage system over its HTTP or HTTPS management
    /// interface: the command text is posted to {transport}://{host}/cli (with ?node= for one
    /// node of a cluster) under the account's basic credentials, and the answer is the output.
    /// Failures come back as CommandRunnerException with the part at fault.
    /// </summary>
    public class RunsCommandsAgainstStorageSystems
    {
        public RunsCommandsAgainstStorageSystems()
        {
            // The default timeout is sixty seconds.
            TimeoutMilliseconds = 60000;
        }

        public int TimeoutMilliseconds { get; set; }

        public string RunCommand(StorageSystemAccessDetails system, string command)
        {
            // Leading and trailing spaces are removed and case is folded, so "HTTPS " becomes
            // "https". A null or any other transport fails here, before any network use.
            var transport = (system.Transport ?? string.Empty).Trim().ToLowerInvariant();
            if (transport != "http" && transport != "https")
                throw new CommandRunnerException(CommandRunnerExceptionStatus.UnknownProtocol, string.Format("Unknown transport '{0}'; use HTTP or HTTPS.", system.Transport));

            // The host is inserted unescaped. A host that makes the URL invalid surfaces as
            // UriFormatException and is reported as UnknownHost.
            var url = string.Format("{0}://{1}/cli", transport, system.HostName);
            // The node name is escaped, so "node a" is sent as "node%20a".
            if (!string.IsNullOrEmpty(system.NodeName))
                url += "?node=" + Uri.EscapeDataString(system.NodeName);

            try
            {
                var request = (HttpWebRequest)WebRequest.Create(url);
                request.Method = "POST";
                request.Timeout = TimeoutMilliseconds;
                request.ContentType = "text/plain; charset=utf-8";
                // The header is set directly, so credentials go with the first request instead of
                // waiting for a 401 challenge. A user "u" with password "p" is encoded from "u:p".
                request.Headers[HttpRequestHeader.Authorization] = "Basic " +
                    Convert.ToBase64String(Encoding.UTF8.GetBytes(system.UserName + ":" + system.Password));
                var body = Encoding.UTF8.GetBytes(command);
                // ContentLength has to be set before the request stream is opened.
                request.ContentLength = body.Length;
                using (var stream = request.GetRequestStream())
                    stream.Write(body, 0, body.Length);
                // The whole reply is read as UTF-8 text.
                using (var response = request.GetResponse())
                using (var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                    return reader.ReadToEnd();
            }
            catch (UriFormatException e)
            {
                throw new CommandRunnerException(CommandRunnerExceptionStatus.UnknownHost, e.Message, e);
            }
            catch (WebException e)
            {
                // Only UriFormatException and WebException are translated; any other exception
                // passes up unchanged.
                throw new CommandRunnerException(StatusOf(e), e.Message, e);
            }
        }

        /// <summary>
        /// Maps the kind of transport failure to a status. A DNS failure counts as UnknownHost, the
        /// same as a bad URL.
        /// </summary>
        private static CommandRunnerExceptionStatus StatusOf(WebException e)
        {
            switch (e.Status)
            {
                case WebExceptionStatus.NameResolutionFailure:
                    return CommandRunnerExceptionStatus.UnknownHost;
                case WebExceptionStatus.Timeout:
                    return CommandRunnerExceptionStatus.TimeoutProblem;
                case WebExceptionStatus.ConnectFailure:
                case WebExceptionStatus.ConnectionClosed:
                case WebExceptionStatus.SecureChannelFailure:
                case WebExceptionStatus.TrustFailure:
                    return CommandRunnerExceptionStatus.ConnectionProblem;
                // A protocol error means the server answered with an HTTP error status. 401 maps
                // to AuthenticationProblem, 403 to NotAuthorized, and any other code to Unknown.
                case WebExceptionStatus.ProtocolError:
                    var response = e.Response as HttpWebResponse;
                    if (response != null && response.StatusCode == HttpStatusCode.Unauthorized)
                        return CommandRunnerExceptionStatus.AuthenticationProblem;
                    if (response != null && response.StatusCode == HttpStatusCode.Forbidden)
                        return CommandRunnerExceptionStatus.NotAuthorized;
                    return CommandRunnerExceptionStatus.Unknown;
                default:
                    return CommandRunnerExceptionStatus.Unknown;
            }
        }
    }
}
