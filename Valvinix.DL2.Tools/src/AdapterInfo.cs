#region System Using Directives
using System;
using System.Collections;
using System.Net;
#endregion System Using Directives

namespace Valvinix.DL2.Tools
{
	/// <summary>
	/// Summary description for AdapterInfo.
	/// </summary>
	public struct AdapterInfo : IComparable
	{

		public static bool operator == (AdapterInfo lhs, AdapterInfo rhs)
		{
			// Names are lowercased before comparing, so "Eth0" and "eth0" with the same MAC are
			// equal. Both AdapterName values must be non-null, or ToLower throws.
			if( lhs.strAdapterName.ToLower() == rhs.strAdapterName.ToLower() &&
				lhs.macAddress == rhs.macAddress )
					return true;
			else
				return false;
		}

		public static bool operator != (AdapterInfo lhs, AdapterInfo rhs)
		{
			return !(lhs==rhs);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode ();
		}

		public override bool Equals(object obj)
		{
			return this==(AdapterInfo)obj;
		}

		private string			strAdapterName;			// AdapterName
		private string			strAdapterDescription;	// AdapterDescription
		private MacAddress		macAddress;				// Address	
		private bool			bIsDhcpEnabled;			// DhcpEnabled
		/// <summary>
		/// There is no setter for this field. It is created on demand by the IpAddressList getter
		/// and then filled through the returned list.
		/// </summary>
		private ArrayList		alIpAddressList;
		private string			strDefaultGateway;
		private string			strDhcpServer;			// DhcpServer
		private bool			bHaveWins;				// HaveWins
		private string			strPrimaryWinsServer;	// PrimaryWinsServer
		private string			strSecondaryWinsServer;	// SecondaryWinsServer
		private DateTime		dateLeaseObtained;		// LeaseObtained
		private DateTime		dateLeaseExpires;		// LeaseExpires
		private static IPAddress released = null;
		
		public string AdapterName 
		{ 
			get { return strAdapterName;} 
			set 
			{
				// A null name would make == and CompareTo throw on ToLower, so it is refused here
				// rather than stored.
				if( value == null )
					throw new ArgumentNullException( "value", "value cannot be null.");

				strAdapterName = value;
			}
		}

		public string AdapterDescription
		{ 
			get { return strAdapterDescription;} 
			set 
			{
				if( value == null )
					throw new ArgumentNullException( "value", "value cannot be null.");

				strAdapterDescription = value;
			}
		}
		public MacAddress AdapterAddress
		{ 
			get { return macAddress;} 
			set { macAddress = value; }
		}
		public bool DhcpEnabled
		{ 
			get { return bIsDhcpEnabled;}
			set { bIsDhcpEnabled = value; }
		}
		public ArrayList IpAddressList 
		{
			get 
			{
				// Because AdapterInfo is a struct, the list is created in whichever copy first
				// calls this getter. Copies taken before that call do not see it, while copies
				// taken after it share the same list.
				if( alIpAddressList == null )
					alIpAddressList = new ArrayList();

				return alIpAddressList;
			}
		}
		/// <summary>
		/// Unlike the other string properties, DefaultGateway accepts null.
		/// </summary>
		public string DefaultGateway
		{ 
			get { return strDefaultGateway;}
			set { strDefaultGateway = value; }
		}
		public string DhcpServer
		{ 
			get { return strDhcpServer;}
			set 
			{ 
				if( value == null )
					throw new ArgumentNullException( "value", "value cannot be null.");

				strDhcpServer = value; 
			}
		}
		public bool HaveWins
		{ 
			get { return bHaveWins;}
			set { bHaveWins = value; }
		}
		public string PrimaryWinsServer
		{
			get { return strPrimaryWinsServer;}
			set 
			{
				if( value == null )
					throw new ArgumentNullException( "value", "value cannot be null.");

				strPrimaryWinsServer = value; 
			}
		}
		public string SecondaryWinsServer
		{ 
			get { return strSecondaryWinsServer;}
			set 
			{
				if( value == null )
					throw new ArgumentNullException( "value", "value cannot be null.");

				strSecondaryWinsServer = value; 
			}
		}
		public DateTime LeaseObtained
		{ 
			get { return dateLeaseObtained;}
			set { dateLeaseObtained = value; }
		}
		public DateTime LeaseExpires
		{ 
			get { return dateLeaseExpires;}
			set { dateLeaseExpires = value; }
		}

		public static IPAddress IPReleased
		{
			get 
			{
				// The address is parsed on the first read and then reused, so every caller gets
				// the same IPAddress instance.
				if( released == null )
					released = IPAddress.Parse("0.0.0.0");

				return released;
			}
		}

		#region IComparable Interface
		/// <summary>
		/// Follows the same rule as ==: returns 0 when the name (ignoring case) and MAC match,
		/// otherwise orders by name (ignoring case), then by MAC text. Any non-AdapterInfo argument throws ArgumentException.
		/// </summary>
		public int CompareTo( object obj )
		{
			if(obj is AdapterInfo)
			{
				AdapterInfo ai = (AdapterInfo)obj;

				// Lowercasing before the ordinal compare makes "LAN" and "lan" give 0, so the MAC
				// decides. "eth0" against "wlan0" returns a negative result at once.
				int result = string.CompareOrdinal(strAdapterName.ToLower(), ai.strAdapterName.ToLower());
				if(result != 0)
					return result;

				// Equal MACs return 0 without building strings. Otherwise the ordinal order of
				// their Convert.ToString texts decides.
				if(macAddress == ai.macAddress)
					return 0;
				else
					return string.CompareOrdinal(Convert.ToString(macAddress), Convert.ToString(ai.macAddress));
			}
			else
				throw new ArgumentException("object is not an AdapterInfo");
		}
		#endregion
	}
}
