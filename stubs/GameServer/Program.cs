// Stand-in for the game's servers: `dotnet run --project stubs/GameServer [-- --world FILE]` reads
// the world file's starting state (World.cs), then listens on 127.0.0.1 on the ports the config
// files under Assets/ name, until stdin closes or Ctrl+C.
using System;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            using (Server server = new Server())
            {
                int iWorld = Array.IndexOf(args, "--world");
                if (iWorld >= 0)
                {
                    World.Load(server, args[iWorld + 1]);
                }
                server.Start(Server.FindAssets());
                Console.WriteLine("GameServer listening on 127.0.0.1: lobby web API " + server.WebPort + ", message server " + server.MessagePort);
                ManualResetEvent stop = new ManualResetEvent(false);
                Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
                if (Console.IsInputRedirected)
                {
                    new Thread(() => { Console.In.ReadToEnd(); stop.Set(); }) { IsBackground = true }.Start();
                }
                stop.WaitOne();
            }
            return 0;
        }
    }
}
