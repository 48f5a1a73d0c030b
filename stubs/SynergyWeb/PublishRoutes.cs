// Stand-in for the project publish service (MyPortfolio's FileSender): a POST to /Publish/Upload.ashx carries
// an exported project (.spz) as its body and project, version, publisher and recipients in its
// query. Each upload of a project is stored as the next version under
// <folder>/publish/{project}/{version}.spz, with the query beside it as {version}.txt. The answer is
// "version,MM/dd/yyyy,publisher", which the program writes back into the project.
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;

namespace SynergyWeb
{
    public static class PublishRoutes
    {
        public static void Register(SynergyWebServer server, string folder)
        {
            string published = Path.Combine(Path.GetFullPath(folder), "publish");
            server.Routes["/Publish/Upload.ashx"] = context => Upload(context, published);
        }

        private static void Upload(HttpListenerContext context, string published)
        {
            string project = context.Request.QueryString["project"];
            Guid guid;
            if (context.Request.HttpMethod != "POST" || !Guid.TryParse(project, out guid))
            {
                Reply(context, 400, "POST a project file with its project GUID.");
                return;
            }

            string projectFolder = Path.Combine(published, guid.ToString());
            Directory.CreateDirectory(projectFolder);
            int version = Directory.GetFiles(projectFolder, "*.spz").Length + 1;
            using (var file = File.Create(Path.Combine(projectFolder, version + ".spz")))
            {
                context.Request.InputStream.CopyTo(file);
            }
            File.WriteAllText(Path.Combine(projectFolder, version + ".txt"), context.Request.Url.Query);

            string publisher = (context.Request.QueryString["publisher"] ?? string.Empty).Replace(",", " ");
            Reply(context, 200, string.Format("{0},{1},{2}", version, DateTime.Now.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture), publisher));
        }

        private static void Reply(HttpListenerContext context, int status, string text)
        {
            byte[] content = Encoding.UTF8.GetBytes(text);
            context.Response.StatusCode = status;
            context.Response.ContentType = "text/plain";
            context.Response.ContentLength64 = content.Length;
            context.Response.OutputStream.Write(content, 0, content.Length);
        }
    }
}
