// Stands in for the ERP application server process: `ErpServer --port N [--data DIR]`.
using System;
using System.Threading;

namespace ErpServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int port = 0;
            string dataDir = null;
            for (int i = 0; i + 1 < args.Length; i++)
            {
                if (args[i] == "--port") port = int.Parse(args[++i]);
                else if (args[i] == "--data") dataDir = args[++i];
            }

            using (var host = ErpServerHost.Start(port, dataDir))
            {
                Console.WriteLine($"listening on 127.0.0.1:{host.Port}");
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
