using System;
using System.IO;
using System.Diagnostics;

namespace Valvinix.DL2.Tools
{
	/// <summary>
	/// Summary description for Config. Singleton
	/// </summary>
	public class Config : IDisposable
	{
		/// <summary>
		/// Created eagerly by the static initializer, so Config.xml is read once, on first use of
		/// the type.
		/// </summary>
		private static Config instance = new Config();
		Valvinix.DL2.Tools.Source.ConfigDataSet configDataSet = new Valvinix.DL2.Tools.Source.ConfigDataSet();

		public static Config Instance() 
		{ 
			return instance; 
		}

		bool disposed;

		private Config() 
		{
			try
			{
				// Config.xml is looked up in the folder of the program that started the process
				// (under Mono the main module is the runtime itself, so it can't tell that folder).
				string path = AppDomain.CurrentDomain.BaseDirectory;
				path = Path.Combine(path, "Config.xml");
				configDataSet.ReadXml(path);
			}
			catch (IOException ioex)
			{
				MemoryLogger.LogWriteException(ioex);
				// A null data set makes every getter return its default value. Exceptions of other
				// types are not caught here.
				this.configDataSet = null;
			}
			catch (UnauthorizedAccessException uaex)
			{
				MemoryLogger.LogWriteException(uaex);
				this.configDataSet = null;
			}
			catch (ArgumentException argex)
			{
				MemoryLogger.LogWriteException(argex);
				this.configDataSet = null;
			}
			catch (System.Security.SecurityException secex)
			{
				MemoryLogger.LogWriteException(secex);
				this.configDataSet = null;
			}
		}

		public string GetConfigString (string configKey, string defaultVal) 
		{
			try
			{
				if (configDataSet != null) 
				{ 
					// The key match is case-sensitive, and the first matching row in key order
					// wins.
					foreach (Valvinix.DL2.Tools.Source.ConfigDataSet.ConfigRow row in configDataSet.Config.Select("", "Key ASC"))
					{
						if (row.Key.Equals(configKey))
						{
							return row.Value;
						}
					}
				}		
				// A missing key or an unloaded file is logged, and the caller gets defaultVal.
				MemoryLogger.LogWriteError("Failed to GetConfigValue for key: " + configKey);
			}
			catch (Exception ex)
			{
				MemoryLogger.LogWriteError("Failed to GetConfigBool for key: " + configKey);
				MemoryLogger.LogWriteException(ex);
			}
			return defaultVal;
		}

		public int GetConfigInt (string configKey, int defaultVal) 
		{
			try
			{
				// The default is passed in as text, so a missing key parses back to defaultVal.
				// Unparsable text is caught below, and defaultVal is returned.
				return Int32.Parse (GetConfigString (configKey, defaultVal.ToString()));
			}
			catch (Exception ex)
			{
				MemoryLogger.LogWriteError("Failed to GetConfigBool for key: " + configKey);
				MemoryLogger.LogWriteException(ex);
			}
			return defaultVal;
		}

		public bool GetConfigBool (string configKey, bool defaultVal) 
		{
			try
			{
				// Boolean.Parse accepts only "true" or "false", in any case; text such as "yes"
				// falls back to defaultVal.
				return Boolean.Parse (GetConfigString (configKey, defaultVal.ToString()));
			}
			catch (Exception ex)
			{
				MemoryLogger.LogWriteError("Failed to GetConfigBool for key: " + configKey);
				MemoryLogger.LogWriteException(ex);
			}
			return defaultVal;
		}

		#region IDisposable Members

		public void Dispose()
		{
			// Dispose of the managed and unmanaged resources.
			Dispose(true);

			// Ensure the GC does not call the Finalizer later 
			GC.SuppressFinalize(this);
		}
		
		// Implementation of dispose pattern
		protected virtual void Dispose(bool disposing) 
		{
			// The flag stops the data set from being disposed twice. It stays null when loading
			// failed.
			if (!disposed) 
			{
				// Dispose of the managed resources.
				if (configDataSet != null)
					configDataSet.Dispose();
			}
			// Note disposing has been done.
			disposed = true;
		}
		#endregion
	}
}
