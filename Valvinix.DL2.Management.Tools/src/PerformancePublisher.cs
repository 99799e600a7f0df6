/*
 * Builds and publishes a performance packet on a fixed interval. The nested listener reads CPU,
 * memory and disk values from the config set manager and adds the local IP address. It serializes
 * them as a binary-formatted PerformanceMessage. The outer class connects this listener to the
 * Publisher base class through overrides that supply the packet, the multicast group address, the
 * port and the interval.
 */
using System;
using System.IO;
using System.Text;
using System.Runtime.Serialization.Formatters.Binary;
using System.Net;
using Valvinix.DL2.Tools;

namespace Valvinix.DL2.Management.Tools
{
	public class PerformancePublisher : Publisher
	{
		#region Private Definitions

		/// Private class to retrieve Data periodically.
		private class PerformanceDataListener
		{
			#region Definitions

			/// <summary>
			/// Locks GetBytes so that concurrent calls read and serialize one set of values at a
			/// time.
			/// </summary>
			private object synchonizationObject = new object();
			/// <summary>
			/// These indexes must match the order of entries in performanceValues: CPU, Memory,
			/// Disk.
			/// </summary>
			const int	cpuIndex		= 0;
			const int	memoryIndex		= 1;
			const int	diskIndex		= 2;
			
			/// The Registry Values that the class monitors.
			private PerformanceEntry[] performanceValues = new PerformanceEntry[] {
				new PerformanceEntry("Performance\\CPU"),
				new PerformanceEntry("Performance\\Memory"),
				new PerformanceEntry("Performance\\Disk") };
			
			#endregion

				/// Manages the registry values.
				private struct PerformanceEntry
				{
					private string registryKey;

					public PerformanceEntry(string regKeyArg)
					{
						this.registryKey = regKeyArg;
					}


					public decimal CurrentDecimalValue
					{
						get
						{
							// The value stays 0 when no manager is available, and TryParse leaves
							// it 0 when the text does not parse. For example, "12.5" gives 12.5
							// and "abc" gives 0.
							decimal returnVal = 0;
							ConfigSetManager configSetManager = ConfigSetManagerClient.GetConfigSetManager();
							if (configSetManager != null)
							{
								string configSetValue = configSetManager.GetValue(this.registryKey);
								decimal.TryParse(configSetValue, out returnVal);
							}
							return returnVal;
						}
					}
				}


			/// Constructor
			public PerformanceDataListener() {}

			/// Serializes the current performance values into a message packet.
			internal byte[] GetBytes()
			{
				lock(synchonizationObject)
				{
					decimal cpuVal = performanceValues[cpuIndex].CurrentDecimalValue;
					decimal memVal = performanceValues[memoryIndex].CurrentDecimalValue;
					decimal diskVal = performanceValues[diskIndex].CurrentDecimalValue;
					PerformanceMessage message = new PerformanceMessage(cpuVal, memVal, diskVal, NetworkTools.LocalIpAddress.ToString());
					MemoryStream stream = new MemoryStream();

					try
					{
						BinaryFormatter formatter = new BinaryFormatter();
						formatter.Serialize(stream, message);
						// Serialize leaves the stream positioned at its end, so the stream is
						// rewound before its exact length is copied into the returned array.
						byte[] byteMessage = new byte[stream.Length];
						stream.Seek(0,SeekOrigin.Begin);
						stream.Read(byteMessage,0,(int)stream.Length);
						
						// Close the stream
						stream.Close();
					
						return byteMessage;
					}
					finally
					{
						if (stream != null)
							stream.Dispose();
					}
				}
			}

		}

		private PerformanceDataListener dataSource = new PerformanceDataListener();

		#endregion

		/// <summary>
		/// Constructor.
		/// </summary>
		public PerformancePublisher() : base() {}
		
		public PerformancePublisher(Logger log) : base(log) {}


		#region Property Getters for the Base Publisher Class

		protected override byte[] GetPacketToSend()
		{
			return dataSource.GetBytes();
		}

		/// Where to send the Multicast message?
		protected override IPAddress GroupAddress
		{
			// The address is parsed on every read, and a malformed configured value makes
			// IPAddress.Parse throw.
			get { return IPAddress.Parse(Config.Instance().GetConfigString("mainPerformance.MulticastGroupAddress", "230.0.0.1")); }
		}

		/// Port number
		protected override int ServerPort
		{
			get { return Config.Instance().GetConfigInt("mainPerformance.ServerPort", 8008); }
		}

		/// <summary>
		/// This is a fixed value, unlike the group address and port, which come from config.
		/// </summary>
		protected override int NotificationInterval
		{
			get { return 1000; }
		}

		#endregion
	}
}
