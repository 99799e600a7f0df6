/*
 * Keeps the live list of fixtures found on the network and tells subscribers when fixtures are
 * added, updated, removed or cleared. A DiscoveryLocator started in the constructor raises one
 * event per discovery message. Each message becomes a ContentService FixtureData, keyed by
 * UniqueNumber in a synchronized SortedList and mirrored into a FixtureDataSet. Every discovery
 * clears the record's String1 mark. A 30-second timer sets the mark to "DELETE" and removes any
 * fixture still marked at the next tick. The form itself is hidden rather than closed, so
 * discovery keeps running until PrepareForShutdown stops it.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Valvinix.DL2.Management.Server.Source;
using Valvinix.DL2.Management.Services.Client;
using Valvinix.DL2.Management.Services.Client.ContentService;
using Valvinix.DL2.Management.Tools;
using Valvinix.DL2.Tools;

namespace Valvinix.DL2.Management.Server
{
	internal class FixtureManagerForm : Form
	{
		private System.Windows.Forms.Timer trimTimer;
	
		
		/// <summary>
		/// Rebuilt from fixtureDataSortedList after every change, holding one Fixture row per
		/// entry.
		/// </summary>
		private FixtureDataSet fixtureDataSet = new FixtureDataSet();

		/// <summary>
		/// Keyed by UniqueNumber, so a fixture appears once however many messages it sends; the
		/// Synchronized wrapper serializes single calls, and multi-step reads lock SyncRoot.
		/// </summary>
		private SortedList fixtureDataSortedList = SortedList.Synchronized(new SortedList());


		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

	
		public event AddFixtureEventHandler AddFixtureEvent;

		public event UpdateFixtureEventHandler UpdateFixtureEvent;

		public event RemoveFixtureEventHandler RemoveFixtureEvent;

		public event ClearAllFixturesEventHandler ClearAllFixturesEvent;


		public FixtureManagerForm()
		{
			InitializeComponent();
			// Runs after InitializeComponent so the form and its timer exist before discovery can
			// start raising events.
			this.MyInitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				//
				// Clean up the discovery locator
				//
				discovery.Dispose();

			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FixtureManagerForm));
			this.trimTimer = new System.Windows.Forms.Timer(this.components);
			// 
			// trimTimer
			// 
			this.trimTimer.Enabled = true;
			this.trimTimer.Interval = 30000;
			this.trimTimer.Tick += new System.EventHandler(this.trimTimer_Tick);
			// 
			// FixtureManagerForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(292, 266);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "FixtureManagerForm";
			this.Text = "FixtureManager";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.FixtureManagerForm_Closing);

		}
		#endregion

		private void MyInitializeComponent()
		{
			//
			// Start the Fixture finder
			//
			this.discovery = new Valvinix.DL2.Management.Tools.DiscoveryLocator();
			this.discovery.OnDiscoveryMessageReceived += new EventHandler<DiscoveryReceivedEventArgs>(this.discovery_DiscoveryReceived);
			this.discovery.Locate();
		}

		private void FixtureManagerForm_Closing(object sender, CancelEventArgs e)
		{
			// Cancelling the close and hiding keeps the form, its trim timer and its discovery
			// listener alive; only Dispose or PrepareForShutdown stop them.
			e.Cancel = true;
			this.Hide();
		}
	
		private DiscoveryLocator discovery;
	
		private void discovery_DiscoveryReceived(Object source, DiscoveryReceivedEventArgs e)
		{
			FixtureData toolsFixtureData = e.DiscoveryMessage.Data;
			// Copies the discovered fields into the service-side type, starting ConnectionAttempts
			// at zero and both spare strings empty, so String1 begins as "seen".
			Valvinix.DL2.Management.Services.Client.ContentService.FixtureData myFixtureData = new Valvinix.DL2.Management.Services.Client.ContentService.FixtureData();
			myFixtureData.FixtureId = toolsFixtureData.FixtureId;
			myFixtureData.ConnectionAttempts = 0;
			myFixtureData.FixtureName = toolsFixtureData.FixtureName;
			myFixtureData.UniqueNumber = toolsFixtureData.UniqueNumber;
			myFixtureData.Hostname = toolsFixtureData.Hostname;
			myFixtureData.IpAddress = toolsFixtureData.IpAddress;
			// The address the message actually arrived from replaces the address carried inside
			// the payload.
			myFixtureData.IpAddress = e.DiscoveryMessage.Address.ToString();
			myFixtureData.Model = toolsFixtureData.Model;
			myFixtureData.MediaFileFilterDesc = toolsFixtureData.MediaFileFilterDesc;
			myFixtureData.MediaFileFilterRegex = toolsFixtureData.MediaFileFilterRegex;
			myFixtureData.ObjectFileFilterDesc = toolsFixtureData.ObjectFileFilterDesc;
			myFixtureData.ObjectFileFilterRegex = toolsFixtureData.ObjectFileFilterRegex;
			myFixtureData.PublicFolderShare = toolsFixtureData.PublicFolderShare;
			myFixtureData.SoftwareVersion = toolsFixtureData.SoftwareVersion;
			myFixtureData.String1 = "";
			myFixtureData.String2 = "";

			MemoryLogger.LogWriteVerboseInfo(String.Format("ip: {0}, name: {1}, model: {2}, ver: {3}, unique: {4}", new Object[] {myFixtureData.IpAddress, myFixtureData.FixtureName, myFixtureData.Model, myFixtureData.SoftwareVersion, myFixtureData.UniqueNumber }), "DiscoveryPacket");

			this.HandleDiscovery(myFixtureData);
		}
	
		/// <summary>
		/// A fixture already in the list is refreshed through UpdateFixture; an unknown one goes to
		/// ProccessDiscoveredFixture to be added.
		/// </summary>
		private void HandleDiscovery(Valvinix.DL2.Management.Services.Client.ContentService.FixtureData fixtureData)
		{
			Valvinix.DL2.Management.Services.Client.ContentService.FixtureData serverFixtureData = fixtureDataSortedList[fixtureData.UniqueNumber] as Valvinix.DL2.Management.Services.Client.ContentService.FixtureData;
			// Check if the fixture is already discovered.
			if (serverFixtureData != null)
			{
				// Set that we've seen this server
				serverFixtureData.String1 = "";

				// if the IpAddress, name or id has changed reset the connection attempts
				if (serverFixtureData.IpAddress.CompareTo(fixtureData.IpAddress) != 0 || serverFixtureData.FixtureName.CompareTo(fixtureData.FixtureName) != 0 || serverFixtureData.FixtureId.CompareTo(fixtureData.FixtureId) != 0)
				{
					// Resets the count on the incoming record, which then replaces the stored one
					// in UpdateFixture.
					fixtureData.ConnectionAttempts = 0;
				}

				this.UpdateFixture(fixtureData);
			}
			else if (serverFixtureData == null || serverFixtureData.ConnectionAttempts < 5)		// server has not been discovered and discovery must have been initialized, trying to find the server again
			{
				this.ProccessDiscoveredFixture(fixtureData);
			}
		}

		/// <summary>
		/// Clears the data set and adds one row per list value under SyncRoot, so no add or remove
		/// can change the list halfway through the rebuild.
		/// </summary>
		private void UpdateFixtureDataSet()
		{
			lock (this.fixtureDataSortedList.SyncRoot)
			{
				this.fixtureDataSet.Clear();

				IList fixtureDataList = this.fixtureDataSortedList.GetValueList();
				foreach (Valvinix.DL2.Management.Services.Client.ContentService.FixtureData fixtureData in fixtureDataList)
				{
					this.fixtureDataSet.Fixture.AddFixtureRow(fixtureData.UniqueNumber, fixtureData.Hostname, fixtureData.IpAddress, fixtureData.String1);
				}
			}
		}

		/// <summary>
		/// Guards the four event fields so that a raise and PrepareForShutdown never overlap.
		/// </summary>
		private readonly object synchronizationObject = new Object();

		/// <summary>
		/// Once the handlers are nulled, later changes still update the list but notify nobody;
		/// discovery is then stopped so no new messages arrive.
		/// </summary>
		public void PrepareForShutdown()
		{
			lock (synchronizationObject)
			{
				this.AddFixtureEvent = null;
				this.UpdateFixtureEvent = null;
				this.RemoveFixtureEvent = null;
				this.ClearAllFixturesEvent = null;
			}

			this.discovery.Stop();
		}

		/// <summary>
		/// Return fixtures as a list of FixtureData.
		/// </summary>
		public SortedList FixtureDataSortedList
		{
			get
			{
				return fixtureDataSortedList;
			}
		}

		public void AddFixture(Valvinix.DL2.Management.Services.Client.ContentService.FixtureData fixtureData)
		{
			// Only a new UniqueNumber is added; a repeat is passed to UpdateFixture so the stored
			// record is replaced instead of throwing on a duplicate key.
			if (!this.fixtureDataSortedList.ContainsKey(fixtureData.UniqueNumber))
			{
				try
				{
					// Mark that we have seen this fixture
					fixtureData.String1 = "";

					this.fixtureDataSortedList.Add(fixtureData.UniqueNumber, fixtureData);
					if (Config.Instance().GetConfigBool("mainDiscovery.BeepOnAdd", false))
					{
						SoundTools.GoBeep(1400, 100);
					}

					this.UpdateFixtureDataSet();

					FixtureDataEventArgs e = new FixtureDataEventArgs(fixtureData);
					this.OnAddFixture(e);
				}
				catch (Exception exception)
				{
					// Errors are logged and not rethrown, so callers cannot tell from AddFixture
					// whether the add took place.
					MemoryLogger.LogWriteException(exception);
				}
			}
			else
			{
				this.UpdateFixture(fixtureData);
			}
		}

		private void OnAddFixture(FixtureDataEventArgs e)
		{
			lock (this.synchronizationObject)
			{
				if (this.AddFixtureEvent != null)
				{
					// Handlers run on the caller's thread while the lock is held, so a handler
					// that waits on PrepareForShutdown from another thread would block.
					this.AddFixtureEvent(this, e);
				}
			}
		}

		public void UpdateFixture(Valvinix.DL2.Management.Services.Client.ContentService.FixtureData fixtureData)
		{
			try
			{
				if (this.fixtureDataSortedList.ContainsKey(fixtureData.UniqueNumber))
				{
					// Mark that we have seen this fixture
					fixtureData.String1 = "";

					// Remove then Add swaps in the new object under the same key, so later reads
					// see the latest message and a cleared String1 restarts the trim countdown.
					this.fixtureDataSortedList.Remove(fixtureData.UniqueNumber);
					this.fixtureDataSortedList.Add(fixtureData.UniqueNumber, fixtureData);

					this.UpdateFixtureDataSet();

					FixtureDataEventArgs e = new FixtureDataEventArgs(fixtureData);
					this.OnUpdateFixture(e);
				}
			}
			catch (Exception exception)
			{
				MemoryLogger.LogWriteException(exception);
			}
		}

		private void OnUpdateFixture(FixtureDataEventArgs e)
		{
			lock (this.synchronizationObject)
			{
				if (this.UpdateFixtureEvent != null)
				{
					this.UpdateFixtureEvent(this, e);
				}
			}
		}

		public void RemoveFixture(Valvinix.DL2.Management.Services.Client.ContentService.FixtureData fixtureData)
		{
			if (this.fixtureDataSortedList.ContainsKey(fixtureData.UniqueNumber))
			{
				try
				{
					// Removal happens before the data set is rebuilt and before subscribers hear
					// of it, so handlers see a list without this fixture.
					this.fixtureDataSortedList.Remove(fixtureData.UniqueNumber);
					if (Config.Instance().GetConfigBool("mainDiscovery.BeepOnPrune", false))
					{
						SoundTools.GoBeep(600, 100);
					}

					this.UpdateFixtureDataSet();

					FixtureDataEventArgs e = new FixtureDataEventArgs(fixtureData);
					this.OnRemoveFixture(e);
				}
				catch (Exception exception)
				{
					MemoryLogger.LogWriteException(exception);
				}
			}
		}

		private void OnRemoveFixture(FixtureDataEventArgs e)
		{
			lock (this.synchronizationObject)
			{
				if (this.RemoveFixtureEvent != null)
				{
					this.RemoveFixtureEvent(this, e);
				}
			}
		}


		public void ClearAllFixtures()
		{
			// Subscribers get one ClearAllFixtures event and no per-fixture remove events.
			this.fixtureDataSortedList.Clear();

			this.UpdateFixtureDataSet();

			this.OnClearAllFixtures(new System.EventArgs());
		}

		private void OnClearAllFixtures(EventArgs e)
		{
			lock (this.synchronizationObject)
			{
				if (this.ClearAllFixturesEvent != null)
				{
					this.ClearAllFixturesEvent(this, e);
				}
			}
		}

		private void ProccessDiscoveredFixture(Valvinix.DL2.Management.Services.Client.ContentService.FixtureData fixtureData)
		{
			MemoryLogger.LogWriteInfo("fixtureData.IpAddress = " + fixtureData.IpAddress);
			MemoryLogger.LogWriteInfo("fixtureData.UniqueNumber = " + fixtureData.UniqueNumber);
			MemoryLogger.LogWriteInfo("server already discovered = " + this.fixtureDataSortedList.ContainsKey(fixtureData.UniqueNumber));

			// Known fixtures are ignored here; HandleDiscovery routes them to UpdateFixture first.
			if (!this.fixtureDataSortedList.ContainsKey(fixtureData.UniqueNumber))
			{
				// The config flag defaults to false, so the first branch runs unless
				// "Fixture.UNC.ForceAddFixture" is set.
				bool forceAddFixture = Config.Instance().GetConfigBool("Fixture.UNC.ForceAddFixture", false);
				if (!forceAddFixture)
				{
					try
					{
						MemoryLogger.LogWriteInfo(String.Format("Successfully connected to UNC share on server {0}, adding server", fixtureData.IpAddress));
						MemoryLogger.LogWriteInfo("fixtureData.IpAddress = " + fixtureData.IpAddress);
						fixtureData.ConnectionAttempts = 0;
						this.AddFixture(fixtureData);
						// The indexer adds or replaces, leaving this exact object stored under its
						// key.
						this.fixtureDataSortedList[fixtureData.UniqueNumber] = fixtureData;
					}
					catch (Exception)
					{
						fixtureData.ConnectionAttempts++;
						MemoryLogger.LogWriteError(String.Format(("Failed to connect to UNC share on server " + fixtureData.IpAddress) + "attempt {0}", fixtureData.ConnectionAttempts));
					}
				}
				else
				{
					MemoryLogger.LogWriteInfo("fixtureData.IpAddress = " + fixtureData.IpAddress);
					this.AddFixture(fixtureData);
				}
			}
		}

		/// <summary>
		/// Opens the share, tests that the directory exists, and always tears the connection down
		/// in finally; any exception is logged and yields false.
		/// </summary>
		private static bool IsValidConnection(string sharePath)
		{
			bool result = false;
			try
			{
				SecureUNCConnection.EstablishConnection(sharePath);
				result = System.IO.Directory.Exists(sharePath);
			}
			catch (Exception exception)
			{
				MemoryLogger.LogWriteException(exception);
			}
			finally
			{
				SecureUNCConnection.TearDownConnection(sharePath);
			}

			return result;
		}

		/// <summary>
		/// Two-tick expiry: a fixture last heard at t=0 is marked at the 30 s tick and, with no
		/// message by the 60 s tick, removed, so an absent fixture disappears after 30 to 60
		/// seconds.
		/// </summary>
		private void trimTimer_Tick(object sender, System.EventArgs e)
		{
			ArrayList toBeRemoved = new ArrayList();

			string myMac = NetworkTools.FirstAdapterMACAddress;
			// GetValueList returns a live view of the sorted list, so the loop below holds
			// SyncRoot while walking it.
			IList fixtureDataList = this.fixtureDataSortedList.GetValueList();
			lock (this.fixtureDataSortedList.SyncRoot)
			foreach (Valvinix.DL2.Management.Services.Client.ContentService.FixtureData fixtureData in fixtureDataList)
			{
				// If we didn't see this fixture the last time CMA discovered fixtures, mark it for deletion.
				if (fixtureData.String1.CompareTo("DELETE") != 0 && myMac.CompareTo(fixtureData.UniqueNumber) != 0)
				{
					fixtureData.String1 = "DELETE";
				}
					// Else if I never saw this fixture, remove it. 
					// (Sometimes the network adapter changes ip address, and this prevents the CMA from seeing itself.)
				else if (myMac.CompareTo(fixtureData.UniqueNumber) != 0)
				{
					toBeRemoved.Add(fixtureData);
				}
			}

			// Removal runs after the locked loop, because removing entries while enumerating the
			// live view would invalidate it.
			foreach (Valvinix.DL2.Management.Services.Client.ContentService.FixtureData fixtureData in toBeRemoved)
			{
				this.RemoveFixture(fixtureData);
			}
		}
	}

	/// <summary>
	/// Carries the FixtureData record that the add, update and remove events refer to.
	/// </summary>
	internal class FixtureDataEventArgs : System.EventArgs
	{
		private readonly Valvinix.DL2.Management.Services.Client.ContentService.FixtureData fixtureData;

		public FixtureDataEventArgs(Valvinix.DL2.Management.Services.Client.ContentService.FixtureData fixtureData)
		{
			this.fixtureData = fixtureData;
		}

		public Valvinix.DL2.Management.Services.Client.ContentService.FixtureData FixtureData
		{
			get { return this.fixtureData; }
		}
	}

	/// <summary>
	/// Holds six counters that callers read and set; the class does not change them itself.
	/// </summary>
	public class FixtureManagerStatistics
	{
		private long discoveryMessageCount = 0;
		
		private long addFixtureCount = 0;
		
		private long removeFixtureCount = 0;
		
		private long updateFixtureCount = 0;
		
		private long clearAllFixturesCount = 0;
		
		private long fixtureCount = 0;
		
		public FixtureManagerStatistics()
		{
			
		}
		
		public long DiscoveryMessageCount
		{
			get 
			{
				return discoveryMessageCount;
			}
			set 
			{
				this.discoveryMessageCount = value;
			}
		}
		
		public long AddFixtureCount
		{
			get
			{
				return addFixtureCount;
			}
			set
			{
				this.addFixtureCount = value;
			}
		}
		
		public long RemoveFixtureCount
		{
			get
			{
				return removeFixtureCount;
			}
			set
			{
				this.removeFixtureCount = value;
			}
		}
		
		public long UpdateFixtureCount
		{
			get
			{
				return updateFixtureCount;
			}
			set
			{
				this.updateFixtureCount = value;
			}
		}
		
		public long ClearAllFixturesCount
		{
			get
			{
				return clearAllFixturesCount;
			}
			set
			{
				this.clearAllFixturesCount = value;
			}
		}
		
		public long FixtureCount
		{
			get
			{
				return fixtureCount;
			}
			set
			{
				this.fixtureCount = value;
			}
		}
	}
}
