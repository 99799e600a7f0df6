/*
 * A base user control that shows a details-mode list view in a content panel and can cover it with
 * a panel showing a status message. Subclasses reach the list view, its context menu and a
 * background worker through protected properties, and get helpers for the cursor, file size text
 * and error message boxes. Setting WorkingMessage to non-empty text shows the message panel, and
 * it stays up until the message is set to empty again. Clicking a column header sorts the rows
 * through a shared column sorter and marks that header with a direction suffix.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Web.Services.Protocols;
using Valvinix.DL2.Management.Services.Client;
using Valvinix.DL2.Management.Server.Nodes;
using Valvinix.DL2.Management.Tools.Common;
using Valvinix.DL2.Tools;

namespace Valvinix.DL2.Management.Server.Control
{
	/// <summary>
	/// Summary description for ListViewContentControl.
	/// </summary>
	internal class ListViewContentControl : System.Windows.Forms.UserControl
	{
		// LIST VIEW PROPERTIES
		private MainForm mainForm;
		private ValvinixTreeNode treeNode;
		// WINDOWS ELEMENTS
		private System.Windows.Forms.Panel contentPanel;
		/// <summary>
		/// Covers the list view while a message is shown; WorkingMessage controls whether it is
		/// visible and whether it sits in front.
		/// </summary>
		private System.Windows.Forms.Panel workingPanel;
		private System.Windows.Forms.Label workingLabel;
		private BackgroundWorker refreshWorker;
		private System.Windows.Forms.ContextMenu contextMenu;
		private System.Windows.Forms.ListView listView;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ListViewContentControl() {
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.workingPanel = new System.Windows.Forms.Panel();
			this.workingLabel = new System.Windows.Forms.Label();
			this.contentPanel = new System.Windows.Forms.Panel();
			this.contextMenu = new System.Windows.Forms.ContextMenu();
			this.refreshWorker = new Valvinix.DL2.Management.Tools.Common.BackgroundWorker();
			this.listView = new ListViewContentControl.ContentListView();
			this.contentPanel.SuspendLayout();
			this.workingPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// workingPanel
			// 
			this.workingPanel.BackColor = System.Drawing.SystemColors.Window;
			this.workingPanel.Controls.Add(this.workingLabel);
			this.workingPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.workingPanel.DockPadding.All = 4;
			this.workingPanel.Location = new System.Drawing.Point(0, 0);
			this.workingPanel.Name = "workingPanel";
			this.workingPanel.Size = new System.Drawing.Size(300, 300);
			this.workingPanel.TabIndex = 0;
			// 
			// workingLabel
			// 
			this.workingLabel.Dock = System.Windows.Forms.DockStyle.Top;
			this.workingLabel.Location = new System.Drawing.Point(4, 4);
			this.workingLabel.Name = "workingLabel";
			this.workingLabel.Size = new System.Drawing.Size(292, 23);
			this.workingLabel.TabIndex = 0;
			this.workingLabel.Text = "";
			// 
			// contentPanel
			// 
			this.contentPanel.Controls.Add(this.listView);
			this.contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.contentPanel.Location = new System.Drawing.Point(0, 0);
			this.contentPanel.Name = "contentPanel";
			this.contentPanel.Size = new System.Drawing.Size(400, 400);
			this.contentPanel.TabIndex = 1;
			// 
			// refreshWorker
			// 
			this.refreshWorker.WorkerReportsProgress = true;
			this.refreshWorker.WorkerSupportsCancellation = true;
			// 
			// listView
			// 
			this.listView.Location = new System.Drawing.Point(0, 0);
			this.listView.Size = new System.Drawing.Size(300, 300);
			this.listView.TabIndex = 1;
			// 
			// ListViewContentControl
			// 
			this.Controls.Add(this.contentPanel);
			this.Controls.Add(this.workingPanel);
			this.Name = "ListViewContentControl";
			this.DoubleBuffered = true;
			this.contentPanel.ResumeLayout(false);
			this.workingPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		#region ListView behaviour
		/// <summary>
		/// Sets only the sorter's order back to None; the header suffix stays. The cast works
		/// because InitializeComponent always creates a ContentListView.
		/// </summary>
		protected void ResetSorting() {
			(this.listView as ContentListView).listViewColumnSorter.SortOrder = SortOrder.None;
		}
		#endregion

		#region Properties
		public MainForm MainForm {
			get {
				return mainForm;
			}
			set {
				mainForm = value;
			}
		}

		public ValvinixTreeNode TreeNode {
			get {
				return treeNode;
			}
			set {
				treeNode = value;
			}
		}

		protected BackgroundWorker RefreshWorker {
			get {
				return refreshWorker;
			}
		}

		protected System.Windows.Forms.ContextMenu ListViewContextMenu {
			get {
				return contextMenu;
			}
		}

		protected System.Windows.Forms.ListView ListView {
			get {
				return listView;
			}
		}
		#endregion

		#region GUI Methods
		/// <summary>
		/// Moves the list view's panel behind the working panel so the message panel is the one
		/// left visible.
		/// </summary>
		protected void HideListView() {
			contentPanel.SendToBack();
		}

		/// <summary>
		/// Does nothing until MainForm has been assigned.
		/// </summary>
		public void ShowWaitCursor() {
			if (this.mainForm != null) {
				this.mainForm.Cursor = Cursors.WaitCursor;
			}
		}

		public void ShowDefaultCursor() {
			if (this.mainForm != null) {
				this.mainForm.Cursor = Cursors.Default;
			}
		}

		public void StartWorking() {
			WorkingMessage = "Working ...";
		}

		/// <summary>
		/// Empty text sends the panel back and hides it; any other text brings it to the front.
		/// DoEvents lets the label repaint before a caller on the UI thread goes on with long work.
		/// </summary>
		internal string WorkingMessage {
			set {
				workingLabel.Text = value;
				if (workingLabel.Text.Length == 0) {
					workingPanel.SendToBack();
					workingPanel.Visible = false;
				}
				else {
					workingPanel.BringToFront();
					workingPanel.Visible = true;
				}
				Application.DoEvents();
			}
		}

		#endregion

		#region Misc

		/// <summary>
		/// Returns the parent directory of the path, so \\host\share\dir\file.txt gives
		/// \\host\share\dir.
		/// </summary>
		protected static string GetRootDirFromUNCPath(string uncPath) {
			return Path.GetDirectoryName(uncPath);
		}
		
		/// <summary>
		/// Integer division drops the remainder, so 1023 bytes shows as "0 KB" and 1536 bytes as "1
		/// KB"; N0 adds group separators in the current culture, so 5242880 bytes shows as "5,120
		/// KB".
		/// </summary>
		protected static string GetFormattedFileSizeString(long fileSize) {
			return string.Format("{0:N0} KB", fileSize/1024);
		}
		
		/// <summary>
		/// For a SoapException the text of the Message node in the fault detail is shown instead of
		/// the exception message; if that node is missing, the text is followed by blank lines
		/// only.
		/// </summary>
		private static void ShowErrorMessageBox(string text, string caption, System.Exception ex) {
			if (ex == null) {
				string message = string.Format("{0}", text);
				MessageBox.Show(message, caption);
			}
			else {
				SoapException soapEx = ex as SoapException;
				if (soapEx != null) {
					string detail = XmlTools.GetNodeInnerXml(soapEx.Detail, "//Message", "");
					string message = string.Format("{0}\r\n\r\n{1}", text, detail);
					MessageBox.Show(message, caption);
				}
				else {
					string exceptionMessage = ex.Message;
					string message = string.Format("{0}\r\n\r\n{1}", text, exceptionMessage);
					MessageBox.Show(message, caption);
				}
			}
		}

		protected static void ShowErrorMessageBox(string text, System.Exception ex) {
			ShowErrorMessageBox(text, "Error", ex);
		}

		protected static void ShowErrorMessageBox(string text) {
			ShowErrorMessageBox(text, "Error", null);
		}
		#endregion

		/// <summary>
		/// The list view uses the column sorter as its item comparer, so the sorter holds the
		/// current sort column and order.
		/// </summary>
		protected class ContentListView : ListView {
			internal ListViewColumnSorter listViewColumnSorter;
			
			public ContentListView() {
				this.AllowDrop = true;
				this.Dock = System.Windows.Forms.DockStyle.Fill;
				FullRowSelect = true;
				MultiSelect = false;
				Name = "listView";
				View = System.Windows.Forms.View.Details;
				// Create an instance of a ListView column sorter and assign it
				// to the ListView control.
				this.listViewColumnSorter = new ListViewColumnSorter(this);
				this.ListViewItemSorter = this.listViewColumnSorter;
			}

			/// <summary>
			/// The first click on "Name" sorts it ascending and shows "Name   +"; a second click
			/// shows "Name   -". Any header text with three spaces is cut at that point.
			/// </summary>
			protected override void OnColumnClick(ColumnClickEventArgs e) {

				// remove all sorting indicators from the headers of the other columns
				for (int i = 0; i < this.Columns.Count; i++) {
					string columnHeaderText = this.Columns[i].Text;
					if (columnHeaderText.IndexOf("   ") >= 0) {
						columnHeaderText = columnHeaderText.Substring(0, columnHeaderText.IndexOf("   "));
						this.Columns[i].Text = columnHeaderText;
					}
				}

				// get the original header then chanhe the sort direction indicator
				string newColumnHeaderText = this.Columns[e.Column].Text;
				// A column whose order is None, as after ResetSorting, switches to Ascending,
				// because only Ascending is reversed to Descending.
				if (e.Column == listViewColumnSorter.SortColumn) {
					// Reverse the current sort direction for this column.
					if (this.listViewColumnSorter.SortOrder == SortOrder.Ascending) {
						this.listViewColumnSorter.SortOrder = SortOrder.Descending;
						this.Columns[e.Column].Text = newColumnHeaderText + "   -";
					}
					else {
						this.listViewColumnSorter.SortOrder = SortOrder.Ascending;
						this.Columns[e.Column].Text = newColumnHeaderText + "   +";
					}
				}
				else {
					// Set the column number that is to be sorted; default to ascending.
					this.listViewColumnSorter.SortOrder = SortOrder.Ascending;
					this.listViewColumnSorter.SortColumn = e.Column;
					this.Columns[e.Column].Text = newColumnHeaderText + "   +";
				}

				// Perform the sort with these new sort options.
				this.Sort();

				// The base call raises the ColumnClick event, so subscribers see the rows already
				// sorted.
				base.OnColumnClick (e);
			}
		}
	}
}
