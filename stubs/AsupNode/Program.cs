// Stand-in for the ASUP repository's REST server: `AsupNode <folder> [port]` answers find, system
// and fetch requests from the ASUP folders under <folder> on 127.0.0.1 until Enter is pressed.
// Point the program at it with the setting Importer/Server = http://127.0.0.1:<port>.
using System;

namespace AsupNode
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            using (var server = new AsupNodeServer(args.Length > 0 ? args[0] : ".", args.Length > 1 ? int.Parse(args[1]) : 0))
            {
                server.Start();
                Console.WriteLine("Serving the ASUPs under {0} at {1}/", args.Length > 0 ? args[0] : ".", server.BaseUrl);
                Console.ReadLine();
            }
        }
    }
}
