/*
 * Opens an authenticated connection to a UNC path using a username and password read from config,
 * then counts the files or subfolders there. The credentials are stored as Base64 of UTF-16 text,
 * and built-in defaults are used when decoding fails. EstablishConnection and TearDownConnection
 * are public so that SecureUNCConnectionLock can pair them around its own lifetime.
 */
using System;
using System.IO;
using Valvinix.DL2.Tools;

namespace Valvinix.DL2.Management.Tools
{
	public sealed class SecureUNCConnection
	{
		private SecureUNCConnection()
		{
		}


		private static String GetUNCUsername()
		{
			// When the key is missing, the default "Administrator" (13 characters) is not valid
			// Base64, so decoding throws and the catch restores the plain name.
			String strUsername = Config.Instance().GetConfigString("Fixture.UNC.Username",@"Administrator");
			try 
			{
				// Convert Base64 to "Normal Language"
				strUsername = System.Text.Encoding.Unicode.GetString(Convert.FromBase64String(strUsername));
			}
			catch (System.Exception e)
			{
				MemoryLogger.LogWriteException(e);
				strUsername = "Administrator";
			}

			return strUsername;
		}


		private static String GetUNCPassword()
		{
			// This follows the same decode-or-fall-back rule as the username, so a bad or missing
			// value ends in the built-in default.
			String strPassword = Config.Instance().GetConfigString("Fixture.UNC.Password",@"UNC_PASSWORD_PLACEHOLDER");
			
			try 
			{
				// Convert Base64 to "Normal Language"
				strPassword = System.Text.Encoding.Unicode.GetString(Convert.FromBase64String(strPassword));
			}
			catch (System.Exception e)
			{
				MemoryLogger.LogWriteException(e);
				strPassword = "UNC_PASSWORD_PLACEHOLDER";
			}

			return strPassword;
		}

	
		// Made public so that tied into the SecureUNCConnectionLock
		public static void EstablishConnection(String path)
		{
			WNetWin32Wrapper.EstablishConnection(path, GetUNCUsername(), GetUNCPassword());
		}

	
		// Made public so that tied into the SecureUNCConnectionLock
		public static void TearDownConnection(String path)
		{
			WNetWin32Wrapper.TearDownConnection(path);	
		}

		public static int GetRemoteDirectoryFileCount(String path)
		{
			// This stays 0 when connecting or listing fails, so a failure looks the same as an
			// empty directory.
			int returnCount = 0;

			try
			{
				EstablishConnection(path);
				returnCount = Directory.GetFiles(path).Length;
			}
			catch(Exception ex)
			{
				MemoryLogger.LogWriteException(ex);
			}
			finally
			{
				// The teardown runs even when EstablishConnection itself threw.
				TearDownConnection(path);
			}

			return returnCount;
		}

		public static int GetRemoteDirectoryFolderCount(String path)
		{
			int returnCount = 0;

			try
			{
				EstablishConnection(path);
				returnCount = Directory.GetDirectories(path).Length;
			}
			catch(Exception ex)
			{
				MemoryLogger.LogWriteException(ex);
			}
			finally
			{
				TearDownConnection(path);
			}

			return returnCount;
		}
	}
}
