// Stand-in for the ASUP repository's REST server (asupnode, port 3023) on 127.0.0.1. It answers,
// from the ASUPs an AsupRepository folder holds:
//   GET find/{query}                                   JSON { "results": [ every ASUP of the matching systems, newest first ] }
//   GET system_id/{id}/sys_serial_no/{sn}/all          XML  <status>, <results results_count> and <asups> of that system
//   GET system_id/{id}/sys_serial_no/{sn}/latest_asup[/all]   the same with the latest ASUP only
//   GET fetch/{asupId}                                 JSON { "{asupId}": { "SECTION": "text", ... } }
// A query matches a system's hostname, sys_serial_no, system_id, cluster_name or sys_domain exactly.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace AsupNode
{
    public class AsupNodeServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly AsupRepository repository;
        private Thread thread;

        public AsupNodeServer(string folder, int port = 0)
        {
            repository = new AsupRepository(folder);
            BaseUrl = "http://127.0.0.1:" + (port > 0 ? port : FreePort());
            listener.Prefixes.Add(BaseUrl + "/");
        }

        /// <summary>What the program's Importer/Server setting takes to reach this server.</summary>
        public string BaseUrl { get; private set; }

        public void Start()
        {
            listener.Start();
            thread = new Thread(Serve) { IsBackground = true };
            thread.Start();
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }

                try
                {
                    var parts = context.Request.Url.AbsolutePath.Trim('/').Split('/').Select(Uri.UnescapeDataString).ToArray();
                    string contentType;
                    var answer = Answer(parts, out contentType);
                    if (answer == null)
                    {
                        context.Response.StatusCode = 404;
                    }
                    else
                    {
                        var bytes = Encoding.UTF8.GetBytes(answer);
                        context.Response.ContentType = contentType;
                        context.Response.ContentLength64 = bytes.Length;
                        context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    }
                }
                catch (Exception)
                {
                    context.Response.StatusCode = 500;
                }
                finally
                {
                    context.Response.Close();
                }
            }
        }

        private string Answer(string[] parts, out string contentType)
        {
            contentType = "application/json; charset=utf-8";
            if (parts.Length == 2 && parts[0] == "find")
                return Find(parts[1]);
            if (parts.Length == 2 && parts[0] == "fetch")
                return Fetch(parts[1]);
            if (parts.Length >= 5 && parts[0] == "system_id" && parts[2] == "sys_serial_no")
            {
                var which = string.Join("/", parts.Skip(4));
                if (which == "all" || which == "latest_asup" || which == "latest_asup/all")
                {
                    contentType = "text/xml; charset=utf-8";
                    return SystemAsups(parts[1], parts[3], which != "all");
                }
            }
            return null;
        }

        private string Find(string query)
        {
            var fields = new[] { "hostname", "sys_serialno", "system_id", "cluster_name", "sys_domain" };
            var found = repository.Asups()
                .Where(a => fields.Any(f => a[f].Length > 0 && a[f] == query))
                .OrderByDescending(a => a.GenerationDate);
            var results = found.Select(a => "{" + string.Join(",", new[]
            {
                Pair("asup_id", a.AsupId), Pair("asup_subject", a["asup_subject"]), Pair("asup_type", a["asup_type"]),
                Pair("asup_gen_date", IsoDate(a.GenerationDate)), Pair("sys_version", a["sys_version"]),
                Pair("sys_operating_mode", a["sys_version_type"]), Pair("hostname", a["hostname"]),
                Pair("sys_domain", a["sys_domain"]), Pair("cluster_name", a["cluster_name"]),
                Pair("asup_content_list", FetchUrl(a)), Pair("asup_object_list", FetchUrl(a)),
                Pair("system_id", a["system_id"]), Pair("sys_serial_no", a["sys_serialno"]),
                Pair("sys_model", a["sys_model"]), Pair("sys_top_domain", a["sys_top_domain"]),
                "\"ha_group\":{" + Pair("partner_system_id", a["p0_system_id"]) + "," + Pair("partner_hostname", a["p0_hostname"]) + "}"
            }) + "}");
            return "{\"results\":[" + string.Join(",", results) + "]}";
        }

        private string SystemAsups(string systemId, string serialNumber, bool latestOnly)
        {
            var asups = repository.Asups()
                .Where(a => a["system_id"] == systemId && a["sys_serialno"] == serialNumber)
                .OrderByDescending(a => a.GenerationDate)
                .ToList();
            if (latestOnly)
                asups = asups.Take(1).ToList();
            var document = new XElement("response",
                new XElement("status", new XElement("status_code", "SUCCESS")),
                new XElement("results", new XAttribute("results_count", asups.Count),
                    new XElement("asups", asups.Select(a => new XElement("asup",
                        new XElement("asup_id", a.AsupId),
                        new XElement("asup_subject", a["asup_subject"]),
                        new XElement("asup_gen_date", IsoDate(a.GenerationDate)),
                        new XElement("asup_object_list", FetchUrl(a)),
                        new XElement("asup_content_list", FetchUrl(a)))))));
            return document.ToString();
        }

        private string Fetch(string asupId)
        {
            var asup = repository.Find(asupId);
            if (asup == null)
                return null;
            var sections = asup.ReadSections().Select(s => Pair(s.Key, s.Value));
            return "{" + Quote(asupId) + ":{" + string.Join(",", sections) + "}}";
        }

        private string FetchUrl(StoredAsup asup)
        {
            return BaseUrl + "/fetch/" + Uri.EscapeDataString(asup.AsupId);
        }

        private static string IsoDate(DateTime date)
        {
            return date.ToString("yyyy-MM-dd'T'HH:mm:ss", CultureInfo.InvariantCulture);
        }

        private static string Pair(string key, string value)
        {
            return Quote(key) + ":" + Quote(value ?? string.Empty);
        }

        private static string Quote(string text)
        {
            var builder = new StringBuilder("\"");
            foreach (var c in text)
            {
                switch (c)
                {
                    case '"': builder.Append("\\\""); break;
                    case '\\': builder.Append("\\\\"); break;
                    case '\n': builder.Append("\\n"); break;
                    case '\r': builder.Append("\\r"); break;
                    case '\t': builder.Append("\\t"); break;
                    default:
                        if (c < ' ')
                            builder.AppendFormat("\\u{0:x4}", (int)c);
                        else
                            builder.Append(c);
                        break;
                }
            }
            return builder.Append('"').ToString();
        }

        private static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        public void Dispose()
        {
            listener.Close();
        }
    }
}
