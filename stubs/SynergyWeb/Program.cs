// Stand-in for the Synergy web server: `SynergyWeb <folder> [port]` serves the folder on 127.0.0.1
// until Enter is pressed. Start the program with -stageSynergyWeb<host:port> to use it.
using System;

namespace SynergyWeb
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            using (var server = new SynergyWebServer(args.Length > 0 ? args[0] : ".", args.Length > 1 ? int.Parse(args[1]) : 0))
            {
                PostMetricsRoute.Register(server, args.Length > 0 ? args[0] : ".");
                AuthenticationRoutes.Register(server, args.Length > 0 ? args[0] : ".");
                TclipRoutes.Register(server, args.Length > 0 ? args[0] : ".");
                PublishRoutes.Register(server, args.Length > 0 ? args[0] : ".");
                server.Start();
                Console.WriteLine("Serving {0} at http://{1}/", args.Length > 0 ? args[0] : ".", server.Address);
                Console.ReadLine();
            }
        }
    }
}
