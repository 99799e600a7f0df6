/*
 * Shows one row per fixture in a ListView, filled with configuration values fetched from each
 * fixture's configuration service, and lets the user start content, upgrade and edit actions on
 * the selected rows. A refresh runs on RefreshWorker: StartWork collects ConfigurationDisplayItem
 * objects into a lock-guarded list on the worker thread. The completion handler then copies that
 * list into a snapshot, and RefreshListView turns the snapshot into rows. Column layout is held as
 * ColumnConfiguration values in each header's Tag; it is loaded from the current user's registry
 * at construction, edited through the nested dialog, and written back in Dispose. Performance
 * messages rewrite the CPU, memory and disk cells of matching rows in place. Menu items are
 * created once and handed out as clones, which are rebuilt whenever a menu is shown so that their
 * enabled state follows the current selection.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Net;
using System.Windows.Forms;
using Valvinix.DL2.Management.Server.Dialog;
using Valvinix.DL2.Management.Services.Client.ConfigurationService;
using Valvinix.DL2.Management.Services.Client.ContentService;
using Valvinix.DL2.Management.Tools;
using Valvinix.DL2.Management.Tools.Common;
using Valvinix.DL2.Tools;

namespace Valvinix.DL2.Management.Server.Control
{
    /// <summary>
    /// Builds on ListViewContentControl, whose ListView, RefreshWorker and ListViewContextMenu
    /// members this class wires up and fills.
    /// </summary>
    internal class AllConfigurationContentControl : ListViewContentControl
    {
        #region class data
        /// <summary>
        /// Guards asynchronousDataArrayList, which StartWork clears and fills on the worker thread
        /// while the completion handler copies it; every access to that list in this class takes
        /// this lock.
        /// </summary>
        readonly object asyncListLock = new object();
        readonly List<ConfigurationDisplayItem> asynchronousDataArrayList = new List<ConfigurationDisplayItem>();

        /// <summary>
        /// When set, a refresh queries only this fixture and shows its free disk space in the
        /// status bar; when null, every fixture known to MainForm is queried and the status bar is
        /// cleared.
        /// </summary>
        FixtureData fixtureData;
        /// <summary>
        /// Snapshot of the last completed refresh, copied from asynchronousDataArrayList under the
        /// lock, so rows can be rebuilt after a column change without querying fixtures again; it
        /// stays null until a refresh has completed.
        /// </summary>
        ConfigurationDisplayItem[] synchronousDataList;

        MenuItem mainMenuItem;
        MenuItem refreshMenuItem;
        MenuItem menuItem3;
        MenuItem menuItem6;
        MenuItem upgradeSoftwareMenuItem;
        MenuItem cloneContentMenuItem;
        MenuItem deleteContentMenuItem;
        MenuItem createContentZipMenuItem;
        MenuItem deployContentZipMenuItem;
        MenuItem displayDmxSummaryMenuItem;
        MenuItem menuItem1;
        MenuItem columnConfigurationMenuItem;
        MenuItem editFixtureMenuItem;
        readonly System.ComponentModel.Container components;

        /// <summary>
        /// One entry per possible column, giving its display name, cell alignment and whether it is
        /// shown when no registry settings exist. The names also serve as registry value names and
        /// as keys into each fixture's configuration values, so renaming one breaks both matches.
        /// </summary>
        static readonly ColumnConfiguration[] defaultConfigurationList = new[]
          {
              new ColumnConfiguration("Fixture ID", HorizontalAlignment.Right, true),
              new ColumnConfiguration("Fixture Name", HorizontalAlignment.Left, true),
              new ColumnConfiguration("IP Address", HorizontalAlignment.Left, true),
              new ColumnConfiguration("Model", HorizontalAlignment.Left, true),
              new ColumnConfiguration("Software Version", HorizontalAlignment.Right, true),
              new ColumnConfiguration("Disk Free Space", HorizontalAlignment.Right, false),
              new ColumnConfiguration("DMX Protocol", HorizontalAlignment.Left, false),
              new ColumnConfiguration("Fixture Defaults", HorizontalAlignment.Left, false),
              new ColumnConfiguration("Self Test Video", HorizontalAlignment.Left, false),
              new ColumnConfiguration("Self Test Video Pattern", HorizontalAlignment.Right, false),
              new ColumnConfiguration("Firmware Version", HorizontalAlignment.Right, false),
              new ColumnConfiguration("Windows XPe Version", HorizontalAlignment.Right, false),
              new ColumnConfiguration("Unique Number", HorizontalAlignment.Right, false),
              new ColumnConfiguration("CPU Utilization", HorizontalAlignment.Right, true),
              new ColumnConfiguration("Available Memory", HorizontalAlignment.Right, true),
              new ColumnConfiguration("Disk Queue", HorizontalAlignment.Right, true)
          };

        /// <summary>
        /// Holds a header for every configuration, shown or hidden; each header's Tag carries its
        /// ColumnConfiguration, so headers can be removed from ListView.Columns and added back
        /// without losing their settings.
        /// </summary>
        readonly List<ColumnHeader> columnHeaders = new List<ColumnHeader>(defaultConfigurationList.Length);
        #endregion

        #region constructor

        public AllConfigurationContentControl()
        {
            // Menu items must exist before MenuItems clones them two lines below.
            InitializeComponent();
            InitializeColumnHeaders(GetColumnConfigurationFromPersistence());
            // The context menu and the main menu each get their own set of clones, because a
            // WinForms MenuItem can sit in only one menu at a time.
            ListViewContextMenu.MenuItems.AddRange(MenuItems);
            mainMenuItem.MenuItems.AddRange(MenuItems);
        }

        #endregion

        #region dispose

        protected override void Dispose(bool disposing)
        {
            // Column settings are written first, while every header still carries its Tag, and
            // only then are the components released.
            SaveColumnConfiguration();

            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region component init code
        /// <summary>
        /// Creates the menu item templates and wires the refresh worker's work, progress and
        /// completion events, as well as the ListView's double-click, right-button release and
        /// header-click events, to the handlers in this class.
        /// </summary>
        void InitializeComponent()
        {
            refreshMenuItem = new MenuItem();
            mainMenuItem = new MenuItem();
            menuItem3 = new MenuItem();
            cloneContentMenuItem = new MenuItem();
            deleteContentMenuItem = new MenuItem();
            createContentZipMenuItem = new MenuItem();
            deployContentZipMenuItem = new MenuItem();
            menuItem6 = new MenuItem();
            upgradeSoftwareMenuItem = new MenuItem();
            menuItem1 = new MenuItem();
            displayDmxSummaryMenuItem = new MenuItem();
            columnConfigurationMenuItem = new MenuItem();
            editFixtureMenuItem = new MenuItem();
            SuspendLayout();
            // 
            // refreshWorker
            // 
            RefreshWorker.DoWork += refreshWorker_DoWork;
            RefreshWorker.RunWorkerCompleted += refreshWorker_RunWorkerCompleted;
            RefreshWorker.ProgressChanged += refreshWorker_ProgressChanged;
            // 
            // listView
            // 
            ListView.AllowColumnReorder = true;
            ListView.Name = "listView";
            ListView.DoubleClick += listView_DoubleClick;
            ListView.MouseUp += listView_MouseUp;
            ListView.ColumnClick += ColumnClickHandler;
            // 
            // refreshMenuItem
            // 
            refreshMenuItem.Index = 0;
            refreshMenuItem.Text = "Refresh";
            refreshMenuItem.Click += refreshMenuItem_Click;
            // 
            // mainMenuItem
            // 
            mainMenuItem.Index = 1;
            mainMenuItem.Text = "Servers";
            mainMenuItem.Popup += mainMenuItem_Popup;
            // 
            // menuItem3
            // 
            menuItem3.Index = 1;
            menuItem3.Text = "-";
            // 
            // cloneContentMenuItem
            // 
            cloneContentMenuItem.Index = 2;
            cloneContentMenuItem.Text = "Clone Content";
            cloneContentMenuItem.Click += cloneContentMenuItem_Click;
            // 
            // deleteContentMenuItem
            // 
            deleteContentMenuItem.Index = 3;
            deleteContentMenuItem.Text = "Delete Content";
            deleteContentMenuItem.Click += deleteContentMenuItem_Click;
            // 
            // createContentZipMenuItem
            // 
            createContentZipMenuItem.Index = 4;
            createContentZipMenuItem.Text = "Create Content Archive";
            createContentZipMenuItem.Click += createContentZipMenuItem_Click;
            // 
            // deployContentZipMenuItem
            // 
            deployContentZipMenuItem.Index = 5;
            deployContentZipMenuItem.Text = "Deploy Content Archive";
            deployContentZipMenuItem.Click += deployContentZipMenuItem_Click;
            // 
            // menuItem6
            //             
            menuItem6.Index = 6;
            menuItem6.Text = "-";
            //             
            // upgradeSoftwareMenuItem
            //
            upgradeSoftwareMenuItem.Index = 7;
            upgradeSoftwareMenuItem.Text = "Upgrade Software";
            upgradeSoftwareMenuItem.Click += upgradeSoftwareMenuItem_Click;
            // 
            // menuItem1
            // 
            menuItem1.Index = 8;
            menuItem1.Text = "-";
            // 
            // columnConfigurationMenuItem
            // 
            columnConfigurationMenuItem.Index = 10;
            columnConfigurationMenuItem.Text = "Configure Columns";
            columnConfigurationMenuItem.Click += columnConfigurationMenuItem_Click;
            // 
            // editFixtureMenuItem
            // 
            editFixtureMenuItem.Index = 11;
            editFixtureMenuItem.Text = "Edit Fixture";
            editFixtureMenuItem.Click += editFixtureMenuItem_Click;
            
            // 
            // ConfigurationServerContentControl
            // 
            Name = "ConfigurationContentControl";
            ResumeLayout(false);
        }
        #endregion
        #region column handling
        /// <summary>
        /// Called when one of our column headers has been clicked.  Recolor the rows of the ListView.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ColumnClickHandler(Object sender, ColumnClickEventArgs e)
        {
            // Stripes are assigned by position, so they are reapplied here to follow whatever
            // order the items now have.
            ColorRows();
        }

        /// <summary>
        /// Retrieve the saved configuration or create a default one if none has been saved.
        /// </summary>
        /// <returns></returns>
        static List<ColumnConfiguration> GetColumnConfigurationFromPersistence()
        {
            // On load, a column counts as enabled when its stored value is anything other than -1;
            // under an existing key, a column with no stored value reads as -1 and is therefore
            // hidden.
            const string persistenceKey =
              "Software\\Valvinix\\Content Management Application\\All Configuration View Column Configuration";

            if (RegistryTools.DoesKeyExist(RegistryRoot.HKeyCurrentUser, persistenceKey))
            {
                // we need to sort order individually because that information is not persisted in the same place
                var unsortedValueList = new List<PersistenceRetrievalData>();
                foreach (ColumnConfiguration cc in defaultConfigurationList)
                {
                    unsortedValueList.Add(new PersistenceRetrievalData(cc,
                                                                       GetDisplayOrderFromPersistence(cc.DisplayName)));
                }
                // Sorts by stored order and then by name; for example, stored orders 3, -1 and 0
                // end up as -1, 0, 3.
                unsortedValueList.Sort();

                var configurationList = new List<ColumnConfiguration>(unsortedValueList.Count);
                foreach (PersistenceRetrievalData prd in unsortedValueList)
                {
                    configurationList.Add(new ColumnConfiguration(prd.Configuration.DisplayName,
                                                                  prd.Configuration.Alignment,
                                                                  prd.DisplayOrder != -1));
                }

                // This re-sort uses ColumnConfiguration.CompareTo, so the returned list is ordered
                // by display name and the stored number only decides Enabled.
                configurationList.Sort();
                return configurationList;
            }
            // no persistence info; so send back the default
            var returnList = new List<ColumnConfiguration>(defaultConfigurationList);
            returnList.Sort();
            return returnList;
        }

        /// <summary>
        /// Retrieve the saved displayOrder for the colum with displayName
        /// </summary>
        /// <param name="displayName"></param>
        /// <returns></returns>
        static int GetDisplayOrderFromPersistence(string displayName)
        {
            // The -1 passed as the last argument matches the value the caller treats as a hidden
            // column.
            const string persistenceKey =
              "Software\\Valvinix\\Content Management Application\\All Configuration View Column Configuration";
            return
              RegistryTools.GetDWordValue(RegistryRoot.HKeyCurrentUser, persistenceKey, displayName,
                                          -1);
        }

        /// <summary>
        /// Save Column Information to Windows Registry
        /// </summary>
        void SaveColumnConfiguration()
        {
            const string persistenceKey =
              "Software\\Valvinix\\Content Management Application\\All Configuration View Column Configuration";

            // Every header writes a value, shown or hidden. For example, Fixture Name shown second
            // stores 1, and a hidden Disk Free Space stores -1.
            foreach (ColumnHeader ch in columnHeaders)
            {
                // The value is named after the column's display name, which is what the load
                // reads; the header text may carry a sort suffix.
                var columnConfiguration = (ColumnConfiguration)ch.Tag;
                // DisplayIndex is the on-screen position, which AllowColumnReorder lets the user
                // change by dragging headers.
                int displayOrder = columnConfiguration.Enabled ? ch.DisplayIndex : -1;
                RegistryTools.SetDWordValue(RegistryRoot.HKeyCurrentUser, persistenceKey,
                                            columnConfiguration.DisplayName, displayOrder);
            }
        }

        /// <summary>
        /// Construct a current list of our configuration from the ListView.  Setting it rebuilds the
        /// ListView columns and resets the sorting mechanism that depends on the Text within the Columns.
        /// </summary>
        List<ColumnConfiguration> CurrentColumnConfiguration
        {
            // Returns the visible columns in their ListView.Columns order, followed by the hidden
            // ones. Contains uses the struct's default field-by-field equality. A new list is
            // built on each call, so a caller can edit it without touching the control.
            get
            {
                var visibleColumnConfigurationList = new ColumnConfiguration[ListView.Columns.Count];
                int index = 0;
                foreach (ColumnHeader ch in ListView.Columns)
                {
                    visibleColumnConfigurationList[index] = (ColumnConfiguration)ch.Tag;
                    index++;
                }
                // ensure that all possible configurations are in the resultant list
                var arrayList = new List<ColumnConfiguration>(visibleColumnConfigurationList);
                foreach (ColumnHeader ch in columnHeaders)
                {
                    var cc = (ColumnConfiguration)ch.Tag;
                    if (!arrayList.Contains(cc))
                    {
                        arrayList.Add(cc);
                    }
                }
                // Checks that a header exists for each default configuration; the two counts
                // should always be equal.
                System.Diagnostics.Debug.Assert(defaultConfigurationList.Length == columnHeaders.Count,
                                                "The two configuration lists don't match");
                return arrayList;
            }
            // The order of the incoming list becomes the order of the ListView columns. Each
            // header whose base name matches gets the new configuration as its Tag and its sort
            // suffix removed, and it is added only when enabled.
            set
            {
                ListView.Columns.Clear();
                // we must reset the sorting index here, because otherwise we would try and sort on the 
                // name of a column that may no longer exist...bad bad bad
                ResetSorting();
                foreach (ColumnConfiguration configuration in value)
                {
                    foreach (ColumnHeader ch in columnHeaders)
                    {
                        // need to strip the +/- from the name before we can compare that against the configuration that was passed in
                        const string addString = "   +";
                        const string removeString = "   -";
                        string displayName = ch.Text;
                        if (displayName.EndsWith(addString))
                        {
                            displayName =
                              displayName.Substring(0, displayName.LastIndexOf(addString));
                        }
                        else if (displayName.EndsWith(removeString))
                        {
                            displayName =
                              displayName.Substring(0, displayName.LastIndexOf(removeString));
                        }
                        if (configuration.DisplayName.CompareTo(displayName) == 0)
                        {
                            ch.Text = displayName;
                            ch.Tag = configuration;
                            if (configuration.Enabled)
                            {
                                ListView.Columns.Add(ch);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds one header per configuration in the order given, but only enabled ones join
        /// ListView.Columns; all columns are then sized to fit their header text.
        /// </summary>
        void InitializeColumnHeaders(IEnumerable<ColumnConfiguration> columnConfigurationToUse)
        {
            foreach (ColumnConfiguration cc in columnConfigurationToUse)
            {
                var currentColumn = new ColumnHeader
                {
                    Text = cc.DisplayName,
                    TextAlign = cc.Alignment
                };
                columnHeaders.Add(currentColumn);

                currentColumn.Tag = cc;
                if (cc.Enabled)
                {
                    ListView.Columns.Add(currentColumn);
                }
            }
            ListView.AutoResizeColumns(ColumnHeaderAutoResizeStyle.HeaderSize);
        }

        #endregion

        #region ColorRows
        /// <summary>
        /// Striping alternates by position; for example, rows 0, 1 and 2 get Window, Beige and
        /// Window. Sub-items are colored as well because rows touched by performance updates have
        /// UseItemStyleForSubItems turned off and use their sub-item colors instead of the row's.
        /// </summary>
        void ColorRows()
        {
            int i = 0;
            foreach (ListViewItem lvi in ListView.Items)
            {
                if ((i % 2) == 1)
                {
                    lvi.BackColor = Color.Beige;
                    foreach (ListViewItem.ListViewSubItem lvsi in lvi.SubItems)
                    {
                        lvsi.BackColor = Color.Beige;
                    }
                }
                else
                {
                    lvi.BackColor = SystemColors.Window;
                    foreach (ListViewItem.ListViewSubItem lvsi in lvi.SubItems)
                    {
                        lvsi.BackColor = SystemColors.Window;
                    }
                }
                i++;
            }
        }

        #endregion

        #region ListViewContentControl required overrides
        /// <summary>
        /// Write-only; StartWork reads it on the worker thread, so it should be set before
        /// StartRefresh is called.
        /// </summary>
        public FixtureData FixtureData
        {
            set { fixtureData = value; }
        }

        /// <summary>
        /// PrepareMenuItemsForShow runs first, so each clone copies the current enabled state. A
        /// fresh set of clones in a fixed order is returned on every read, and the "-" items become
        /// separators.
        /// </summary>
        MenuItem[] MenuItems
        {
            get
            {
                PrepareMenuItemsForShow();

                return new[]
                  {
                      refreshMenuItem.CloneMenu(),
                      menuItem3.CloneMenu(),
                      cloneContentMenuItem.CloneMenu(),
                      deleteContentMenuItem.CloneMenu(),
                      createContentZipMenuItem.CloneMenu(),
                      deployContentZipMenuItem.CloneMenu(),
                      menuItem6.CloneMenu(),
                      upgradeSoftwareMenuItem.CloneMenu(),
                      menuItem1.CloneMenu(),
                      displayDmxSummaryMenuItem.CloneMenu(),
                      columnConfigurationMenuItem.CloneMenu(),
                      editFixtureMenuItem.CloneMenu()
                  };
            }
        }

        /// <summary>
        /// The DoEvents calls let the cleared, hidden list paint before the worker starts. If a
        /// refresh is already running, this call only clears and hides the list and does not start
        /// a second run.
        /// </summary>
        public void StartRefresh()
        {
            ListView.Items.Clear();
            ListView.Refresh();
            Application.DoEvents();
            HideListView();
            Application.DoEvents();
            if (!RefreshWorker.IsRunning)
            {
                ShowWaitCursor();
                RefreshWorker.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Rebuilds every row from the last snapshot and then restripes, so callers can use it
        /// after any change to the columns.
        /// </summary>
        public void RefreshListView()
        {
            ListView.Items.Clear();
            AddDataList(synchronousDataList);
            ColorRows();
        }

        /// <summary>
        /// Adds each row and measures its fixture name in the control's Font. The Fixture Name
        /// column is then set to the widest name plus 20 pixels; for example, a widest name of 130
        /// pixels gives 150, and an empty list gives 20.
        /// </summary>
        void AddDataList(IEnumerable<ConfigurationDisplayItem> configurationDataListToAdd)
        {
            Graphics g = CreateGraphics();
            int maxWidth = 0;
            Font f = Font;
            foreach (ConfigurationDisplayItem configurationDataItem in configurationDataListToAdd)
            {
                AddData(configurationDataItem);
                // calc the column width
                int currentWidth = (int)g.MeasureString(configurationDataItem.FixtureData.FixtureName, f).Width;
                if (currentWidth > maxWidth)
                    maxWidth = currentWidth;
            }

            // The Fixture Name column's position in Columns; -1 when it is hidden, so it is not
            // resized.
            int colIndex = GetColumnIndexForDisplayName("Fixture Name");
            // Guards against Fixture Name being hidden (index -1) as well as any index past the
            // current columns.
            if (colIndex >= 0 && colIndex < ListView.Columns.Count)
            {
                ColumnHeader ch1 = ListView.Columns[colIndex];
                ch1.Width = maxWidth + 20;
            }
            // Releases the Graphics obtained from CreateGraphics once all measuring is done.
            g.Dispose();

        }

        /// <summary>
        /// The values follow CurrentColumnConfiguration, whose list starts with the visible columns
        /// in Columns order, and GetStringList keeps only enabled entries. As a result, sub-item i
        /// lines up with Columns[i]. In LargeIcon view the item also gets image index 0.
        /// </summary>
        void AddData(ConfigurationDisplayItem configurationData)
        {
            ListViewItem lvi;
            if (ListView.View == View.LargeIcon)
            {
                lvi = new ListViewItem(configurationData.GetStringList(CurrentColumnConfiguration), 0);
            }
            else
            {
                lvi = new ListViewItem(configurationData.GetStringList(CurrentColumnConfiguration));
            }
            // Keeping the display item in Tag lets selection handlers and performance updates
            // recover the fixture from a row.
            lvi.Tag = configurationData;
            ListView.Items.Add(lvi);
        }
        #endregion
        #region Potentially Unneeded Methods
        int SelectedItemCount
        {
            get { return ListView.SelectedItems.Count; }
        }

        /// <summary>
        /// Returns null when nothing is selected or when the first selected row carries no
        /// ConfigurationDisplayItem; with several rows selected, only the first is used.
        /// </summary>
        public FixtureData FirstSelectedFixture
        {
            get
            {
                if (SelectedItemCount > 0)
                {
                    var cdi = ListView.SelectedItems[0].Tag as ConfigurationDisplayItem;

                    if (cdi != null)
                    {
                        return cdi.FixtureData;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Rows without a ConfigurationDisplayItem are skipped, and the result is an empty array
        /// when nothing is selected.
        /// </summary>
        FixtureData[] SelectedFixtureList
        {
            get
            {
                var results = new List<FixtureData>();
                foreach (ListViewItem lvi in ListView.SelectedItems)
                {
                    var cdi = lvi.Tag as ConfigurationDisplayItem;
                    if (cdi != null)
                    {
                        results.Add(cdi.FixtureData);
                    }
                }
                return results.ToArray();
            }
        }

        /// <summary>
        /// Waits for a running refresh while pumping messages every 100 ms so the window keeps
        /// responding and the worker's completion can run. The menu is then rebuilt so its enabled
        /// state matches the selection at the moment it is shown.
        /// </summary>
        public void ShowContextMenu(System.Windows.Forms.Control parentWindow, Point location)
        {
            while (RefreshWorker.IsRunning)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(100);
            }
            ListViewContextMenu.MenuItems.Clear();
            ListViewContextMenu.MenuItems.AddRange(MenuItems);
            // rebuild the context menu with updated MenuItems
            ListViewContextMenu.Show(parentWindow, location);
        }

        public MenuItem MainMenuItem
        {
            get { return mainMenuItem; }
        }
        #endregion

        void refreshMenuItem_Click(object sender, EventArgs e)
        {
            StartRefresh();
        }

        /// <summary>
        /// The submenu is rebuilt on every popup so its enabled state reflects the current
        /// selection.
        /// </summary>
        void mainMenuItem_Popup(object sender, EventArgs e)
        {
            mainMenuItem.MenuItems.Clear();
            mainMenuItem.MenuItems.AddRange(MenuItems);
        }

        /// <summary>
        /// Copies the values of MainForm's fixture collection into a new array; it is called both
        /// from menu handlers and from StartWork on the worker thread.
        /// </summary>
        FixtureData[] GetFixtureDataList()
        {
            var copyList = new FixtureData[MainForm.FixtureDataSortedList.Count];
            MainForm.FixtureDataSortedList.Values.CopyTo(copyList, 0);
            return copyList;
        }

        /// <summary>
        /// Works only with exactly one selected row. After a successful clone, the content tree is
        /// refreshed for each fixture the wizard reports; any exception is logged and a generic
        /// message is shown.
        /// </summary>
        void cloneContentMenuItem_Click(Object sender, EventArgs e)
        {
            try
            {
                if (SelectedItemCount == 1)
                {
                    var cloneWizard = new CloneContentWizard
                    {
                        FixtureDataList = GetFixtureDataList(),
                        SourceFixtureData = FirstSelectedFixture
                    };
                    cloneWizard.ShowDialog(ParentForm);
                    if (cloneWizard.SelectedFixtureDataList != null &&
                        cloneWizard.OperationResult == CloneContentWizard.OPERATION_RESULT.OP_SUCCESS)
                    {
                        foreach (FixtureData clonedFixtureData in cloneWizard.SelectedFixtureDataList)
                        {
                            MainForm.RefreshFixtureContentTreeNodes(clonedFixtureData);
                        }
                    }
                }
                else
                {
                    MessageBox.Show("Must select 1 Server");
                }
            }
            catch (Exception ex)
            {
                MemoryLogger.LogWriteException(ex);
                MessageBox.Show("Operation failed.");
            }
        }

        /// <summary>
        /// The content tree is refreshed only when the dialog reports OP_SUCCESS.
        /// </summary>
        void deleteContentMenuItem_Click(Object sender, EventArgs e)
        {
            try
            {
                if (SelectedItemCount == 1)
                {
                    var deleteDialog = new DeleteAllContentDialog
                    {
                        FixtureData = FirstSelectedFixture
                    };
                    deleteDialog.ShowDialog();
                    if (deleteDialog.OperationResult == DeleteAllContentDialog.OPERATION_RESULT.OP_SUCCESS)
                    {
                        MainForm.RefreshFixtureContentTreeNodes(deleteDialog.FixtureData);
                    }
                }
                else
                {
                    MessageBox.Show("Must select 1 Server");
                }
            }
            catch (Exception ex)
            {
                MemoryLogger.LogWriteException(ex);
                MessageBox.Show("Operation failed");
            }
        }

        void createContentZipMenuItem_Click(Object sender, EventArgs e)
        {
            try
            {
                if (SelectedItemCount == 1)
                {
                    new CreateZipContentWizard
                    {
                        FixtureData = FirstSelectedFixture
                    }.ShowDialog();
                }
                else
                {
                    MessageBox.Show("Must select 1 Server");
                }
            }
            catch (Exception ex)
            {
                MemoryLogger.LogWriteException(ex);
                MessageBox.Show("Operation failed");
            }
        }

        /// <summary>
        /// Unlike delete, the content tree is refreshed after the wizard closes regardless of its
        /// outcome.
        /// </summary>
        void deployContentZipMenuItem_Click(Object sender, EventArgs e)
        {
            try
            {
                if (SelectedItemCount == 1)
                {
                    var deployWizard = new DeployZipContentWizard
                    {
                        FixtureData = FirstSelectedFixture
                    };
                    deployWizard.ShowDialog();
                    MainForm.RefreshFixtureContentTreeNodes(deployWizard.FixtureData);
                }
                else
                {
                    MessageBox.Show("Must select 1 Server");
                }
            }
            catch (Exception ex)
            {
                MemoryLogger.LogWriteException(ex);
                MessageBox.Show("Operation failed");
            }
        }

        /// <summary>
        /// There is no selection check here; the wizard receives the selected fixtures, possibly
        /// none, together with the full fixture list.
        /// </summary>
        void upgradeSoftwareMenuItem_Click(Object sender, EventArgs e)
        {
            try
            {
                new UpgradeWizard
                {
                    SelectedFixtureDataList = SelectedFixtureList,
                    FixtureDataList = GetFixtureDataList()
                }.ShowDialog(ParentForm);
            }
            catch (Exception ex)
            {
                MemoryLogger.LogWriteException(ex);
                MessageBox.Show("Operation failed");
            }
        }

        /// <summary>
        /// The dialog edits the fresh list returned by the getter. Only on OK is the list applied
        /// and the rows rebuilt from the snapshot, so the cells follow the new columns.
        /// </summary>
        void columnConfigurationMenuItem_Click(Object sender, EventArgs e)
        {
            var ccForm = new ColumnConfigurationDialog(CurrentColumnConfiguration);
            if (DialogResult.OK == ccForm.ShowDialog(ParentForm))
            {
                CurrentColumnConfiguration = ccForm.ColumnConfiguration;
                RefreshListView();
            }
        }

        void editFixtureMenuItem_Click(Object sender, EventArgs e)
        {
            if (SelectedItemCount == 1)
            {
                MainForm.SelectFixture(FirstSelectedFixture);
            }
        }

        /// <summary>
        /// Clone, delete, both archive actions, DMX summary and edit all need exactly one selected
        /// row, and column configuration is always available. Refresh and Upgrade Software are left
        /// as they are.
        /// </summary>
        void PrepareMenuItemsForShow()
        {
            bool singleSelection = SelectedItemCount == 1;
            cloneContentMenuItem.Enabled = singleSelection;
            deleteContentMenuItem.Enabled = singleSelection;
            createContentZipMenuItem.Enabled = singleSelection;
            deployContentZipMenuItem.Enabled = singleSelection;
            displayDmxSummaryMenuItem.Enabled = singleSelection;
            columnConfigurationMenuItem.Enabled = true;
            editFixtureMenuItem.Enabled = singleSelection;
        }

        /// <summary>
        /// The menu opens at the release point, which the mouse event gives in ListView client
        /// coordinates.
        /// </summary>
        void listView_MouseUp(Object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                ShowContextMenu(ListView, new Point(e.X, e.Y));
            }
        }

        void listView_DoubleClick(object sender, EventArgs e)
        {
            if (SelectedItemCount == 1)
            {
                MainForm.SelectFixture(FirstSelectedFixture);
            }
        }

        #region Worker Methods

        /// <summary>
        /// Handle everything in this Event instead of starting to do work here...
        /// The problem here is that if we start an asynch operation when this event is fired, the call
        /// to ManuallyStopWorker() on the worker will fail, because the state of the worker will not be
        /// set as having started a thread yet.  So we have to actually work here, and not before this
        /// event fires.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void refreshWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Exceptions are logged here instead of escaping the worker thread. A failure other
            // than a WebException ends the fixture loop, so only the fixtures gathered before it
            // end up in the list.
            try
            {
                StartWork();
            }
            catch (Exception ex)
            {
                MemoryLogger.LogWriteException(ex);
            }
        }

        void refreshWorker_ProgressChanged(object sender, Valvinix.DL2.Management.Tools.Common.ProgressChangedEventArgs e)
        {
            // Shows the text StartWork passed to ReportProgress, such as the fixture currently
            // being queried.
            WorkingMessage = e.Message;
        }

        void refreshWorker_RunWorkerCompleted(object sender, Valvinix.DL2.Management.Tools.Common.RunWorkerCompletedEventArgs e)
        {
            try
            {
                WorkingMessage = "";
                lock (asyncListLock)
                {
                    // The array copy is taken under the lock, so the UI works on a snapshot that
                    // later refreshes cannot change.
                    synchronousDataList = asynchronousDataArrayList.ToArray();
                }
                RefreshListView();
                ShowDefaultCursor();
            }
            catch (Exception ex)
            {
                MemoryLogger.LogWriteException(ex);
            }
        }

        /// <summary>
        /// Connect to all fixtures and add the configuration information from each fixture to the
        /// list |asynchronousDataArrayList|.  This method only gets called within the context
        /// of a refreshWorker thread.
        /// </summary>
        void StartWork()
        {
            // Invoke runs StartWorking synchronously on the control's thread before anything is
            // fetched.
            Invoke(new MethodInvoker(StartWorking));

            lock (asyncListLock)
            {
                // Cleared first so that each refresh replaces the earlier results rather than
                // adding to them.
                asynchronousDataArrayList.Clear();
            }
            FixtureData[] fixtureDataList = GetFixtureDataList();

            // we only want to fetch data from 1 fixture
            if (fixtureData != null)
            {
                // In single-fixture mode, only the fixture given through FixtureData is queried.
                fixtureDataList = new FixtureData[1];
                fixtureDataList[0] = fixtureData;

                string diskSpaceValue = "Disk Free Space: " +
                    ConfigurationServiceHelper.GetFreeDiskSpace(fixtureData.IpAddress);
                // The text is set from this thread and then applied on MainForm's thread through
                // Invoke.
                MainForm.StatusBarText = diskSpaceValue;
                MainForm.Invoke(new MethodInvoker(MainForm.StatusBarTextChanged));
            }
            else
            {
                MainForm.StatusBarText = "";
                MainForm.Invoke(new MethodInvoker(MainForm.StatusBarTextChanged));
            }

            // Fetch all the configuration information from each fixture in turn
            foreach (FixtureData currentFixtureData in fixtureDataList)
            {
                // For example, fixture 3 produces "Working ... Server 3 - " followed by its IP
                // address.
                string message = string.Format("Working ... Server {0} - {1}", currentFixtureData.FixtureId,
                                              currentFixtureData.IpAddress);
                
                RefreshWorker.ReportProgress(0, 0, message);

                // A WebException from this fixture's service skips the fixture, so no row appears
                // for it; other exceptions leave StartWork and end the loop.
                ConfigurationService cs = Services.GetConfigurationService(currentFixtureData.IpAddress);
                try
                {
                    ConfigurationData[] configurationDataList = cs.GetConfigurationDataList();
                    lock (asyncListLock)
                    {
                        // Each fixture that answers contributes exactly one display item, added
                        // under the lock.
                        asynchronousDataArrayList.Add(new ConfigurationDisplayItem(currentFixtureData, configurationDataList));
                    }
                }
                catch (WebException wEx)
                {
                    // skip this fixture if we get a web exception
                    wEx.Equals(null);
                }
            }

            // The final progress message marks the end of the fixture loop.
            RefreshWorker.ReportProgress(0, 0, "Done");

        }
        #endregion

        #region PerformanceDataReceivedEventArgs Event Handlers
        /// <summary>
        /// Returns ch.Index, which is the column's position in ListView.Columns, or -1 when the
        /// header is hidden or no column has this display name (the header text may carry a sort
        /// suffix).
        /// </summary>
        int GetColumnIndexForDisplayName(IComparable<string> displayName)
        {
            // Compares against the Tag's DisplayName rather than the header text, so a sort suffix
            // in the text does not prevent a match.
            foreach (ColumnHeader ch in columnHeaders)
            {
                if (displayName.CompareTo(((ColumnConfiguration)ch.Tag).DisplayName) == 0)
                {
                    return ch.Index;
                }
            }
            return -1;
        }

        internal void performance_MessageRecieved(object source, PerformanceDataReceivedEventArgs e)
        {
            // Messages that arrive while the control is hidden are ignored.
            if (!Visible)
                return;

            bool dirtyItem = false;
            foreach (ListViewItem lvi in ListView.Items)
            {
                var cdi = lvi.Tag as ConfigurationDisplayItem;
                // Rows are matched by exact IP string, so every row with that address is updated.
                if (cdi != null && cdi.FixtureData.IpAddress.CompareTo(e.message.SourceAddress) == 0)
                {
                    lvi.UseItemStyleForSubItems = false;    // otherwise, colored text gets squashed visually!
                    dirtyItem = true;

                    const string cpuColumnName = "CPU Utilization";
                    // For example, CPU 45 shows as "45%", memory 512 as "512M" and a disk read
                    // queue of 2 as "2".
                    string cpuText = string.Format("{0}%", e.message.CpuUtilization);
                    UpdatePerformanceSubItem(lvi, GetColumnIndexForDisplayName(cpuColumnName), cpuText,
                                             ConfigurationContentControl.GetCpuForeColor(e.message.CpuUtilization));

                    const string memoryColumnName = "Available Memory";
                    string memoryText = string.Format("{0}M", e.message.MemoryUsage);
                    UpdatePerformanceSubItem(lvi, GetColumnIndexForDisplayName(memoryColumnName), memoryText,
                                             ConfigurationContentControl.GetMemoryPerformanceForeColor(e.message.MemoryUsage));

                    const string diskColumnName = "Disk Queue";
                    string diskText = string.Format("{0}", e.message.DiskReadQueue);
                    // The disk color is chosen from ten times the queue length; a queue of 2 is
                    // passed as 20.
                    UpdatePerformanceSubItem(lvi, GetColumnIndexForDisplayName(diskColumnName), diskText,
                                             ConfigurationContentControl.GetDiskPerformanceForeColor(10m * e.message.DiskReadQueue));
                }
            }
            if (dirtyItem)
            {
                // A single redraw of all rows follows the updates, instead of one redraw per
                // changed cell.
                ListView.RedrawItems(0, ListView.Items.Count - 1, false);
            }
        }
        #endregion

        #region ListViewItem Update Methods
        /// <summary>
        /// An index of -1 means the column is hidden and nothing changes. Otherwise the sub-item is
        /// taken out, given the row's background so the striping survives, colored, given its new
        /// text and put back at the same position.
        /// </summary>
        static void UpdatePerformanceSubItem(ListViewItem lvi, int currentItemIndex, string newText, Color colorToUse)
        {
            if (currentItemIndex >= 0)
            {
                ListViewItem.ListViewSubItem s = lvi.SubItems[currentItemIndex];
                lvi.SubItems.RemoveAt(currentItemIndex);
                s.BackColor = lvi.BackColor;
                s.ForeColor = colorToUse;
                s.Text = newText;
                lvi.SubItems.Insert(currentItemIndex, s);
            }
        }
        #endregion

        #region ConfigurationDisplayItem Class
        /// <summary>
        /// Holds one row's data: the fixture, plus a map from configuration display name to value
        /// as reported by that fixture.
        /// </summary>
        class ConfigurationDisplayItem
        {
            readonly FixtureData fixtureDataForThisItem;
            readonly Dictionary<string, string> valueList = new Dictionary<string, string>();

            public ConfigurationDisplayItem(FixtureData fixtureDataToUse,
              IEnumerable<ConfigurationData> setToBuildFrom)
            {
                fixtureDataForThisItem = fixtureDataToUse;
                foreach (ConfigurationData cd in setToBuildFrom)
                {
                    // Dictionary.Add throws ArgumentException on a repeated display name; in
                    // StartWork that is not a WebException, so it ends the refresh loop.
                    valueList.Add(cd.DisplayName, cd.Value);
                }
            }

            /// <summary>
            /// Produces one string per enabled entry, in the order of the given list, which makes
            /// the strings line up with the visible columns.
            /// </summary>
            internal string[] GetStringList(IEnumerable<ColumnConfiguration> columnConfigurationToUse)
            {
                var valueConfigurationList = new List<string>();

                foreach (ColumnConfiguration cc in columnConfigurationToUse)
                {
                    if (cc.Enabled)
                    {
                        valueConfigurationList.Add(GetValueStringForColumnDisplayName(cc.DisplayName));
                    }
                }
                return valueConfigurationList.ToArray();
            }

            string GetValueStringForColumnDisplayName(string displayName)
            {
                // IP Address, Model and the three performance columns are supplied here. Every
                // other column, including Fixture ID and Fixture Name, comes from the fixture's
                // reported values, and a name it did not report yields null.
                if (displayName.CompareTo("IP Address") == 0)
                    return GetIpStringForConfigurationData(FixtureData.IpAddress);

                if (displayName.CompareTo("Model") == 0)
                    return FixtureData.Model;

                // These placeholders stay until a performance message rewrites the cell.
                if (displayName.CompareTo("CPU Utilization") == 0)
                    return "Not Available";

                if (displayName.CompareTo("Available Memory") == 0)
                    return "Not Available";   
             
                if (displayName.CompareTo("Disk Queue") == 0)
                    return "Not Available";                       

                string returnString;
                valueList.TryGetValue(displayName, out returnString);
                return returnString;
            }

            static string GetIpStringForConfigurationData(string configurationIpAddress)
            {
                // The fixture whose address equals the client's own address shows as "(Local)".
                if (configurationIpAddress == MainClass.ClientIpAddress)
                    return "(Local)";

                return configurationIpAddress;
            }

            internal FixtureData FixtureData
            {
                get { return fixtureDataForThisItem; }
            }
        }
        #endregion

        #region Class ColumnConfiguration
        // Internal structure to hold information about columns
        struct ColumnConfiguration : IComparable
        {
            /// <summary>
            /// All fields are read-only, so changing Enabled means building a new value, as the
            /// dialog's check box handler does.
            /// </summary>
            readonly string displayName;
            readonly HorizontalAlignment alignment;
            readonly bool isEnabled;
            public ColumnConfiguration(string nameToUse, HorizontalAlignment alignmentToUse, bool enabled)
            {
                displayName = nameToUse;
                alignment = alignmentToUse;
                isEnabled = enabled;
            }
            public string DisplayName
            {
                get
                {
                    return displayName;
                }
            }
            public HorizontalAlignment Alignment
            {
                get
                {
                    return alignment;
                }
            }
            public bool Enabled
            {
                get
                {
                    return isEnabled;
                }
            }

            /// <summary>
            /// Orders by display name only, ignoring alignment and Enabled. The unboxing cast
            /// throws InvalidCastException for any object that is not a ColumnConfiguration.
            /// </summary>
            public int CompareTo(object obj)
            {
                var other = (ColumnConfiguration)obj;
                return DisplayName.CompareTo(other.DisplayName);
            }
        }
        #endregion

        #region Class PersistenceRetrievalData
        // Pairs a column configuration with the display order read from the registry
        class PersistenceRetrievalData : IComparable
        {
            readonly ColumnConfiguration configuration;
            readonly int displayOrder;

            public PersistenceRetrievalData(ColumnConfiguration dataToUse, int orderToUse)
            {
                configuration = dataToUse;
                displayOrder = orderToUse;
            }

            public ColumnConfiguration Configuration
            {
                get { return configuration; }
            }

            public int DisplayOrder
            {
                get { return displayOrder; }
            }

            /// <summary>
            /// Orders by stored display order first and by name to break ties, so hidden columns
            /// with -1 sort before every shown column; any other object type raises
            /// ArgumentException.
            /// </summary>
            public int CompareTo(object obj)
            {
                var other = obj as PersistenceRetrievalData;
                if (other != null)
                {
                    int result = displayOrder.CompareTo(other.DisplayOrder);
                    if (result == 0)
                    {
                        result = Configuration.CompareTo(other.Configuration);
                    }
                    return result;
                }
                throw new ArgumentException("object is not a PersistenceRetrievalData");
            }
        }
        #endregion

        #region class ColumnConfigurationDialog
        /// <summary>
        /// A modal dialog with one check box per configuration, which edits in place the list it is
        /// given.
        /// </summary>
        class ColumnConfigurationDialog : Form
        {
            #region data
            Button okButton;
            Button cancelButton;
            readonly List<CheckBox> columnCheckBoxes = new List<CheckBox>();
            /// <summary>
            /// This is the same list object the caller passed in, and the caller reads it back
            /// through the ColumnConfiguration property.
            /// </summary>
            readonly List<ColumnConfiguration> ourConfiguration;
            #endregion

            public ColumnConfigurationDialog(List<ColumnConfiguration> incomingConfiguration)
            {
                ourConfiguration = incomingConfiguration;
                InitializeComponent();
            }

            /// <summary>
            /// Lays out 15 check boxes per column, with columns 205 pixels wide and rows 24 pixels
            /// high. For the 16 defaults, entry 15 lands at left 217 and top 12, the client area is
            /// 410 by 408, and both buttons sit at y 384. Check box tab indices start at 2, after
            /// OK (0) and Cancel (1). With ControlBox off, the dialog closes only through the
            /// buttons, Enter or Escape.
            /// </summary>
            void InitializeComponent()
            {
                okButton = new Button();
                cancelButton = new Button();
                SuspendLayout();
                // 
                // okButton
                // 
                const int windowLeft = 12;
                const int windowTop = 12;
                const int rowsToDisplayPerColumn = 15;
                const int columnWidth = 205;
                int windowIndex = 0;
                const int rowHeight = 24;
                int buttonTop = (rowsToDisplayPerColumn + 1) * rowHeight;
                foreach (ColumnConfiguration cc in ourConfiguration)
                {
                    int left = windowLeft + (columnWidth * (windowIndex / rowsToDisplayPerColumn));
                    int top = windowTop + ((windowIndex % rowsToDisplayPerColumn) * rowHeight);
                    var newCheckBox = new CheckBox
                    {
                        AutoSize = true,
                        Location = new Point(left, top),
                        Name = cc.DisplayName + "checkBox",
                        Size = new Size(80, 17),
                        TabIndex = windowIndex + 2,
                        Text = cc.DisplayName,
                        UseVisualStyleBackColor = true,
                        Checked = cc.Enabled
                    };
                    newCheckBox.CheckedChanged += checkBoxToAdd_CheckedChanged;

                    columnCheckBoxes.Add(newCheckBox);
                    windowIndex++;
                }

                okButton.Location = new Point(columnWidth, buttonTop);
                okButton.Name = "okButton";
                okButton.Size = new Size(75, 23);
                okButton.TabIndex = 0;
                okButton.Text = "OK";
                okButton.UseVisualStyleBackColor = true;
                okButton.Click += okButton_Click;
                
                cancelButton.Location = new Point(windowLeft, buttonTop);
                cancelButton.Name = "cancelButton";
                cancelButton.Size = new Size(75, 23);
                cancelButton.TabIndex = 1;
                cancelButton.Text = "Cancel";
                cancelButton.UseVisualStyleBackColor = true;
                cancelButton.Click += cancelButton_Click;
                
                AcceptButton = okButton;
                CancelButton = cancelButton;
                ControlBox = false;
                AutoScaleDimensions = new SizeF(6F, 13F);
                AutoScaleMode = AutoScaleMode.Font;
                ClientSize = new Size(
                  columnWidth * ((windowIndex / rowsToDisplayPerColumn) + 1),
                  rowHeight * (rowsToDisplayPerColumn + 2));
                foreach (CheckBox chb in columnCheckBoxes)
                {
                    Controls.Add(chb);
                }
                Controls.Add(cancelButton);
                Controls.Add(okButton);
                Name = "columnConfigurationDialog";
                Text = "Configure Columns";
                ResumeLayout(false);
                PerformLayout();
            }

            /// <summary>
            /// Finds every entry whose display name equals the check box text and replaces it with
            /// a new value. Because list elements are struct copies, changing cc itself would leave
            /// the list untouched.
            /// </summary>
            void checkBoxToAdd_CheckedChanged(object sender, EventArgs e)
            {
                var cb = sender as CheckBox;
                if (cb != null)
                {
                    for (int i = 0; i < ourConfiguration.Count; i++)
                    {
                        ColumnConfiguration cc = ourConfiguration[i];
                        if (cc.DisplayName.CompareTo(cb.Text) == 0)
                        {
                            ourConfiguration[i] = new ColumnConfiguration(ourConfiguration[i].DisplayName, ourConfiguration[i].Alignment, cb.Checked);
                        }
                    }
                }
            }

            void cancelButton_Click(object sender, EventArgs e)
            {
                DialogResult = DialogResult.Cancel;
                Close();
            }

            /// <summary>
            /// Setting DialogResult to OK is what makes ShowDialog report OK, which the caller
            /// needs before it applies the edited list.
            /// </summary>
            void okButton_Click(object sender, EventArgs e)
            {
                DialogResult = DialogResult.OK;
                Close();
            }

            public List<ColumnConfiguration> ColumnConfiguration
            {
                get { return ourConfiguration; }
            }
        }

        #endregion
    }
}
