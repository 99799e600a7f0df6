using System;
using System.IO;
using System.Text;
using ICSharpCode.SharpZipLib.Zip;
using System.Runtime.InteropServices;
using System.Security.Principal;

using Microsoft.Win32;
using Valvinix.DL2.Tools;
using ZenleNia;

using Encryption;

namespace Valvinix.DL2.Management.Tools
{
    /// <summary>
    /// Upgrade tools to be included in LoginAction 
    /// </summary>
	public class Upgrade
	{
		
		#region Declarations

		/// <summary>
		/// Location of folder that upgrade files reside in.
		/// </summary>
		static string upgradeRootPath = @"D:\DigitalLight\UpgradeRoot";

		/// <summary>
		/// Registry key location for upgrade status and logging.
		/// </summary>
		static string upgradeRootKeyString = "";

		/// <summary>
		/// Comma separated list of processes to kill before upgrade.
		/// </summary>
		static string processesToKill = "";

        private static string encryptedPassword = "ENCRYPTED_PASSWORD_PLACEHOLDER";
        private static byte PASSWORD_STRING_DECRYPTION = 86;

        #region WIN32 API LogonUser, DuplicateToken

        // Work around for an existing .NET security limitation in the CLR when launching UNC paths remotely.
        [DllImport("advapi32.dll", SetLastError = true)]
        internal static extern bool LogonUser(String lpszUsername, String lpszDomain, String lpszPassword,
            int dwLogonType, int dwLogonProvider, ref IntPtr phToken);

