// Stand-in for the Synergy web server that the program reaches at {SynergyWebIp}: serves the files
// of one folder over HTTP on 127.0.0.1 (update XML, installers, patches). Other routes that the
// program calls on the same host are added to Routes by path.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace SynergyWeb
{
    public class SynergyWebServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly string folder;
        private Thread thread;

        /// <summary>Handlers by path (e.g. "/PostMetrics/PostMetrics.ashx"), tried before the folder.</summary>
        public Dictionary<string, Action<HttpListenerContext>> Routes { get; private set; }

        /// <summary>Host and port, as the program's -stageSynergyWeb argument takes them.</summary>
        public string Address { get; private set; }

        public SynergyWebServer(string folder, int port = 0)
        {
            this.folder = Path.GetFullPath(folder);
            Routes = new Dictionary<string, Action<HttpListenerContext>>(StringComparer.OrdinalIgnoreCase);
            Address = "127.0.0.1:" + (port > 0 ? port : FreePort());
            listener.Prefixes.Add("http://" + Address + "/");
        }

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
                    Action<HttpListenerContext> route;
                    if (Routes.TryGetValue(context.Request.Url.AbsolutePath, out route))
                    {
                        route(context);
                    }
                    else
                    {
                        ServeFile(context);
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

        private void ServeFile(HttpListenerContext context)
        {
            string path = Path.GetFullPath(Path.Combine(folder, Uri.UnescapeDataString(context.Request.Url.AbsolutePath).TrimStart('/')));
            if (!path.StartsWith(folder, StringComparison.Ordinal) || !File.Exists(path))
            {
                context.Response.StatusCode = 404;
                return;
            }

            byte[] content = File.ReadAllBytes(path);
            context.Response.ContentLength64 = content.Length;
            context.Response.OutputStream.Write(content, 0, content.Length);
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
