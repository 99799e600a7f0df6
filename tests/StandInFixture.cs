using System;
using System.Diagnostics;
using System.IO;
using Valvinix.DL2.Tools;
using Xunit;

namespace Valvinix.DL2.Tests
{
	/// <summary>
	/// Starts the fixture stand-in (stubs/fixture/start.sh, a DL2 media server) in a fresh folder
	/// of its own for a test class, at 127.0.0.2 (so that a fixture started by hand at 127.0.0.1
	/// keeps its shares), on the ports of tests/Config.xml, and stops it afterwards. The classes
	/// that use it belong to the "Discovery" collection, so their servers and the other tests'
	/// locators never run at the same time.
	/// </summary>
	public sealed class StandInFixture : IDisposable
	{
		public const string Address = "127.0.0.2";
		public readonly string Folder;
		public readonly string ServerAddress;

		public StandInFixture() : this(Address, "/tmp/dl2-tests-fixture")
		{
		}

		/// <summary>
		/// A server at another loopback address, in a folder of its own.
		/// </summary>
		internal StandInFixture(string address, string folder)
		{
			ServerAddress = address;
			Folder = folder;
			// Some of the server's file names hold a backslash, which MONO_IOMAP would read as a
			// folder separator, so the folder is removed by rm.
			Process.Start("rm", "-rf " + Folder).WaitForExit();
			Run("start");
		}

		/// <summary>
		/// Where the server keeps its public folders.
		/// </summary>
		public string PublicFolder
		{
			get { return Path.Combine(Folder, "D/DigitalLight/ContentRoot/PublicFolder"); }
		}

		private void Run(string command)
		{
			string script = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../stubs/fixture/start.sh"));
			ProcessStartInfo startInfo = new ProcessStartInfo("bash", "\"" + script + "\" " + command);
			startInfo.UseShellExecute = false;
			startInfo.RedirectStandardOutput = true;
			startInfo.RedirectStandardError = true;
			startInfo.EnvironmentVariables["FIXTURE_FOLDER"] = Folder;
			startInfo.EnvironmentVariables["FIXTURE_ADDRESS"] = ServerAddress;
			startInfo.EnvironmentVariables["FIXTURE_PORT"] = Config.Instance().GetConfigInt("WebServer.Port", 80).ToString();
			startInfo.EnvironmentVariables["DISCOVERY_PORT"] = Config.Instance().GetConfigInt("mainDiscovery.ServerPort", 5000).ToString();
			startInfo.EnvironmentVariables["DISCOVERY_INTERVAL"] = "1000";
			startInfo.EnvironmentVariables["PERFORMANCE_PORT"] = Config.Instance().GetConfigInt("mainPerformance.ServerPort", 8008).ToString();
			startInfo.EnvironmentVariables["FIXTURE_BIN"] = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../stubs/fixture/bin/Debug"));
			using (Process process = Process.Start(startInfo))
			{
				System.Threading.Tasks.Task<string> error = process.StandardError.ReadToEndAsync();
				string output = process.StandardOutput.ReadToEnd();
				process.WaitForExit();
				Assert.True(process.ExitCode == 0, "start.sh " + command + ": " + output + error.Result);
			}
		}

		public void Dispose()
		{
			Run("stop");
		}
	}
}