        [DllImport("advapi32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        internal static extern bool DuplicateToken(IntPtr ExistingTokenHandle, int SECURITY_IMPERSONATION_LEVEL,
            ref IntPtr DuplicateTokenHandle);
        #endregion

        #endregion

        #region Constructors
        static Upgrade()
		{
			upgradeRootPath = Config.Instance().GetConfigString("UpgradeRootFolder", upgradeRootPath);
			upgradeRootKeyString = Config.Instance().GetConfigString("UpgradeRootKey", upgradeRootKeyString);
			processesToKill = Config.Instance().GetConfigString("UpgradeKillProcesses", processesToKill);
		}
		#endregion

		/// <summary>
		/// Facilitate the extraction of a file from a zip file.
		/// </summary>
		/// <param name="zipFilePath">Absolute path to zip file.</param>
		/// <param name="fileName">[File name and extension of file inside zip file]</param>
		/// <param name="destinationPath">Absolute path of folder where to save output</param>

		public static void GetFileFromZip(string zipFilePath, string fileName, string destinationPath)
		{
			// Open zip file, and look for file of interest
			ZipInputStream zippie = new ZipInputStream(File.OpenRead(zipFilePath));
			ZipEntry entry;
			while((entry = zippie.GetNextEntry()) != null)
			{
				MemoryLogger.LogWriteInfo("ZipEntry.Name = " + entry.Name);

				if(entry.Name.Equals(fileName))
				{
					string outputFilepath = Path.Combine(destinationPath, fileName);
					FileStream fileStream = File.Create(outputFilepath);

					int size;
					byte[] buffer = new byte[2048];

					while(true)
					{
						size = zippie.Read(buffer, 0, buffer.Length);
						if(size <= 0)
							break; // break while(true)

						fileStream.Write(buffer, 0, size);
					}

					fileStream.Close();
				} // endif
			} // endwhile
		}

		/// <summary>
		/// Set the status registry value that stores upgrade status.
		/// </summary>
		/// <param name="status"></param>
		public static void SetUpgradeStatus(string status)
		{
			RegistryTools.SetStringValue(Registry.LocalMachine, upgradeRootKeyString, "MainStatus", status);

		}

		/// <summary>
		/// Get the value in registry of the the status register of Upgrades
		/// </summary>
		/// <returns></returns>
		public static string GetUpgradeStatus()
		{
			string statusString = RegistryTools.GetStringValue(Registry.LocalMachine, upgradeRootKeyString, "MainStatus", "");
			return statusString;
		}

        public static bool IsUpgradeRunning()
        {
            string statusString = GetUpgradeStatus();
            if (statusString == "Done" || statusString == "")
                return false;

            return true;
        }

		/// <summary>
		/// Initiate the execution (in the backgound) of the extraction and running of the upgrade.wsf
		/// that is inside the chosen upgrade.zip
		/// </summary>
		/// <param name="upgradeZip"></param>
		public static bool StartUpgrade(string upgradeZip)
		{

			string zipFilePath = Path.Combine(upgradeRootPath, upgradeZip);
			if (!IsInsideFolder(zipFilePath, upgradeRootPath))
			{
				throw new ApplicationException("UpgradeZip must be located in the upgrade folder.");
			}
			if (!File.Exists(zipFilePath))
			{
				throw new ApplicationException("UpgradeZip not found.");
			}

            if (!DecryptUpgradeFile(zipFilePath))
            {
                throw new ApplicationException("Failed to decrypt upgrade file.");
            }



			// Retrieve the Upgrade.wsf we want to run from the chosen Upgrade.zip which
			// is the one that contains the extraction contents we are interested in.
			#region WSF and EXE

			// First, ensure that Upgrade.wsf exist in zip file.
			ZipInputStream zippie = new ZipInputStream(File.OpenRead(zipFilePath));


			ZipEntry entry;
			bool bWSFexist = false;

			while((entry = zippie.GetNextEntry()) != null)
			{
				if( entry.Name.Equals("Upgrade.wsf") )
				{
					bWSFexist = true;
				}
			}
			zippie.Close();

			if( !bWSFexist )
			{
				throw new ApplicationException("Missing Upgrade.wsf");
			}

            // Extract Upgrade.wsf from the zip to the root upgrade folder.
            GetFileFromZip(zipFilePath, "Upgrade.wsf", upgradeRootPath);
			string wsfPath = Path.Combine(upgradeRootPath, "Upgrade.wsf");
			if (!File.Exists(wsfPath))
			{
				throw new ApplicationException("Upgrade script (Upgrade.wsf) not found.");
			}

			#endregion

			// Retrieve UNC username and password to get remote folder contents.

			string uncUsername = Config.Instance().GetConfigString("Fixture.UNC.Username", "Administrator");
			uncUsername = System.Text.Encoding.Unicode.GetString(Convert.FromBase64String(uncUsername));

			string uncPassword = Config.Instance().GetConfigString("Fixture.UNC.Password", "");
			uncPassword = System.Text.Encoding.Unicode.GetString(Convert.FromBase64String(uncPassword));

			string localSystemDomain = ".";

			// Get path of "cscript.exe"
			string scriptExePath = Path.Combine(Environment.SystemDirectory, "cscript.exe");
			bool upgradeStarted = false;

			try
			{
				// Try to Logon User first here.

				IntPtr userToken = IntPtr.Zero;
				IntPtr duplicateUserToken = IntPtr.Zero;

				bool loginOK = LogonUser(uncUsername, localSystemDomain, uncPassword,
					2,
					0,
					ref userToken);

				if (loginOK)
				{
					// Create a DUPLICATE of the returned user token for the new process we wish to create.
					bool duplicateOK = DuplicateToken(userToken, 2, ref duplicateUserToken);

					if (duplicateOK)
					{
						// Duplicate token created OK.
						WindowsIdentity newId = new WindowsIdentity(duplicateUserToken);
						WindowsImpersonationContext impersonatedUser = newId.Impersonate();

						// Now can create the new process, impersonating the user whom logged in above...
						ManagedProcess process = new ManagedProcess();
						process.CommandLine = string.Format(@"{0} /EWF:""true"" /UpgradeZip:""{1}"" /Processes:{2}", wsfPath, upgradeZip, processesToKill);
						MemoryLogger.LogWriteInfo("Launching upgrade process = " + process.CommandLine);

						process.StartAsUser(scriptExePath, uncUsername, localSystemDomain, uncPassword);
						upgradeStarted = true;


						impersonatedUser.Undo();
					}
				}

			}
			catch (LogonFailureException logonFailEx)
			{
				MemoryLogger.LogWriteException(logonFailEx);
				throw logonFailEx;
			}

			return upgradeStarted;
		}

		private static bool IsInsideFolder(string path, string folder)
		{
			string baseFolder = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder)
				.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
			return Path.GetFullPath(path).StartsWith(baseFolder, StringComparison.OrdinalIgnoreCase);
		}

        public static bool DecryptUpgradeFile(string upgradeZipPath)
        {
            try
            {
                string passwordKeyString = SymmetricEncryption.GeneratePasswordDecryptionString(PASSWORD_STRING_DECRYPTION);
                string passwordKey = SymmetricEncryption.DecryptString(encryptedPassword, passwordKeyString);
                SymmetricEncryption.DecryptFile(upgradeZipPath, upgradeZipPath + ".temp", passwordKey, null);
                File.SetAttributes(upgradeZipPath, FileAttributes.Normal);
                File.Delete(upgradeZipPath);
                File.Move(upgradeZipPath + ".temp", upgradeZipPath);

                return true;
            }
            catch (Exception exc)
            {
                MemoryLogger.LogWriteException(exc);
                return false;
            }
        }
	}
}
