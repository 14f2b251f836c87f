// The host's console: AndroidHost <app assembly path or name> — loads the app, starts its launcher activity, then reads
// one command a line from standard input and prints the screen after each (see Device.Commands). A library of screens
// without a launcher runs as a product's app with --product <ProductName> (its login screen first).
using System;

namespace AndroidHost
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: AndroidHost <app.dll | assembly name> [--no-launch] [--product <ProductName>]");
                return 2;
            }
            using var device = Device.Open(args[0]);
            int product = Array.IndexOf(args, "--product");
            if (product > 0 && product + 1 < args.Length) device.StartProduct(args[product + 1]);
            Console.WriteLine(Array.IndexOf(args, "--no-launch") >= 0 ? device.Screen() : device.Launch());
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                if (line == "quit") break;
                Console.WriteLine("> " + line);
                Console.WriteLine(device.Send(line));
            }
            return 0;
        }
    }
}
