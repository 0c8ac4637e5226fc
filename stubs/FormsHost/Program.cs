// The start of the Forms app on this machine: the stand-in host reads the user's commands from standard input.
using System;
using Evlefen;

namespace FormsHost
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            // --settings <file>: where the phone keeps the app's settings; --api <url>: the web service.
            string Option(string name) => Array.IndexOf(args, name) is int i && i >= 0 && i + 1 < args.Length ? args[i + 1] : null;
            if (Option("--settings") != null)
                SettingsService.FilePath = Option("--settings");
            var host = new Host(Console.Out) { Verbose = Array.IndexOf(args, "--verbose") >= 0 };
            host.Start(() =>
            {
                if (Option("--api") != null)
                    Xamarin.Forms.DependencyService.Get<ISettingsService>().AddOrUpdateValue("ApiBaseUrl", Option("--api"));
                return new App();
            });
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
