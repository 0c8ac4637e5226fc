using System;
using System.IO;
using System.Linq;
using DroidHost;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Evlefen.Droid.Tests
{
	/// Each test starts the organizer on a fresh phone (DroidHost) whose data lives in its own temporary folder.
	public abstract class Phone : IDisposable
	{
		protected readonly string Home = Directory.CreateTempSubdirectory("evlefen-droid-").FullName;

		protected Phone() { Host.Start(Home); }

		/// Runs the commands as a user would; returns the screen after the last one.
		protected static string Run(params string[] commands)
		{
			var screens = commands.Select(Host.Run).ToList();
			Assert.DoesNotContain(screens, s => s.StartsWith("error:"));
			return screens.Last();
		}

		public void Dispose() => Directory.Delete(Home, true);
	}
}
