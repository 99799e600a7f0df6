/*
 * Answers three config-set keys from the local machine. Free and total space on drive D, in
 * megabytes, are read fresh on every call. The unique number is the first network adapter's MAC
 * address, fetched once and kept in a static field shared by all instances. Any other key yields
 * null.
 */
using System;
using System.Collections;
using System.Net.NetworkInformation;
using Valvinix.DL2.Tools;


namespace Valvinix.DL2.Management.Tools
{
	public class LocalConfigSetProvider  : ConfigSetProvider
	{
		#region publicstatic functions
		public static string GetUniqueNumber()
		{
			if (LocalConfigSetProvider.macAddress.Length == 0)
			{
				macAddress = NetworkTools.FirstAdapterMACAddress;
			}

			return LocalConfigSetProvider.macAddress;
		}



		#endregion

		#region publicstatic properties
		private static int  FreeDiskSpaceInMegs
		{
			get
			{
				return( FileSystemTools.GetFreeDiskSpaceInMegs( LocalConfigSetProvider.contentDriveLetter ) );
			}
		}

		private static int TotalDiskSpaceInMegs
		{
			get
			{
				return( FileSystemTools.GetTotalDiskSpaceInMegs( LocalConfigSetProvider.contentDriveLetter ) );
			}
		}

		#endregion
		public string GetConfigurationValue ( string configSetKey )
		{
			if( configSetKey == "DMX\\DiskFreeSpace" )
			{
				int freeDiskSpace = LocalConfigSetProvider.FreeDiskSpaceInMegs;
				return(freeDiskSpace.ToString());
			}
			else if( configSetKey == "DMX\\DiskTotalSpace" )
			{
				return(LocalConfigSetProvider.TotalDiskSpaceInMegs.ToString());
			}
			else if( configSetKey == "Menu\\UniqueNumber" )
			{
				return( LocalConfigSetProvider.GetUniqueNumber() );
			}


			return(null);
		}

		/// <summary>
		/// Builds a new list on each call, holding the same three keys that GetConfigurationValue
		/// handles.
		/// </summary>
		public ArrayList GetSupportedConfigSetKeys()
		{
			return( new ArrayList(){ "DMX\\DiskFreeSpace", "DMX\\DiskTotalSpace", "Menu\\UniqueNumber" } );
		}//end of method GetSupportedConfigSetKeys

		#region constructor

		public LocalConfigSetProvider()
		{

		}

		#endregion


		static string  macAddress = "";
        /// <summary>
        /// Both disk-space queries use this fixed drive letter.
        /// </summary>
        static readonly String contentDriveLetter    =   "D";
	}
}
