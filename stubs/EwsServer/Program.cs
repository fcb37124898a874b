// Stand-in for an Exchange server: serves the EWS path at the address on the command line.
using System;
using System.IO;
using System.Threading;

namespace Stubs.EwsServer
{
    /// <summary>
    /// Starts the server: EwsServer http://127.0.0.1:8080/
    /// </summary>
    internal static class Program
    {
        private static void Main(string[] args)
        {
            using var server = new ExchangeServer(Path.Combine(AppContext.BaseDirectory, "accounts.xml"));
            server.Start(args[0]);
            Console.WriteLine($"Serving {args[0].TrimEnd('/')}{ExchangeServer.EwsPath}");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
