using System;

namespace Valvinix.DL2.Management.Services.Client.ContentService
{
	/// <summary>
	/// Public content is shared with every client; private content stays on its server. Paths of
	/// the server are built from these names ("PublicFolder", "PrivateFolder"). Anonymous and
	/// roomRead stand for an access type not yet chosen.
	/// </summary>
	public enum AccessType
	{
		Public,
		Private,
		Anonymous,
		roomRead
	}

	/// <summary>
	/// What every folder and file entry of a server's content has.
	/// </summary>
	[Serializable]
	public class FileSystemEntryData
	{
		private AccessType accessType;
		private string name;
		private string relativePath;
		private string absolutePath;
		private string sharePath;
		private string ipAddress;
		private DateTime date;
		private int dmx;

		public AccessType AccessType
		{
			get { return accessType; }
			set { accessType = value; }
		}

		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		public string RelativePath
		{
			get { return relativePath; }
			set { relativePath = value; }
		}

		/// <summary>
		/// The path on the server's own disk.
		/// </summary>
		public string AbsolutePath
		{
			get { return absolutePath; }
			set { absolutePath = value; }
		}

		/// <summary>
		/// The UNC path through the server's share; "" for private content.
		/// </summary>
		public string SharePath
		{
			get { return sharePath; }
			set { sharePath = value; }
		}

		public string IpAddress
		{
			get { return ipAddress; }
			set { ipAddress = value; }
		}

		public DateTime Date
		{
			get { return date; }
			set { date = value; }
		}

		public int Dmx
		{
			get { return dmx; }
			set { dmx = value; }
		}
	}
}
