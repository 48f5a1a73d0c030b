// Stand-in for the metrics and activation service (PostMetrics.ashx): keeps every post it receives
// under <folder>/PostMetrics/received/ and always refuses activation. It holds no signing key, so
// its reply carries no signed Hash/Data and the program's activation check refuses.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace SynergyWeb
{
    public static class PostMetricsRoute
    {
        private static int count;

        public static void Register(SynergyWebServer server, string folder)
        {
            string received = Path.Combine(Path.GetFullPath(folder), "PostMetrics", "received");
            Action<HttpListenerContext> handler = context => Handle(context, received);
            server.Routes["/PostMetrics/PostMetrics.ashx"] = handler;
            server.Routes["/PostHolaMetrics2/PostMetrics.ashx"] = handler;
        }

        private static void Handle(HttpListenerContext context, string received)
        {
            Directory.CreateDirectory(received);
            string name = string.Format("{0:yyyyMMddHHmmssfff}-{1}.xml", DateTime.UtcNow, Interlocked.Increment(ref count));
            using (var file = File.Create(Path.Combine(received, name)))
            {
                context.Request.InputStream.CopyTo(file);
            }

            byte[] reply = Encoding.UTF8.GetBytes(
                "<SynergyMetricsResponse><StatusCode>ERR_ACTIVATION_REFUSED</StatusCode>" +
                "<StatusMessage>This stand-in stores metrics and grants no activation.</StatusMessage></SynergyMetricsResponse>");
            context.Response.StatusCode = 403;
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.ContentLength64 = reply.Length;
            context.Response.OutputStream.Write(reply, 0, reply.Length);
        }
    }
}
