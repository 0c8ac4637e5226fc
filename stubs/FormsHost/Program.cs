// The start of the Forms app on this machine: the stand-in host reads the user's commands from standard input.
using System;
using Evlefen;

namespace FormsHost
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var host = new Host(Console.Out) { Verbose = Array.IndexOf(args, "--verbose") >= 0 };
            host.Start(() => new App());
            host.Show();
            bool echo = Console.IsInputRedirected;
            string line;
            while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            {
                if (echo)
                    Console.WriteLine("> " + line);
                host.Do(line);
            }
        }
    }
}
