// Console start of the game's HTTP server stand-in: GameServer [port] [--port N] [--version N] [--forced]; port also from GAME_SERVER_PORT, default 5080.
using System;
using System.Globalization;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port;
            if (!int.TryParse(Environment.GetEnvironmentVariable("GAME_SERVER_PORT"), NumberStyles.Integer, CultureInfo.InvariantCulture, out port))
                port = 5080;

            for (int i = 0; i < args.Length; i++)
            {
                switch (args[i])
                {
                    case "--port": port = Number(args, ++i); break;
                    case "--version": Server.Version = Number(args, ++i); break;
                    case "--forced": Server.Forced = 1; break;
                    default: port = Number(args, i); break;
                }
            }

            Server.Start(port);
            ManualResetEvent stop = new ManualResetEvent(false);
            Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop.Set(); };
            AppDomain.CurrentDomain.ProcessExit += (sender, e) => stop.Set();
            stop.WaitOne();
            Server.Stop();
            return 0;
        }

        static int Number(string[] args, int i)
        {
            int value;
            if (i >= args.Length || !int.TryParse(args[i], NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
                throw new ArgumentException("usage: GameServer [port] [--port N] [--version N] [--forced]");
            return value;
        }
    }
}
