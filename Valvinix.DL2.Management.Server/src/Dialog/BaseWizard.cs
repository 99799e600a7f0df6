/*
 * Shows wizard pages as the tabs of a TabControl that fills the content panel, and lets pages
 * change only through NextPage and BackPage. The footer 3 button is found by its name among the
 * inherited controls so that it can serve as Back. The inherited BackgroundWorker is kept in a
 * field, and its three events are wired once to virtual hooks, so subclasses override the hooks
 * instead of subscribing. Each valid page change ends by calling HandleNewPageSelection.
 */
using System;
using System.Windows.Forms;
using Valvinix.DL2.Management.Tools.Common;

namespace Valvinix.DL2.Management.Server.Dialog
{
	/// <summary>
	/// A dialog of pages shown one at a time. The footer buttons are Cancel (footer 1, closes the
	/// wizard), Next (footer 2) and Back (footer 3); subclasses react in HandleNextButton,
	/// HandleBackButton and HandleNewPageSelection, which runs after each page change, and do
	/// their work in the BackgroundWorker hooks.
	/// </summary>
	internal class BaseWizard : BaseDialog
	{
		private TabControl tabControl;
		private Button backButton;
		/// <summary>
		/// True only while SelectPage assigns SelectedIndex, which lets the Selecting handler allow
		/// that change.
		/// </summary>
		private bool changingPage = false;

		/// <summary>
		/// The dialog's own background worker.
		/// </summary>
		protected BackgroundWorker backgroundWorker;

		public BaseWizard()
		{
			this.tabControl = new TabControl();
			this.tabControl.Dock = DockStyle.Fill;
			this.tabControl.Name = "tabControl";
			// Pages change only through Next and Back.
			this.tabControl.Selecting += new TabControlCancelEventHandler(this.tabControl_Selecting);
			this.ContentPanel.Controls.Add(this.tabControl);
			// Needs the base dialog to contain a control with that name; if there is none, the
			// empty result makes [0] throw here.
			this.backButton = (Button)this.Controls.Find("footer3Button", true)[0];

			this.Footer2ButtonText = "Next";
			this.Footer3ButtonText = "Back";
			this.Footer4ButtonVisible = false;
			this.Footer5ButtonVisible = false;

			this.backgroundWorker = this.BackgroundWorker;
			this.backgroundWorker.DoWork += new EventHandler<DoWorkEventArgs>(this.BackgroundWorkerDoWork);
			this.backgroundWorker.ProgressChanged += new EventHandler<ProgressChangedEventArgs>(this.BackgroundWorkerProgressChanged);
			this.backgroundWorker.RunWorkerCompleted += new EventHandler<RunWorkerCompletedEventArgs>(this.BackgroundWorkerRunWorkerCompleted);
		}

		#region Pages
		protected void AddPageToWizard(BaseWizardPage page)
		{
			this.tabControl.TabPages.Add(page);
		}

		protected int SelectedPageIndex
		{
			get { return this.tabControl.SelectedIndex; }
		}

		protected void NextPage()
		{
			// On the last page the index is out of range and SelectPage does nothing, so moving
			// past the end is left to the subclass.
			SelectPage(this.tabControl.SelectedIndex + 1);
		}

		protected void BackPage()
		{
			SelectPage(this.tabControl.SelectedIndex - 1);
		}

		private void SelectPage(int index)
		{
			if (index < 0 || index >= this.tabControl.TabCount)
			{
				return;
			}
			// The flag surrounds only the assignment, so Selecting events from any other source
			// are still checked.
			this.changingPage = true;
			this.tabControl.SelectedIndex = index;
			this.changingPage = false;
			HandleNewPageSelection();
		}

		private void tabControl_Selecting(object sender, TabControlCancelEventArgs e)
		{
			// Tab clicks are refused while the wizard is visible. While it is hidden, for example
			// while pages are being added, selection changes pass.
			e.Cancel = !this.changingPage && this.Visible;
		}
		#endregion

		#region Buttons
		public bool NextButtonEnabled
		{
			get { return this.Footer2Button.Enabled; }
			set { this.Footer2Button.Enabled = value; }
		}

		public bool BackButtonEnabled
		{
			get { return this.backButton.Enabled; }
			set { this.backButton.Enabled = value; }
		}

		public bool CancelButtonEnabled
		{
			get { return this.Footer1Button.Enabled; }
			set { this.Footer1Button.Enabled = value; }
		}

		public bool NextButtonVisible
		{
			get { return this.Footer2ButtonVisible; }
			set { this.Footer2ButtonVisible = value; }
		}

		public bool BackButtonVisible
		{
			get { return this.Footer3ButtonVisible; }
			set { this.Footer3ButtonVisible = value; }
		}

		public bool CancelButtonVisible
		{
			get { return this.Footer1ButtonVisible; }
			set { this.Footer1ButtonVisible = value; }
		}

		protected void SetNextTextToNext()
		{
			this.Footer2ButtonText = "Next";
		}

		protected void SetNextTextToFinish()
		{
			this.Footer2ButtonText = "Finish";
		}

		protected void SetNextText(string text)
		{
			this.Footer2ButtonText = text;
		}

		protected string GetNextText()
		{
			return this.Footer2ButtonText;
		}

		/// <summary>
		/// Sets all three buttons at once, e.g. to lock the wizard while its worker runs.
		/// </summary>
		protected void EnableAllWizardButtons(bool enable)
		{
			NextButtonEnabled = enable;
			BackButtonEnabled = enable;
			CancelButtonEnabled = enable;
		}

		/// <summary>
		/// Cancel closes the wizard; a wizard's Closing handler may keep it open while its worker
		/// runs.
		/// </summary>
		protected override void HandleFooter1Button()
		{
			// Close raises the Closing event, which a subclass can cancel.
			this.Close();
		}

		protected override void HandleFooter2Button()
		{
			HandleNextButton();
		}

		protected override void HandleFooter3Button()
		{
			HandleBackButton();
		}
		#endregion

		#region Hooks
		protected virtual void HandleNextButton()
		{
		}

		protected virtual void HandleBackButton()
		{
		}

		protected virtual void HandleNewPageSelection()
		{
		}

		protected virtual void BackgroundWorkerDoWork(object sender, DoWorkEventArgs e)
		{
		}

		protected virtual void BackgroundWorkerProgressChanged(object sender, ProgressChangedEventArgs e)
		{
		}

		protected virtual void BackgroundWorkerRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
		}
		#endregion
	}
}
