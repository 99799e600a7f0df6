/*
 * Exchanges CPU, memory and disk figures through the Locator base class. Received buffers are
 * deserialized with BinaryFormatter into PerformanceMessage, with a binder that rejects any other
 * type, and are raised through OnPerformanceDataReceived. SendLocalMessage reads the local figures
 * from the config-set manager and raises the same event with a message stamped with the local IP,
 * so subscribers get local and remote samples through one event. Port and multicast group come
 * from Config, with the defaults 8008 and 230.0.0.1.
 */
using System;
using System.Net;
using Valvinix.DL2.Tools;
using System.Timers;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Permissions;
using System.Runtime.Serialization;

using MemoryLogger		=	Valvinix.DL2.Tools.MemoryLogger;




namespace Valvinix.DL2.Management.Tools
{
	public class PerformanceLocator  : Locator
	{
		#region public events
		public event EventHandler<PerformanceDataReceivedEventArgs> OnPerformanceDataReceived;
		#endregion

		#region private types
		/// <summary>
		/// Wraps one config-set key whose value is read again on each access.
		/// </summary>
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
					// Stays 0 when no manager is available. decimal.TryParse also sets it to 0
					// when the string cannot be parsed, so "12.5" gives 12.5 and "abc" or null
					// gives 0.
					decimal ret = new decimal(0);

					ConfigSetManager cfgManager = ConfigSetManagerClient.GetConfigSetManager();

					if(cfgManager != null)
					{
						string regValueString = cfgManager.GetValue(registryKey);
						decimal.TryParse(regValueString, out ret);
					}
					
					return(ret);
				}
			}

		}

		/// <summary>
		/// Accepts only the full name of PerformanceMessage and ignores the assembly name. Any
		/// other type in the stream throws SerializationException before an instance of it is
		/// created.
		/// </summary>
		private sealed class PerformanceMessageBinder : SerializationBinder
		{
			public override Type BindToType(string assemblyName, string typeName)
			{
				if (typeName == typeof(PerformanceMessage).FullName)
				{
					return typeof(PerformanceMessage);
				}

				throw new SerializationException("Unexpected type in performance data: " + typeName);
			}
		}
		#endregion

		#region private constants
		/// <summary>
		/// Indexes into performanceValues; each must match the position of its key in that array.
		/// </summary>
		private	const int cpuIndex = 0;
		private	const int memoryIndex = 1;
		private	const int diskIndex = 2;
		#endregion

		#region private variables
		PerformanceEntry[] performanceValues = 
			new PerformanceEntry[]
				{
					new PerformanceEntry("Performance\\CPU"),
					new PerformanceEntry("Performance\\Memory"),
					new PerformanceEntry("Performance\\Disk")
				};

		#endregion

        #region constructor
        public PerformanceLocator()
        {
        }

        #endregion 


		#region protected overrides (Locator)
		/// <summary>
		/// Exceptions from Deserialize or from the cast are not caught here.
		/// </summary>
		protected override void ProcessRecievedData(byte[] recievedBuffer, System.Net.IPAddress senderAddress)
		{
			using (Stream stream =  new System.IO.MemoryStream(recievedBuffer))
			{
				BinaryFormatter binaryFormatter = new BinaryFormatter();
				binaryFormatter.Binder = new PerformanceMessageBinder();

				object deserializedObject = binaryFormatter.Deserialize(stream);
				PerformanceMessage performanceMessage = (PerformanceMessage)deserializedObject;
				DelegateInvoker.ProcessDelegate(OnPerformanceDataReceived, this, new PerformanceDataReceivedEventArgs(performanceMessage));
			}
		}

		protected override int	ServerPort
		{
			get
			{
				// Falls back to port 8008 when the setting is absent.
				return(Config.Instance().GetConfigInt("mainPerformance.ServerPort", 8008));
			}
		}

		protected override IPAddress GroupAddress
		{
			get
			{
				// IPAddress.Parse throws FormatException if the configured group address is not a
				// valid IP string.
				return( IPAddress.Parse(Config.Instance().GetConfigString("mainPerformance.MulticastGroupAddress", "230.0.0.1")));
			}
		}//end of method GroupAddress
		
		/// <summary>
		/// Only raises the event locally with this node's figures; the method itself sends nothing
		/// over the network.
		/// </summary>
		protected override void SendLocalMessage(object source, ElapsedEventArgs e)
		{
			decimal cpuValue = this.performanceValues[PerformanceLocator.cpuIndex].CurrentDecimalValue;
			decimal memoryValue = this.performanceValues[PerformanceLocator.memoryIndex].CurrentDecimalValue;
			decimal diskValue = this.performanceValues[PerformanceLocator.diskIndex].CurrentDecimalValue;

			DelegateInvoker.ProcessDelegate(OnPerformanceDataReceived, this, new PerformanceDataReceivedEventArgs(new PerformanceMessage( cpuValue, memoryValue, diskValue , NetworkTools.LocalIpAddress.ToString())));
		}
		
		protected override int NotificationInterval
		{
			get
			{
				// Fixed value of 1000, not read from Config.
				return(1000);
			}
		}
		#endregion

	}

	/// <summary>
	/// Carries one sample: CPU utilization, memory usage, disk read queue and the sender's address
	/// string.
	/// </summary>
	[Serializable]
	public class PerformanceMessage	  
	{	
		decimal		cpuUtilization;
		decimal		memoryUsage;
		decimal		diskReadQueue;
		string		sourceAddress;

		public PerformanceMessage(decimal cpuArg, decimal memoryArg, decimal diskArg, string addressArg)
		{
			this.cpuUtilization = cpuArg;
			this.memoryUsage = memoryArg;
			this.diskReadQueue = diskArg;
			this.sourceAddress = addressArg;
		}

		#region protected constructors
		/// <summary>
		/// The names read here must match those written in GetObjectData; renaming one without the
		/// other breaks the pair. Null info throws ArgumentNullException.
		/// </summary>
		protected PerformanceMessage(SerializationInfo info, StreamingContext context)
		{
			if (info == null) throw new System.ArgumentNullException("info");

			this.cpuUtilization = (decimal)info.GetValue("cpuUtilization", typeof(decimal));
			this.memoryUsage = (decimal)info.GetValue("memoryUsage", typeof(decimal));
			this.diskReadQueue = (decimal)info.GetValue("diskReadQueue", typeof(decimal));
			this.sourceAddress = (string)info.GetValue("sourceAddress", typeof(string));
		}
		#endregion
		#region public functions
		[SecurityPermission(SecurityAction.LinkDemand, Flags=SecurityPermissionFlag.SerializationFormatter)]
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if (info == null) throw new System.ArgumentNullException("info");
			info.AddValue("cpuUtilization", this.CpuUtilization);
			info.AddValue("memoryUsage", this.MemoryUsage);
			info.AddValue("diskReadQueue", this.DiskReadQueue);
			info.AddValue("sourceAddress", this.SourceAddress);
		}
		
		#endregion

		#region public properties
		public decimal CpuUtilization
		{
			get	{return(cpuUtilization);}
		}

		public decimal MemoryUsage
		{
			get	{return(memoryUsage);}
		}

		public decimal DiskReadQueue
		{
			get	{return(diskReadQueue);}
		}

		public string SourceAddress
		{
			get	{return(sourceAddress);}
		}

		#endregion
	}

    /// <summary>
    /// Exposes the received or local message as a public field.
    /// </summary>
    public class PerformanceDataReceivedEventArgs : EventArgs
    {
        public PerformanceMessage message;

        public PerformanceDataReceivedEventArgs(PerformanceMessage m)
        {
            this.message = m;
        }
    }



}
