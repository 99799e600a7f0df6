/*
 * Runs each scenario on a UiThread that owns MainForm or a dialog, invokes private methods by
 * reflection, and judges every edit by reading the server back through the shared
 * ConfigurationService proxy. All tests change the same server's values, so a step that depends on
 * a starting value, such as Menu\Identify being Off, sets it first. The Discovery collection keeps
 * these tests from running alongside the other tests in that collection. The columns test also
 * rewrites a current-user registry key and restores its earlier values when it ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Valvinix.DL2.Management.Server;
using Valvinix.DL2.Management.Server.Control;
using Valvinix.DL2.Management.Server.Dialog;
using Valvinix.DL2.Management.Services.Client.ConfigurationService;
using Valvinix.DL2.Management.Tools;
using Xunit;
using FixtureData = Valvinix.DL2.Management.Services.Client.ContentService.FixtureData;
using Page = Valvinix.DL2.Management.Server.Control.ConfigurationContentControl;

namespace Valvinix.DL2.Tests
{
	/// <summary>
	/// The configuration jobs through the program's configuration controls and its
	/// ConfigurationService proxy, joined as MainForm joins them, against the fixture stand-in. The
	/// grid and the previous/next buttons need two servers: the stand-in stands twice in the
	/// server list, as two entries with its one address.
	/// </summary>
	[Collection("Discovery")]
	public class ConfigurationJobTests : IClassFixture<StandInFixture>
	{
		/// <summary>
		/// The registry key under which the All Configuration grid keeps its chosen columns; the
		/// columns test deletes it so that it starts from the default columns.
		/// </summary>
		private const string ColumnsKey = @"Software\Valvinix\Content Management Application\All Configuration View Column Configuration";
		/// <summary>
		/// One proxy for the whole class, aimed at the fixture's address; assertions read through
		/// it, so they see the server's state rather than what a control shows.
		/// </summary>
		private static readonly ConfigurationService service = Services.GetConfigurationService(StandInFixture.Address);

		private static string Value(string path)
		{
			return service.GetConfigurationData(path).Value;
		}

		/// <summary>
		/// The main window with the stand-in twice in its server list. Its discovery and the list's
		/// trimming are stopped first, so only these two entries stand there.
		/// </summary>
		private static UiThread OpenMainForm()
		{
			// Call takes a function, so lambdas that have nothing to give back return 0.
			UiThread ui = new UiThread(() => new MainForm());
			FixtureManagerForm manager = Ui.Field<FixtureManagerForm>(ui.Form, "fixtureManagerForm");
			ui.Call(() =>
			{
				Ui.Field<DiscoveryLocator>(manager, "discovery").Stop();
				Ui.Field<System.Windows.Forms.Timer>(manager, "trimTimer").Stop();
				return 0;
			});
			// An announcement already received is still handed to the window after Stop.
			Thread.Sleep(500);
			// Two entries with ids 1 and 2 share one address, so every edit made through either
			// entry lands on the same server; the unique numbers CONFIGTEST1 and CONFIGTEST2 tell
			// the entries apart in lists.
			ui.Call(() =>
			{
				manager.ClearAllFixtures();
				foreach (int id in new[] { 1, 2 })
					manager.AddFixture(new FixtureData { FixtureId = id, FixtureName = "Entry " + id, UniqueNumber = "CONFIGTEST" + id, IpAddress = StandInFixture.Address, Model = "eMotion", SoftwareVersion = "1.0.0.0" });
				return 0;
			});
			return ui;
		}

		/// <summary>
		/// Single throws when no control matches or more than one does, so a predicate such as t
		/// =&gt; true relies on the form holding exactly one control of that type.
		/// </summary>
		private static T Find<T>(System.Windows.Forms.Control parent, Func<T, bool> match) where T : System.Windows.Forms.Control
		{
			return UiThread.AllControls(parent).OfType<T>().Single(match);
		}

		private static TreeNode SelectedNode(UiThread ui)
		{
			return ui.Call(() => Find<ValvinixTreeView>(ui.Form, t => true).SelectedNode);
		}

		/// <summary>
		/// The first root is expanded before the search, and the search covers the roots and that
		/// root's children, so labels deeper in the tree are not found.
		/// </summary>
		private static void Select(UiThread ui, string label)
		{
			ui.Call(() =>
			{
				TreeView tree = Find<ValvinixTreeView>(ui.Form, t => true);
				tree.Nodes[0].Expand();
				tree.SelectedNode = tree.Nodes.Cast<TreeNode>().Concat(tree.Nodes[0].Nodes.Cast<TreeNode>()).Single(n => n.Text == label);
				return 0;
			});
		}

		private static void Click(System.Windows.Forms.Control parent, string text)
		{
			Find<Button>(parent, b => b.Text == text).PerformClick();
		}

		/// <summary>
		/// A main menu item, as a user opens its menu and clicks it.
		/// </summary>
		private static void ClickMenu(Form form, string menu, string item)
		{
			MenuItem top = form.Menu.MenuItems.Cast<MenuItem>().Single(m => m.Text == menu);
			// Raising the top menu's Popup first lets any handler that enables or fills its items
			// run before the click.
			typeof(MenuItem).GetMethod("OnPopup", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(top, new object[] { EventArgs.Empty });
			top.MenuItems.Cast<MenuItem>().Single(m => m.Text == item).PerformClick();
		}

		/// <summary>
		/// Runs a call that opens a modal dialog, and uses the dialog once it shows.
		/// </summary>
		private static T WhileOpen<T>(Func<T> open, Action<Form> use)
		{
			// The timer lives on the calling thread, so its Tick fires inside the modal loop that
			// open starts; it checks every 50 ms for a visible modal form and stops before calling
			// use, so use runs once.
			using (var timer = new System.Windows.Forms.Timer { Interval = 50 })
			{
				timer.Tick += (s, e) =>
				{
					Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && f.Visible);
					if (dialog != null)
					{
						timer.Stop();
						use(dialog);
					}
				};
				timer.Start();
				// open blocks until the dialog closes, so use must close it, or this call never
				// returns.
				return open();
			}
		}

		private static void WaitFor(Func<bool> condition, string what)
		{
			// Values that arrive asynchronously are polled for up to 15 seconds before the
			// assertion fails with the given text.
			Assert.True(SpinWait.SpinUntil(condition, 15000), what);
		}

		[Fact]
		public void ServerPageShowsAppliesRefusesCancelsMovesAndIdentifies()
		{
			using (UiThread ui = OpenMainForm())
			{
				Select(ui, "Server (127.0.0.2 1)");
				Page page = Find<Page>(ui.Form, p => true);
				Page.ConfigurationTextBox name = Find<Page.ConfigurationTextBox>(page, t => t.Path == @"Menu\FixtureName");
				Page.ConfigurationTextBox id = Find<Page.ConfigurationTextBox>(page, t => t.Path == @"DMX\FixtureID");
				Page.ConfigurationCheckBox identify = Find<Page.ConfigurationCheckBox>(page, c => c.Path == @"Menu\Identify");
				Page.ConfigurationComboBox format = Find<Page.ConfigurationComboBox>(page, c => c.Path == @"Menu\HDSDIVideoFormat");
				// On selection the page loads each control from the server's current values.
				Assert.Equal(Value(@"Menu\FixtureName"), ui.Call(() => name.Text));
				Assert.Equal(Value(@"Menu\HDSDIVideoFormat"), ui.Call(() => format.Text));

				// The combo box is marked Changed directly, because a selection set from code
				// raises no SelectionChangeCommitted.
				ui.Call(() => { name.Text = "Config Job"; id.Text = "33"; identify.Checked = true; format.SelectedItem = "720p50"; format.Changed = true; Click(page, "Apply"); return 0; });
				// A single Apply sends all four edits, and the ticked check box sends "On".
				Assert.Equal(new[] { "Config Job", "33", "On", "720p50" }, new[] { @"Menu\FixtureName", @"DMX\FixtureID", @"Menu\Identify", @"Menu\HDSDIVideoFormat" }.Select(Value).ToArray());
				// After the send the Identify box clears itself and Apply turns disabled until the
				// next edit.
				Assert.False(ui.Call(() => identify.Checked || Find<Button>(page, b => b.Text == "Apply").Enabled));

				// A value that the validation refuses is shown and not sent; Cancel restores.
				Assert.Equal(new[] { "Error" }, ui.Call(() => { id.Text = "1000"; return MessageBoxes.Answer(() => Click(page, "Apply"), DialogResult.OK); }));
				Assert.Equal("33", Value(@"DMX\FixtureID"));
				// Cancel reloads 33, the value last applied.
				Assert.Equal("33", ui.Call(() => { Click(page, "Cancel"); return id.Text; }));

				ui.Call(() => { Click(page, "Next Server ->"); return 0; });
				Assert.Equal("Server (127.0.0.2 2)", SelectedNode(ui).Text);
				// Both entries point at one server, so entry 2 shows the name that was applied
				// through entry 1.
				Assert.Equal("Config Job", ui.Call(() => name.Text));
				ui.Call(() => { Click(page, "<- Previous Server"); return 0; });
				Assert.Equal("Server (127.0.0.2 1)", SelectedNode(ui).Text);

				// Servers > Identify on the second server in the server list.
				service.SetConfiguration(@"Menu\Identify", "Off");
				Select(ui, "All Servers (2 servers)");
				ui.Call(() =>
				{
					ListView servers = UiThread.AllControls(Find<FixtureListViewControl>(ui.Form, c => true)).OfType<ListView>().Single();
					// Each row's Tag holds its FixtureData, which picks out the second entry by
					// its unique number; because both entries share one address, Identify turning
					// On proves the command went out.
					servers.Items.Cast<ListViewItem>().Single(i => ((FixtureData)i.Tag).UniqueNumber == "CONFIGTEST2").Selected = true;
					ClickMenu(ui.Form, "Servers", "Identify");
					return 0;
				});
				Assert.Equal("On", Value(@"Menu\Identify"));

				// A server that no longer answers: Apply says so and keeps the edit for another try.
				Select(ui, "Server (127.0.0.2 1)");
				// The page's fixture is changed in place, so the next Apply is aimed at an address
				// where nothing answers.
				FixtureData gone = Ui.Field<FixtureData>(page, "currentFixture");
				Assert.Equal(new[] { "Error" }, ui.Call(() => { gone.IpAddress = "127.0.0.9"; name.Text = "Not Sent"; return MessageBoxes.Answer(() => Click(page, "Apply"), DialogResult.OK); }));
				// Apply stays enabled, so the unsent edit can be retried.
				Assert.True(ui.Call(() => Find<Button>(page, b => b.Text == "Apply").Enabled));
			}
		}

		[Fact]
		public void LiveFiguresReachBothConfigurationViewsOnTheWindowsThread()
		{
			using (UiThread ui = OpenMainForm())
			{
				// The id of the window's thread, to compare with the thread behind every later
				// label change.
				int windowThread = ui.Call(() => Thread.CurrentThread.ManagedThreadId);
				var threads = new List<int>();
				Select(ui, "Server (127.0.0.2 1)");
				Label memory = ui.Call(() => Find<Label>(ui.Form, l => l.Name == "memoryUsageValueLabel"));
				// Every change to the memory label records the thread that made it; a change made
				// from a background poller would record another id.
				ui.Call(() => { memory.TextChanged += (s, e) => { lock (threads) threads.Add(Thread.CurrentThread.ManagedThreadId); }; return 0; });
				WaitFor(() => { lock (threads) return threads.Count > 0; }, "no figures on the server page");
				// The figure reads as whole megabytes, for example "512M".
				Assert.Matches("^[0-9]+M$", ui.Call(() => memory.Text));
				lock (threads)
					Assert.All(threads, t => Assert.Equal(windowThread, t));

				Select(ui, "All Configuration");
				ListView grid = UiThread.AllControls(Find<AllConfigurationContentControl>(ui.Form, c => true)).OfType<ListView>().Single();
				// Each of the two rows must show a CPU Utilization figure ending in "%".
				WaitFor(() => ui.Call(() => grid.Items.Count == 2 && grid.Items.Cast<ListViewItem>().All(i => i.SubItems[grid.Columns.Cast<ColumnHeader>().Single(c => c.Text == "CPU Utilization").Index].Text.EndsWith("%"))), "no figures in the grid");
			}
		}

		[Fact]
		public void AllConfigurationShowsEveryServerAndKeepsTheChosenColumns()
		{
			// Any existing column choices are saved here and written back in the finally block.
			Dictionary<string, object> before = null;
			using (RegistryKey key = Registry.CurrentUser.OpenSubKey(ColumnsKey))
				if (key != null)
					before = key.GetValueNames().ToDictionary(n => n, n => key.GetValue(n));
			try
			{
				// With throwOnMissing false, a key that is absent causes no error.
				Registry.CurrentUser.DeleteSubKeyTree(ColumnsKey, false);
				using (UiThread ui = OpenMainForm())
				{
					Select(ui, "All Configuration");
					AllConfigurationContentControl control = Find<AllConfigurationContentControl>(ui.Form, c => true);
					ListView grid = UiThread.AllControls(control).OfType<ListView>().Single();
					WaitFor(() => ui.Call(() => grid.Items.Count == 2), "the grid has no row for each server");
					// Headers are matched by StartsWith, so a column is still found after sorting
					// adds a sign to its text.
					Func<string, string[]> column = header => ui.Call(() => grid.Items.Cast<ListViewItem>().Select(i => i.SubItems[grid.Columns.Cast<ColumnHeader>().Single(c => c.Text.StartsWith(header)).Index].Text).ToArray());
					// Both rows stand for the same server, so they show the same value.
					Assert.Equal(new[] { Value(@"Menu\FixtureName"), Value(@"Menu\FixtureName") }, column("Fixture Name"));
					Assert.Equal(new[] { StandInFixture.Address, StandInFixture.Address }, column("IP Address"));

					// Refresh reads the servers again.
					service.SetConfiguration(@"Menu\FixtureName", "Refreshed Name");
					ui.Call(() => { ClickMenu(ui.Form, "Servers", "Refresh"); return 0; });
					WaitFor(() => column("Fixture Name").SequenceEqual(new[] { "Refreshed Name", "Refreshed Name" }), "the grid to show the servers' new values");

					// Upgrade Software offers the selected server only.
					string[] ticked = null;
					// A row is selected before the menu opens; the wizard's ticked entries are
					// read and the wizard is closed, which lets ShowDialog return.
					ui.Call(() => WhileOpen(() => { grid.Items[0].Selected = true; ClickMenu(ui.Form, "Servers", "Upgrade Software"); return 0; }, wizard =>
					{
						ticked = Ui.Field<ListView>(wizard, "listView").Items.Cast<ListViewItem>().Where(i => i.Checked).Select(i => i.Text).ToArray();
						wizard.Close();
					}));
					// Two servers are listed, but only the selected one is ticked.
					Assert.Single(ticked);

					// Configure Columns: Unique Number shown, Disk Queue hidden.
					ui.Call(() => WhileOpen(() => { ClickMenu(ui.Form, "Servers", "Configure Columns"); return 0; }, dialog =>
					{
						Find<CheckBox>(dialog, c => c.Text == "Unique Number").Checked = true;
						Find<CheckBox>(dialog, c => c.Text == "Disk Queue").Checked = false;
						Click(dialog, "OK");
					}));
					Assert.Equal(new[] { Value(@"Menu\UniqueNumber"), Value(@"Menu\UniqueNumber") }, column("Unique Number"));
					Assert.DoesNotContain("Disk Queue", ui.Call(() => grid.Columns.Cast<ColumnHeader>().Select(c => c.Text).ToArray()));

					// A sorted column's header carries a sign; it keeps its live figures and its name.
					ui.Call(() => grid.GetType().GetMethod("OnColumnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { new ColumnClickEventArgs(grid.Columns.Cast<ColumnHeader>().Single(c => c.Text == "CPU Utilization").Index) }));
					// The first click on a column sorts it and appends three spaces and "+" to its
					// header.
					Assert.Equal("CPU Utilization   +", ui.Call(() => grid.Columns.Cast<ColumnHeader>().Single(c => c.Text.StartsWith("CPU")).Text));
					// The column is still found by its plain display name despite the sign.
					Assert.True(ui.Call(() => (int)typeof(AllConfigurationContentControl).GetMethod("GetColumnIndexForDisplayName", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { "CPU Utilization" })) >= 0);
				}
				// The window's close keeps the columns in the registry, and a new grid shows them.
				using (RegistryKey key = Registry.CurrentUser.OpenSubKey(ColumnsKey))
				{
					// Shown columns are stored as values of 0 or more and hidden ones as -1.
					Assert.True((int)key.GetValue("Unique Number") >= 0 && (int)key.GetValue("CPU Utilization") >= 0);
					Assert.Equal(-1, key.GetValue("Disk Queue"));
				}
				// A new control, with no window around it, builds its columns from the registry
				// key.
				using (AllConfigurationContentControl control = new AllConfigurationContentControl())
				{
					string[] headers = UiThread.AllControls(control).OfType<ListView>().Single().Columns.Cast<ColumnHeader>().Select(c => c.Text).ToArray();
					Assert.Contains("Unique Number", headers);
					Assert.DoesNotContain("Disk Queue", headers);
				}
			}
			finally
			{
				// The test's key is removed; the saved values come back only if a key existed
				// before, otherwise it stays absent.
				Registry.CurrentUser.DeleteSubKeyTree(ColumnsKey, false);
				if (before != null)
					using (RegistryKey key = Registry.CurrentUser.CreateSubKey(ColumnsKey))
						foreach (var value in before)
							key.SetValue(value.Key, value.Value);
			}
		}

		private static DialogResult Edit(ConfigurationData data, Action<EditConfigurationDialog> use)
		{
			using (EditConfigurationDialog dialog = new EditConfigurationDialog())
			{
				dialog.ConfigurationData = data;
				// use gets the typed dialog rather than the Form, so it can reach the footer
				// buttons.
				return WhileOpen(() => dialog.ShowDialog(), f => use(dialog));
			}
		}

		[Fact]
		public void EditConfigurationDialogEditsTheValueOfAConfigurationData()
		{
			// These objects are edited in place by the dialog; the assertions read name.Value and
			// format.Value, not the server.
			ConfigurationData name = service.GetConfigurationData(@"Menu\FixtureName");
			ConfigurationData format = service.GetConfigurationData(@"Menu\HDSDIVideoFormat");
			// A plain form gives the thread a message loop in which the modal dialogs can run.
			using (UiThread ui = new UiThread(() => new Form()))
			{
				// Footer2Button acts as OK here and Footer1Button as Cancel.
				Assert.Equal(DialogResult.OK, ui.Call(() => Edit(name, dialog => { Find<TextBox>(dialog, t => t.Visible).Text = "Edited Name"; dialog.Footer2Button.PerformClick(); })));
				Assert.Equal("Edited Name", name.Value);
				Assert.Equal(DialogResult.OK, ui.Call(() => Edit(format, dialog => { Find<ComboBox>(dialog, c => c.Visible).SelectedItem = "720p50"; dialog.Footer2Button.PerformClick(); })));
				Assert.Equal("720p50", format.Value);

				// A value that the pattern refuses leaves OK disabled.
				bool okEnabled = true;
				// "No!" fails the path's validation pattern; Cancel leaves Value at the last
				// accepted edit.
				Assert.Equal(DialogResult.Cancel, ui.Call(() => Edit(name, dialog => { Find<TextBox>(dialog, t => t.Visible).Text = "No!"; okEnabled = dialog.Footer2Button.Enabled; dialog.Footer1Button.PerformClick(); })));
				Assert.False(okEnabled);
				Assert.Equal("Edited Name", name.Value);
			}
		}

		private static ConfigurationData Data(string path, string value, string validation)
		{
			// ValidationData is a kind followed by its arguments, such as "Regex,^[1-9]$" or
			// "Enumeration,Auto,1080p25".
			return new ConfigurationData { Path = path, Value = value, ValidationData = validation, ValidationDataDescription = "Described." };
		}

		[Fact]
		public void PageControlsValidateLoadAndSendByTheirRules()
		{
			// Regex text: anchored patterns refuse with the description, once; other kinds pass.
			var text = new Page.ConfigurationTextBox { Path = @"DMX\FixtureID" };
			text.Data = Data(text.Path, "5", "Regex,^[1-9]$");
			// Loading Data sets Text from Value without marking the box changed.
			Assert.False(text.Changed);
			// "12" has two digits, so the anchored pattern ^[1-9]$ refuses it.
			text.Text = "12";
			Assert.True(text.Changed && !text.Valid);
			Assert.Equal(System.Drawing.Color.Red, text.ForeColor);
			Assert.Equal("Invalid. \n\r\n\rDescribed.", text.ErrorMessage);
			Assert.Equal("", text.ErrorMessage);
			// Returning to the loaded value clears Changed.
			text.Text = "5";
			Assert.False(text.Changed);
			text.Data = Data(text.Path, "x", "Enumeration,x,y");
			text.Text = "anything";
			Assert.True(text.Valid);

			// Enumerations: the entries less the marker, the server's value selected.
			var combo = new Page.ConfigurationComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Path = @"Menu\HDSDIVideoFormat" };
			// The first field names the kind and is dropped, leaving Auto and 1080p25 as items.
			combo.Data = Data(combo.Path, "1080p25", "Enumeration,Auto,1080p25");
			Assert.Equal(new object[] { "Auto", "1080p25" }, combo.Items.Cast<object>().ToArray());
			Assert.Equal("1080p25", combo.Text);

			// The self-test choice: item 0 turns it off, another item turns it on with that pattern.
			var test = new Page.VideoTestPatternComboBox { DropDownStyle = ComboBoxStyle.DropDownList, EnabledPath = @"Menu\SelfTestVideo", PatternPath = @"Menu\SelfTestVideoPattern" };
			test.Items.AddRange(new object[] { "Off", "User", "1", "2" });
			// The control takes two Data objects, one for each of its paths.
			test.Data = Data(test.EnabledPath, "On", "Enumeration,Off,On");
			test.Data = Data(test.PatternPath, "2", "Enumeration,User,1,2");
			// With the enabled path On, the pattern value "2" is selected.
			Assert.Equal("2", test.Text);
			test.Data = Data(test.EnabledPath, "Off", "Enumeration,Off,On");
			// Off selects item 0 whatever the pattern path holds.
			Assert.Equal(0, test.SelectedIndex);
			test.SelectedIndex = 3;
			// Setting SelectedIndex from code raises no commit, so the handler is invoked
			// directly, as a user's choice would invoke it.
			typeof(ComboBox).GetMethod("OnSelectionChangeCommitted", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(test, new object[] { EventArgs.Empty });
			test.SendValue(service);
			// Item 3, "2", sends On to the enabled path and 2 to the pattern path.
			Assert.Equal(new[] { "On", "2" }, new[] { test.EnabledPath, test.PatternPath }.Select(Value).ToArray());

			// Action check boxes are one-shot: a tick sends its value and clears itself; the
			// cleared box sends nothing.
			service.SetConfiguration(@"Menu\Identify", "Off");
			var check = new Page.ConfigurationCheckBox { Path = @"Menu\Identify", ValueToSend = "On" };
			check.Checked = true;
			check.SendValue(service);
			Assert.Equal("On", Value(check.Path));
			Assert.False(check.Checked);
			// The server is reset to Off, so a send from the cleared box would show up as a
			// change.
			service.SetConfiguration(check.Path, "Off");
			check.SendValue(service);
			Assert.Equal("Off", Value(check.Path));
		}
	}
}
