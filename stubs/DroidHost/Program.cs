// Stand-in for the phone's launcher and screen: starts the organizer on a fresh phone whose data (documents
// folder with main.db3, external storage) lives in a new temporary folder, then reads commands from standard
// input (see Host.Help). The argument "deny" makes the user refuse the storage permission.
using System;
using System.IO;
using System.Linq;

namespace DroidHost
{
	static class Program
	{
		static void Main(string[] args)
		{
			var home = Directory.CreateTempSubdirectory("droidhost-").FullName;
			Console.WriteLine("phone data in " + home);
			Host.Start(home, !args.Contains("deny"));
			Console.WriteLine(Host.Run("show"));
			string line;
			while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
			{
				if (line.Trim() == "")
					continue;
				if (Console.IsInputRedirected)
					Console.WriteLine("> " + line);
				Console.WriteLine(Host.Run(line));
			}
		}
	}
}
