// Stand-in for the sign-in service (WebServices/AuthenticationEndpoint, AnodeCredentialProvider):
// under /auth/ it answers the reachability GET, issues a bearer token on POST token for a user name
// and password listed in <folder>/auth/users.xml, and returns that user's attributes on GET verify
// with the token. Unknown users, wrong passwords and unknown or expired tokens are refused. The
// other routes of the same server (Tclip) accept only the tokens it issued (SignedIn).
// users.xml: <Users><User login="..." password="..."><Att name="type">Employee</Att>...</User></Users>
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.CompilerServices;
using System.Text;
using System.Xml.Linq;

namespace SynergyWeb
{
    public static class AuthenticationRoutes
    {
        private const int TokenLifetimeSeconds = 3600;

        /// <summary>The tokens each server's sign-in has issued.</summary>
        private static readonly ConditionalWeakTable<SynergyWebServer, ConcurrentDictionary<string, Token>> issued =
            new ConditionalWeakTable<SynergyWebServer, ConcurrentDictionary<string, Token>>();

        private class Token
        {
            public string Login;
            public DateTime ExpiresAt;
        }

        public static void Register(SynergyWebServer server, string folder)
        {
            string usersFile = Path.Combine(Path.GetFullPath(folder), "auth", "users.xml");
            var tokens = issued.GetValue(server, s => new ConcurrentDictionary<string, Token>());
            server.Routes["/auth/"] = context => Reply(context, 200, "{}");
            server.Routes["/auth/token"] = context => IssueToken(context, usersFile, tokens);
            server.Routes["/auth/verify"] = context => Verify(context, usersFile, tokens);
            // The user list lives in the served folder; it is never handed out.
            server.Routes["/auth/users.xml"] = context => context.Response.StatusCode = 404;
        }

        private static void IssueToken(HttpListenerContext context, string usersFile, ConcurrentDictionary<string, Token> tokens)
        {
            Dictionary<string, string> form = ReadForm(context.Request);
            string userName = Field(form, "username");
            XElement user = FindUser(usersFile, userName);
            if (context.Request.HttpMethod != "POST" || Field(form, "grant_type") != "password" || Field(form, "client_id").Length == 0)
            {
                Reply(context, 400, Json("error", "invalid_request", "error_description", "A password grant with a client id is required."));
            }
            else if (user == null || (string)user.Attribute("password") != Field(form, "password"))
            {
                Reply(context, 400, Json("error", "invalid_grant", "error_description", "The user name or password is incorrect."));
            }
            else
            {
                string token = Guid.NewGuid().ToString("N");
                tokens[token] = new Token { Login = userName, ExpiresAt = DateTime.UtcNow.AddSeconds(TokenLifetimeSeconds) };
                Reply(context, 200, "{" + Pair("access_token", token) + "," + Pair("token_type", "bearer") + ",\"expires_in\":" + TokenLifetimeSeconds + "}");
            }
        }

        /// <summary>The login whose bearer token the request carries, when this server's sign-in issued it and it has not expired; else null.</summary>
        public static string SignedIn(SynergyWebServer server, HttpListenerRequest request)
        {
            ConcurrentDictionary<string, Token> tokens;
            return issued.TryGetValue(server, out tokens) ? SignedIn(tokens, request) : null;
        }

        private static string SignedIn(ConcurrentDictionary<string, Token> tokens, HttpListenerRequest request)
        {
            string header = request.Headers["Authorization"] ?? string.Empty;
            string presented = header.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase) ? header.Substring(7).Trim() : string.Empty;
            Token token;
            return tokens.TryGetValue(presented, out token) && token.ExpiresAt > DateTime.UtcNow ? token.Login : null;
        }

        private static void Verify(HttpListenerContext context, string usersFile, ConcurrentDictionary<string, Token> tokens)
        {
            string login = SignedIn(tokens, context.Request);
            XElement user = login == null ? null : FindUser(usersFile, login);

            if (user == null)
            {
                Reply(context, 401, Json("error", "invalid_token", "error_description", "The token is unknown or has expired."));
                return;
            }

            string atts = string.Join(",", user.Elements("Att").Select(a => Pair((string)a.Attribute("name"), a.Value)));
            Reply(context, 200, "{\"info\":{\"atts\":{" + atts + "}}}");
        }

        private static XElement FindUser(string usersFile, string login)
        {
            if (login.Length == 0 || !File.Exists(usersFile))
            {
                return null;
            }

            return XDocument.Load(usersFile).Root.Elements("User").FirstOrDefault(u => (string)u.Attribute("login") == login);
        }

        /// <summary>Reads an application/x-www-form-urlencoded body.</summary>
        private static Dictionary<string, string> ReadForm(HttpListenerRequest request)
        {
            string body;
            using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
            {
                body = reader.ReadToEnd();
            }

            var form = new Dictionary<string, string>();
            foreach (string pair in body.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] parts = pair.Split(new[] { '=' }, 2);
                form[Unescape(parts[0])] = parts.Length > 1 ? Unescape(parts[1]) : string.Empty;
            }

            return form;
        }

        private static string Unescape(string value)
        {
            return Uri.UnescapeDataString(value.Replace('+', ' '));
        }

        private static string Field(Dictionary<string, string> form, string name)
        {
            string value;
            return form.TryGetValue(name, out value) ? value : string.Empty;
        }

        private static string Json(string name1, string value1, string name2, string value2)
        {
            return "{" + Pair(name1, value1) + "," + Pair(name2, value2) + "}";
        }

        private static string Pair(string name, string value)
        {
            return Quote(name) + ":" + Quote(value);
        }

        private static string Quote(string value)
        {
            var quoted = new StringBuilder("\"");
            foreach (char c in value ?? string.Empty)
            {
                if (c == '"' || c == '\\') quoted.Append('\\').Append(c);
                else if (c < ' ') quoted.AppendFormat("\\u{0:x4}", (int)c);
                else quoted.Append(c);
            }

            return quoted.Append('"').ToString();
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
