/*
 * Starts the content management server: checks the runtime version, enforces a single running
 * instance through a named mutex when configured, and runs MainForm until it closes. It also
 * exposes this machine's IP and MAC addresses, and reads and writes string settings under a
 * local-machine registry key named in config.
 */
using System;
using System.Threading;
using System.Net.Sockets;
using System.Windows.Forms;
using Valvinix.DL2.Tools;
using Microsoft.Win32;

namespace Valvinix.DL2.Management.Server
{
	public class MainClass
	{
		/// <summary>
		/// Read once when the class is first used, so later adapter changes are not reflected.
		/// </summary>
		private static string macAddress = NetworkTools.FirstAdapterMACAddress;
		
		private MainClass()
		{
		}

		[STAThread]
		static void Main()
		{
			// check if servicepack 1 is needed.
			bool checkForServicePack1 = Config.Instance().GetConfigBool("Application.CheckDotNetFrameworkServicePack", true);
			if (checkForServicePack1)
			{
				Version requireVersion = new Version(1, 1, 4322, 2032);
				Version thisVersion = System.Environment.Version;
				// Version comparison goes field by field, so 1.1.4322.573 is older than
				// 1.1.4322.2032 and the app shows the error and exits.
				if (thisVersion < requireVersion)
				{
					string message = "The Lumenfield Systems Content Management Application\n";
					message += "requires service pack 1 or greater of Microsoft .NET Framework 1.1.\n\n";
					message += "Microsoft .NET Framework version 1.1.4322.2032 or greater is required.";
					string title = "Incompatible Microsoft .NET Framework Version";

					MessageBox.Show(message, title, MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}
			}

			Go();
		}

		private static void Go()
		{

			bool allowSingleInstance = Config.Instance().GetConfigBool("CMA.SingleInstance", true);
			if (allowSingleInstance)
			{
				// The "Local\" prefix scopes the mutex to the current session, so another
				// logged-on session can run its own instance.
				System.Threading.Mutex singleInstanceMutex = new System.Threading.Mutex(false, "Local\\Valvinix.DL2.Management.Server.SingleInstanceMutex");
				// A zero timeout tests ownership without waiting; false means another instance
				// holds the mutex.
				bool instanceFree = singleInstanceMutex.WaitOne(0, false);
				if (instanceFree)
				{
					StartApplication();
					// Released only after Application.Run returns, so the mutex is held for the
					// whole life of the main form.
					singleInstanceMutex.ReleaseMutex();
				}
				else
				{
					MemoryLogger.LogWriteError("Only single instance allowed.");
				}
			}
			else
			{
				StartApplication();
			}
		}

		private static void StartApplication()
		{
			try
			{
				// Code to ONLY run once application starts
				MainForm mainForm = new Valvinix.DL2.Management.Server.MainForm();
				Application.Run(mainForm);
			}
			catch(Exception ex) 
			{
				MemoryLogger.LogWriteException(ex);
				// Startup and run-time exceptions end the application after logging and a message
				// box; they are not rethrown.
				string errorMessage = string.Format("A severe error has occured, exiting.\r\n\r\n{0}", ex.Message);
				MessageBox.Show(errorMessage, "Error");
			}
		}

		internal static string ClientIpAddress
		{
			get 
			{
				return NetworkTools.LocalIpAddress.ToString();
			}
		}

		internal static string MacAddressString
		{
			get 
			{
				return macAddress;
			}
		}
		
		public static void SetSetting(string name, string valu)
		{
			string keyName = Config.Instance().GetConfigString("SettingKeyString", "");
			// With no key configured, the setting is silently not written.
			if (keyName.Length != 0)
			{
				RegistryTools.SetStringValue(Registry.LocalMachine, keyName, name, valu);
			}
		}
		
		public static string GetSetting(string name, string defaultValue)
		{
			string valu = defaultValue;
			string keyName = Config.Instance().GetConfigString("SettingKeyString", "");
			if (keyName.Length != 0)
			{
				// With no key configured, the caller's default is returned without touching the
				// registry.
				valu = RegistryTools.GetStringValue(Registry.LocalMachine, keyName, name, defaultValue);
			}

            return valu;
		}
		
	}
}
