using System.Diagnostics;

namespace Valvinix.DL2.Tools
{
	public sealed class CommandLineHelper
	{
		private CommandLineHelper()
		{
		}

		/// <summary>
		/// Runs the program hidden, without a shell, and waits for it to end. Returns what it wrote
		/// to standard output; standardError gets what it wrote there.
		/// </summary>
		public static string Run(string fileName, string arguments, out string standardError)
		{
			ProcessStartInfo startInfo = new ProcessStartInfo(fileName, arguments);
			startInfo.UseShellExecute = false;
			startInfo.CreateNoWindow = true;
			startInfo.RedirectStandardOutput = true;
			startInfo.RedirectStandardError = true;
			using (Process process = Process.Start(startInfo))
			{
				// The error stream is read on another thread, so that neither pipe fills up and
				// blocks the program.
				System.Threading.Tasks.Task<string> error = process.StandardError.ReadToEndAsync();
				string output = process.StandardOutput.ReadToEnd();
				process.WaitForExit();
				standardError = error.Result;
				return output;
			}
		}
	}
}
