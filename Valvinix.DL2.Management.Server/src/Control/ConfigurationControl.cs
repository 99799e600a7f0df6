/*
 * Shows one fixture's configuration settings in a Windows Forms panel, lets the user edit and send
 * them back, and displays the fixture's live performance figures. Setting FixtureData rebuilds the
 * tab pages. StartRefresh then fetches a list of path-keyed ConfigurationData records from the
 * configuration service at the fixture's IP address and hands each record to every registered
 * control whose Owns accepts its path. Editing a registered control raises an event wired to
 * EnableButtons, which turns on Apply and Cancel. Apply checks Valid on the changed controls and
 * either shows the errors or calls SendValue on each changed control; Cancel calls Revert on all
 * of them. The nested group controls build their own widgets and register their child controls
 * with this class, and performance messages for the current fixture's address update coloured
 * progress bars.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Net;
using System.Text.RegularExpressions;
using System.Web.Services.Protocols;
using System.Windows.Forms;
using Valvinix.DL2.Management.Services.Client;
using Valvinix.DL2.Management.Services.Client.ConfigurationService;
using Valvinix.DL2.Management.Services.Client.ContentService;
using Valvinix.DL2.Management.Tools;

namespace Valvinix.DL2.Management.Server.Control
{
    /// <summary>
    /// Owns the shared state for the editing panel: the selected fixture, one flat list of
    /// registered controls, and the tab index memory. Every fill, validate, send and revert pass
    /// walks that single list, so a widget takes part in those passes only if one of the Add
    /// helpers registered it.
    /// </summary>
    internal class ConfigurationContentControl : UserControl
    {
        /// <summary>
        /// Remembers which tab page was selected, so the choice survives when FixtureData swaps the
        /// pages for another fixture.
        /// </summary>
        readonly ConfigurationContentControl.BDL320TabPageIndexManager bdl320IndexManager;
        /// <summary>
        /// Every control registered by the Add helpers, in registration order. FillControls, Apply,
        /// Cancel and validation iterate this list in that order, so a control's place here sets
        /// when its value is sent.
        /// </summary>
        readonly List<ConfigurationControl> bdl320ConfigControls = new List<ConfigurationControl>();
        private TabControl mainBDL320TabControl;
        private TabPage serverBDL320Tab;
        private GroupBox bdl320ServerGroupBox;
        private BDL320ServerInfoSettingsControl bdl320ServerInfoControl;
        private BDL320VersionInfoSettingsControl bdl320VersionInfoControl;
        private BDL320DisplayConnectorsControl bdl320DisplayConnectorControl;
        private BDL320MiscSettingsControl bdl320MiscSettingsControl;
        private BDL320SignalFormSettingsControl bdl320SignalFormatSettingsControl;
        /// <summary>
        /// Null until FixtureData is first set. While it is null, IsBDL320 is false and the loops
        /// over registered controls do nothing, but StartRefresh and the navigation prompt still
        /// read its members and so need it set first.
        /// </summary>
        private FixtureData currentFixture;
        /// <summary>
        /// A fixed placeholder returned by MainMenuItem; nothing in this class adds items to it.
        /// </summary>
        readonly MenuItem dummyMenuItem = new MenuItem("Configuration");
        private MainForm ourForm;
        private Button previousServerButton;
        private Button cancelButton;
        private Button applyButton;
        private Button nextServerButton;
        private ConfigurationLabel modelValueLabel;
        private DiskFreeSpaceLabel diskFreeSpaceValueLabel;
        private Label ipAddressValueLabel;
        private ConfigurationLabel uniqueNumberValueLabel;
        private ConfigurationLabel softwareVersionValueLabel;
        private ConfigurationLabel xpeVersionValueLabel;
        private ConfigurationCheckBox rebootServerCheck;
        private ConfigurationComboBox fixtureDefaultsDropDownList;
        private ConfigurationLabel firmwareVersionValueLabel;
        private GroupBox performanceGroupBox;
        private Label videoAdapterLabel;
        private Label motherboardLabel;
        private Label CPULabel;
        private Label hardDriveLabel;
        private ConfigurationLabel hardDriveValueLabel;
        private ConfigurationLabel videoAdapterValueLabel;
        private ConfigurationLabel motherboardValueLabel;
        private ConfigurationLabel cpuValueLabel;
        private ProgressBar cpuUsageProgressBar;
        private Label cpuUtilizationValueLabel;
        private Label diskQueueValueLabel;
        private ProgressBar diskQueueProgressBar;
        private Label memoryUsageValueLabel;
        private ProgressBar memoryUsageProgressBar;
        private Label xpeVersionLabel;
        /// <summary>
        /// Serialises performance_MessageRecieved, so two deliveries cannot interleave their label,
        /// colour and bar updates.
        /// </summary>
        object perfomanceDataLock = new object();

        /// <summary>
        /// InitializeComponent must run first, because the registration step reads the group child
        /// controls it creates. The index manager is then built and told that serverBDL320Tab is
        /// page 0.
        /// </summary>
        public ConfigurationContentControl()
        {
            InitializeComponent();
            InitializeBDL320ConfigurationControls();

            bdl320IndexManager = new BDL320TabPageIndexManager();

            // Index 0 must be below BDL320PageCount (1), or GetBDL320TabPages would write past the
            // end of its array.
            bdl320IndexManager.AddTabPage(serverBDL320Tab, 0);
            mainBDL320TabControl.Visible = true;
        }

        /// <summary>
        /// Runs after InitializeComponent, because the group controls it uses are created there.
        /// </summary>
        private void InitializeBDL320ConfigurationControls()
        {
            InitializeBDL320ServerTabControl();
        }

        /// <summary>
        /// The call order fixes the order of bdl320ConfigControls: server info children first, then
        /// version, display/video test, misc and SDI capture children. Sends and validation
        /// messages follow that same order.
        /// </summary>
        private void InitializeBDL320ServerTabControl()
        {
            bdl320ServerInfoControl.InitializeConfigurationControls(this);
            bdl320VersionInfoControl.InitializeConfigurationControls(this);

            bdl320DisplayConnectorControl.InitializeConfigurationControls(this);
            bdl320MiscSettingsControl.InitializeConfigurationControls(this);
            bdl320SignalFormatSettingsControl.InitializeConfigurationControls(this);
        }

        /// <summary>
        /// Gives the text box the configuration path it answers to and registers it. Its
        /// TextChanged event reaches EnableButtons only when the text differs from the stored
        /// value, because OnTextChanged raises the event just in that case.
        /// </summary>
        private void AddBDL320ControlTextBox(ConfigurationTextBox textBoxToAdd, string pathForControl)
        {
            textBoxToAdd.Path = pathForControl;
            bdl320ConfigControls.Add(textBoxToAdd);
            textBoxToAdd.TextChanged += EnableButtons;
        }

        /// <summary>
        /// The video test combo box answers to two paths: one for the on/off state and one for the
        /// pattern. Both must be set before StartRefresh, because Owns compares each of them with
        /// every incoming path.
        /// </summary>
        private void AddBDL320ControlVideoTestComboBox(VideoTestPatternComboBox comboBoxToAdd, string selfTestPath, string patternPath)
        {
            comboBoxToAdd.EnabledPath = selfTestPath;
            comboBoxToAdd.PatternPath = patternPath;
            bdl320ConfigControls.Add(comboBoxToAdd);
            comboBoxToAdd.SelectionChangeCommitted += EnableButtons;
        }

        /// <summary>
        /// ValueToSend is the string written to the path when the box is checked and applied. For
        /// example, the misc group's reboot box sends RebootMediaServer to its Menu\Quit path. Any
        /// change of the check state calls EnableButtons, but EnableButtons ignores unchecking.
        /// </summary>
        private void AddBDL320ControlCheckbox(ConfigurationCheckBox boxToAdd, string pathForControl, string valueToSend)
        {
            boxToAdd.Path = pathForControl;
            boxToAdd.ValueToSend = valueToSend;
            bdl320ConfigControls.Add(boxToAdd);
            boxToAdd.CheckedChanged += EnableButtons;
        }

        /// <summary>
        /// Apply and Cancel light up only on a committed user selection, not on selection changes
        /// made in code, such as Revert setting SelectedIndex.
        /// </summary>
        private void AddBDL320ControlComboBox(ConfigurationComboBox comboBoxToAdd, string pathForControl)
        {
            comboBoxToAdd.Path = pathForControl;
            bdl320ConfigControls.Add(comboBoxToAdd);
            comboBoxToAdd.SelectionChangeCommitted += EnableButtons;
        }

        /// <summary>
        /// Labels are display-only. They are registered so FillControls can set their text, but
        /// they are not hooked to EnableButtons and never report Changed.
        /// </summary>
        private void AddBDL320ControlLabel(ConfigurationLabel labelToAdd, string pathForControl)
        {
            labelToAdd.Path = pathForControl;
            bdl320ConfigControls.Add(labelToAdd);
        }

        /// <summary>
        /// Builds the widgets in two parts. The first part creates the older value labels,
        /// performance bars and navigation buttons and wires the four button clicks to their
        /// handlers. The second part builds a tab control with one Server page, laid out as a
        /// two-by-two table: server info top left, version info top right, a nested column holding
        /// the display/video test and SDI capture groups bottom left, and misc bottom right. Each
        /// group control contributes only its GroupBox, which moves into this layout. The tab
        /// control's Selected event is wired to mainTabControl_Selected.
        /// </summary>
        private void InitializeComponent()
        {
            this.previousServerButton = new System.Windows.Forms.Button();
            this.nextServerButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.applyButton = new System.Windows.Forms.Button();
            this.rebootServerCheck = new Valvinix.DL2.Management.Server.Control.ConfigurationContentControl.ConfigurationCheckBox();
            this.fixtureDefaultsDropDownList = new Valvinix.DL2.Management.Server.Control.ConfigurationContentControl.ConfigurationComboBox();
            this.firmwareVersionValueLabel = new Valvinix.DL2.Management.Server.Control.ConfigurationContentControl.ConfigurationLabel();
            this.softwareVersionValueLabel = new Valvinix.DL2.Management.Server.Control.ConfigurationContentControl.ConfigurationLabel();
            this.xpeVersionValueLabel = new Valvinix.DL2.Management.Server.Control.ConfigurationContentControl.ConfigurationLabel();
            this.diskFreeSpaceValueLabel = new Valvinix.DL2.Management.Server.Control.ConfigurationContentControl.DiskFreeSpaceLabel();
            this.ipAddressValueLabel = new System.Windows.Forms.Label();
            this.uniqueNumberValueLabel = new Valvinix.DL2.Management.Server.Control.ConfigurationContentControl.ConfigurationLabel();
            this.modelValueLabel = new Valvinix.DL2.Management.Server.Control.ConfigurationContentControl.ConfigurationLabel();
            System.Windows.Forms.Label fixtureDefaultsLabel = new System.Windows.Forms.Label();
            System.Windows.Forms.Label softwareVersionLabel = new System.Windows.Forms.Label();
            this.xpeVersionLabel = new System.Windows.Forms.Label();
            System.Windows.Forms.Label firmwareVersionLabel = new System.Windows.Forms.Label();
            System.Windows.Forms.Label diskFreeSpaceLabel = new System.Windows.Forms.Label();
            System.Windows.Forms.Label uniqueNumberLabel = new System.Windows.Forms.Label();
            System.Windows.Forms.Label ipAddressLabel = new System.Windows.Forms.Label();
            System.Windows.Forms.Label fixtureNameLabel = new System.Windows.Forms.Label();
            System.Windows.Forms.Label fixtureIDLabel = new System.Windows.Forms.Label();
            System.Windows.Forms.Label modelLabel = new System.Windows.Forms.Label();
            this.performanceGroupBox = new System.Windows.Forms.GroupBox();
            this.diskQueueValueLabel = new System.Windows.Forms.Label();
            this.diskQueueProgressBar = new System.Windows.Forms.ProgressBar();
            this.memoryUsageValueLabel = new System.Windows.Forms.Label();
            this.memoryUsageProgressBar = new System.Windows.Forms.ProgressBar();
            this.cpuUtilizationValueLabel = new System.Windows.Forms.Label();
            this.cpuUsageProgressBar = new System.Windows.Forms.ProgressBar();
            this.hardDriveValueLabel = new Valvinix.DL2.Management.Server.Control.ConfigurationContentControl.ConfigurationLabel();
            this.videoAdapterValueLabel = new Valvinix.DL2.Management.Server.Control.ConfigurationContentControl.ConfigurationLabel();
            this.motherboardValueLabel = new Valvinix.DL2.Management.Server.Control.ConfigurationContentControl.ConfigurationLabel();
            this.cpuValueLabel = new Valvinix.DL2.Management.Server.Control.ConfigurationContentControl.ConfigurationLabel();
            this.hardDriveLabel = new System.Windows.Forms.Label();
            this.videoAdapterLabel = new System.Windows.Forms.Label();
            this.motherboardLabel = new System.Windows.Forms.Label();
            this.CPULabel = new System.Windows.Forms.Label();
            System.Windows.Forms.Label memoryUsageLabel = new System.Windows.Forms.Label();
            System.Windows.Forms.Label diskQueueLabel = new System.Windows.Forms.Label();
            System.Windows.Forms.Label cpuUtilizationLabel = new System.Windows.Forms.Label();
            this.performanceGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // fixtureDefaultsLabel
            // 
            fixtureDefaultsLabel.AutoSize = true;
            fixtureDefaultsLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            fixtureDefaultsLabel.Location = new System.Drawing.Point(25, 39);
            fixtureDefaultsLabel.Name = "fixtureDefaultsLabel";
            fixtureDefaultsLabel.Size = new System.Drawing.Size(97, 13);
            fixtureDefaultsLabel.TabIndex = 12;
            fixtureDefaultsLabel.Text = "Fixture Defaults";
            fixtureDefaultsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // softwareVersionLabel
            // 
            softwareVersionLabel.AutoSize = true;
            softwareVersionLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            softwareVersionLabel.Location = new System.Drawing.Point(64, 22);
            softwareVersionLabel.Margin = new System.Windows.Forms.Padding(3, 0, 3, 4);
            softwareVersionLabel.Name = "softwareVersionLabel";
            softwareVersionLabel.Size = new System.Drawing.Size(58, 13);
            softwareVersionLabel.TabIndex = 21;
            softwareVersionLabel.Text = "Software";
            softwareVersionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // xpeVersionLabel
            // 
            this.xpeVersionLabel.AutoSize = true;
            this.xpeVersionLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.xpeVersionLabel.Location = new System.Drawing.Point(94, 52);
            this.xpeVersionLabel.Margin = new System.Windows.Forms.Padding(3, 0, 3, 4);
            this.xpeVersionLabel.Name = "xpeVersionLabel";
            this.xpeVersionLabel.Size = new System.Drawing.Size(28, 13);
            this.xpeVersionLabel.TabIndex = 22;
            this.xpeVersionLabel.Text = "XPe";
            this.xpeVersionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // firmwareVersionLabel
            // 
            firmwareVersionLabel.AutoSize = true;
            firmwareVersionLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            firmwareVersionLabel.Location = new System.Drawing.Point(62, 82);
            firmwareVersionLabel.Margin = new System.Windows.Forms.Padding(3, 0, 3, 4);
            firmwareVersionLabel.Name = "firmwareLabel";
            firmwareVersionLabel.Size = new System.Drawing.Size(60, 13);
            firmwareVersionLabel.TabIndex = 23;
            firmwareVersionLabel.Text = "Firmware";
            firmwareVersionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // diskFreeSpaceLabel
            // 
            diskFreeSpaceLabel.AutoSize = true;
            diskFreeSpaceLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            diskFreeSpaceLabel.Location = new System.Drawing.Point(28, 130);
            diskFreeSpaceLabel.Margin = new System.Windows.Forms.Padding(3, 0, 3, 4);
            diskFreeSpaceLabel.Name = "diskFreeSpaceLabel";
            diskFreeSpaceLabel.Size = new System.Drawing.Size(96, 13);
            diskFreeSpaceLabel.TabIndex = 15;
            diskFreeSpaceLabel.Text = "Disk Free Space";
            diskFreeSpaceLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // uniqueNumberLabel
            // 
            uniqueNumberLabel.AutoSize = true;
            uniqueNumberLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            uniqueNumberLabel.Location = new System.Drawing.Point(31, 109);
            uniqueNumberLabel.Margin = new System.Windows.Forms.Padding(3, 0, 3, 4);
            uniqueNumberLabel.Name = "uniqueNumberLabel";
            uniqueNumberLabel.Size = new System.Drawing.Size(93, 13);
            uniqueNumberLabel.TabIndex = 14;
            uniqueNumberLabel.Text = "Unique Number";
            uniqueNumberLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ipAddressLabel
            // 
            ipAddressLabel.AutoSize = true;
            ipAddressLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            ipAddressLabel.Location = new System.Drawing.Point(56, 88);
            ipAddressLabel.Margin = new System.Windows.Forms.Padding(3, 0, 3, 4);
            ipAddressLabel.Name = "ipAddressLabel";
            ipAddressLabel.Size = new System.Drawing.Size(68, 13);
            ipAddressLabel.TabIndex = 13;
            ipAddressLabel.Text = "IP Address";
            ipAddressLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // fixtureNameLabel
            // 
            fixtureNameLabel.AutoSize = true;
            fixtureNameLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            fixtureNameLabel.Location = new System.Drawing.Point(42, 66);
            fixtureNameLabel.Name = "fixtureNameLabel";
            fixtureNameLabel.Size = new System.Drawing.Size(82, 13);
            fixtureNameLabel.TabIndex = 12;
            fixtureNameLabel.Text = "Fixture Name";
            fixtureNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // fixtureIDLabel
            // 
            fixtureIDLabel.AutoSize = true;
            fixtureIDLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            fixtureIDLabel.Location = new System.Drawing.Point(61, 39);
            fixtureIDLabel.Name = "fixtureIDLabel";
            fixtureIDLabel.Size = new System.Drawing.Size(63, 13);
            fixtureIDLabel.TabIndex = 11;
            fixtureIDLabel.Text = "Fixture ID";
            fixtureIDLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // modelLabel
            // 
            modelLabel.AutoSize = true;
            modelLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            modelLabel.Location = new System.Drawing.Point(83, 14);
            modelLabel.Margin = new System.Windows.Forms.Padding(3, 0, 3, 4);
            modelLabel.Name = "modelLabel";
            modelLabel.Size = new System.Drawing.Size(41, 13);
            modelLabel.TabIndex = 10;
            modelLabel.Text = "Model";
            modelLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cpuUtilizationLabel
            // 
            cpuUtilizationLabel.AutoSize = true;
            cpuUtilizationLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            cpuUtilizationLabel.Location = new System.Drawing.Point(3, 30);
            cpuUtilizationLabel.Name = "cpuUtilizationLabel";
            cpuUtilizationLabel.Size = new System.Drawing.Size(89, 13);
            cpuUtilizationLabel.TabIndex = 1;
            cpuUtilizationLabel.Text = "CPU Utilization";
            // 
            // memoryUsageLabel
            // 
            memoryUsageLabel.AutoSize = true;
            memoryUsageLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            memoryUsageLabel.Location = new System.Drawing.Point(3, 74);
            memoryUsageLabel.Name = "memoryUsageLabel";
            memoryUsageLabel.Size = new System.Drawing.Size(109, 13);
            memoryUsageLabel.TabIndex = 4;
            memoryUsageLabel.Text = "Available Memory";
            // 
            // diskQueueLabel
            // 
            diskQueueLabel.AutoSize = true;
            diskQueueLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            diskQueueLabel.Location = new System.Drawing.Point(3, 113);
            diskQueueLabel.Name = "diskQueueLabel";
            diskQueueLabel.Size = new System.Drawing.Size(70, 13);
            diskQueueLabel.TabIndex = 7;
            diskQueueLabel.Text = "Disk Queue";
            // 
            // previousServerButton
            // 
            this.previousServerButton.Location = new System.Drawing.Point(230, 421);
            this.previousServerButton.Name = "previousServerButton";
            this.previousServerButton.Size = new System.Drawing.Size(116, 23);
            this.previousServerButton.TabIndex = 0;
            this.previousServerButton.Text = "<- Previous Server";
            this.previousServerButton.UseVisualStyleBackColor = true;
            this.previousServerButton.Click += new System.EventHandler(this.previousServerButton_Click);
            // 
            // nextServerButton
            // 
            this.nextServerButton.Location = new System.Drawing.Point(352, 421);
            this.nextServerButton.Name = "nextServerButton";
            this.nextServerButton.Size = new System.Drawing.Size(116, 23);
            this.nextServerButton.TabIndex = 1;
            this.nextServerButton.Text = "Next Server ->";
            this.nextServerButton.UseVisualStyleBackColor = true;
            this.nextServerButton.Click += new System.EventHandler(this.nextServerButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Location = new System.Drawing.Point(474, 421);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 2;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // applyButton
            // 
            this.applyButton.Location = new System.Drawing.Point(474, 392);
            this.applyButton.Name = "applyButton";
            this.applyButton.Size = new System.Drawing.Size(75, 23);
            this.applyButton.TabIndex = 3;
            this.applyButton.Text = "Apply";
            this.applyButton.UseVisualStyleBackColor = true;
            this.applyButton.Click += new System.EventHandler(this.applyButton_Click);
            // 
            // rebootServerCheck
            // 
            this.rebootServerCheck.AutoSize = true;
            this.rebootServerCheck.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rebootServerCheck.Location = new System.Drawing.Point(28, 66);
            this.rebootServerCheck.Name = "rebootServerCheck";
            this.rebootServerCheck.Path = null;
            this.rebootServerCheck.Size = new System.Drawing.Size(108, 17);
            this.rebootServerCheck.TabIndex = 14;
            this.rebootServerCheck.Text = "Reboot Server";
            this.rebootServerCheck.UseVisualStyleBackColor = true;
            this.rebootServerCheck.ValueToSend = null;
            // 
            // fixtureDefaultsDropDownList
            // 
            this.fixtureDefaultsDropDownList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.fixtureDefaultsDropDownList.FormattingEnabled = true;
            this.fixtureDefaultsDropDownList.Location = new System.Drawing.Point(131, 35);
            this.fixtureDefaultsDropDownList.Name = "fixtureDefaultsDropDownList";
            this.fixtureDefaultsDropDownList.Path = null;
            this.fixtureDefaultsDropDownList.Size = new System.Drawing.Size(112, 21);
            this.fixtureDefaultsDropDownList.TabIndex = 13;
            // 
            // firmwareVersionValueLabel
            // 
            this.firmwareVersionValueLabel.AutoSize = true;
            this.firmwareVersionValueLabel.Location = new System.Drawing.Point(128, 84);
            this.firmwareVersionValueLabel.Name = "firmwareVersionValueLabel";
            this.firmwareVersionValueLabel.Path = null;
            this.firmwareVersionValueLabel.Size = new System.Drawing.Size(70, 13);
            this.firmwareVersionValueLabel.TabIndex = 26;
            this.firmwareVersionValueLabel.Text = "Not Available";
            // 
            // softwareVersionValueLabel
            // 
            this.softwareVersionValueLabel.AutoSize = true;
            this.softwareVersionValueLabel.Location = new System.Drawing.Point(128, 24);
            this.softwareVersionValueLabel.Name = "softwareVersionValueLabel";
            this.softwareVersionValueLabel.Path = null;
            this.softwareVersionValueLabel.Size = new System.Drawing.Size(70, 13);
            this.softwareVersionValueLabel.TabIndex = 25;
            this.softwareVersionValueLabel.Text = "Not Available";
            // 
            // xpeVersionValueLabel
            // 
            this.xpeVersionValueLabel.AutoSize = true;
            this.xpeVersionValueLabel.Location = new System.Drawing.Point(128, 54);
            this.xpeVersionValueLabel.Name = "xpeVersionValueLabel";
            this.xpeVersionValueLabel.Path = null;
            this.xpeVersionValueLabel.Size = new System.Drawing.Size(70, 13);
            this.xpeVersionValueLabel.TabIndex = 24;
            this.xpeVersionValueLabel.Text = "Not Available";
            // 
            // diskFreeSpaceValueLabel
            // 
            this.diskFreeSpaceValueLabel.AutoSize = true;
            this.diskFreeSpaceValueLabel.Location = new System.Drawing.Point(130, 132);
            this.diskFreeSpaceValueLabel.Name = "diskFreeSpaceValueLabel";
            this.diskFreeSpaceValueLabel.Path = null;
            this.diskFreeSpaceValueLabel.Size = new System.Drawing.Size(70, 13);
            this.diskFreeSpaceValueLabel.TabIndex = 20;
            this.diskFreeSpaceValueLabel.Text = "Not Available";
            // 
            // ipAddressValueLabel
            // 
            this.ipAddressValueLabel.AutoSize = true;
            this.ipAddressValueLabel.Location = new System.Drawing.Point(130, 90);
            this.ipAddressValueLabel.Name = "ipAddressValueLabel";
            this.ipAddressValueLabel.Size = new System.Drawing.Size(70, 13);
            this.ipAddressValueLabel.TabIndex = 19;
            this.ipAddressValueLabel.Text = "Not Available";
            // 
            // uniqueNumberValueLabel
            // 
            this.uniqueNumberValueLabel.AutoSize = true;
            this.uniqueNumberValueLabel.Location = new System.Drawing.Point(130, 111);
            this.uniqueNumberValueLabel.Name = "uniqueNumberValueLabel";
            this.uniqueNumberValueLabel.Path = null;
            this.uniqueNumberValueLabel.Size = new System.Drawing.Size(70, 13);
            this.uniqueNumberValueLabel.TabIndex = 18;
            this.uniqueNumberValueLabel.Text = "Not Available";
            // 
            // modelValueLabel
            // 
            this.modelValueLabel.AutoSize = true;
            this.modelValueLabel.Location = new System.Drawing.Point(130, 16);
            this.modelValueLabel.Name = "modelValueLabel";
            this.modelValueLabel.Path = null;
            this.modelValueLabel.Size = new System.Drawing.Size(70, 13);
            this.modelValueLabel.TabIndex = 17;
            this.modelValueLabel.Text = "Not Available";
            // 
            // performanceGroupBox
            // 
            this.performanceGroupBox.Controls.Add(this.diskQueueValueLabel);
            this.performanceGroupBox.Controls.Add(diskQueueLabel);
            this.performanceGroupBox.Controls.Add(this.diskQueueProgressBar);
            this.performanceGroupBox.Controls.Add(this.memoryUsageValueLabel);
            this.performanceGroupBox.Controls.Add(memoryUsageLabel);
            this.performanceGroupBox.Controls.Add(this.memoryUsageProgressBar);
            this.performanceGroupBox.Controls.Add(this.cpuUtilizationValueLabel);
            this.performanceGroupBox.Controls.Add(cpuUtilizationLabel);
            this.performanceGroupBox.Controls.Add(this.cpuUsageProgressBar);
            this.performanceGroupBox.Location = new System.Drawing.Point(282, 6);
            this.performanceGroupBox.Name = "performanceGroupBox";
            this.performanceGroupBox.Size = new System.Drawing.Size(260, 166);
            this.performanceGroupBox.TabIndex = 2;
            this.performanceGroupBox.TabStop = false;
            this.performanceGroupBox.Text = "Performance";
            // 
            // diskQueueValueLabel
            // 
            this.diskQueueValueLabel.AutoSize = true;
            this.diskQueueValueLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.diskQueueValueLabel.ForeColor = System.Drawing.Color.Green;
            this.diskQueueValueLabel.Location = new System.Drawing.Point(210, 113);
            this.diskQueueValueLabel.Name = "diskQueueValueLabel";
            this.diskQueueValueLabel.Size = new System.Drawing.Size(24, 13);
            this.diskQueueValueLabel.TabIndex = 8;
            this.diskQueueValueLabel.Text = "0.0";
            // 
            // diskQueueProgressBar
            // 
            this.diskQueueProgressBar.Location = new System.Drawing.Point(120, 113);
            this.diskQueueProgressBar.Name = "diskQueueProgressBar";
            this.diskQueueProgressBar.Size = new System.Drawing.Size(86, 13);
            this.diskQueueProgressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.diskQueueProgressBar.TabIndex = 6;
            // 
            // memoryUsageValueLabel
            // 
            this.memoryUsageValueLabel.AutoSize = true;
            this.memoryUsageValueLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.memoryUsageValueLabel.ForeColor = System.Drawing.Color.Green;
            this.memoryUsageValueLabel.Location = new System.Drawing.Point(210, 74);
            this.memoryUsageValueLabel.Name = "memoryUsageValueLabel";
            this.memoryUsageValueLabel.Size = new System.Drawing.Size(24, 13);
            this.memoryUsageValueLabel.TabIndex = 5;
            this.memoryUsageValueLabel.Text = "0M";
            // 
            // memoryUsageProgressBar
            // 
            this.memoryUsageProgressBar.Location = new System.Drawing.Point(120, 74);
            this.memoryUsageProgressBar.Maximum = 1000;
            this.memoryUsageProgressBar.Name = "memoryUsageProgressBar";
            this.memoryUsageProgressBar.Size = new System.Drawing.Size(86, 13);
            this.memoryUsageProgressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.memoryUsageProgressBar.TabIndex = 3;
            // 
            // cpuUtilizationValueLabel
            // 
            this.cpuUtilizationValueLabel.AutoSize = true;
            this.cpuUtilizationValueLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cpuUtilizationValueLabel.ForeColor = System.Drawing.Color.Green;
            this.cpuUtilizationValueLabel.Location = new System.Drawing.Point(210, 30);
            this.cpuUtilizationValueLabel.Name = "cpuUtilizationValueLabel";
            this.cpuUtilizationValueLabel.Size = new System.Drawing.Size(37, 13);
            this.cpuUtilizationValueLabel.TabIndex = 2;
            this.cpuUtilizationValueLabel.Text = "0.0%";
            // 
            // cpuUsageProgressBar
            // 
            this.cpuUsageProgressBar.Location = new System.Drawing.Point(120, 30);
            this.cpuUsageProgressBar.Name = "cpuUsageProgressBar";
            this.cpuUsageProgressBar.Size = new System.Drawing.Size(86, 13);
            this.cpuUsageProgressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.cpuUsageProgressBar.TabIndex = 0;
            // 
            // hardDriveValueLabel
            // 
            this.hardDriveValueLabel.AutoSize = false;
            this.hardDriveValueLabel.Location = new System.Drawing.Point(116, 89);
            this.hardDriveValueLabel.Name = "hardDriveValueLabel";
            this.hardDriveValueLabel.Path = null;
            this.hardDriveValueLabel.Size = new System.Drawing.Size(140, 13);
            this.hardDriveValueLabel.TabIndex = 48;
            this.hardDriveValueLabel.Text = "Not Available";
            this.hardDriveValueLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // videoAdapterValueLabel
            // 
            this.videoAdapterValueLabel.AutoSize = false;
            this.videoAdapterValueLabel.Location = new System.Drawing.Point(116, 65);
            this.videoAdapterValueLabel.Name = "videoAdapterValueLabel";
            this.videoAdapterValueLabel.Path = null;
            this.videoAdapterValueLabel.Size = new System.Drawing.Size(140, 13);
            this.videoAdapterValueLabel.TabIndex = 47;
            this.videoAdapterValueLabel.Text = "Not Available";
            this.videoAdapterValueLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // motherboardValueLabel
            // 
            this.motherboardValueLabel.AutoSize = false;
            this.motherboardValueLabel.Location = new System.Drawing.Point(116, 41);
            this.motherboardValueLabel.Name = "motherboardValueLabel";
            this.motherboardValueLabel.Path = null;
            this.motherboardValueLabel.Size = new System.Drawing.Size(140, 13);
            this.motherboardValueLabel.TabIndex = 46;
            this.motherboardValueLabel.Text = "Not Available";
            this.motherboardValueLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cpuValueLabel
            // 
            this.cpuValueLabel.AutoSize = false;
            this.cpuValueLabel.Location = new System.Drawing.Point(116, 17);
            this.cpuValueLabel.Name = "cpuValueLabel";
            this.cpuValueLabel.Path = null;
            this.cpuValueLabel.Size = new System.Drawing.Size(140, 13);
            this.cpuValueLabel.TabIndex = 45;
            this.cpuValueLabel.Text = "Not Available";
            this.cpuValueLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // hardDriveLabel
            // 
            this.hardDriveLabel.AutoSize = true;
            this.hardDriveLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.hardDriveLabel.Location = new System.Drawing.Point(43, 89);
            this.hardDriveLabel.Name = "hardDriveLabel";
            this.hardDriveLabel.Size = new System.Drawing.Size(67, 13);
            this.hardDriveLabel.TabIndex = 3;
            this.hardDriveLabel.Text = "Hard Drive";
            // 
            // videoAdapterLabel
            // 
            this.videoAdapterLabel.AutoSize = true;
            this.videoAdapterLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.videoAdapterLabel.Location = new System.Drawing.Point(23, 65);
            this.videoAdapterLabel.Name = "videoAdapterLabel";
            this.videoAdapterLabel.Size = new System.Drawing.Size(87, 13);
            this.videoAdapterLabel.TabIndex = 2;
            this.videoAdapterLabel.Text = "Video Adapter";
            // 
            // motherboardLabel
            // 
            this.motherboardLabel.AutoSize = true;
            this.motherboardLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.motherboardLabel.Location = new System.Drawing.Point(29, 41);
            this.motherboardLabel.Name = "motherboardLabel";
            this.motherboardLabel.Size = new System.Drawing.Size(81, 13);
            this.motherboardLabel.TabIndex = 1;
            this.motherboardLabel.Text = "Motherboard";
            // 
            // CPULabel
            // 
            this.CPULabel.AutoSize = true;
            this.CPULabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CPULabel.Location = new System.Drawing.Point(81, 17);
            this.CPULabel.Name = "CPULabel";
            this.CPULabel.Size = new System.Drawing.Size(29, 13);
            this.CPULabel.TabIndex = 0;
            this.CPULabel.Text = "CPU";
            // 
            // ConfigurationContentControl
            // 
            this.AutoScroll = true;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.mainBDL320TabControl);
            this.Controls.Add(this.applyButton);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.nextServerButton);
            this.Controls.Add(this.previousServerButton);
            this.Name = "ConfigurationContentControl";
            this.Size = new System.Drawing.Size(563, 447);
            this.performanceGroupBox.ResumeLayout(false);
            this.performanceGroupBox.PerformLayout();
            this.ResumeLayout(false);

        // 
        // mainBDL320TabControl
        // 

        this.mainBDL320TabControl = new System.Windows.Forms.TabControl();
        this.serverBDL320Tab = new System.Windows.Forms.TabPage();
        this.mainBDL320TabControl.SuspendLayout();
        System.Windows.Forms.TableLayoutPanel bdl320ServerTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
        this.bdl320ServerGroupBox = new System.Windows.Forms.GroupBox();
        this.bdl320ServerInfoControl = new BDL320ServerInfoSettingsControl("Server Information");
        this.bdl320VersionInfoControl = new BDL320VersionInfoSettingsControl("Version Information");
        this.bdl320DisplayConnectorControl = new BDL320DisplayConnectorsControl("Display/Video Test");
        this.bdl320MiscSettingsControl = new BDL320MiscSettingsControl("Misc");
        this.bdl320SignalFormatSettingsControl = new BDL320SignalFormSettingsControl("SDI Capture");
        this.serverBDL320Tab.SuspendLayout();
        // 
        // serverBDL320Tab
        // 
        this.serverBDL320Tab.Location = new System.Drawing.Point(4, 22);
        this.serverBDL320Tab.Name = "serverBDL320Tab";
        this.serverBDL320Tab.Padding = new System.Windows.Forms.Padding(3);
        this.serverBDL320Tab.Size = new System.Drawing.Size(549, 361);
        this.serverBDL320Tab.TabIndex = 0;
        this.serverBDL320Tab.Text = "Server";
        this.serverBDL320Tab.UseVisualStyleBackColor = true;
        System.Windows.Forms.TableLayoutPanel bdl320LowerLeftTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
        bdl320LowerLeftTableLayoutPanel.SuspendLayout();
        bdl320LowerLeftTableLayoutPanel.ColumnCount = 1;
        bdl320LowerLeftTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
        bdl320LowerLeftTableLayoutPanel.RowCount = 2;
        bdl320LowerLeftTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
        bdl320LowerLeftTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
        bdl320LowerLeftTableLayoutPanel.Controls.Add(this.bdl320DisplayConnectorControl.GetGroupBox(), 0, 0);
        bdl320LowerLeftTableLayoutPanel.Controls.Add(this.bdl320SignalFormatSettingsControl.GetGroupBox(), 0, 1);
        bdl320LowerLeftTableLayoutPanel.Location = new System.Drawing.Point(6, 15);
        bdl320LowerLeftTableLayoutPanel.Name = "bdl320LowerLeftTableLayoutPanel";
        bdl320LowerLeftTableLayoutPanel.Size = new System.Drawing.Size(267, 165);
        bdl320LowerLeftTableLayoutPanel.TabIndex = 1;
        bdl320LowerLeftTableLayoutPanel.Visible = true;
        // 
        // bdl320ServerTableLayoutPanel
        // 
        bdl320ServerTableLayoutPanel.SuspendLayout();
        bdl320ServerTableLayoutPanel.ColumnCount = 2;
        bdl320ServerTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
        bdl320ServerTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
        bdl320ServerTableLayoutPanel.RowCount = 2;
        bdl320ServerTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
        bdl320ServerTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
        bdl320ServerTableLayoutPanel.Controls.Add(this.bdl320ServerInfoControl.GetGroupBox(), 0, 0);
        bdl320ServerTableLayoutPanel.Controls.Add(this.bdl320VersionInfoControl.GetGroupBox(), 1, 0);
        bdl320ServerTableLayoutPanel.Controls.Add(bdl320LowerLeftTableLayoutPanel, 0, 1);
        bdl320ServerTableLayoutPanel.Controls.Add(this.bdl320MiscSettingsControl.GetGroupBox(), 1, 1);
        bdl320ServerTableLayoutPanel.Location = new System.Drawing.Point(6, 15);
        bdl320ServerTableLayoutPanel.Name = "bdl320ServerTableLayoutPanel";
        bdl320ServerTableLayoutPanel.Size = new System.Drawing.Size(535, 330);
        bdl320ServerTableLayoutPanel.TabIndex = 1;
        bdl320ServerTableLayoutPanel.Visible = true;
        // 
        // bdl320ServerGroupBox
        // 
        this.bdl320ServerGroupBox.SuspendLayout();
        this.bdl320ServerGroupBox.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.bdl320ServerGroupBox.Location = new System.Drawing.Point(6, 4);
        this.bdl320ServerGroupBox.Name = "bdl320ServerGroupBox";
        this.bdl320ServerGroupBox.Size = new System.Drawing.Size(549, 350);
        this.bdl320ServerGroupBox.TabIndex = 0;
        this.bdl320ServerGroupBox.TabStop = false;
        this.bdl320ServerGroupBox.Text = "Server Settings";
        this.bdl320ServerGroupBox.Visible = true;
        this.bdl320ServerGroupBox.Controls.Add(bdl320ServerTableLayoutPanel);
        this.serverBDL320Tab.Controls.Add(this.bdl320ServerGroupBox);
        // 
        // mainBDL320TabControl
        // 
        this.mainBDL320TabControl.Controls.Add(this.serverBDL320Tab);
        this.mainBDL320TabControl.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.mainBDL320TabControl.Location = new System.Drawing.Point(3, 3);
        this.mainBDL320TabControl.Name = "mainBDL320TabControl";
        this.mainBDL320TabControl.SelectedIndex = 0;
        this.mainBDL320TabControl.Size = new System.Drawing.Size(570, 387);
        this.mainBDL320TabControl.TabIndex = 4;
        this.mainBDL320TabControl.Selected += new System.Windows.Forms.TabControlEventHandler(this.mainTabControl_Selected);
        this.mainBDL320TabControl.Visible = true;
        bdl320ServerTableLayoutPanel.ResumeLayout(false);
        this.bdl320ServerGroupBox.ResumeLayout(false);
        this.serverBDL320Tab.ResumeLayout(false);
        this.mainBDL320TabControl.ResumeLayout(false);
        this.Controls.Add(this.mainBDL320TabControl);
        }

        /// <summary>
        /// Shared change handler for every registered editor. It enables Apply and Cancel for any
        /// sender except a check box that has just been unchecked. For example, ticking the reboot
        /// box enables the buttons, while unticking it again leaves them as they were.
        /// </summary>
        private void EnableButtons(object sender, EventArgs e)
        {
            // The as-cast gives null for combo boxes, text boxes and group controls, so those
            // always fall through to the enable call.
            CheckBox checkBox = sender as CheckBox;

            if (checkBox != null)
            {
                if (!checkBox.Checked)
                {
                    return;
                }
            }

            EnableCancelAndApply();
        }

        /// <summary>
        /// Records the page the user selects, so the next FixtureData rebuild can restore it. The
        /// manager drops the value while it is in its reset window.
        /// </summary>
        private void mainTabControl_Selected(object sender, TabControlEventArgs e)
        {
            // TabPageIndex is -1 when no page is being selected, such as after the pages are
            // cleared; that value is not stored.
            if (e.TabPageIndex != -1)
            {
                if (IsBDL320)
                {
                    bdl320IndexManager.CurrentBDL320TabPageIndex = e.TabPageIndex;
                }
            }
        }

        /// <summary>
        /// Switches the panel to a new fixture. The reset window brackets the page swap, so that
        /// Selected events raised while pages are cleared and re-added cannot overwrite the
        /// remembered index. If the fixture is not the expected model, the tab control is left with
        /// no pages.
        /// </summary>
        internal FixtureData FixtureData
        {
            set
            {
                currentFixture = value;

                // Must come before TabPages.Clear, because clearing and re-adding pages can change
                // the selection and fire Selected.
                bdl320IndexManager.StartReset();

                mainBDL320TabControl.TabPages.Clear();
                if (IsBDL320)
                {
                    // The array holds one slot per BDL320 page; a slot whose index was never
                    // registered stays null.
                    mainBDL320TabControl.TabPages.AddRange(bdl320IndexManager.GetBDL320TabPages());
                    // Restores the page the user last chose, such as 0 for the Server page.
                    mainBDL320TabControl.SelectedIndex = bdl320IndexManager.CurrentBDL320TabPageIndex;
                    bdl320DisplayConnectorControl.Show(true);
                    bdl320DisplayConnectorControl.Visible = true;
                    mainBDL320TabControl.Visible = true;
                }
                // Reopens the index so later user selections are stored again.
                bdl320IndexManager.FinishReset();
            }
        }



        /// <summary>
        /// True only when a fixture is set and its Model compares equal to the fixed model string.
        /// Every pass over bdl320ConfigControls is gated on this, so for any other model, fill,
        /// validate, send and revert do nothing.
        /// </summary>
        private bool IsBDL320
        {
            get
            {
                if (currentFixture == null)
                {
                    return false;
                }
                // CompareTo returns 0 on equality, so a model string that differs in any way, such
                // as an extra space, makes this false.
                return (0 == currentFixture.Model.CompareTo("eMotion") );
            }
        }

        /// <summary>
        /// Always returns the same placeholder MenuItem created with the field.
        /// </summary>
        public MenuItem MainMenuItem
        {
            get
            {
                return dummyMenuItem;
            }
        }

        /// <summary>
        /// The host form. It must be set before either navigation button is clicked, because those
        /// handlers call SelectPreviousFixture or SelectNextFixture on it.
        /// </summary>
        public MainForm MainForm
        {
            get
            {
                return ourForm;
            }
            set
            {
                ourForm = value;
            }
        }

        /// <summary>
        /// Reloads every registered control from the server. It disables all of them first; each
        /// Data setter re-enables its control, so a control for which no record arrives stays
        /// greyed out. The buttons are locked during the call, and a WebException is shown in a
        /// message box before the buttons are unlocked. Needs currentFixture set, because it reads
        /// the fixture's IpAddress.
        /// </summary>
        public void StartRefresh()
        {
            LockControls();

            try
            {
                // Disabled here so that only controls matched by an incoming record become usable
                // again.
                foreach (System.Windows.Forms.Control c in bdl320ConfigControls)
                {
                  c.Enabled = false;
                }
                // The service is addressed by the fixture's IP address; nothing here reuses a
                // service from an earlier call.
                ConfigurationService configurationService = Services.GetConfigurationService(currentFixture.IpAddress);
                {
                  // The returned records are copied into a list before any control is touched.
                  List<ConfigurationData> incomingData = new List<ConfigurationData>(configurationService.GetConfigurationDataList());

                  FillControls(incomingData);
                }
            }
            catch (WebException ex)
            {
                // Only WebException is caught here. Any other exception leaves this method with
                // the navigation buttons and tab control still disabled by LockControls.
                MessageBox.Show(ex.Message);
                UnlockControls();
                return;
            }

            // Apply and Cancel stay disabled after a successful load, because FillControls turned
            // them off.
            UnlockControls();
        }



        /// <summary>
        /// Hands each record to its controls. A record that no control owns is only written to the
        /// debug output. Afterwards the IP label is refreshed and Apply and Cancel are disabled,
        /// since the freshly loaded values are not edits.
        /// </summary>
        private void FillControls(IEnumerable<ConfigurationData> incomingData)
        {
          foreach (ConfigurationData data in incomingData)
          {
            // When the fixture is not the expected model, no record matches, so every record
            // produces a debug line.
            if (false == AssignConfigurationDataToControl(data))
            {
              Debug.WriteLine($"Failed to find a control for data field {data.Name}");
            }
          }

          // This label comes from the fixture object, not from the service records.
          ipAddressValueLabel.Text = currentFixture.IpAddress;

          // Setting Data on controls can trigger change handlers that enable the buttons, so they
          // are switched off again after the fill.
          DisableCancelAndApply();
        }

        /// <summary>
        /// Gives the record to every control whose Owns accepts its path, not just the first one.
        /// The video test combo box, for instance, owns two paths and receives two records. Returns
        /// true when at least one control took it.
        /// </summary>
        private bool AssignConfigurationDataToControl(ConfigurationData data)
        {
            int found = 0;
            if (IsBDL320)
            {
                foreach(ConfigurationControl configControl in bdl320ConfigControls)
                {
                    // Owns compares paths exactly. For example, Menu\FixtureName matches a text
                    // box registered with that path, but menu\fixturename does not.
                    if (configControl.Owns(data))
                    {
                        configControl.Data = data;
                        found++;
                    }
                }
            }
            // A count of zero means no control owns the record; FillControls then writes the debug
            // line.
            return found > 0;
        }

        /// <summary>
        /// Blocks navigation, tab switching, Apply and Cancel while a server call runs.
        /// UnlockControls restores navigation and tabs but not Apply and Cancel, which callers set
        /// themselves.
        /// </summary>
        private void LockControls()
        {
            previousServerButton.Enabled = false;
            DisableCancelAndApply();
            nextServerButton.Enabled = false;

            // Disabling the tab control also disables every editor inside it.
            mainBDL320TabControl.Enabled = false;
        }

        /// <summary>
        /// Apply and Cancel are deliberately left as they are; callers decide whether unsent edits
        /// remain.
        /// </summary>
        private void UnlockControls()
        {
            previousServerButton.Enabled = true;
            nextServerButton.Enabled = true;
            mainBDL320TabControl.Enabled = true;
        }

        private void applyButton_Click(object sender, EventArgs e)
        {
            Apply();
        }

        /// <summary>
        /// Calls Revert on every registered control, which puts back the last loaded or sent values
        /// and clears each Changed flag, and then disables the buttons because no edits remain.
        /// </summary>
        private void ResetControls()
        {
            if (IsBDL320) {
                foreach(ConfigurationControl configControl in bdl320ConfigControls)
                {
                    // Labels and the display/video test group do nothing on Revert; text boxes and
                    // combo boxes reload from their stored record.
                    configControl.Revert();
                }
            }
            // Runs even for other models, so the buttons always end up disabled.
            DisableCancelAndApply();
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            ResetControls();
        }

        /// <summary>
        /// Offers to send pending edits before the host form moves to another fixture.
        /// </summary>
        private void previousServerButton_Click(object sender, EventArgs e)
        {
            // Any prompt must happen before MainForm switches fixtures, because Apply sends to
            // currentFixture's address.
            CheckApplyButton();
            MainForm.SelectPreviousFixture();
        }

        private void nextServerButton_Click(object sender, EventArgs e)
        {
            CheckApplyButton();
            MainForm.SelectNextFixture();
        }

        /// <summary>
        /// Apply being enabled is the signal that unsent edits exist. The prompt's caption is the
        /// current fixture's name. Choosing Cancel skips sending and lets navigation go ahead.
        /// </summary>
        private void CheckApplyButton()
        {
            // The && means the message box appears only when Apply is enabled.
            if (applyButton.Enabled && DialogResult.OK == MessageBox.Show("Do you want to apply the edited values?", currentFixture.FixtureName, MessageBoxButtons.OKCancel))
            {
                Apply();
            }
        }

        /// <summary>
        /// Validates, then sends or restores the buttons so the user can correct the input.
        /// Navigation is unlocked in both cases. After a successful send, Apply and Cancel stay
        /// disabled from LockControls.
        /// </summary>
        private void Apply()
        {
            LockControls();
            // ValidateValues has already shown one message box per error when it returns false.
            if (ValidateValues())
            {
                SendValuesToServer();
            }
            else
            {
                // Re-enabled so the invalid edits can be fixed and applied again, or cancelled.
                EnableCancelAndApply();
            }
            UnlockControls();
        }

        /// <summary>
        /// Sends each changed control's value through one service connection, in list order. A
        /// SoapException shows a generic error and reverts every control to its last loaded value;
        /// a WebException shows the error text and keeps the edits, with Apply enabled again for a
        /// retry.
        /// </summary>
        private void SendValuesToServer()
        {
            try
            {
                // Created once per apply and shared by every SendValue call below.
                ConfigurationService service = Services.GetConfigurationService(currentFixture.IpAddress);
                if (IsBDL320)
                {
                    foreach (ConfigurationControl configControl in bdl320ConfigControls)
                    {
                        // Unchanged controls make no service call at all.
                        if (configControl.Changed)
                        {
                            configControl.SendValue(service);
                        }
                    }
                }
            }
            catch (SoapException)
            {
               // Controls that were sent before the failure have already updated their stored
               // values, so ResetControls keeps those; controls that were not reached go back to
               // their old values.
               MessageBox.Show("We have encountered a error communicating with the server", "Error");
               ResetControls();
            }
            catch (WebException ex)
            {
               // The edits stay on screen; enabling Apply and Cancel lets the user retry or
               // discard them.
               MessageBox.Show(ex.Message, "Error");
               EnableCancelAndApply();
            }
        }

        /// <summary>
        /// Collects the errors, shows each one, and reports success only when there were none. For
        /// example, two invalid text boxes give two message boxes and a false result.
        /// </summary>
        private bool ValidateValues()
        {
            string[] errorMessages = GetErrorMessagesFromControls();
            DisplayErrorMessages(errorMessages);
            return errorMessages.Length == 0;
        }

        /// <summary>
        /// Each message gets its own modal box, so the user dismisses them one at a time.
        /// </summary>
        private static void DisplayErrorMessages(IEnumerable<string> errorMessages)
        {
            foreach (string error in errorMessages)
            {
                MessageBox.Show(error, "Error");
            }
        }

        /// <summary>
        /// Only controls that are both changed and invalid add a message. Valid is evaluated before
        /// ErrorMessage, which matters for the text box, whose Valid fills the message that
        /// ErrorMessage then returns and clears.
        /// </summary>
        private string[] GetErrorMessagesFromControls()
        {
            List<string> errors = new List<string>();

            if (IsBDL320) {
                foreach(ConfigurationControl configControl in bdl320ConfigControls)
                {
                    // The && keeps Valid from being evaluated on unchanged controls.
                    if (configControl.Changed && !configControl.Valid)
                    {
                        errors.Add(configControl.ErrorMessage);
                    }
                }
            }
            return errors.ToArray();
        }

        /// <summary>
        /// Apply and Cancel always change together; there is no state with only one of them
        /// enabled.
        /// </summary>
        private void DisableCancelAndApply()
        {
            cancelButton.Enabled = false;
            applyButton.Enabled = false;
        }

        private void EnableCancelAndApply()
        {
            cancelButton.Enabled = true;
            applyButton.Enabled = true;
        }

        /// <summary>
        /// Lets each metric pass its own threshold tests to the shared colour chooser.
        /// </summary>
        delegate bool PerformancePredicate();

        /// <summary>
        /// Tests red first, then yellow, and otherwise returns green. A value that meets both
        /// tests, such as a CPU load of 80, which is above both 70 and 40, comes out red.
        /// </summary>
        private static Color GetPerformanceColor(PerformancePredicate redPredicate, PerformancePredicate yellowPredicate)
        {
            if (redPredicate())
            {
                return Color.Red;
            }
            if (yellowPredicate())
            {
                // The yellow used here is the RGB colour (175, 175, 0) rather than the named
                // yellow.
                return Color.FromArgb(175, 175, 0);
            }
            return Color.Green;
        }

        /// <summary>
        /// Higher load is worse. For example, 35 gives green, 55 gives yellow (above 40 but not
        /// above 70), and 72 gives red.
        /// </summary>
        internal static Color GetCpuForeColor(decimal cpuPerformance)
        {
            return GetPerformanceColor(() => cpuPerformance > 70, () => cpuPerformance > 40);
        }

        /// <summary>
        /// Lower available memory is worse. For example, 650 gives green, 420 gives yellow (below
        /// 500 but not below 300), and 250 gives red.
        /// </summary>
        internal static Color GetMemoryPerformanceForeColor(decimal memoryPerformance)
        {
            return GetPerformanceColor(() => memoryPerformance < 300, () => memoryPerformance < 500);
        }

        /// <summary>
        /// Takes the read queue already multiplied by 10. For example, a queue of 0.6 arrives as
        /// 6.0, which is above 5.0 but not above 8.5, so it gives yellow; a queue of 0.9 arrives as
        /// 9.0 and gives red.
        /// </summary>
        internal static Color GetDiskPerformanceForeColor(decimal diskPerformance)
        {
            return GetPerformanceColor(() => diskPerformance > 8.5m, () => diskPerformance > 5.0m);
        }

        /// <summary>
        /// Applies one performance message to the bars, but only when it comes from the current
        /// fixture's address. It fills the misc group's bars when that group reports Visible, and
        /// this control's own bars otherwise. Within the chosen set, each metric is updated only
        /// when its bar is visible.
        /// </summary>
        internal void performance_MessageRecieved(object source, PerformanceDataReceivedEventArgs e)
        {
            // Messages that arrive before any fixture is chosen are dropped.
            if (currentFixture == null)
            {
                return;
            }

            // Messages from other servers are ignored; the source address must equal the fixture's
            // IpAddress string exactly.
            if (currentFixture.IpAddress.CompareTo(e.message.SourceAddress) != 0)
            {
                return;
            }
            lock (perfomanceDataLock)
            {
                // Chooses which of the two bar sets receives the figures.
                if (bdl320MiscSettingsControl.Visible)
                {
                    if (bdl320MiscSettingsControl.CpuProgressBarVisible())
                    {
                        decimal cpuPerformance = e.message.CpuUtilization;

                        bdl320MiscSettingsControl.cpuUtilizationValueLabel.ForeColor = bdl320MiscSettingsControl.cpuUsageProgressBar.ForeColor = GetCpuForeColor(cpuPerformance);
                        bdl320MiscSettingsControl.cpuUtilizationValueLabel.Text = $"{cpuPerformance}%";
                        // The cast truncates, so 37.8 shows as "37.8%" in the label but fills the
                        // bar to 37.
                        bdl320MiscSettingsControl.cpuUsageProgressBar.Value = (int)cpuPerformance;
                    }

                    if (bdl320MiscSettingsControl.MemoryProgressBarVisible())
                    {
                        decimal memoryPerformance = e.message.MemoryUsage;
                        bdl320MiscSettingsControl.memoryUsageValueLabel.ForeColor = bdl320MiscSettingsControl.memoryUsageProgressBar.ForeColor = GetMemoryPerformanceForeColor(memoryPerformance);
                        bdl320MiscSettingsControl.memoryUsageValueLabel.Text = $"{memoryPerformance}M";
                        // The bar's Maximum grows to fit large readings rather than overflowing.
                        // For example, 9000 against the misc bar's starting Maximum of 8000 raises
                        // the Maximum to 9000, and it stays there for later messages.
                        if (memoryPerformance > bdl320MiscSettingsControl.memoryUsageProgressBar.Maximum)
                        {
                            bdl320MiscSettingsControl.memoryUsageProgressBar.Maximum = (int)memoryPerformance;
                        }
                        bdl320MiscSettingsControl.memoryUsageProgressBar.Value = (int)memoryPerformance;
                    }

                    if (bdl320MiscSettingsControl.DiskQueueProgressBarVisible())
                    {
                        // Scaled by 10 so the fractional queue length fits the integer bar: 0.62
                        // becomes 6.2, sets the bar to 6 and colours it yellow, while the label
                        // still shows 0.62.
                        decimal diskPerformance = e.message.DiskReadQueue * 10;

                        bdl320MiscSettingsControl.diskQueueValueLabel.ForeColor = bdl320MiscSettingsControl.diskQueueProgressBar.ForeColor = GetDiskPerformanceForeColor(diskPerformance);
                        // The label shows the unscaled queue value from the message.
                        bdl320MiscSettingsControl.diskQueueValueLabel.Text = $"{e.message.DiskReadQueue}";
                        if (diskPerformance > bdl320MiscSettingsControl.diskQueueProgressBar.Maximum)
                        {
                            bdl320MiscSettingsControl.diskQueueProgressBar.Maximum = (int)diskPerformance;
                        }
                        bdl320MiscSettingsControl.diskQueueProgressBar.Value = (int)diskPerformance;
                    }
                }
                else
                {
                    // This control's own bars start with Maximum 1000 for memory and the default
                    // range for CPU and disk; the same grow-to-fit rule applies.
                    if (cpuUsageProgressBar.Visible)
                    {
                        decimal cpuPerformance = e.message.CpuUtilization;

                        cpuUtilizationValueLabel.ForeColor = cpuUsageProgressBar.ForeColor = GetCpuForeColor(cpuPerformance);
                        cpuUtilizationValueLabel.Text = $"{cpuPerformance}%";
                        cpuUsageProgressBar.Value = (int)cpuPerformance;
                    }

                    if (memoryUsageProgressBar.Visible)
                    {
                        decimal memoryPerformance = e.message.MemoryUsage;
                        memoryUsageValueLabel.ForeColor = memoryUsageProgressBar.ForeColor = GetMemoryPerformanceForeColor(memoryPerformance);
                        memoryUsageValueLabel.Text = $"{memoryPerformance}M";
                        if (memoryPerformance > memoryUsageProgressBar.Maximum)
                        {
                            memoryUsageProgressBar.Maximum = (int)memoryPerformance;
                        }
                        memoryUsageProgressBar.Value = (int)memoryPerformance;
                    }

                    if (diskQueueProgressBar.Visible)
                    {
                        decimal diskPerformance = e.message.DiskReadQueue * 10;

                        diskQueueValueLabel.ForeColor = diskQueueProgressBar.ForeColor = GetDiskPerformanceForeColor(diskPerformance);
                        diskQueueValueLabel.Text = $"{e.message.DiskReadQueue}";
                        if (diskPerformance > diskQueueProgressBar.Maximum)
                        {
                            diskQueueProgressBar.Maximum = (int)diskPerformance;
                        }
                        diskQueueProgressBar.Value = (int)diskPerformance;
                    }
                }
            }
        }


        /// <summary>
        /// A GroupBox with CPU, memory and disk-queue readouts, disk free space, and a reboot check
        /// box. The performance handler writes straight into its public bars and labels.
        /// InitializeConfigurationControls registers the free-space label and the reboot box with
        /// the parent under their own paths.
        /// </summary>
        internal class BDL320MiscSettingsControl : UserControl, ConfigurationControl
        {
            public event EventHandler NewItemSelected;

            private ConfigurationCheckBox rebootServerCheck;
            /// <summary>
            /// Public so performance_MessageRecieved can set values and colours directly.
            /// </summary>
            public ProgressBar cpuUsageProgressBar;
            public Label cpuUtilizationValueLabel;
            public Label memoryUsageValueLabel;
            public ProgressBar memoryUsageProgressBar;
            public Label diskQueueValueLabel;
            public ProgressBar diskQueueProgressBar;
            private Label diskFreeSpaceLabel;
            /// <summary>
            /// Registered with the parent as a label on the DMX\DiskFreeSpace path, so its text
            /// comes from that record.
            /// </summary>
            public ConfigurationLabel diskFreeSpace;

            private GroupBox groupBox1;
            /// <summary>
            /// The group's own record, path and changed flag, used by its Valid, Revert and
            /// SendValue.
            /// </summary>
            private ConfigurationData data;
            private bool changed;
            private string path;
            /// <summary>
            /// The caption given to the constructor; InitializeComponent copies it into the
            /// GroupBox text.
            /// </summary>
            private string groupBoxName;

            private System.ComponentModel.IContainer components;

            /// <summary>
            /// The name must be stored before InitializeComponent, which uses it as the GroupBox
            /// caption.
            /// </summary>
            public BDL320MiscSettingsControl(string groupName)
            {
                groupBoxName = groupName;
                InitializeComponent();
            }

            /// <summary>
            /// The performance handler checks these visibility flags before updating each metric.
            /// </summary>
            public bool CpuProgressBarVisible()
            {
                return cpuUsageProgressBar.Visible;
            }

            public bool MemoryProgressBarVisible()
            {
                return memoryUsageProgressBar.Visible;
            }

            public bool DiskQueueProgressBarVisible()
            {
                return diskQueueProgressBar.Visible;
            }

            /// <summary>
            /// The group's Text is the GroupBox caption, not the UserControl's own text.
            /// </summary>
            public override string Text
            {
                get
                {
                    return groupBox1.Text;
                }
                set
                {
                    groupBox1.Text = value;
                }
            }





            /** If we were disposed of in the Designer, then clean up all our resources. */
            protected override void Dispose(bool disposing)
            {
                if (disposing)
                {
                    if (components != null)
                    {
                        components.Dispose();
                    }
                }
                base.Dispose(disposing);
            }

            /** Initialize the sub-controls that belong to withing this server tab using the Designer. */
            void InitializeComponent()
            {
                int i = 1;
                Label cpuLabel = new Label();
                this.cpuUtilizationValueLabel = new Label();
                this.cpuUsageProgressBar = new ProgressBar();
                Label memoryLabel = new Label();
                this.memoryUsageValueLabel = new Label();
                this.memoryUsageProgressBar = new ProgressBar();
                Label diskQueueLabel = new Label();
                this.diskQueueValueLabel = new Label();
                this.diskQueueProgressBar = new ProgressBar();
                this.diskFreeSpaceLabel = new Label();
                this.diskFreeSpace = new ConfigurationLabel();
                Label rebootServerLabel = new Label();
                this.rebootServerCheck = new ConfigurationCheckBox();
                TableLayoutPanel tableLayoutPanel1 = new TableLayoutPanel();
                TableLayoutPanel tableLayoutPanel2 = new TableLayoutPanel();
                TableLayoutPanel tableLayoutBottom = new TableLayoutPanel();
                this.groupBox1 = new GroupBox();
                tableLayoutPanel2.SuspendLayout();
                this.SuspendLayout();
                this.groupBox1.SuspendLayout();
                // 
                // cpuLabel
                // 
                cpuLabel.AutoSize = true;
                cpuLabel.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
                cpuLabel.ForeColor = Color.Black;
                cpuLabel.Location = new Point(210, 30);
                cpuLabel.Name = "cpuLabel";
                cpuLabel.Size = new Size(37, 13);
                cpuLabel.TabIndex = 2;
                cpuLabel.Text = "CPU";
                // 
                // cpuUtilizationValueLabel
                // 
                this.cpuUtilizationValueLabel.AutoSize = true;
                this.cpuUtilizationValueLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                this.cpuUtilizationValueLabel.ForeColor = System.Drawing.Color.Green;
                this.cpuUtilizationValueLabel.Location = new System.Drawing.Point(210, 30);
                this.cpuUtilizationValueLabel.Name = "cpuUtilizationValueLabel";
                this.cpuUtilizationValueLabel.Size = new System.Drawing.Size(37, 13);
                this.cpuUtilizationValueLabel.TabIndex = 2;
                this.cpuUtilizationValueLabel.Text = "0.0%";
                // 
                // cpuUsageProgressBar
                // 
                this.cpuUsageProgressBar.Location = new System.Drawing.Point(120, 30);
                this.cpuUsageProgressBar.Name = "cpuUsageProgressBar";
                this.cpuUsageProgressBar.Size = new System.Drawing.Size(86, 13);
                this.cpuUsageProgressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
                this.cpuUsageProgressBar.TabIndex = 0;
                // 
                // memoryLabel
                // 
                memoryLabel.AutoSize = true;
                memoryLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                memoryLabel.ForeColor = System.Drawing.Color.Black;
                memoryLabel.Location = new System.Drawing.Point(210, 30);
                memoryLabel.Name = "cpuLabel";
                memoryLabel.Size = new System.Drawing.Size(50, 13);
                memoryLabel.TabIndex = 2;
                memoryLabel.Text = "Memory";
                // 
                // memoryUsageValueLabel
                // 
                this.memoryUsageValueLabel.AutoSize = true;
                this.memoryUsageValueLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                this.memoryUsageValueLabel.ForeColor = System.Drawing.Color.Green;
                this.memoryUsageValueLabel.Location = new System.Drawing.Point(210, 74);
                this.memoryUsageValueLabel.Name = "memoryUsageValueLabel";
                this.memoryUsageValueLabel.Size = new System.Drawing.Size(24, 13);
                this.memoryUsageValueLabel.TabIndex = 5;
                this.memoryUsageValueLabel.Text = "0M";
                // 
                // memoryUsageProgressBar
                // 
                this.memoryUsageProgressBar.Location = new System.Drawing.Point(120, 74);
                this.memoryUsageProgressBar.Maximum = 8000;
                this.memoryUsageProgressBar.Name = "memoryUsageProgressBar";
                this.memoryUsageProgressBar.Size = new System.Drawing.Size(86, 13);
                this.memoryUsageProgressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
                this.memoryUsageProgressBar.TabIndex = 3;
                // 
                // diskQueueLabel
                // 
                diskQueueLabel.AutoSize = true;
                diskQueueLabel.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
                diskQueueLabel.ForeColor = Color.Black;
                diskQueueLabel.Location = new Point(210, 30);
                diskQueueLabel.Name = "cpuLabel";
                diskQueueLabel.Size = new Size(50, 13);
                diskQueueLabel.TabIndex = 2;
                diskQueueLabel.Text = "Disk";
                // 
                // diskQueueValueLabel
                // 
                this.diskQueueValueLabel.AutoSize = true;
                this.diskQueueValueLabel.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
                this.diskQueueValueLabel.ForeColor = Color.Green;
                this.diskQueueValueLabel.Location = new Point(210, 113);
                this.diskQueueValueLabel.Name = "diskQueueValueLabel";
                this.diskQueueValueLabel.Size = new Size(24, 13);
                this.diskQueueValueLabel.TabIndex = 8;
                this.diskQueueValueLabel.Text = "0.0";
                // 
                // diskQueueProgressBar
                // 
                this.diskQueueProgressBar.Location = new Point(120, 113);
                this.diskQueueProgressBar.Name = "diskQueueProgressBar";
                this.diskQueueProgressBar.Size = new Size(86, 13);
                this.diskQueueProgressBar.Style = ProgressBarStyle.Continuous;
                this.diskQueueProgressBar.TabIndex = 6;
                // 
                // diskFreeSpaceLabel
                // 
                this.diskFreeSpaceLabel.AutoSize = true;
                this.diskFreeSpaceLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                this.diskFreeSpaceLabel.ForeColor = Color.Black;
                this.diskFreeSpaceLabel.Location = new System.Drawing.Point(210, 30);
                this.diskFreeSpaceLabel.Name = "diskFreeSpaceLabel";
                this.diskFreeSpaceLabel.Size = new System.Drawing.Size(50, 13);
                this.diskFreeSpaceLabel.TabIndex = 2;
                this.diskFreeSpaceLabel.Text = "Disk Free Space";
                // 
                // diskFreeSpace
                // 
                this.diskFreeSpace.Anchor = System.Windows.Forms.AnchorStyles.None;
                this.diskFreeSpace.Location = new System.Drawing.Point(128, 144);
                this.diskFreeSpace.Name = "diskFreeSpace";
                this.diskFreeSpace.Path = null;
                this.diskFreeSpace.Size = new System.Drawing.Size(120, 20);
                this.diskFreeSpace.TabIndex = i++;
                this.diskFreeSpace.Text = "1000MB";
                this.diskFreeSpace.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                // 
                // rebootServerLabel
                // 
                rebootServerLabel.Anchor = AnchorStyles.Right;
                rebootServerLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                rebootServerLabel.Location = new System.Drawing.Point(12, 24);
                rebootServerLabel.Margin = new Padding(3, 0, 3, 0);
                rebootServerLabel.Name = "rebootServerLabel";
                rebootServerLabel.Size = new System.Drawing.Size(120, 21);
                rebootServerLabel.TabIndex = i++;
                rebootServerLabel.Text = "Reboot Server";
                rebootServerLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
                rebootServerLabel.Visible = true;
                // 
                // rebootServerCheck
                // 
                this.rebootServerCheck.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                this.rebootServerCheck.Location = new System.Drawing.Point(12, 24);
                this.rebootServerCheck.Name = "rebootServerCheck";
                this.rebootServerCheck.Path = null;
                this.rebootServerCheck.Size = new System.Drawing.Size(120, 24);
                this.rebootServerCheck.TabIndex = i++;
                this.rebootServerCheck.Text = "";
                this.rebootServerCheck.UseVisualStyleBackColor = true;
                this.rebootServerCheck.ValueToSend = null;
                this.rebootServerCheck.Visible = true;
                // 
                // tableLayoutPanel1
                // 
                tableLayoutPanel1.ColumnCount = 4;
                tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 30F));
                tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 30F));
                tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 40F));
                tableLayoutPanel1.RowCount = 4;
                tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 4F));
                tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 4F));
                tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 4F));
                tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 4F));
                tableLayoutPanel1.Controls.Add(cpuLabel, 0, 0);
                tableLayoutPanel1.Controls.Add(this.cpuUtilizationValueLabel, 1, 0);
                tableLayoutPanel1.Controls.Add(this.cpuUsageProgressBar, 2, 0);
                tableLayoutPanel1.Controls.Add(memoryLabel, 0, 1);
                tableLayoutPanel1.Controls.Add(this.memoryUsageValueLabel, 1, 1);
                tableLayoutPanel1.Controls.Add(this.memoryUsageProgressBar, 2, 1);
                tableLayoutPanel1.Controls.Add(diskQueueLabel, 0, 2);
                tableLayoutPanel1.Controls.Add(this.diskQueueValueLabel, 1, 2);
                tableLayoutPanel1.Controls.Add(this.diskQueueProgressBar, 2, 2);
                tableLayoutPanel1.Controls.Add(this.diskFreeSpaceLabel, 0, 3);
                tableLayoutPanel1.SetColumnSpan(this.diskFreeSpaceLabel, 2);
                tableLayoutPanel1.Controls.Add(this.diskFreeSpace, 2, 3);
                tableLayoutPanel1.Location = new Point(7, 15);
                tableLayoutPanel1.Name = "tableLayoutPanelTop";
                tableLayoutPanel1.Size = new Size(247, 80);
                tableLayoutPanel1.TabIndex = i++;
                tableLayoutPanel1.Visible = true;
                // 
                // tableLayoutBottom
                // 
                tableLayoutBottom.ColumnCount = 2;
                tableLayoutBottom.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 60F));
                tableLayoutBottom.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 40F));
                tableLayoutBottom.RowCount = 2;
                tableLayoutBottom.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
                tableLayoutBottom.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
                tableLayoutBottom.Controls.Add(rebootServerLabel, 0, 1);
                tableLayoutBottom.Controls.Add(this.rebootServerCheck, 1, 1);
                tableLayoutBottom.Location = new Point(7, 15);
                tableLayoutBottom.Name = "tableLayoutPanelBottom";
                tableLayoutBottom.Size = new Size(247, 60);
                tableLayoutBottom.TabIndex = i++;
                tableLayoutBottom.Visible = true;
                // 
                // tableLayoutPanel2
                // 
                tableLayoutPanel2.ColumnCount = 1;
                tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
                tableLayoutPanel2.RowCount = 2;
                tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 70F));
                tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 30F));
                tableLayoutPanel2.Controls.Add(tableLayoutPanel1, 0, 0);
                tableLayoutPanel2.Controls.Add(tableLayoutBottom, 0, 1);
                tableLayoutPanel2.Location = new Point(7, 15);
                tableLayoutPanel2.Name = "tableLayoutPanel1";
                tableLayoutPanel2.Size = new Size(247, 130);
                tableLayoutPanel2.TabIndex = i++;
                tableLayoutPanel2.Visible = true;
                // 
                // groupBox1
                // 
                this.groupBox1.Controls.Add(tableLayoutPanel2);
                this.groupBox1.Location = new System.Drawing.Point(0, 0);
                this.groupBox1.Name = "groupBox1";
                this.groupBox1.Size = new System.Drawing.Size(260, 160);
                this.groupBox1.TabIndex = i++;
                this.groupBox1.TabStop = false;
                this.groupBox1.Text = groupBoxName;
                this.groupBox1.Visible = true;
                // 
                // HDMiscSettingsControl
                // 
                this.Controls.Add(this.groupBox1);
                this.Name = "HDMiscSettingsControl";
                this.groupBox1.ResumeLayout(false);
                tableLayoutPanel2.ResumeLayout(false);
                tableLayoutPanel2.PerformLayout();
                this.ResumeLayout(false);
            }

            /// <summary>
            /// Registers the child controls with the parent: the free-space label, and the reboot
            /// check box, which sends RebootMediaServer to Menu\Quit when it is checked and
            /// applied.
            /// </summary>
            public void InitializeConfigurationControls(ConfigurationContentControl ccc)
            {
                ccc.AddBDL320ControlLabel(this.diskFreeSpace, @"DMX\DiskFreeSpace");
                ccc.AddBDL320ControlCheckbox(this.rebootServerCheck, @"Menu\Quit", "RebootMediaServer");
            }

            public GroupBox GetGroupBox()
            {
                return groupBox1;
            }

            /// <summary>
            /// Marks the group as edited and raises NewItemSelected to any listeners.
            /// </summary>
            public void DropDownListSelectionChangeCommitted(Object sender, EventArgs e)
            {
                changed = true;
                if (NewItemSelected != null)
                {
                    NewItemSelected(this, new EventArgs());
                }
            }

            /// <summary>
            /// Exact, case-sensitive comparison of paths; path must be assigned before this is
            /// called.
            /// </summary>
            public bool Owns(ConfigurationData dataToCheck)
            {
                return (0 == path.CompareTo(dataToCheck.Path));
            }

            /// <summary>
            /// Stores the record, resets the reboot check box, and reloads the group's display from
            /// the record.
            /// </summary>
            public ConfigurationData Data
            {
                set
                {
                    this.Enabled = true;
                    data = value;
                    // Revert on the check box sets Checked to false.
                    rebootServerCheck.Revert();
                    Revert();
                }
            }

            public string Path
            {
                get
                {
                    return path;
                }
                set
                {
                    path = value;
                }
            }

            /// <summary>
            /// When the group has a record and has been edited, the composed SelectedValue must
            /// equal one of the comma-separated entries in ValidationData. For example, with
            /// entries "A,B" a value of "A" passes and "C" fails. An unedited group is always
            /// valid.
            /// </summary>
            public bool Valid
            {
                get
                {
                    if (data != null && Changed)
                    {
                        // Entries are split only on commas, so spaces inside an entry are kept and
                        // must match exactly.
                        string[] validationValues = data.ValidationData.Split(new char[] { ',' });
                        string selectedValue = this.SelectedValue;

                        foreach (string value in validationValues)
                        {
                            if (value.CompareTo(selectedValue) == 0)
                            {
                                return true;
                            }
                        }
                        // The value wasn't found.
                        return false;
                    }
                    return true;
                }
            }

            /// <summary>
            /// The message is the record's description; it needs data to be set.
            /// </summary>
            public string ErrorMessage
            {
                get
                {
                    return this.data.ValidationDataDescription;
                }
            }

            public bool Changed
            {
                get
                {
                    return changed;
                }
            }

            /// <summary>
            /// Clears the changed flag, and then, if a record with a value is present, splits the
            /// value on spaces and expects exactly four fields.
            /// </summary>
            public void Revert()
            {
                changed = false;
                if (data == null)
                {
                    return;
                }

                if (data.Value == null)
                {
                    return;
                }

                // For example, "w x y z" gives four fields, and the second field, "x", becomes the
                // check box text.
                string[] values = data.Value.Split(new char[] { ' ' });
                if (values.Length != 4)
                {
                    // Any other number of fields, such as three, blanks the check box text.
                    rebootServerCheck.Text = "";
                    return;
                }
                rebootServerCheck.Text = values[1];
            }

            /// <summary>
            /// Sends the composed value to the group record's path and clears the flag, so a second
            /// Apply sends nothing.
            /// </summary>
            public void SendValue(ConfigurationService service)
            {
                if (Changed)
                {
                    service.SetConfiguration(data.Path, this.SelectedValue);
                    changed = false;
                }
            }

            /// <summary>
            /// The value sent and validated is just the reboot check box's text.
            /// </summary>
            private string SelectedValue
            {
                get
                {
                    return $"{rebootServerCheck.Text}";
                }
            }
        }

        /// <summary>
        /// A GroupBox showing model, fixture ID, server name, IP address and unique number, plus an
        /// identify check box. The parent reaches the fixture ID and server name text boxes, the
        /// labels and the identify box through their own registered paths. The group's combined
        /// five-field value format is read by its Revert and written by SelectedValue.
        /// </summary>
        internal class BDL320ServerInfoSettingsControl : UserControl, ConfigurationControl
        {
            public event EventHandler NewItemSelected;

            private GroupBox groupBox1;
            private ConfigurationLabel productModelLabel;
            private ConfigurationTextBox fixtureIdTextBox;
            private ConfigurationTextBox serverNameTextBox;
            private ConfigurationLabel ipAddressLabel;
            private ConfigurationLabel uniqueNumberLabel;
            private ConfigurationCheckBox identifyHDCheckBox;

            private ConfigurationData data;
            private bool changed;
            private string path;
            private string groupBoxName;

            private System.ComponentModel.IContainer components;

            /// <summary>
            /// The name must be stored before InitializeComponent uses it as the caption.
            /// </summary>
            public BDL320ServerInfoSettingsControl(string groupName)
            {
                groupBoxName = groupName;
                InitializeComponent();
            }

            /// <summary>
            /// Shows or hides just the GroupBox, not the UserControl around it.
            /// </summary>
            public void Show(bool show)
            {
                this.groupBox1.Visible = show;
            }

            public override string Text
            {
                get
                {
                    return groupBox1.Text;
                }
                set
                {
                    groupBox1.Text = value;
                }
            }

            /** If we were disposed of in the Designer, then clean up all our resources. */
            protected override void Dispose(bool disposing)
            {
                if (disposing)
                {
                    if (components != null)
                    {
                        components.Dispose();
                    }
                }
                base.Dispose(disposing);
            }

            /** Initialize the sub-controls that belong to withing this server tab using the Designer. */
            void InitializeComponent()
            {
                int i = 1;
                Label model = new Label();
                Label fixtureid = new Label();
                Label servern = new Label();
                Label ipa = new Label();
                Label un = new Label();
                Label identifyLabel = new Label();
                this.productModelLabel = new ConfigurationLabel();
                this.fixtureIdTextBox = new ConfigurationTextBox();
                this.serverNameTextBox = new ConfigurationTextBox();
                this.ipAddressLabel = new ConfigurationLabel();
                this.uniqueNumberLabel = new ConfigurationLabel();
                this.identifyHDCheckBox = new ConfigurationCheckBox();
                TableLayoutPanel tableLayoutPanel = new TableLayoutPanel();
                this.groupBox1 = new GroupBox();
                tableLayoutPanel.SuspendLayout();
                this.SuspendLayout();
                this.groupBox1.SuspendLayout();
                // 
                // modelLabel
                // 
                model.Anchor = AnchorStyles.Right;
                model.Font = new Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                model.Location = new System.Drawing.Point(12, 0);
                model.Name = "modelLabel";
                model.Size = new System.Drawing.Size(120, 21);
                model.TabIndex = i++;
                model.Text = "Model";
                model.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
                // 
                // productModelLabel
                // 
                this.productModelLabel.Anchor = AnchorStyles.Left;
                this.productModelLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                this.productModelLabel.Location = new System.Drawing.Point(128, 0);
                this.productModelLabel.Name = "productModelLabel";
                this.productModelLabel.Size = new System.Drawing.Size(120, 21);
                this.productModelLabel.TabIndex = i++;
                this.productModelLabel.Text = "AxonHD";
                this.productModelLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                // 
                // fixtureIdLabel
                // 
                fixtureid.Anchor = AnchorStyles.Right;
                fixtureid.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                fixtureid.Location = new System.Drawing.Point(12, 24);
                fixtureid.Name = "fixtureIdLabel";
                fixtureid.Size = new System.Drawing.Size(120, 20);
                fixtureid.TabIndex = i++;
                fixtureid.Text = "Fixture ID";
                fixtureid.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
                // 
                // fixtureIdTextBox
                // 
                this.fixtureIdTextBox.Location = new System.Drawing.Point(128, 24);
                this.fixtureIdTextBox.Anchor = AnchorStyles.Left;
                this.fixtureIdTextBox.Name = "fixtureIdTextBox";
                this.fixtureIdTextBox.Path = null;
                this.fixtureIdTextBox.Size = new System.Drawing.Size(30, 18);
                this.fixtureIdTextBox.TabIndex = 16;
                // 
                // serverNameLabel
                // 
                servern.Anchor = AnchorStyles.Right;
                servern.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                servern.Location = new System.Drawing.Point(12, 48);
                servern.Name = "serverNameLabel";
                servern.Size = new System.Drawing.Size(120, 20);
                servern.TabIndex = i++;
                servern.Text = "Server Name";
                servern.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
                // 
                // serverName
                // 
                this.serverNameTextBox.Location = new System.Drawing.Point(128, 24);
                this.serverNameTextBox.Anchor = AnchorStyles.Left;
                this.serverNameTextBox.Name = "serverNameTextBox";
                this.serverNameTextBox.Path = null;
                this.serverNameTextBox.Size = new System.Drawing.Size(120, 18);
                this.serverNameTextBox.TabIndex = 16;
                // 
                // ipAddrLabel
                // 
                ipa.Anchor = AnchorStyles.Right;
                ipa.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                ipa.Location = new System.Drawing.Point(12, 72);
                ipa.Name = "ipAddrLabel";
                ipa.Size = new System.Drawing.Size(120, 20);
                ipa.TabIndex = i++;
                ipa.Text = "IP Address";
                ipa.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
                // 
                // ipAddressValueLabel
                // 
                this.ipAddressLabel.Anchor = AnchorStyles.Left;
                this.ipAddressLabel.Location = new System.Drawing.Point(128, 48);
                this.ipAddressLabel.Name = "ipAddressLabel";
                this.ipAddressLabel.Path = null;
                this.ipAddressLabel.Size = new System.Drawing.Size(120, 20);
                this.ipAddressLabel.TabIndex = i++;
                this.ipAddressLabel.Text = "0.0.0.0";
                this.ipAddressLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                // 
                // uniqNumLabel
                // 
                un.Anchor = AnchorStyles.Right;
                un.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                un.Location = new System.Drawing.Point(12, 96);
                un.Name = "uniqNumLabel";
                un.Size = new System.Drawing.Size(120, 20);
                un.TabIndex = i++;
                un.Text = "Unique Number";
                un.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
                // 
                // uniqueNumberValueLabel
                // 
                this.uniqueNumberLabel.Anchor = AnchorStyles.Left;
                this.uniqueNumberLabel.Location = new System.Drawing.Point(128, 120);
                this.uniqueNumberLabel.Name = "uniqueNumberLabel";
                this.uniqueNumberLabel.Path = null;
                this.uniqueNumberLabel.Size = new System.Drawing.Size(120, 20);
                this.uniqueNumberLabel.TabIndex = i++;
                this.uniqueNumberLabel.Text = "12345678";
                this.uniqueNumberLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                // 
                // identifyLabel
                // 
                identifyLabel.Anchor = AnchorStyles.Right;
                identifyLabel.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                identifyLabel.Name = "identifyLabel";
                identifyLabel.Size = new System.Drawing.Size(50, 20);
                identifyLabel.TabIndex = i++;
                identifyLabel.Text = "Identify";
                identifyLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                identifyLabel.Visible = true;
                // 
                // identifyHDCheckBox
                // 
                this.identifyHDCheckBox.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                this.identifyHDCheckBox.Name = "identifyHDCheckBox";
                this.identifyHDCheckBox.Path = null;
                this.identifyHDCheckBox.Size = new System.Drawing.Size(20, 20);
                this.identifyHDCheckBox.TabIndex = i++;
                this.identifyHDCheckBox.Text = "";
                this.identifyHDCheckBox.UseVisualStyleBackColor = true;
                this.identifyHDCheckBox.ValueToSend = null;
                this.identifyHDCheckBox.Visible = true;
                // 
                // tableLayoutPanel
                // 
                tableLayoutPanel.ColumnCount = 2;
                tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 40F));
                tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 60F));
                tableLayoutPanel.RowCount = 6;
                tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 15F));
                tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 20F));
                tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 20F));
                tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 15F));
                tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 15F));
                tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 15F));
                tableLayoutPanel.Controls.Add(model, 0, 0);
                tableLayoutPanel.Controls.Add(this.productModelLabel, 1, 0);
                tableLayoutPanel.Controls.Add(fixtureid, 0, 1);
                tableLayoutPanel.Controls.Add(this.fixtureIdTextBox, 1, 1);
                tableLayoutPanel.Controls.Add(servern, 0, 2);
                tableLayoutPanel.Controls.Add(this.serverNameTextBox, 1, 2);
                tableLayoutPanel.Controls.Add(ipa, 0, 3);
                tableLayoutPanel.Controls.Add(this.ipAddressLabel, 1, 3);
                tableLayoutPanel.Controls.Add(un, 0, 4);
                tableLayoutPanel.Controls.Add(this.uniqueNumberLabel, 1, 4);
                tableLayoutPanel.Controls.Add(identifyLabel, 0, 5);
                tableLayoutPanel.Controls.Add(this.identifyHDCheckBox, 1, 5);
                tableLayoutPanel.Location = new Point(5, 20);
                tableLayoutPanel.Name = "tableLayoutPanel1";
                tableLayoutPanel.Size = new Size(250, 130);
                tableLayoutPanel.TabIndex = i++;
                // 
                // groupBox1
                // 
                this.groupBox1.Controls.Add(tableLayoutPanel);
                this.groupBox1.Location = new System.Drawing.Point(0, 0);
                this.groupBox1.Name = "groupBox1";
                this.groupBox1.Size = new System.Drawing.Size(260, 160);
                this.groupBox1.TabIndex = 0;
                this.groupBox1.TabStop = false;
                this.groupBox1.Text = groupBoxName;
                // 
                // BDL320ServerInfoSettingsControl
                // 
                this.Controls.Add(this.groupBox1);
                this.Name = "BDL320ServerInfoSettingsControl";
                this.groupBox1.ResumeLayout(false);
                tableLayoutPanel.ResumeLayout(false);
                tableLayoutPanel.PerformLayout();
                this.ResumeLayout(false);
            }

            /// <summary>
            /// Registers each child under its own path, so each one receives its own record in
            /// FillControls. The two text boxes are editable and the labels are display-only. The
            /// identify box sends On to Menu\Identify when it is checked and applied.
            /// </summary>
            public void InitializeConfigurationControls(ConfigurationContentControl ccc)
            {
                ccc.AddBDL320ControlLabel(this.productModelLabel, @"Menu\FixtureModel");
                ccc.AddBDL320ControlTextBox(this.fixtureIdTextBox, @"DMX\FixtureID");
                ccc.AddBDL320ControlTextBox(this.serverNameTextBox, @"Menu\FixtureName");
                ccc.AddBDL320ControlLabel(this.ipAddressLabel, @"Menu\IpAddress");
                ccc.AddBDL320ControlLabel(this.uniqueNumberLabel, @"Menu\UniqueNumber");
                ccc.AddBDL320ControlCheckbox(this.identifyHDCheckBox, @"Menu\Identify", "On");
            }

            public GroupBox GetGroupBox()
            {
                return (groupBox1);
            }

            /// <summary>
            /// Marks the group as edited and raises NewItemSelected.
            /// </summary>
            void DropDownListSelectionChangeCommitted(Object sender, EventArgs e)
            {
                changed = true;
                if (NewItemSelected != null)
                {
                    NewItemSelected(this, new EventArgs());
                }
            }

            /// <summary>
            /// Exact, case-sensitive comparison; path must be set first.
            /// </summary>
            public bool Owns(ConfigurationData dataToCheck)
            {
                return (0 == path.CompareTo(dataToCheck.Path));
            }

            /// <summary>
            /// Stores the record and redisplays its five fields through Revert.
            /// </summary>
            public ConfigurationData Data
            {
                set
                {
                    this.Enabled = true;
                    data = value;
                    Revert();
                }
            }

            public string Path
            {
                get
                {
                    return path;
                }
                set
                {
                    path = value;
                }
            }

            /// <summary>
            /// When edited, the joined five-field SelectedValue must equal one whole
            /// comma-separated entry of ValidationData; otherwise it is always valid.
            /// </summary>
            public bool Valid
            {
                get
                {
                    if (data != null && Changed)
                    {
                        string[] validationValues = data.ValidationData.Split(new char[] { ',' });
                        string selectedValue = this.SelectedValue;

                        foreach (string value in validationValues)
                        {
                            if (value.CompareTo(selectedValue) == 0)
                            {
                                return true;
                            }
                        }
                        // The value wasn't found.
                        return false;
                    }
                    // We don't have validation data, so we must be valid.
                    return true;
                }
            }

            public string ErrorMessage
            {
                get
                {
                    return this.data.ValidationDataDescription;
                }
            }

            public bool Changed
            {
                get
                {
                    return changed;
                }
            }

            /// <summary>
            /// Reloads the five displays from one space-separated value, expecting model, fixture
            /// ID, server name, IP address and unique number in that order.
            /// </summary>
            public void Revert()
            {
                changed = false;
                if (data == null)
                {
                    return;
                }

                if (data.Value == null)
                {
                    return;
                }

                string[] values = data.Value.Split(new char[] { ' ' });
                // Any field count other than five blanks all five displays. For example, a server
                // name containing a space pushes the count to six.
                if (values.Length != 5)
                {
                    productModelLabel.Text = "";
                    fixtureIdTextBox.Text = "";
                    serverNameTextBox.Text = "";
                    ipAddressLabel.Text = "";
                    uniqueNumberLabel.Text = "";
                    return;
                }
                productModelLabel.Text = values[0];
                fixtureIdTextBox.Text = values[1];
                serverNameTextBox.Text = values[2];
                ipAddressLabel.Text = values[3];
                uniqueNumberLabel.Text = values[4];
            }

            /// <summary>
            /// Writes the joined fields to the record's path and clears the changed flag.
            /// </summary>
            public void SendValue(ConfigurationService service)
            {
                if (Changed)
                {
                    service.SetConfiguration(data.Path, this.SelectedValue);
                    changed = false;
                }
            }

            /// <summary>
            /// The inverse of Revert: the five texts joined by single spaces, in the same order
            /// Revert splits them.
            /// </summary>
            private String SelectedValue
            {
                get
                {
                    return $"{productModelLabel.Text} {fixtureIdTextBox.Text} {serverNameTextBox.Text} {ipAddressLabel.Text} {uniqueNumberLabel.Text}";
                }
            }
        }

        /// <summary>
        /// A GroupBox showing three version strings. Each label is registered with the parent under
        /// its own path and so gets its text straight from its record; the group's own four-field
        /// value format is used only by its Revert and SelectedValue.
        /// </summary>
        internal class BDL320VersionInfoSettingsControl : UserControl, ConfigurationControl
        {
            public event EventHandler NewItemSelected;

            private GroupBox groupBox1;

            private ConfigurationLabel softwareVersionLabel;
            private ConfigurationLabel wes7VersionLabel;
            private ConfigurationLabel firmwareVersionLabel;

            private ConfigurationData data;
            private bool changed;
            private string path;
            private string groupBoxName;

            private System.ComponentModel.IContainer components;

            public BDL320VersionInfoSettingsControl(string groupName)
            {
                this.groupBoxName = groupName;
                InitializeComponent();
            }

            public override string Text
            {
                get
                {
                    return groupBox1.Text;
                }
                set
                {
                    groupBox1.Text = value;
                }
            }

            /** If we were disposed of in the Designer, then clean up all our resources. */
            protected override void Dispose(bool disposing)
            {
                if (disposing)
                {
                    if (components != null)
                    {
                        components.Dispose();
                    }
                }
                base.Dispose(disposing);
            }

            /** Initialize the sub-controls that belong to withing this server tab using the Designer. */
            void InitializeComponent()
            {
                int i = 1;
                Label sw = new Label();
                Label wes7 = new Label();
                Label fw = new Label();
                this.softwareVersionLabel = new ConfigurationLabel();
                this.wes7VersionLabel = new ConfigurationLabel();
                this.firmwareVersionLabel = new ConfigurationLabel();
                TableLayoutPanel tableLayoutPanel = new TableLayoutPanel();
                this.groupBox1 = new GroupBox();
                tableLayoutPanel.SuspendLayout();
                this.SuspendLayout();
                this.groupBox1.SuspendLayout();
                // 
                // softwareLabel
                // 
                sw.Anchor = AnchorStyles.Right;
                sw.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                sw.Location = new System.Drawing.Point(12, 0);
                sw.Margin = new Padding(3, 0, 3, 0);
                sw.Name = "softwareLabel";
                sw.Size = new System.Drawing.Size(120, 21);
                sw.TabIndex = i++;
                sw.Text = "Software";
                sw.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
                // 
                // softwareVersionValueLabel
                // 
                this.softwareVersionLabel.Anchor = AnchorStyles.None;
                this.softwareVersionLabel.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                this.softwareVersionLabel.Location = new System.Drawing.Point(128, 0);
                this.softwareVersionLabel.Margin = new Padding(3, 0, 3, 0);
                this.softwareVersionLabel.Name = "softwareVersionLabel";
                this.softwareVersionLabel.Size = new System.Drawing.Size(120, 21);
                this.softwareVersionLabel.TabIndex = i++;
                this.softwareVersionLabel.Text = "1.0.0.0";
                this.softwareVersionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                // 
                // wes7Label
                // 
                wes7.Anchor = AnchorStyles.Right;
                wes7.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                wes7.Location = new System.Drawing.Point(12, 24);
                wes7.Margin = new Padding(3, 0, 3, 0);
                wes7.Name = "wes7Label";
                wes7.Size = new System.Drawing.Size(120, 21);
                wes7.TabIndex = i++;
                wes7.Text = "WES7";
                wes7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
                // 
                // wes7VersionValueLabel
                // 
                this.wes7VersionLabel.Anchor = AnchorStyles.None;
                this.wes7VersionLabel.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                this.wes7VersionLabel.Location = new System.Drawing.Point(128, 24);
                this.wes7VersionLabel.Margin = new Padding(3, 0, 3, 0);
                this.wes7VersionLabel.Name = "wes7VersionLabel";
                this.wes7VersionLabel.Size = new System.Drawing.Size(120, 21);
                this.wes7VersionLabel.TabIndex = i++;
                this.wes7VersionLabel.Text = "1.0.0";
                this.wes7VersionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                // 
                // firmwareLabel
                // 
                fw.Anchor = AnchorStyles.Right;
                fw.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                fw.Location = new System.Drawing.Point(12, 48);
                fw.Margin = new Padding(3, 0, 3, 0);
                fw.Name = "firmwareLabel";
                fw.Size = new System.Drawing.Size(120, 21);
                fw.TabIndex = i++;
                fw.Text = "Firmware";
                fw.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
                // 
                // firmwareVersionValueLabel
                // 
                this.firmwareVersionLabel.Anchor = AnchorStyles.None;
                this.firmwareVersionLabel.Location = new System.Drawing.Point(128, 48);
                this.firmwareVersionLabel.Name = "firmwareVersionLabel";
                this.firmwareVersionLabel.Path = null;
                this.firmwareVersionLabel.Size = new System.Drawing.Size(120, 21);
                this.firmwareVersionLabel.TabIndex = i++;
                this.firmwareVersionLabel.Text = "1.0.0.0";
                this.firmwareVersionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                // 
                // tableLayoutPanel
                // 
                tableLayoutPanel.ColumnCount = 2;
                tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
                tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
                tableLayoutPanel.RowCount = 6;
                tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 16.666666F));
                tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 16.666666F));
                tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 16.666666F));
                tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 16.666666F));
                tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 16.666666F));
                tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 16.666666F));
                tableLayoutPanel.Controls.Add(sw, 0, 1);
                tableLayoutPanel.Controls.Add(this.softwareVersionLabel, 1, 1);
                tableLayoutPanel.Controls.Add(wes7, 0, 2);
                tableLayoutPanel.Controls.Add(this.wes7VersionLabel, 1, 2);
                tableLayoutPanel.Controls.Add(fw, 0, 3);
                tableLayoutPanel.Controls.Add(this.firmwareVersionLabel, 1, 3);
                tableLayoutPanel.Location = new Point(7, 15);
                tableLayoutPanel.Name = "tableLayoutPanel1";
                tableLayoutPanel.Size = new Size(247, 120);
                tableLayoutPanel.TabIndex = i++;
                // 
                // groupBox1
                // 
                this.groupBox1.Controls.Add(tableLayoutPanel);
                this.groupBox1.Location = new System.Drawing.Point(0, 0);
                this.groupBox1.Name = "groupBox1";
                this.groupBox1.Size = new System.Drawing.Size(260, 166);
                this.groupBox1.TabIndex = i++;
                this.groupBox1.TabStop = false;
                this.groupBox1.Text = groupBoxName;
                // 
                // HDVersionInfoSettingsControl
                // 
                this.Controls.Add(this.groupBox1);
                this.Name = "HDVersionInfoSettingsControl";
                this.groupBox1.ResumeLayout(false);
                tableLayoutPanel.ResumeLayout(false);
                tableLayoutPanel.PerformLayout();
                this.ResumeLayout(false);
            }

            /// <summary>
            /// The three labels are display-only, so this group adds nothing that can be edited or
            /// sent.
            /// </summary>
            public void InitializeConfigurationControls(ConfigurationContentControl ccc)
            {
                ccc.AddBDL320ControlLabel(this.softwareVersionLabel, @"Menu\SoftwareVersion");
                ccc.AddBDL320ControlLabel(this.wes7VersionLabel, @"Menu\WindowsXPeVersion");
                ccc.AddBDL320ControlLabel(this.firmwareVersionLabel, @"Menu\FirmwareVersion");
            }

            public GroupBox GetGroupBox()
            {
                return (groupBox1);
            }

            void DropDownListSelectionChangeCommitted(Object sender, EventArgs e)
            {
                changed = true;
                if (NewItemSelected != null)
                {
                    NewItemSelected(this, new EventArgs());
                }
            }

            public bool Owns(ConfigurationData dataToCheck)
            {
                return (0 == path.CompareTo(dataToCheck.Path));
            }

            /// <summary>
            /// Resets the three labels, which does nothing for labels, and then redisplays from the
            /// record.
            /// </summary>
            public ConfigurationData Data
            {
                set
                {
                    this.Enabled = true;
                    data = value;
                    this.softwareVersionLabel.Revert();
                    this.wes7VersionLabel.Revert();
                    this.firmwareVersionLabel.Revert();
                    Revert();
                }
            }

            public string Path
            {
                get
                {
                    return path;
                }
                set
                {
                    path = value;
                }
            }

            public bool Valid
            {
                get
                {
                    if (data != null && Changed)
                    {
                        string[] validationValues = data.ValidationData.Split(new char[] { ',' });
                        string selectedValue = this.SelectedValue;

                        foreach (string value in validationValues)
                        {
                            if (value.CompareTo(selectedValue) == 0)
                            {
                                return true;
                            }
                        }
                        // The value wasn't found.
                        return false;
                    }
                    // We don't have validation data, so we must be valid.
                    return true;
                }
            }

            public string ErrorMessage
            {
                get
                {
                    return this.data.ValidationDataDescription;
                }
            }

            public bool Changed
            {
                get
                {
                    return changed;
                }
            }

            /// <summary>
            /// Expects a value of exactly four space-separated fields and shows the first three;
            /// the fourth is not displayed. Any other count blanks all three labels.
            /// </summary>
            public void Revert()
            {
                changed = false;
                if (data == null)
                {
                    return;
                }

                if (data.Value == null)
                {
                    return;
                }

                string[] values = data.Value.Split(new char[] { ' ' });
                if (values.Length != 4)
                {
                    softwareVersionLabel.Text = "";
                    wes7VersionLabel.Text = "";
                    firmwareVersionLabel.Text = "";
                    return;
                }
                softwareVersionLabel.Text = values[0];
                wes7VersionLabel.Text = values[1];
                firmwareVersionLabel.Text = values[2];
            }

            public void SendValue(ConfigurationService service)
            {
                if (Changed)
                {
                    service.SetConfiguration(data.Path, this.SelectedValue);
                    changed = false;
                }
            }

            /// <summary>
            /// Joins the three label texts with spaces. The result has three fields, not the four
            /// that Revert expects.
            /// </summary>
            private String SelectedValue
            {
                get
                {
                    return $"{softwareVersionLabel.Text} {wes7VersionLabel.Text} {firmwareVersionLabel.Text}";
                }
            }
        }

        /// <summary>
        /// A GroupBox showing the SDI capture device and a format drop-down. Both children are
        /// registered with the parent under their own paths, so the format list is filled by
        /// ConfigurationComboBox from its own record. The group's own Data setter builds the list
        /// from the first word of each validation entry.
        /// </summary>
        internal class BDL320SignalFormSettingsControl : UserControl, ConfigurationControl
        {
            public event EventHandler NewItemSelected;

            private GroupBox groupBox1;

            private ConfigurationLabel sdi1CaptureDevice;
            private ConfigurationComboBox sdi1FormatComboBox;

            private ConfigurationData data;
            private bool changed;
            private string path;
            private string groupBoxName;

            private System.ComponentModel.IContainer components;

            public BDL320SignalFormSettingsControl(string groupName)
            {
                this.groupBoxName = groupName;
                InitializeComponent();
            }

            public void Show(bool show)
            {
                this.groupBox1.Visible = show;
            }

            public override string Text
            {
                get
                {
                    return groupBox1.Text;
                }
                set
                {
                    groupBox1.Text = value;
                }
            }

            /** If we were disposed of in the Designer, then clean up all our resources. */
            protected override void Dispose(bool disposing)
            {
                if (disposing)
                {
                    if (components != null)
                    {
                        components.Dispose();
                    }
                }
                base.Dispose(disposing);
            }

            /** Initialize the sub-controls that belong to withing this server tab using the Designer. */
            void InitializeComponent()
            {
                int i = 1;
                this.groupBox1 = new GroupBox();
                this.sdi1CaptureDevice = new ConfigurationLabel();
                this.sdi1FormatComboBox = new ConfigurationComboBox();
                Label sdi1FormatLabel = new Label();
                Label deviceLabel = new Label();
                TableLayoutPanel tableLayoutPanel = new TableLayoutPanel();
                tableLayoutPanel.SuspendLayout();
                this.SuspendLayout();
                this.groupBox1.SuspendLayout();
                // 
                // deviceLabel
                // 
                deviceLabel.Anchor = AnchorStyles.Right;
                deviceLabel.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                deviceLabel.Location = new System.Drawing.Point(12, 26);
                deviceLabel.Margin = new Padding(3, 0, 3, 0);
                deviceLabel.Name = "sdiDevice1Label";
                deviceLabel.Size = new System.Drawing.Size(110, 21);
                deviceLabel.TabIndex = i++;
                deviceLabel.Text = "SDI Device";
                deviceLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
                deviceLabel.Visible = true;
                // 
                // sdi1CaptureDeviceValueLabel
                // 
                this.sdi1CaptureDevice.Anchor = AnchorStyles.Left;
                this.sdi1CaptureDevice.Location = new System.Drawing.Point(128, 144);
                this.sdi1CaptureDevice.Name = "sdi1CaptureDevice";
                this.sdi1CaptureDevice.Path = null;
                this.sdi1CaptureDevice.Size = new System.Drawing.Size(120, 20);
                this.sdi1CaptureDevice.TabIndex = i++;
                this.sdi1CaptureDevice.Text = "1000MB";
                this.sdi1CaptureDevice.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                // 
                // sdi1FormatLabel
                // 
                sdi1FormatLabel.Anchor = AnchorStyles.Right;
                sdi1FormatLabel.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                sdi1FormatLabel.Location = new System.Drawing.Point(12, 26);
                sdi1FormatLabel.Margin = new Padding(3, 0, 3, 0);
                sdi1FormatLabel.Name = "sdiFormat1Label";
                sdi1FormatLabel.Size = new System.Drawing.Size(110, 21);
                sdi1FormatLabel.TabIndex = i++;
                sdi1FormatLabel.Text = "SDI Format";
                sdi1FormatLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
                sdi1FormatLabel.Visible = true;
                // 
                // sdi1FormatComboBox
                // 
                this.sdi1FormatComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
                this.sdi1FormatComboBox.Anchor = AnchorStyles.Left;
                this.sdi1FormatComboBox.Name = "sdi1FormatComboBox";
                this.sdi1FormatComboBox.Path = null;
                this.sdi1FormatComboBox.Size = new System.Drawing.Size(130, 21);
                this.sdi1FormatComboBox.TabIndex = i++;
                this.sdi1FormatComboBox.Visible = true;
                // 
                // tableLayoutPanel
                // 
                tableLayoutPanel.ColumnCount = 2;
                tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 40F));
                tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 60F));
                tableLayoutPanel.RowCount = 2;
                tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
                tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
                tableLayoutPanel.Controls.Add(deviceLabel, 0, 0);
                tableLayoutPanel.Controls.Add(this.sdi1CaptureDevice, 1, 0);
                tableLayoutPanel.Controls.Add(sdi1FormatLabel, 0, 1);
                tableLayoutPanel.Controls.Add(this.sdi1FormatComboBox, 1, 1);
                tableLayoutPanel.Location = new Point(5, 18);
                tableLayoutPanel.Name = "tableLayoutPanel1";
                tableLayoutPanel.Size = new Size(250, 46);
                tableLayoutPanel.TabIndex = i++;
                tableLayoutPanel.Visible = true;
                // 
                // groupBox1
                // 
                this.groupBox1.Controls.Add(tableLayoutPanel);
                this.groupBox1.Location = new System.Drawing.Point(0, 81);
                this.groupBox1.Name = "groupBox1";
                this.groupBox1.Size = new System.Drawing.Size(260, 78);
                this.groupBox1.TabIndex = i++;
                this.groupBox1.TabStop = false;
                this.groupBox1.Text = groupBoxName;
                this.groupBox1.Visible = true;
                // 
                // BDL320SignalFormSettingsControl
                // 
                this.Controls.Add(this.groupBox1);
                this.Name = "BDL320HDSignalFormatSettingsControl";
                this.groupBox1.ResumeLayout();
                tableLayoutPanel.ResumeLayout();
                this.ResumeLayout();
            }

            /// <summary>
            /// The capture device label is display-only, and the format combo box is editable and
            /// sent to Menu\HDSDIVideoFormat.
            /// </summary>
            public void InitializeConfigurationControls(ConfigurationContentControl ccc)
            {
                ccc.AddBDL320ControlLabel(this.sdi1CaptureDevice, @"Hardware\VideoCaptureCard");
                ccc.AddBDL320ControlComboBox(this.sdi1FormatComboBox, @"Menu\HDSDIVideoFormat");
            }

            void DropDownListSelectionChangeCommitted(Object sender, EventArgs e)
            {
                changed = true;
                if (NewItemSelected != null)
                {
                    NewItemSelected(this, new EventArgs());
                }
            }

            public GroupBox GetGroupBox()
            {
                return (groupBox1);
            }

            public bool Owns(ConfigurationData dataToCheck)
            {
                return (0 == path.CompareTo(dataToCheck.Path));
            }

            /// <summary>
            /// Rebuilds the format list from the record's ValidationData and then selects the
            /// current value through Revert. Needs a record whose ValidationData is not null.
            /// </summary>
            public ConfigurationData Data
            {
                set
                {
                    this.Enabled = true;
                    data = value;

                    // The list is cleared first, so repeated refreshes do not pile up duplicates.
                    sdi1FormatComboBox.Items.Clear();
                    string[] validationValues = data.ValidationData.Split(new char[] { ',' });
                    foreach (string validationValue in validationValues)
                    {
                        if (!String.IsNullOrEmpty(validationValue))
                        {
                            // The Enumeration token marks the list type and is not a choice.
                            if (validationValue.CompareTo("Enumeration") != 0)
                            {
                                // Only the first space-separated word of each entry is kept. For
                                // example, "Enumeration,A x,A y,B z" gives the choices A and B.
                                string[] splitValue = validationValue.Split(new char[] { ' ' });
                                // Entries that share a first word collapse into one choice.
                                if (!sdi1FormatComboBox.Items.Contains(splitValue[0]))
                                {
                                    sdi1FormatComboBox.Items.Add(splitValue[0]);
                                }
                            }
                        }
                    }
                    // Selects the current value in the list that was just built.
                    Revert();
                }
            }

            public string Path
            {
                get
                {
                    return path;
                }
                set
                {
                    path = value;
                }
            }

            public bool Valid
            {
                get
                {
                    if (data != null && Changed)
                    {
                        string[] validationValues = data.ValidationData.Split(new char[] { ',' });
                        string selectedValue = this.SelectedValue;

                        foreach (string value in validationValues)
                        {
                            if (value.CompareTo(selectedValue) == 0)
                            {
                                return true;
                            }
                        }
                        // The value wasn't found.
                        return false;
                    }
                    // We don't have validation data, so we must be valid.
                    return true;
                }
            }

            public string ErrorMessage
            {
                get
                {
                    return this.data.ValidationDataDescription;
                }
            }

            public bool Changed
            {
                get
                {
                    return changed;
                }
            }

            /// <summary>
            /// Selects the format that begins the record's value when the value has four
            /// space-separated fields, and the first item otherwise.
            /// </summary>
            public void Revert()
            {
                changed = false;
                if (data == null)
                {
                    return;
                }

                if (data.Value == null)
                {
                    return;
                }

                string[] values = data.Value.Split(new char[] { ' ' });
                if (values.Length != 4)
                {
                    sdi1FormatComboBox.SelectedIndex = 0;
                    return;
                }
                // FindString returns the first item beginning with the text, or -1, which leaves
                // nothing selected.
                sdi1FormatComboBox.SelectedIndex = sdi1FormatComboBox.FindString(values[0]);
            }

            public void SendValue(ConfigurationService service)
            {
                if (Changed)
                {
                    service.SetConfiguration(data.Path, this.SelectedValue);
                    changed = false;
                }
            }

            /// <summary>
            /// The committed text of the format box is what gets validated and sent.
            /// </summary>
            private String SelectedValue
            {
                get
                {
                    return $"{sdi1FormatComboBox.Text}";
                }
            }
        }

        /// <summary>
        /// A GroupBox holding the video self-test selector and a media file box. The selector's
        /// fixed items are Off, User, 1 and 2. Both children are registered with the parent, and
        /// the selector's self-test and pattern paths are handled by VideoTestPatternComboBox.
        /// </summary>
        internal class BDL320DisplayConnectorsControl : UserControl, ConfigurationControl
        {
            public event EventHandler NewItemSelected;

            public GroupBox groupBox1;

            private VideoTestPatternComboBox videoSelftestDropDownList;
            private ConfigurationTextBox videoSelftestFileTextBox;


            private ConfigurationData data;
            private bool changed;
            private string path;
            private string groupBoxName;

            private System.ComponentModel.IContainer components;

            /// <summary>
            /// The group name also suffixes the child control names, so two instances get distinct
            /// names.
            /// </summary>
            public BDL320DisplayConnectorsControl(string groupName)
            {
                this.groupBoxName = groupName;
                InitializeComponent();
            }

            /// <summary>
            /// Hides or shows only the GroupBox that sits in the parent's layout.
            /// </summary>
            public void Show(bool show)
            {
                this.groupBox1.Visible = show;
            }

            public void ShowParameters(bool show)
            {
            }

            /** If we were disposed of in the Designer, then clean up all our resources. */
            protected override void Dispose(bool disposing)
            {
                if (disposing)
                {
                    if (components != null)
                    {
                        components.Dispose();
                    }
                }
                base.Dispose(disposing);
            }

            /** Initialize the sub-controls that belong to withing this server tab using the Designer. */
            void InitializeComponent()
            {
                int i = 1;

                Label videoSelftestLabel = new Label();
                Label videoSelftestFileLabel = new Label();
                this.videoSelftestDropDownList = new VideoTestPatternComboBox();
                this.videoSelftestFileTextBox = new ConfigurationTextBox();

                TableLayoutPanel tableLayoutPanel = new TableLayoutPanel();

                this.groupBox1 = new GroupBox();

                tableLayoutPanel.SuspendLayout();
                this.groupBox1.SuspendLayout();
                this.SuspendLayout();

                videoSelftestLabel.Anchor = AnchorStyles.None;
                videoSelftestLabel.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                videoSelftestLabel.Location = new System.Drawing.Point(12, 70);
                videoSelftestLabel.Margin = new Padding(3, 0, 3, 0);
                videoSelftestLabel.Name = "videoSelftestLabel";
                videoSelftestLabel.Size = new System.Drawing.Size(96, 21);
                videoSelftestLabel.TabIndex = i++;
                videoSelftestLabel.Text = "Video Selftest";
                videoSelftestLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
                videoSelftestLabel.Visible = true;
                // 
                // videoSelftestDropDownList
                // 
                this.videoSelftestDropDownList.DropDownStyle = ComboBoxStyle.DropDownList;
                this.videoSelftestDropDownList.FormattingEnabled = true;
                this.videoSelftestDropDownList.Items.AddRange(new object[] { "Off", "User", "1", "2" });
                this.videoSelftestDropDownList.Location = new System.Drawing.Point(128, 69);
                this.videoSelftestDropDownList.Name = "videoSelftestDropDownList" + groupBoxName;
                this.videoSelftestDropDownList.Size = new System.Drawing.Size(56, 21);
                this.videoSelftestDropDownList.SelectionChangeCommitted += new EventHandler(this.DropDownListSelectionChangeCommitted);
                this.videoSelftestDropDownList.TabIndex = i++;
                this.videoSelftestDropDownList.Visible = true;
                // 
                // videoSelftestFileLabel
                // 
                videoSelftestFileLabel.Anchor = AnchorStyles.None;
                videoSelftestFileLabel.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                videoSelftestFileLabel.Location = new System.Drawing.Point(12, 117);
                videoSelftestFileLabel.Margin = new Padding(3, 0, 3, 0);
                videoSelftestFileLabel.Name = "videoSelftestFileLabel";
                videoSelftestFileLabel.Size = new System.Drawing.Size(96, 21);
                videoSelftestFileLabel.TabIndex = i++;
                videoSelftestFileLabel.Text = "Media File";
                videoSelftestFileLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
                videoSelftestFileLabel.Visible = true;
                // 
                // videoSelftestFileTextBox
                // 
                this.videoSelftestFileTextBox.Location = new System.Drawing.Point(128, 113);
                this.videoSelftestFileTextBox.Name = "videoSelftestFileTextBox" + groupBoxName;
                this.videoSelftestFileTextBox.Path = null;
                this.videoSelftestFileTextBox.Size = new System.Drawing.Size(56, 21);
                this.videoSelftestFileTextBox.TabIndex = i++;
                this.videoSelftestFileTextBox.Visible = true;
                // 
                // tableLayoutPanel1
                // 
                tableLayoutPanel.ColumnCount = 2;
                tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 40F));
                tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 60F));
                tableLayoutPanel.RowCount = 2;
                tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
                tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
                tableLayoutPanel.Controls.Add(videoSelftestLabel, 0, 0);
                tableLayoutPanel.Controls.Add(this.videoSelftestDropDownList, 1, 0);
                tableLayoutPanel.Controls.Add(videoSelftestFileLabel, 0, 1);
                tableLayoutPanel.Controls.Add(this.videoSelftestFileTextBox, 1, 1);
                tableLayoutPanel.Location = new Point(5, 18);
                tableLayoutPanel.Name = "tableLayoutPanel1";
                tableLayoutPanel.Size = new Size(250, 50);
                tableLayoutPanel.TabIndex = i++;
                tableLayoutPanel.Visible = true;
                // 
                // groupBox1
                // 
                this.groupBox1.Controls.Add(tableLayoutPanel);
                this.groupBox1.Location = new System.Drawing.Point(0, 0);
                this.groupBox1.Name = "groupBox1";
                this.groupBox1.Size = new System.Drawing.Size(260, 78);
                this.groupBox1.TabIndex = 0;
                this.groupBox1.TabStop = false;
                this.groupBox1.Text = groupBoxName;
                // 
                // BDL320DisplayConnectorsControl
                // 
                this.Controls.Add(this.groupBox1);
                this.Name = "BDL320DisplayConnectorsControl";
                this.groupBox1.ResumeLayout(false);
                tableLayoutPanel.ResumeLayout(false);
                tableLayoutPanel.PerformLayout();
                this.ResumeLayout(false);
            }

            public GroupBox GetGroupBox()
            {
                return groupBox1;
            }

            /// <summary>
            /// The selector is registered with two paths, Menu\SelfTestVideo for on/off and
            /// Menu\SelfTestVideoPattern for the pattern, and the file box with
            /// Menu\SelfTestVideoFile.
            /// </summary>
            public void InitializeConfigurationControls(ConfigurationContentControl ccc)
            {
                ccc.AddBDL320ControlVideoTestComboBox(videoSelftestDropDownList, @"Menu\SelfTestVideo", @"Menu\SelfTestVideoPattern");
                ccc.AddBDL320ControlTextBox(this.videoSelftestFileTextBox, @"Menu\SelfTestVideoFile");
            }

            /// <summary>
            /// Also hooked in InitializeComponent to the selector's commit event, so a user choice
            /// marks this group as changed as well.
            /// </summary>
            public void DropDownListSelectionChangeCommitted(Object sender, EventArgs e)
            {
                changed = true;
                if (NewItemSelected != null)
                {
                    NewItemSelected(this, new EventArgs());
                }
            }


            /// <summary>
            /// Exact, case-sensitive comparison; path must be set first.
            /// </summary>
            public bool Owns(ConfigurationData dataToCheck)
            {
                return (0 == path.CompareTo(dataToCheck.Path));
            }


            /// <summary>
            /// Stores the record and clears the changed flag; it does not alter the selector or the
            /// file box.
            /// </summary>
            public ConfigurationData Data
            {
                set
                {
                    this.Enabled = true;
                    data = value;
                    Revert();
                }
            }

            public string Path
            {
                get
                {
                    return path;
                }
                set
                {
                    path = value;
                }
            }

            /// <summary>
            /// When edited, SelectedValue must equal one comma-separated ValidationData entry;
            /// otherwise it is always valid.
            /// </summary>
            public bool Valid
            {
                get
                {
                    if (data != null && Changed)
                    {
                        string[] validationValues = data.ValidationData.Split(new char[] { ',' });
                        string selectedValue = this.SelectedValue;

                        foreach (string value in validationValues)
                        {
                            if (value.CompareTo(selectedValue) == 0)
                            {
                                return true;
                            }
                        }
                        // The value wasn't found.
                        return false;
                    }
                    // We don't have validation data, so we must be valid.
                    return true;
                }
            }

            public string ErrorMessage
            {
                get
                {
                    return this.data.ValidationDataDescription;
                }
            }

            public bool Changed
            {
                get
                {
                    return changed;
                }
            }

            /// <summary>
            /// Only clears the flag; the children keep whatever they show.
            /// </summary>
            public void Revert()
            {
                changed = false;
            }

            /// <summary>
            /// Sends SelectedValue to the record's path once, then clears the flag.
            /// </summary>
            public void SendValue(ConfigurationService service)
            {
                if (Changed)
                {
                    service.SetConfiguration(data.Path, SelectedValue);
                    changed = false;
                }
            }


            public String SelectedValue
            {
                get
                {
                    return "";
                }
            }
        }

        /// <summary>
        /// A pair of drop-downs, resolution and refresh rate, that share one record.
        /// InitializeConfigurationControls registers the pair itself, not its children, and gives
        /// it a path that ends with the suffix. The value format is "resolution rate 32".
        /// </summary>
        internal class DisplayRateResSettingsControl : UserControl, ConfigurationControl
        {
            public event EventHandler NewItemSelected;

            public ConfigurationComboBox refreshRateDropDownList;
            public ConfigurationComboBox resolutionDropDownList;

            private ConfigurationData data;
            private bool changed;
            private string path;
            private string controlSuffix;

            private System.ComponentModel.IContainer components;

            /// <summary>
            /// The suffix is stored before InitializeComponent, which appends it to the control
            /// names.
            /// </summary>
            public DisplayRateResSettingsControl(string suffix)
            {
                this.controlSuffix = suffix;
                InitializeComponent();
            }

            /** If we were disposed of in the Designer, then clean up all our resources. */
            protected override void Dispose(bool disposing)
            {
                if (disposing)
                {
                    if (components != null)
                    {
                        components.Dispose();
                    }
                }
                base.Dispose(disposing);
            }

            /** Initialize the sub-controls that belong to withing this server tab using the Designer. */
            void InitializeComponent()
            {
                this.refreshRateDropDownList = new ConfigurationComboBox();
                this.resolutionDropDownList = new ConfigurationComboBox();
                this.SuspendLayout();
                // 
                // refreshRateDropDownList
                // 
                this.refreshRateDropDownList.Anchor = AnchorStyles.None;
                this.refreshRateDropDownList.DropDownStyle = ComboBoxStyle.DropDownList;
                this.refreshRateDropDownList.FormattingEnabled = true;
                this.refreshRateDropDownList.Location = new System.Drawing.Point(0, 0);
                this.refreshRateDropDownList.Name = "refreshRateDropDownList" + this.controlSuffix;
                this.refreshRateDropDownList.Size = new System.Drawing.Size(144, 21);
                this.refreshRateDropDownList.SelectionChangeCommitted += new EventHandler(this.DropDownListSelectionChangeCommitted);
                this.refreshRateDropDownList.TabIndex = 42;
                // 
                // resolutionDropDownList
                // 
                this.resolutionDropDownList.Anchor = AnchorStyles.None;
                this.resolutionDropDownList.DropDownStyle = ComboBoxStyle.DropDownList;
                this.resolutionDropDownList.FormattingEnabled = true;
                this.resolutionDropDownList.Location = new System.Drawing.Point(0, 0);
                this.resolutionDropDownList.Name = "resolutionDropDownList" + this.controlSuffix;
                this.resolutionDropDownList.Size = new System.Drawing.Size(144, 21);
                this.resolutionDropDownList.SelectionChangeCommitted += new EventHandler(this.DropDownListSelectionChangeCommitted);
                this.resolutionDropDownList.TabIndex = 41;
                // 
                // DisplayRateResSettingsControl
                // 
                this.Controls.Add(this.refreshRateDropDownList);
                this.Controls.Add(this.resolutionDropDownList);
                this.Name = "DisplayRateResSettingsControl" + this.controlSuffix;
                this.ResumeLayout(false);
            }

            /// <summary>
            /// Unlike the other groups, this one registers itself in the list the caller passes in
            /// and hooks its own NewItemSelected event to the parent's EnableButtons.
            /// </summary>
            public void InitializeConfigurationControls(ConfigurationContentControl ccc, List<ConfigurationControl> hdConfigControls, string stringSuffix)
            {
                // For example, a suffix of 2 gives the path Hardware\DisplayParameters2.
                Path = @"Hardware\DisplayParameters" + stringSuffix;
                // Either drop-down's committed change raises NewItemSelected, which enables Apply
                // and Cancel.
                this.NewItemSelected += ccc.EnableButtons;
                hdConfigControls.Add(this);
            }

            void DropDownListSelectionChangeCommitted(Object sender, EventArgs e)
            {
                changed = true;
                if (NewItemSelected != null)
                {
                    NewItemSelected(this, new EventArgs());
                }
            }


            public bool Owns(ConfigurationData dataToCheck)
            {
                return (0 == path.CompareTo(dataToCheck.Path));
            }

            /// <summary>
            /// Rebuilds both lists from ValidationData and then selects the current value. Each
            /// entry must have at least three space-separated words, because the third word is read
            /// directly.
            /// </summary>
            public ConfigurationData Data
            {
                set
                {
                    this.Enabled = true;
                    data = value;
                    refreshRateDropDownList.Items.Clear();
                    resolutionDropDownList.Items.Clear();
                    // For example, "Enumeration,1920x1080 60 32,1280x720 60 32,1920x1080 50 16"
                    // yields the resolutions 1920x1080 and 1280x720 and the rate 60; the last
                    // entry is skipped because its third word is 16.
                    string[] validationValues = data.ValidationData.Split(new char[] { ',' });
                    foreach (string validationValue in validationValues)
                    {
                        if (!String.IsNullOrEmpty(validationValue))
                        {
                            if (validationValue.CompareTo("Enumeration") != 0)
                            {
                                string[] splitValue = validationValue.Split(new char[] { ' ' });
                                // Only entries whose third word is exactly 32 contribute choices.
                                if (splitValue[2].Equals("32"))
                                {
                                    if (!resolutionDropDownList.Items.Contains(splitValue[0]))
                                    {
                                        resolutionDropDownList.Items.Add(splitValue[0]);
                                    }
                                    if (!refreshRateDropDownList.Items.Contains(splitValue[1]))
                                    {
                                        refreshRateDropDownList.Items.Add(splitValue[1]);
                                    }
                                }
                            }
                        }
                    }
                    Revert();
                }
            }

            public string Path
            {
                get
                {
                    return path;
                }
                set
                {
                    path = value;
                }
            }

            public bool Valid
            {
                get
                {
                    if (data != null && Changed)
                    {
                        string[] validationValues = data.ValidationData.Split(new char[] { ',' });
                        string selectedValue = this.SelectedValue;

                        foreach (string value in validationValues)
                        {
                            if (value.CompareTo(selectedValue) == 0)
                            {
                                return true;
                            }
                        }
                        // The value wasn't found.
                        return false;
                    }
                    // We don't have validation data, so we must be valid.
                    return true;
                }
            }

            public string ErrorMessage
            {
                get
                {
                    return this.data.ValidationDataDescription;
                }
            }

            public bool Changed
            {
                get
                {
                    return changed;
                }
            }

            public void Revert()
            {
                changed = false;
                if (data == null)
                {
                    return;
                }

                if (data.Value == null)
                {
                    return;
                }

                // The value must have three space-separated fields: resolution, rate and a third
                // field that is not shown. With any other count, both lists select their first
                // item.
                string[] values = data.Value.Split(new char[] { ' ' });
                if (values.Length != 3)
                {
                    resolutionDropDownList.SelectedIndex = 0;
                    refreshRateDropDownList.SelectedIndex = 0;
                    return;
                }
                // FindString is a prefix match, so a stored rate of 6 would select the first item
                // beginning with 6.
                resolutionDropDownList.SelectedIndex = resolutionDropDownList.FindString(values[0]);
                refreshRateDropDownList.SelectedIndex = refreshRateDropDownList.FindString(values[1]);
            }

            public void SendValue(ConfigurationService service)
            {
                if (Changed)
                {
                    service.SetConfiguration(data.Path, this.SelectedValue);
                    changed = false;
                }
            }

            /// <summary>
            /// The getter always appends 32 as the third field. For example, 1280x720 and 60 give
            /// "1280x720 60 32", which must match an entry exactly for Valid to pass.
            /// </summary>
            public String SelectedValue
            {
                get
                {
                    return $"{resolutionDropDownList.Text} {refreshRateDropDownList.Text} 32";
                }
                set
                {
                    // The setter ignores a value that does not split into exactly three fields.
                    string[] values = value.Split(new char[] { ' ' });
                    if (values.Length == 3)
                    {
                        resolutionDropDownList.Text = values[0];
                        refreshRateDropDownList.Text = values[1];
                    }
                }
            }
        }

        /// <summary>
        /// Three drop-downs, resolution, refresh rate and colour, that share one record. The value
        /// format is "resolution rate colour", and each list is filled from the matching word of
        /// the validation entries.
        /// </summary>
        internal class DisplaySettingsControl : UserControl, ConfigurationControl
        {
            public event EventHandler NewItemSelected;

            private GroupBox groupBox1;
            private ComboBox refreshRateDropDownList;
            private ComboBox resolutionDropDownList;
            private ComboBox colorDropDownList;

            private ConfigurationData data;
            private bool changed;
            private string path;

            private System.ComponentModel.IContainer components;


            public DisplaySettingsControl()
            {
                InitializeComponent();
            }


            public override string Text
            {
                get
                {
                    return groupBox1.Text;
                }
                set
                {
                    groupBox1.Text = value;
                }
            }

            /** If we were disposed of in the Designer, then clean up all our resources. */
            protected override void Dispose(bool disposing)
            {
                if (disposing)
                {
                    if (components != null)
                    {
                        components.Dispose();
                    }
                }
                base.Dispose(disposing);
            }

            /** Initialize the sub-controls that belong to withing this server tab using the Designer. */
            void InitializeComponent()
            {
                this.groupBox1 = new GroupBox();
                this.refreshRateDropDownList = new ComboBox();
                this.resolutionDropDownList = new ComboBox();
                this.colorDropDownList = new ComboBox();
                Label colorLabel = new Label();
                Label refreshRateLabel = new Label();
                Label resLabel = new Label();
                TableLayoutPanel tableLayoutPanel = new TableLayoutPanel();
                groupBox1.SuspendLayout();
                tableLayoutPanel.SuspendLayout();
                this.SuspendLayout();
                // 
                // colorLabel
                // 
                colorLabel.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
                colorLabel.AutoSize = true;
                colorLabel.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                colorLabel.Location = new System.Drawing.Point(53, 126);
                colorLabel.Margin = new Padding(3, 0, 3, 6);
                colorLabel.Name = "colorLabel";
                colorLabel.Size = new System.Drawing.Size(36, 13);
                colorLabel.TabIndex = 39;
                colorLabel.Text = "Color";
                colorLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
                // 
                // refreshRateLabel
                // 
                refreshRateLabel.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
                refreshRateLabel.AutoSize = true;
                refreshRateLabel.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                refreshRateLabel.Location = new System.Drawing.Point(7, 84);
                refreshRateLabel.Margin = new Padding(3, 0, 3, 6);
                refreshRateLabel.Name = "refreshRateLabel";
                refreshRateLabel.Size = new System.Drawing.Size(82, 13);
                refreshRateLabel.TabIndex = 38;
                refreshRateLabel.Text = "Refresh Rate";
                refreshRateLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
                // 
                // resLabel
                // 
                resLabel.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
                resLabel.AutoSize = true;
                resLabel.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                resLabel.Location = new System.Drawing.Point(22, 35);
                resLabel.Margin = new Padding(3, 0, 3, 6);
                resLabel.Name = "resolutionLabel";
                resLabel.Size = new System.Drawing.Size(67, 22);
                resLabel.TabIndex = 37;
                resLabel.Text = "Resolution";
                resLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
                // 
                // groupBox1
                // 
                groupBox1.Controls.Add(tableLayoutPanel);
                groupBox1.Location = new System.Drawing.Point(0, 0);
                groupBox1.Name = "groupBox1";
                groupBox1.Size = new System.Drawing.Size(260, 166);
                groupBox1.TabIndex = 0;
                groupBox1.TabStop = false;
                groupBox1.Text = "groupBox1";
                // 
                // tableLayoutPanel
                // 
                tableLayoutPanel.ColumnCount = 2;
                tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 38F));
                tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 62F));
                tableLayoutPanel.Controls.Add(resLabel, 0, 0);
                tableLayoutPanel.Controls.Add(this.resolutionDropDownList, 1, 0);
                tableLayoutPanel.Controls.Add(refreshRateLabel, 0, 1);
                tableLayoutPanel.Controls.Add(this.refreshRateDropDownList, 1, 1);
                tableLayoutPanel.Controls.Add(colorLabel, 0, 2);
                tableLayoutPanel.Controls.Add(this.colorDropDownList, 1, 2);
                tableLayoutPanel.Location = new Point(7, 15);
                tableLayoutPanel.Name = "tableLayoutPanel1";
                tableLayoutPanel.RowCount = 3;
                tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 25F));
                tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 25F));
                tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 25F));
                tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 25F));
                tableLayoutPanel.Size = new Size(247, 120);
                tableLayoutPanel.TabIndex = 43;
                // 
                // refreshRateDropDownList
                // 
                this.refreshRateDropDownList.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
                this.refreshRateDropDownList.DropDownStyle = ComboBoxStyle.DropDownList;
                this.refreshRateDropDownList.FormattingEnabled = true;
                this.refreshRateDropDownList.Location = new System.Drawing.Point(95, 59);
                this.refreshRateDropDownList.Name = "refreshRateDropDownList";
                this.refreshRateDropDownList.Size = new System.Drawing.Size(149, 21);
                this.refreshRateDropDownList.SelectionChangeCommitted += new EventHandler(this.DropDownListSelectionChangeCommitted);
                this.refreshRateDropDownList.TabIndex = 42;
                // 
                // resolutionDropDownList
                // 
                this.resolutionDropDownList.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
                this.resolutionDropDownList.DropDownStyle = ComboBoxStyle.DropDownList;
                this.resolutionDropDownList.FormattingEnabled = true;
                this.resolutionDropDownList.Location = new System.Drawing.Point(95, 18);
                this.resolutionDropDownList.Name = "resolutionDropDownList";
                this.resolutionDropDownList.Size = new System.Drawing.Size(149, 21);
                this.resolutionDropDownList.SelectionChangeCommitted += new EventHandler(this.DropDownListSelectionChangeCommitted);
                this.resolutionDropDownList.TabIndex = 41;
                // 
                // colorDropDownList
                // 
                this.colorDropDownList.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
                this.colorDropDownList.DropDownStyle = ComboBoxStyle.DropDownList;
                this.colorDropDownList.FormattingEnabled = true;
                this.colorDropDownList.Location = new System.Drawing.Point(95, 101);
                this.colorDropDownList.Name = "colorDropDownList";
                this.colorDropDownList.Size = new System.Drawing.Size(149, 21);
                this.colorDropDownList.SelectionChangeCommitted += new EventHandler(this.DropDownListSelectionChangeCommitted);
                this.colorDropDownList.TabIndex = 43;
                // 
                // DisplaySettingsControl
                // 
                this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
                this.AutoScaleMode = AutoScaleMode.Font;
                this.Controls.Add(this.groupBox1);
                this.Name = "DisplaySettingsControl";
                this.Size = new System.Drawing.Size(265, 171);
                groupBox1.ResumeLayout(false);
                tableLayoutPanel.ResumeLayout(false);
                tableLayoutPanel.PerformLayout();
                this.ResumeLayout(false);
            }

            void DropDownListSelectionChangeCommitted(Object sender, EventArgs e)
            {
                changed = true;
                if (NewItemSelected != null)
                {
                    NewItemSelected(this, new EventArgs());
                }
            }

            public bool Owns(ConfigurationData dataToCheck)
            {
                return (0 == path.CompareTo(dataToCheck.Path));
            }

            /// <summary>
            /// Rebuilds the three lists from ValidationData, then selects the current value through
            /// Revert. Each entry must have at least three space-separated words.
            /// </summary>
            public ConfigurationData Data
            {
                set
                {
                    this.Enabled = true;
                    data = value;
                    refreshRateDropDownList.Items.Clear();
                    resolutionDropDownList.Items.Clear();
                    colorDropDownList.Items.Clear();
                    string[] validationValues = data.ValidationData.Split(new char[] { ',' });
                    foreach (string validationValue in validationValues)
                    {
                        if (!String.IsNullOrEmpty(validationValue))
                        {
                            if (validationValue.CompareTo("Enumeration") != 0)
                            {
                                // For example, "A 60 32,B 60 16" gives resolutions A and B, the
                                // rate 60, and the colours 32 and 16; repeated words are added
                                // once.
                                string[] splitValue = validationValue.Split(new char[] { ' ' });
                                if (!resolutionDropDownList.Items.Contains(splitValue[0]))
                                {
                                    resolutionDropDownList.Items.Add(splitValue[0]);
                                }
                                if (!refreshRateDropDownList.Items.Contains(splitValue[1]))
                                {
                                    refreshRateDropDownList.Items.Add(splitValue[1]);
                                }
                                if (!colorDropDownList.Items.Contains(splitValue[2]))
                                {
                                    colorDropDownList.Items.Add(splitValue[2]);
                                }
                            }
                        }
                    }
                    Revert();
                }
            }

            public string Path
            {
                get
                {
                    return path;
                }
                set
                {
                    path = value;
                }
            }

            public bool Valid
            {
                get
                {
                    if (data != null && Changed)
                    {
                        string[] validationValues = data.ValidationData.Split(new char[] { ',' });
                        string selectedValue = this.SelectedValue;

                        foreach (string value in validationValues)
                        {
                            if (value.CompareTo(selectedValue) == 0)
                            {
                                return true;
                            }
                        }
                        // The value wasn't found.
                        return false;
                    }
                    // We don't have validation data, so we must be valid.
                    return true;
                }
            }

            public string ErrorMessage
            {
                get
                {
                    return this.data.ValidationDataDescription;
                }
            }

            public bool Changed
            {
                get
                {
                    return changed;
                }
            }

            public void Revert()
            {
                changed = false;
                if (data == null)
                {
                    return;
                }

                if (data.Value == null)
                {
                    return;
                }

                string[] values = data.Value.Split(new char[] { ' ' });
                // Expects exactly three fields; with any other count all three lists select their
                // first item.
                if (values.Length != 3)
                {
                    resolutionDropDownList.SelectedIndex = 0;
                    refreshRateDropDownList.SelectedIndex = 0;
                    colorDropDownList.SelectedIndex = 0;
                    return;
                }
                resolutionDropDownList.SelectedIndex = resolutionDropDownList.FindString(values[0]);
                refreshRateDropDownList.SelectedIndex = refreshRateDropDownList.FindString(values[1]);
                colorDropDownList.SelectedIndex = colorDropDownList.FindString(values[2]);
            }

            public void SendValue(ConfigurationService service)
            {
                if (Changed)
                {
                    service.SetConfiguration(data.Path, this.SelectedValue);
                    changed = false;
                }
            }

            /// <summary>
            /// The joined texts must equal one whole validation entry for Valid to pass.
            /// </summary>
            private String SelectedValue
            {
                get
                {
                    return ($"{resolutionDropDownList.Text} {refreshRateDropDownList.Text} {colorDropDownList.Text}");
                }
            }
        }

        /// <summary>
        /// A text box bound to one configuration path. It keeps the loaded record, marks itself
        /// changed whenever its text differs from the record value, turns red while a
        /// regular-expression rule fails, and writes its text back on send.
        /// </summary>
        internal class ConfigurationTextBox : TextBox, ConfigurationControl
        {
            ConfigurationData data;
            string path;
            /// <summary>
            /// Filled by Valid when a rule fails and cleared by each read of ErrorMessage.
            /// </summary>
            string errorMessage;
            private bool changed;

            public bool Owns(ConfigurationData dataToCheck)
            {
                // Uses the Path property; the path must be set before any record arrives.
                return (0 == Path.CompareTo(dataToCheck.Path));
            }

            /// <summary>
            /// Stores the record and puts its value into the text box through Revert.
            /// </summary>
            public ConfigurationData Data
            {
                set
                {
                    this.Enabled = true;
                    data = value;

                    Revert();
                }
            }

            public string Path
            {
                get
                {
                    return path;
                }
                set
                {
                    path = value;
                }
            }

            /// <summary>
            /// Checks the text only when ValidationData has the form "Regex,pattern". Everything
            /// after the first comma is the pattern, so the pattern may itself contain commas. For
            /// example, "Regex,^[0-9]+$" rejects "12a" and stores an error message.
            /// </summary>
            public bool Valid
            {
                get
                {
                    bool retval = true;
                    if (data != null)
                    {
                        // Without a comma there is no pattern, and the text counts as valid.
                        int commaIndex = data.ValidationData.IndexOf(',');
                        if (commaIndex >= 0)
                        {
                            String regex = data.ValidationData.Substring(commaIndex + 1);

                            // Only ValidationData that begins with the word Regex is treated as a
                            // pattern; other kinds leave the text valid.
                            if (data.ValidationData.StartsWith("Regex") &&
                                regex.Length > 0)
                            {
                                // Match succeeds if the pattern is found anywhere in the text
                                // unless it is anchored, so "[0-9]" alone accepts "a1b".
                                if (!Regex.Match(this.Text, regex).Success)
                                {
                                    // Evaluating Valid changes state: it stores the message that
                                    // the next ErrorMessage read returns.
                                    errorMessage = $"Invalid. \n\r\n\r{data.ValidationDataDescription}";
                                    retval = false;
                                }
                            }
                        }
                    }
                    return (retval);
                }
            }

            /// <summary>
            /// Returns the stored message once and then clears it, so a second read returns an
            /// empty string.
            /// </summary>
            public string ErrorMessage
            {
                get
                {
                    string retval = errorMessage;
                    errorMessage = "";
                    return retval;
                }
            }

            public bool Changed
            {
                get
                {
                    return (changed);
                }
            }

            /// <summary>
            /// Restoring the record value fires OnTextChanged, which sees matching text and clears
            /// the red colour and the changed flag.
            /// </summary>
            public void Revert()
            {
                if (data != null)
                {
                    this.Text = data.Value;
                }
                changed = false;
            }

            /// <summary>
            /// Sends the text and adopts it as the new record value, so later comparisons in
            /// OnTextChanged treat it as unchanged.
            /// </summary>
            public void SendValue(ConfigurationService service)
            {
                if (Changed)
                {
                    service.SetConfiguration(data.Path, this.Text);
                    data.Value = this.Text;
                    changed = false;
                }
            }

            /// <summary>
            /// Runs on every text change. When the text differs from the record value, it recolours
            /// by validity, marks the control changed and raises TextChanged, which reaches
            /// EnableButtons. Typing the original value back clears the flag and does not raise the
            /// event.
            /// </summary>
            protected override void OnTextChanged(EventArgs e)
            {
              // With no record loaded, every change takes the else branch and is never marked as
              // changed.
              if (data != null && this.Text.CompareTo(data.Value) != 0)
              {
                if (!Valid)
                {
                  this.ForeColor = Color.Red;
                }
                else
                {
                  this.ForeColor = Color.Black;
                }

                changed = true;

                // The base call raises TextChanged only in this branch, so listeners hear about
                // real edits only.
                base.OnTextChanged(e);
              }
              else
              {
                // Black again whenever the text matches the record, even if it was red a moment
                // earlier.
                this.ForeColor = Color.Black;

                changed = false;
              }
            }
        }

        /// <summary>
        /// A drop-down bound to one configuration path. Its choices come from the record's
        /// comma-separated ValidationData, and a user commit marks it changed; it always reports
        /// valid because only listed choices can be picked.
        /// </summary>
        internal class ConfigurationComboBox : ComboBox, ConfigurationControl
        {
            ConfigurationData data;
            string path;
            private bool changed;

            public bool Owns(ConfigurationData dataToCheck)
            {
                return (0 == path.CompareTo(dataToCheck.Path));
            }

            public ConfigurationData Data
            {
                get
                {
                    return data;
                }
                // Needs a record whose ValidationData is not null. Rebuilds the choices and then
                // selects the stored value.
                set
                {
                    this.Enabled = true;
                    data = value;
                    this.Items.Clear();
                    // For example, "Enumeration,Low,High" gives the choices Low and High.
                    string[] validationValues = data.ValidationData.Split(new char[] { ',' });
                    foreach (string validationValue in validationValues)
                    {
                        // Every other entry is added as given, including empty entries produced by
                        // a trailing comma.
                        if (validationValue.CompareTo("Enumeration") != 0)
                        {
                            this.Items.Add(validationValue);
                        }
                    }
                    Revert();
                }
            }

            public string Path
            {
                get
                {
                    return path;
                }
                set
                {
                    path = value;
                }
            }

            public bool Valid
            {
                get
                {
                    return true;
                }
            }

            public void ShowControl(bool show)
            {
                this.Visible = show;
            }

            public string ErrorMessage
            {
                get
                {
                    return string.Empty;
                }
            }

            public bool Changed
            {
                get
                {
                    return (changed);
                }
                set
                {
                    changed = value;
                }
            }

            /// <summary>
            /// Selecting from code does not raise SelectionChangeCommitted, so reverting neither
            /// marks the box changed nor enables the buttons.
            /// </summary>
            public void Revert()
            {
                if (data != null)
                {
                    // FindString gives the first item that begins with the value, or -1, which
                    // clears the selection.
                    this.SelectedIndex = FindString(data.Value);
                }
                changed = false;
            }

            /// <summary>
            /// Sends the committed text and keeps it as the record value for later reverts.
            /// </summary>
            public void SendValue(ConfigurationService service)
            {
                if (Changed)
                {
                    service.SetConfiguration(data.Path, this.Text);
                    data.Value = this.Text;
                    changed = false;
                }
            }

            /// <summary>
            /// The flag is set before the base call raises the event, so handlers such as
            /// EnableButtons already see the box as changed.
            /// </summary>
            protected override void OnSelectionChangeCommitted(EventArgs e)
            {
                changed = true;
                base.OnSelectionChangeCommitted(e);
            }
        }

        /// <summary>
        /// A read-only label bound to one path. It shows the record value as received, and it is
        /// never changed, invalid or sent.
        /// </summary>
        internal class ConfigurationLabel : Label, ConfigurationControl
        {
            String path;

            public bool Owns(ConfigurationData dataToCheck)
            {
                return (0 == path.CompareTo(dataToCheck.Path));
            }

            /// <summary>
            /// Needs a non-null record, because it reads value.Value.
            /// </summary>
            public ConfigurationData Data
            {
                set
                {
                    this.Enabled = true;
                    this.Text = value.Value;
                }
            }

            public string Path
            {
                get
                {
                    return path;
                }
                set
                {
                    path = value;
                }
            }

            public bool Valid
            {
                get
                {
                    return true;
                }
            }

            public string ErrorMessage
            {
                get
                {
                    return string.Empty;
                }
            }

            public bool Changed
            {
                get
                {
                    return false;
                }
            }

            public void Revert()
            {
            }

            public void SendValue(ConfigurationService service)
            {
            }
        }

        /// <summary>
        /// A button bound to one path that, after a confirmation prompt, queues a fixed On value to
        /// be sent on the next apply. Its listeners are added through SetNewEventHandler.
        /// </summary>
        internal class ConfigurationButton : Button, ConfigurationControl
        {
            public event EventHandler NewItemSelected;
            string path;
            private bool changed;
            private string valueToSend;

            /// <summary>
            /// Counts how many records this button has accepted in Owns.
            /// </summary>
            private int pathCompares;
            public string didWeGetHere2;

            /// <summary>
            /// Exact, case-sensitive path comparison; each match also bumps pathCompares.
            /// </summary>
            public bool Owns(ConfigurationData dataToCheck)
            {
                bool retval = (0 == path.CompareTo(dataToCheck.Path));
                if (retval)
                {
                    pathCompares++;
                }
                return (retval);
            }

            public void SetNewEventHandler(EventHandler eventHandler)
            {
                NewItemSelected += eventHandler;
                didWeGetHere2 = "Yes, we got here 2.";
            }

            public ConfigurationData Data
            {
                set
                {
                    this.Enabled = true;
                }
            }

            public string Path
            {
                get
                {
                    return path;
                }
                set
                {
                    path = value;
                }
            }

            public bool Valid
            {
                get
                {
                    return true;
                }
            }

            public string ErrorMessage
            {
                get
                {
                    return string.Empty;
                }
            }

            /// <summary>
            /// Choosing OK queues On, marks the button changed and notifies listeners, such as
            /// EnableButtons. Choosing Cancel sets Off but leaves the button unchanged, so Off is
            /// never sent on its own.
            /// </summary>
            protected override void OnClick(EventArgs e)
            {
                if (DialogResult.OK == MessageBox.Show("Do you want to swap the displays?", "Swap Displays", MessageBoxButtons.OKCancel))
                {
                    this.valueToSend = "On";
                    changed = true;
                    if (NewItemSelected != null)
                    {
                        NewItemSelected(this, new EventArgs());
                    }
                }
                else
                {
                    this.valueToSend = "Off";
                }
                base.OnClick(e);
            }

            public bool Changed
            {
                get
                {
                    return (changed);
                }
            }

            public void Revert()
            {
            }

            /// <summary>
            /// Sends to the button's own path rather than a record's path, then runs the cleanup
            /// hook. The flag is cleared whether or not anything was sent.
            /// </summary>
            public void SendValue(ConfigurationService service)
            {
                if (Changed)
                {
                    service.SetConfiguration(path, this.ValueToSend);
                    SendValueCleanup();
                }
                changed = false;
            }

            /// <summary>
            /// An empty hook that subclasses can override to run after a successful send.
            /// </summary>
            protected virtual void SendValueCleanup()
            {
            }

            public virtual string ValueToSend
            {
                get
                {
                    return (valueToSend);
                }
                set
                {
                    valueToSend = value;
                }
            }
        }

        /// <summary>
        /// A drop-down that controls two settings at once: an on/off self-test flag and a pattern.
        /// Item 0 stands for off; any other choice means on with that pattern. Each of the two
        /// records is routed to its own field by path.
        /// </summary>
        internal class VideoTestPatternComboBox : ComboBox, ConfigurationControl
        {

            ConfigurationData enabledData;
            string enabledPath;
            ConfigurationData patternData;
            string patternPath;
            private bool changed;

            public VideoTestPatternComboBox()
            {
            }

            /// <summary>
            /// Both paths must be set, because each incoming path is compared with both of them.
            /// </summary>
            public bool Owns(ConfigurationData dataToCheck)
            {
                bool retval = false;
                retval   = (0 == this.PatternPath.CompareTo(dataToCheck.Path));
                retval  |= (0 == this.EnabledPath.CompareTo(dataToCheck.Path));

                return (retval);
            }

            /// <summary>
            /// Routes the record by path: a pattern record goes to patternData, an on/off record to
            /// enabledData, and each is followed by a Revert. A record matching neither path is
            /// ignored.
            /// </summary>
            public ConfigurationData Data
            {
                set
                {
                    
                    // The pattern path is checked first and returns immediately, so a record can
                    // never fill both fields.
                    if (this.PatternPath.CompareTo(value.Path) == 0) {
                        this.Enabled = true;
                        patternData = value;
                        Revert();
                        return;
                    }
                    if (this.EnabledPath.CompareTo(value.Path) == 0) {
                        this.Enabled = true;
                        enabledData = value;
                        Revert();
                    }
                }
            }

            public bool Valid
            {
                get
                {
                    return true;
                }
            }

            public string ErrorMessage
            {
                get
                {
                    return string.Empty;
                }
            }

            public bool Changed
            {
                get
                {
                    return (changed);
                }
            }

            public string EnabledPath
            {
                get
                {
                    return enabledPath;
                }
                set
                {
                    enabledPath = value;
                }
            }

            public string PatternPath
            {
                get
                {
                    return patternPath;
                }
                set
                {
                    patternPath = value;
                }
            }


            /// <summary>
            /// Selects item 0 when the on/off record says Off. Otherwise, once both records have
            /// arrived, it selects the stored pattern; before then the selection is left as it was.
            /// For example, On with pattern 2 selects index 3 of Off, User, 1, 2.
            /// </summary>
            public void Revert()
            {
                // Compares with the exact string Off, so a differently cased value such as off
                // does not count as off.
                if (enabledData != null && enabledData.Value.CompareTo("Off") == 0) {
                    this.SelectedIndex = 0;
                    changed = false;
                    return;
                }
                if (enabledData != null && patternData != null) {
                    this.SelectedIndex = FindString(patternData.Value);
                }
                
                changed = false;
            }

            /// <summary>
            /// Index 0 sends only Off on the on/off path. Any other index sends On and then the
            /// chosen text on the pattern path, updating both stored values so a later revert shows
            /// the sent state. Both records must have arrived before this runs.
            /// </summary>
            public void SendValue(ConfigurationService service)
            {
                if (Changed)
                {
                    if (this.SelectedIndex == 0) {
                        enabledData.Value = "Off";
                        service.SetConfiguration(enabledData.Path, "Off");
                    } else {
                        enabledData.Value = "On";
                        patternData.Value = Text;
                        service.SetConfiguration(enabledData.Path, "On");
                        service.SetConfiguration(patternData.Path, this.Text);
                    }
                }
            }

            /// <summary>
            /// Marks the box changed before the base raises the event that EnableButtons listens
            /// to.
            /// </summary>
            protected override void OnSelectionChangeCommitted(EventArgs e)
            {
                changed = true;
                base.OnSelectionChangeCommitted(e);
            }
        }

        /// <summary>
        /// A read-only label that shows a free-space figure. The record value must parse as an int;
        /// it is shown with group separators and an MB suffix.
        /// </summary>
        internal class DiskFreeSpaceLabel : Label, ConfigurationControl
        {
            String path;

            public bool Owns(ConfigurationData dataToCheck)
            {
                return (0 == path.CompareTo(dataToCheck.Path));
            }

            public ConfigurationData Data
            {
                set
                {
                    this.Enabled = true;
                    // The n0 format follows the current culture. For example, "123456" shows as
                    // "123,456 MB" in an English culture. A value int.Parse rejects throws from
                    // this setter.
                    this.Text = $"{int.Parse(value.Value):n0} MB";
                }
            }

            public string Path
            {
                get
                {
                    return path;
                }
                set
                {
                    path = value;
                }
            }

            public bool Valid
            {
                get
                {
                    return true;
                }
            }

            public string ErrorMessage
            {
                get
                {
                    return string.Empty;
                }
            }

            public bool Changed
            {
                get
                {
                    return false;
                }
            }

            public void Revert()
            {
            }

            public void SendValue(ConfigurationService service)
            {
            }
        }

        /// <summary>
        /// A one-shot command box bound to one path. Checking it and applying sends ValueToSend;
        /// the box is then unchecked, so the command has to be ticked again to be sent again.
        /// </summary>
        internal class ConfigurationCheckBox : CheckBox, ConfigurationControl
        {
            string path;
            private bool changed;
            private string valueToSend;

            public bool Owns(ConfigurationData dataToCheck)
            {
                return (0 == path.CompareTo(dataToCheck.Path));
            }

            /// <summary>
            /// The record only re-enables the box; its value is not read.
            /// </summary>
            public ConfigurationData Data
            {
                set
                {
                    this.Enabled = true;
                }
            }

            public string Path
            {
                get
                {
                    return path;
                }
                set
                {
                    path = value;
                }
            }

            /// <summary>
            /// Any check-state change, whether made by the user or in code, marks the box changed.
            /// </summary>
            protected override void OnCheckedChanged(EventArgs e)
            {
                changed = true;
                base.OnCheckedChanged(e);
            }

            public bool Valid
            {
                get
                {
                    return true;
                }
            }

            public string ErrorMessage
            {
                get
                {
                    return string.Empty;
                }
            }

            public bool Changed
            {
                get
                {
                    return (changed);
                }
            }

            /// <summary>
            /// Only unchecks the box. If it was checked, that also fires OnCheckedChanged.
            /// </summary>
            public void Revert()
            {
                this.Checked = false;
            }

            /// <summary>
            /// A changed but unchecked box sends nothing; only a checked box sends its value. For
            /// example, the reboot box sends RebootMediaServer to Menu\Quit.
            /// </summary>
            public void SendValue(ConfigurationService service)
            {
                if (Changed)
                {
                    if (this.Checked)
                    {
                        service.SetConfiguration(path, this.ValueToSend);
                        SendValueCleanup();
                    }
                    changed = false;
                    this.Checked = false;
                }
            }

            /// <summary>
            /// An empty hook that runs only after a value has actually been sent.
            /// </summary>
            protected virtual void SendValueCleanup()
            {
            }

            public virtual string ValueToSend
            {
                get
                {
                    return (valueToSend);
                }
                set
                {
                    valueToSend = value;
                }
            }
        }

        /// <summary>
        /// A command check box that, after a successful send, resets a linked label to "0".
        /// </summary>
        internal class ResetCheckBox : ConfigurationCheckBox
        {
            ConfigurationLabel labelToReset;

            public ConfigurationLabel LabelToReset
            {
                set
                {
                    labelToReset = value;
                }
            }

            /// <summary>
            /// Runs only after a checked send. Without a linked label it does nothing.
            /// </summary>
            protected override void SendValueCleanup()
            {
                if (labelToReset != null)
                {
                    labelToReset.Text = "0";
                }
            }
        }

        /// <summary>
        /// Records, for one tab page, its position within each of three page sets. An index of -1
        /// means the page is not in that set.
        /// </summary>
        struct TabPageIndexData
        {
            private TabPage tabPage;
            private int dl2Index;
            private int dlvIndex;
            private int axonIndex;

            public TabPageIndexData(TabPage tabPageToUse, int dl2IndexToUse, int dlvIndexToUse, int axonIndexToUse)
            {
                this.tabPage = tabPageToUse;
                this.dl2Index = dl2IndexToUse;
                this.dlvIndex = dlvIndexToUse;
                this.axonIndex = axonIndexToUse;
            }

            public TabPage TabPage
            {
                get
                {
                    return (tabPage);
                }
            }

            public int DL2Index
            {
                get
                {
                    return (dl2Index);
                }
            }

            public int DLVIndex
            {
                get
                {
                    return (dlvIndex);
                }
            }

            public int AxonIndex
            {
                get
                {
                    return (axonIndex);
                }
            }
        }

        /// <summary>
        /// Holds tab pages with three positions each, builds ordered page arrays per set, and
        /// remembers the selected page for each set. A reset window makes the index setters ignore
        /// updates.
        /// </summary>
        class TabPageIndexManager
        {
            private int currentDL2TabPageIndex;
            private int currentDLVTabPageIndex;
            private int currentAxonTabPageIndex;
            private bool resetting;
            private List<TabPageIndexData> indexedTabPages;

            public TabPageIndexManager()
            {
                this.currentDL2TabPageIndex = 0;
                this.currentDLVTabPageIndex = 0;
                this.currentAxonTabPageIndex = 0;
                this.resetting = false;
                this.indexedTabPages = new List<TabPageIndexData>(10);
            }

            /// <summary>
            /// Each index must be -1 or below that set's page count, or the matching Get method
            /// writes outside its array.
            /// </summary>
            internal void AddTabPage(TabPage tabpage, int dl2Index, int dlvIndex, int axonIndex)
            {
                this.indexedTabPages.Add(new TabPageIndexData(tabpage, dl2Index, dlvIndex, axonIndex));
            }

            /// <summary>
            /// Places each page at its index in an array of DL2PageCount slots (6). Slots no page
            /// claims stay null.
            /// </summary>
            internal TabPage[] GetDL2TabPages()
            {
                TabPage[] retval = new TabPage[ConfigurationContentControl.TabPageIndexManager.DL2PageCount];

                foreach (TabPageIndexData indexedTabPage in indexedTabPages)
                {
                    // Pages with -1 for this set are left out.
                    if (indexedTabPage.DL2Index != -1)
                    {
                        retval[indexedTabPage.DL2Index] = indexedTabPage.TabPage;
                    }
                }

                return (retval);
            }

            internal TabPage[] GetDLVTabPages()
            {
                TabPage[] retval = new TabPage[ConfigurationContentControl.TabPageIndexManager.DLVPageCount];

                foreach (TabPageIndexData indexedTabPage in indexedTabPages)
                {
                    if (indexedTabPage.DLVIndex != -1)
                    {
                        retval[indexedTabPage.DLVIndex] = indexedTabPage.TabPage;
                    }
                }

                return (retval);
            }

            internal TabPage[] GetAxonTabPages()
            {
                TabPage[] retval = new TabPage[ConfigurationContentControl.TabPageIndexManager.AxonPageCount];

                foreach (TabPageIndexData indexedTabPage in indexedTabPages)
                {
                    if (indexedTabPage.AxonIndex != -1)
                    {
                        retval[indexedTabPage.AxonIndex] = indexedTabPage.TabPage;
                    }
                }

                return (retval);
            }

            internal static int MMS100PageCount
            {
                get
                {
                    return (4);
                }
            }

            internal static int DL2PageCount
            {
                get
                {
                    return (6);
                }
            }

            internal static int DLVPageCount
            {
                get
                {
                    return (5);
                }
            }

            internal static int AxonPageCount
            {
                get
                {
                    return (4);
                }
            }

            /// <summary>
            /// Opens the window during which the Current index setters ignore writes.
            /// </summary>
            internal void StartReset()
            {
                resetting = true;
            }

            internal void FinishReset()
            {
                resetting = false;
            }

            /// <summary>
            /// The setter does nothing while a reset is in progress, so selection events raised
            /// while pages are swapped cannot change the remembered index.
            /// </summary>
            public int CurrentDLVTabPageIndex
            {
                get
                {
                    return (currentDLVTabPageIndex);
                }
                set
                {
                    if (!resetting)
                    {
                        currentDLVTabPageIndex = value;
                    }
                }
            }

            public int CurrentDL2TabPageIndex
            {
                get
                {
                    return (currentDL2TabPageIndex);
                }
                set
                {
                    if (!resetting)
                    {
                        currentDL2TabPageIndex = value;
                    }
                }
            }

            public int CurrentAxonTabPageIndex
            {
                get
                {
                    return (currentAxonTabPageIndex);
                }
                set
                {
                    if (!resetting)
                    {
                        currentAxonTabPageIndex = value;
                    }
                }
            }
        }

        /// <summary>
        /// Pairs one tab page with its slot in the BDL320 page array; -1 keeps it out of the array.
        /// </summary>
        struct BDL320TabPageIndexData
        {
            private TabPage tabPage;
            private int bdl320Index;

            public BDL320TabPageIndexData(TabPage tabPageToUse, int bdl320IndexToUse)
            {
                this.tabPage = tabPageToUse;
                this.bdl320Index = bdl320IndexToUse;
            }

            public TabPage TabPage
            {
                get
                {
                    return (tabPage);
                }
            }

            public int BDL320Index
            {
                get
                {
                    return (bdl320Index);
                }
            }
        }

        /// <summary>
        /// Stores the BDL320 tab pages with their slots and remembers which one the user last
        /// selected. StartReset and FinishReset bracket page rebuilds so the selection survives
        /// them.
        /// </summary>
        class BDL320TabPageIndexManager
        {
            private int currentBDL320TabPageIndex;
            private bool resetting;
            private List<BDL320TabPageIndexData> indexedTabPages;
            
            public BDL320TabPageIndexManager()
            {
                this.currentBDL320TabPageIndex = 0;
                this.resetting = false;
                this.indexedTabPages = new List<BDL320TabPageIndexData>(10);
            }

            /// <summary>
            /// The index must be -1 or below BDL320PageCount; the constructor registers the server
            /// tab at 0.
            /// </summary>
            internal void AddTabPage(TabPage tabpage, int bdl320Index)
            {
                this.indexedTabPages.Add(new BDL320TabPageIndexData(tabpage, bdl320Index));
            }

            /// <summary>
            /// Returns the pages ordered by slot. With one slot and the server tab at 0, the result
            /// is a one-element array holding that tab, ready for TabPages.AddRange.
            /// </summary>
            internal TabPage[] GetBDL320TabPages()
            {
                // The array length comes from BDL320PageCount, so a new page needs that count
                // raised as well.
                TabPage[] retval = new TabPage[ConfigurationContentControl.BDL320TabPageIndexManager.BDL320PageCount];

                foreach (BDL320TabPageIndexData indexedTabPage in indexedTabPages)
                {
                    // Pages registered with -1 are skipped and never appear on the tab control.
                    if (indexedTabPage.BDL320Index != -1)
                    {
                        retval[indexedTabPage.BDL320Index] = indexedTabPage.TabPage;
                    }
                }

                return (retval);
            }

            /// <summary>
            /// The fixed number of BDL320 page slots; GetBDL320TabPages sizes its array from it.
            /// </summary>
            internal static int BDL320PageCount
            {
                get
                {
                    return (1);
                }
            }

            /// <summary>
            /// Called by the FixtureData setter before it clears the pages.
            /// </summary>
            internal void StartReset()
            {
                resetting = true;
            }

            internal void FinishReset()
            {
                resetting = false;
            }

            /// <summary>
            /// Read by the FixtureData setter to restore the selected page, and written by
            /// mainTabControl_Selected.
            /// </summary>
            public int CurrentBDL320TabPageIndex
            {
                get
                {
                    return (currentBDL320TabPageIndex);
                }
                set
                {
                    // Writes made between StartReset and FinishReset are dropped, keeping the
                    // user's last real choice.
                    if (!resetting)
                    {
                        currentBDL320TabPageIndex = value;
                    }
                }
            }
        }

        /// <summary>
        /// The contract every registered editor meets, so the parent can fill, validate, send and
        /// revert them all through one list without knowing their types.
        /// </summary>
        internal interface ConfigurationControl
        {
            /// <summary>
            /// Returns true when the record's path is one this control handles; FillControls hands
            /// the record to every control that returns true.
            /// </summary>
            bool Owns(ConfigurationData data);
            /// <summary>
            /// Loads a record into the control; implementations also re-enable the control that
            /// StartRefresh disabled.
            /// </summary>
            ConfigurationData Data { set; }
            /// <summary>
            /// Checked only for changed controls before sending; false blocks the whole apply.
            /// </summary>
            bool Valid { get; }
            /// <summary>
            /// Read just after Valid returns false; its text is shown in an error box.
            /// </summary>
            string ErrorMessage { get; }
            /// <summary>
            /// True when the user edited the control since the last load, revert or send; Apply
            /// sends only such controls.
            /// </summary>
            bool Changed { get; }
            /// <summary>
            /// Restores the last loaded or sent value and is expected to clear Changed; Cancel and
            /// SOAP failures call it on every control.
            /// </summary>
            void Revert();
            /// <summary>
            /// Writes the control's value through the given service and is expected to clear
            /// Changed, so a repeated Apply does not send it again.
            /// </summary>
            void SendValue(ConfigurationService service);
        }
    }
}
