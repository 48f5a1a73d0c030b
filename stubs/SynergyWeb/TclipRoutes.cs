// Stand-in for the Tool Clipboard send-to service (WebServices/SendToEndpoint, TclipSendToProvider):
// under /tclip/ a POST new with a bearer token stores the JSON it carries as version 1 of a new
// record, whose id is computed from that first content; a POST to d/{id}/{version} stores the next
// version of the record. Each POST answers 201 Created with the new version's location (Location
// header and "_sendto"); a GET of a location returns the stored JSON. Stored under
// <folder>/tclip/received/{id}/{version}.json. A request whose bearer token this server's sign-in
// routes (AuthenticationRoutes) did not issue, or that has expired, is refused.
using System;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;

namespace SynergyWeb
{
    public static class TclipRoutes
    {
        public static void Register(SynergyWebServer server, string folder)
        {
            string received = Path.Combine(Path.GetFullPath(folder), "tclip", "received");
            server.Routes["/tclip/new"] = context => Post(server, context, received, null, 0);
        }

        private static void Post(SynergyWebServer server, HttpListenerContext context, string received, string id, int version)
        {
            if (context.Request.HttpMethod != "POST")
            {
                Reply(context, 405, "{\"error\":\"POST a JSON model.\"}");
                return;
            }

            if (AuthenticationRoutes.SignedIn(server, context.Request) == null)
            {
                Reply(context, 401, "{\"error\":\"A bearer token issued by this server's sign-in is required.\"}");
                return;
            }

            byte[] content;
            using (var body = new MemoryStream())
            {
                context.Request.InputStream.CopyTo(body);
                content = body.ToArray();
            }

            if (id == null)
            {
                using (var sha = SHA1.Create())
                {
                    id = BitConverter.ToString(sha.ComputeHash(content), 0, 16).Replace("-", string.Empty).ToLowerInvariant();
                }
            }

            int next = version + 1;
            Directory.CreateDirectory(Path.Combine(received, id));
            string file = Path.Combine(received, id, next + ".json");
            File.WriteAllBytes(file, content);

            // The new version's location answers GET with what was stored and POST with the version after it.
            string path = string.Format("/tclip/d/{0}/{1}", id, next);
            string recordId = id;
            server.Routes[path] = c =>
            {
                if (c.Request.HttpMethod == "GET") Reply(c, 200, File.ReadAllText(file, Encoding.UTF8));
                else Post(server, c, received, recordId, next);
            };

            string location = string.Format("http://{0}{1}", context.Request.Url.Authority, path);
            context.Response.AddHeader("Location", location);
            Reply(context, 201, "{\"_sendto\":\"" + location + "\",\"uuid\":\"" + id + "\",\"version\":" + next + "}");
        }

        private static void Reply(HttpListenerContext context, int status, string json)
        {
            byte[] content = Encoding.UTF8.GetBytes(json);
            context.Response.StatusCode = status;
            context.Response.ContentType = "application/json";
            context.Response.ContentLength64 = content.Length;
            context.Response.OutputStream.Write(content, 0, content.Length);
        }
    }
}
