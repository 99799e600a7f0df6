using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Valvinix.DL2.Tools
{
	/// <summary>
	/// Keeps the latest log lines in memory, and hands each one on to System.Diagnostics.Trace.
	/// Static and thread-safe; it never throws to the caller.
	/// </summary>
	public sealed class MemoryLogger
	{
		private const int Capacity = 1000;
		private static readonly Queue<string> lines = new Queue<string>();

		private MemoryLogger()
		{
		}

		public static void LogWriteInfo(string message)
		{
			Write("INFO", message);
		}

		public static void LogWriteError(string message)
		{
			Write("ERROR", message);
		}

		public static void LogWriteException(Exception ex)
		{
			Write("EXCEPTION", ex == null ? "" : ex.ToString());
		}

		/// <summary>
		/// The filter names the subject of a verbose line, e.g. "DiscoveryPacket".
		/// </summary>
		public static void LogWriteVerboseInfo(string message, string filter)
		{
			Write("VERBOSE " + filter, message);
		}

		/// <summary>
		/// The lines kept, oldest first.
		/// </summary>
		public static string[] Lines
		{
			get
			{
				lock (lines)
				{
					return lines.ToArray();
				}
			}
		}

		private static void Write(string level, string message)
		{
			try
			{
				string line = String.Format("{0:yyyy-MM-dd HH:mm:ss.fff} [{1}] {2}", DateTime.Now, level, message);
				lock (lines)
				{
					if (lines.Count == Capacity)
						lines.Dequeue();
					lines.Enqueue(line);
				}
				Trace.WriteLine(line);
			}
			catch (Exception)
			{
			}
		}
	}
}
