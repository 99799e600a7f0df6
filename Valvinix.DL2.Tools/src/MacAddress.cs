/*
 * Wraps a hardware address as its text and compares addresses by that text, ignoring case, so
 * "aabbccddeeff" equals "AABBCCDDEEFF".
 */
using System;
using System.Net.NetworkInformation;

namespace Valvinix.DL2.Tools
{
	/// <summary>
	/// A network adapter's hardware address, written as twelve hex digits ("001122AABBCC").
	/// </summary>
	public struct MacAddress
	{
		private string address;

		public MacAddress(PhysicalAddress physicalAddress)
		{
			// A null PhysicalAddress gives "", as does a default struct.
			address = physicalAddress == null ? "" : physicalAddress.ToString();
		}

		public static bool operator ==(MacAddress lhs, MacAddress rhs)
		{
			return String.Equals(lhs.ToString(), rhs.ToString(), StringComparison.OrdinalIgnoreCase);
		}

		public static bool operator !=(MacAddress lhs, MacAddress rhs)
		{
			return !(lhs == rhs);
		}

		public override bool Equals(object obj)
		{
			return obj is MacAddress && this == (MacAddress)obj;
		}

		public override int GetHashCode()
		{
			// Upper-casing first keeps hashes equal for addresses that == calls equal.
			return ToString().ToUpperInvariant().GetHashCode();
		}

		public override string ToString()
		{
			return address ?? "";
		}
	}
}
