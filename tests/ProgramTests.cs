/*
 * UI tests that build forms on UiThread and read their controls through ui.Call on that thread.
 * One opens the main window and checks its tree and status bar. The other sends discovery
 * announcements over UDP to the fixture manager and follows the add, update and remove events it
 * raises. Sharing the Discovery collection keeps this class from using the port beside the
 * management tools tests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Valvinix.DL2.Management.Server;
using Valvinix.DL2.Management.Server.Control;
using Valvinix.DL2.Management.Services.Client.ContentService;
using Valvinix.DL2.Management.Tools;
using Valvinix.DL2.Tools;
using Xunit;

namespace Valvinix.DL2.Tests
{
	[Collection("Discovery")]
	public class ProgramTests
	{
		[Fact]
		public void MainWindowOpensWithItsTreeAndTheClientAddress()
		{
			using (UiThread ui = new UiThread(() => new MainForm()))
			{
				string[] nodes = ui.Call(() => UiThread.AllControls(ui.Form).OfType<ValvinixTreeView>().Single().Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray());
				Assert.Equal(new[] { "All Servers (waiting for servers...)", "All Configuration" }, nodes);
				string status = ui.Call(() => UiThread.AllControls(ui.Form).OfType<StatusBar>().Single().Panels.Cast<StatusBarPanel>().Last().Text);
				Assert.Equal("Client IP: " + NetworkTools.LocalIpAddress, status);
			}
		}

		private static void Announce(FixtureData fixtureData)
		{
			// Sends one advertisement datagram to loopback on the configured discovery port, 5000
			// by default.
			byte[] packet = new DiscoveryAdvertise(fixtureData).GetMessageBytes();
			using (UdpClient client = new UdpClient())
			{
				client.Send(packet, packet.Length, "127.0.0.1", Config.Instance().GetConfigInt("mainDiscovery.ServerPort", 5000));
			}
		}

		private static FixtureData Fixture(string name, string model)
		{
			FixtureData fixtureData = new FixtureData();
			fixtureData.FixtureId = 7;
			fixtureData.FixtureName = name;
			fixtureData.Model = model;
			// The model is part of UniqueNumber, so each model counts as a separate server.
			fixtureData.UniqueNumber = "TESTFIXTURE" + model;
			fixtureData.IpAddress = "10.0.0.7";
			fixtureData.SoftwareVersion = "1.0.0.0";
			return fixtureData;
		}

		[Fact]
		public void AnnouncedServerIsAddedUpdatedAndAgedOut()
		{
			var events = new List<string>();
			var changed = new AutoResetEvent(false);
			using (UiThread ui = new UiThread(() =>
			{
				FixtureManagerForm form = new FixtureManagerForm();
				form.AddFixtureEvent += (s, e) => { lock (events) events.Add("add " + e.FixtureData.FixtureName + " " + e.FixtureData.IpAddress); changed.Set(); };
				form.UpdateFixtureEvent += (s, e) => { lock (events) events.Add("update " + e.FixtureData.FixtureName); changed.Set(); };
				form.RemoveFixtureEvent += (s, e) => { lock (events) events.Add("remove " + e.FixtureData.FixtureName); changed.Set(); };
				return form;
			}))
			{
				// Only eMotion servers are taken.
				Announce(Fixture("Other", "Other"));
				Announce(Fixture("First", "eMotion"));
				Assert.True(changed.WaitOne(10000));
				// The same UniqueNumber under a new name raises an update, not a second add.
				Announce(Fixture("Renamed", "eMotion"));
				Assert.True(changed.WaitOne(10000));

				// A server that stops announcing is marked at one trim and removed at the next.
				ui.Call(() => Ui.Field<System.Windows.Forms.Timer>(ui.Form, "trimTimer").Interval = 200);
				Assert.True(changed.WaitOne(10000));
				lock (events)
				{
					// Only these three names are kept, because other servers on the port may also
					// raise events.
					Assert.Equal(new[] { "add First 127.0.0.1", "update Renamed", "remove Renamed" }, events.Where(e => e.Contains("First") || e.Contains("Renamed") || e.Contains("Other")).ToArray());
				}
				Assert.Equal(0, ui.Call(() => ((FixtureManagerForm)ui.Form).FixtureDataSortedList.Count));
			}
		}
	}
}
