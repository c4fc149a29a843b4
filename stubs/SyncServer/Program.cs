// Small working replacement of the sync server, written for this project: the command line.
// mono SyncServer.exe --port <p> --data <folder> --user <DOMAIN/user> --password <pw>
using System;
using System.Threading;

namespace SyncServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string port = null, data = null, user = null, password = null;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--port": port = args[i + 1]; break;
                    case "--data": data = args[i + 1]; break;
                    case "--user": user = args[i + 1]; break;
                    case "--password": password = args[i + 1]; break;
                }
            }
            if (port == null || data == null || user == null || password == null)
            {
                Console.Error.WriteLine("usage: SyncServer.exe --port <p> --data <folder> --user <DOMAIN/user> --password <pw>");
                return 2;
            }
            var server = new Server(int.Parse(port), data, user, password);
            server.Start();
            Console.WriteLine("SyncServer listening on {0} with data from {1}", server.Address, data);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
