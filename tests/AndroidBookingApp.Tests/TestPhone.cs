using System;
using System.IO;
using Xunit;
using Zaltelio.Model;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AndroidBookingApp.Tests
{
	/// <summary>
	/// The state a phone keeps for the process: opened once, shared by every test.
	/// </summary>
	public static class TestPhone
	{
		static bool started;

		public static void Start()
		{
			lock (typeof(TestPhone))
			{
				if (started)
					return;
				var folder = Path.Combine(Path.GetTempPath(), "AndroidBookingApp.Tests-" + Guid.NewGuid().ToString("N"));
				Directory.CreateDirectory(folder);
				ApplicationDatabase.Initialize(folder);
				started = true;
			}
		}
	}
}
