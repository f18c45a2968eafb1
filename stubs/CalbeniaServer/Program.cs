// A stand-in for the Calbenia server, written from the client's code (PrideTra), for running
// and testing the client here. This file: the command line, mono CalbeniaServer.exe PORT [SEEDFILE].
using System;
using System.Threading;

namespace CalbeniaServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port;
            if (args.Length < 1 || args.Length > 2 || !int.TryParse(args[0], out port) || port < 1 || port > 65535)
            {
                Console.Error.WriteLine("usage: mono CalbeniaServer.exe PORT [SEEDFILE]");
                return 2;
            }
            Server server;
            try
            {
                server = new Server(port, args.Length > 1 ? args[1] : null);
                server.Start();
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("CalbeniaServer could not start: " + ex.Message);
                return 1;
            }
            Console.WriteLine("Calbenia server stand-in listening on " + server.Prefix);

            // Runs until the process is killed, with or without a console.
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
