// Entry point of the game-server stand-in: `dotnet GameServer.dll [port]` (default 5080) serves until killed.
using System;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = args.Length > 0 && int.TryParse(args[0], out int p) ? p : 5080;
            var server = new Server();
            server.Start(port);
            Console.WriteLine("[GameServer] listening on " + server.BaseUrl + " (data: " + AppContext.BaseDirectory + "Data)");
            var done = new ManualResetEventSlim();
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; done.Set(); };
            AppDomain.CurrentDomain.ProcessExit += (s, e) => done.Set();
            done.Wait();
            server.Stop();
            return 0;
        }
    }
}
