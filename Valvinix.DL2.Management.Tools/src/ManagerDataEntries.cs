/*
 * Serializable data carriers for a content-service client. FixtureData describes one fixture: its
 * identity, network address, shares, file-filter patterns and a count of connection attempts.
 * HasAnyDataChanged compares most of these fields to tell whether another copy differs. FolderData
 * adds a file count to a file-system entry, while ObjectData declares nothing of its own.
 */
using System;


namespace Valvinix.DL2.Management.Services.Client.ContentService
{
   #region public  class FixtureData
   /// <summary>
   /// Serializable means the private fields themselves are serialized by name, so renaming a field
   /// changes the serialized form.
   /// </summary>
   [ Serializable ]
   public class FixtureData	
   {
		#region internal fields
		int		fixtureId;
		int		minUserContentFolder;
		string	fixtureName;
		string	ipAddress;
		string  hostname;
		string  uniqueNumber;
		string  softwareVersion;
		string  model;	
		string  publicFolderShare;

		string  mediaFileFilterRegex;
		string  mediaFileFilterDesc;
		string  objectFileFilterRegex;
		string  objectFileFilterDesc;
		string  string1;
		string	string2;
		string  publicObjectShare;
		int     connectionAttempts;
		#endregion

		
		#region constructor
		public FixtureData () : base()
      {
		  // Model defaults to "eMotion"; the other strings start as null and the ints as 0.
		  model = "eMotion";
      }
		#endregion
		
		#region public properties
		public int FixtureId
		{
			get {return fixtureId;}
			set{ fixtureId = value;}
		}

		public int MinUserContentFolder
		{
			get {return minUserContentFolder;}
			set{ minUserContentFolder = value;}
		}

		public string FixtureName
		{
			get {return fixtureName;}
			set{ fixtureName = value;}
		}

		public string IpAddress
		{
			get {return ipAddress;}
			set{ ipAddress = value;}
		}

		public string Hostname
		{
			get {return hostname;}
			set{ hostname = value;}
		}
		
		public string UniqueNumber
		{
			get {return uniqueNumber;}
			set{ uniqueNumber = value;}
		}

		public string SoftwareVersion
		{
			get {return softwareVersion;}
			set{ softwareVersion = value;}
		}

		public string Model
		{
			get {return model;}
			set{ model = value;}
		}
		
		public string PublicFolderShare
		{
			get {return publicFolderShare;}
			set{ publicFolderShare = value;}
		}

		public string MediaFileFilterRegex
		{
			get {return mediaFileFilterRegex;}
			set{ mediaFileFilterRegex = value;}
		}

		public string MediaFileFilterDesc
		{
			get {return mediaFileFilterDesc;}
			set{ mediaFileFilterDesc = value;}
		}

		public string ObjectFileFilterRegex
		{
			get {return objectFileFilterRegex;}
			set{ objectFileFilterRegex = value;}
		}

		public string ObjectFileFilterDesc
		{
			get {return objectFileFilterDesc;}
			set{ objectFileFilterDesc = value;}
		}

		public string String1
		{
			get {return string1;}
			set{ string1 = value;}
		}

		public string String2
		{
			get {return string2;}
			set{ string2 = value;}
		}

		public string PublicObjectShare
		{
			get {return publicObjectShare;}
			set{ publicObjectShare = value;}
		}

		/// <summary>
		/// How often the client has tried to reach this server since it last answered.
		/// </summary>
		public int ConnectionAttempts
		{
			get {return connectionAttempts;}
			set{ connectionAttempts = value;}
		}

		
		#endregion

		/// <summary>
		/// Returns true as soon as any compared field differs. String != compares values, and two
		/// nulls count as equal. String1, String2, PublicObjectShare and ConnectionAttempts are not
		/// compared, so a change only in those returns false. A null argument throws
		/// NullReferenceException.
		/// </summary>
		public bool HasAnyDataChanged(FixtureData fixtureData)
		{
			return (this.fixtureId != fixtureData.fixtureId ||
					this.minUserContentFolder != fixtureData.minUserContentFolder ||
					this.fixtureName != fixtureData.fixtureName ||
					this.ipAddress != fixtureData.ipAddress ||
					this.hostname != fixtureData.hostname ||
					this.uniqueNumber != fixtureData.uniqueNumber ||
					this.softwareVersion != fixtureData.softwareVersion ||
					this.model != fixtureData.model ||
					this.publicFolderShare != fixtureData.publicFolderShare ||
					this.mediaFileFilterRegex != fixtureData.mediaFileFilterRegex ||
					this.mediaFileFilterDesc != fixtureData.mediaFileFilterDesc ||
					this.objectFileFilterRegex != fixtureData.objectFileFilterRegex ||
					this.objectFileFilterDesc != fixtureData.objectFileFilterDesc);
		}

   }
#endregion





   #region public  class FolderData
   [ Serializable ]
   public class FolderData : FileSystemEntryData
   {
	   #region internal fields
		   /// <summary>
		   /// Number of files in the folder, stored as set; nothing here computes it.
		   /// </summary>
		   int fileCount ;
	   #endregion

		
		#region constructor
		public FolderData () : base()
      {
      }
		#endregion
		#region public properties

		public int FileCount
		{
			get {return fileCount;}
			set{ fileCount = value;}
		}

		#endregion




   }
#endregion


   #region public  class ObjectData
   /// <summary>
   /// Declares no members, so it carries only what its base class provides.
   /// </summary>
   [ Serializable ]
   public class ObjectData: FileSystemContentDataEntry 
   {
		
		#region constructor
		public ObjectData () : base()
      {
      }
		#endregion
   }
#endregion
   
}
