/*
 * Prompts whether a file that already exists should be overwritten during a copy, using the five
 * footer buttons inherited from BaseDialog. Each button handler stores one choice and closes the
 * form. The caller reads that choice from Result after the dialog has closed.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Valvinix.DL2.Management.Tools;
using Valvinix.DL2.Management.Services.Client;

namespace Valvinix.DL2.Management.Server.Dialog
{
	/// <summary>
	/// Asks whether a duplicate file should be overwritten while copying files.
	/// </summary>
	internal class CopyFilesDuplicateDialog : BaseDialog
	{
		public enum CopyFilesDuplicateEnum {Yes, YesToAll, No, NoToAll, Cancel, Noop};

		private System.Windows.Forms.Label messageLabel;

		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Starts as Cancel, so the dialog reports Cancel unless a footer handler stores another
		/// choice.
		/// </summary>
		private CopyFilesDuplicateEnum result = CopyFilesDuplicateEnum.Cancel;

		#region constructors

		public CopyFilesDuplicateDialog()
		{
			InitializeComponent();
		}

		/// <summary>
		/// InitializeComponent must run first so the label exists before its placeholder text is
		/// replaced with the caller's message.
		/// </summary>
		public CopyFilesDuplicateDialog(string message)
		{
			InitializeComponent();
			this.messageLabel.Text = message;
		}

		#endregion

		#region termination

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion

		#region InitializeComponent
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CopyFilesDuplicateDialog));
			this.messageLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// contentPanel
			// 
			this.ContentPanel.Name = "contentPanel";
			this.ContentPanel.Size = new System.Drawing.Size(458, 51);
			// 
			// messageLabel
			// 
			this.messageLabel.Location = new System.Drawing.Point(16, 72);
			this.messageLabel.Name = "messageLabel";
			this.messageLabel.Size = new System.Drawing.Size(424, 32);
			this.messageLabel.TabIndex = 5;
			this.messageLabel.Text = "messageLabel";
			// 
			// CopyFilesDuplicateDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(458, 167);
			this.Controls.Add(this.messageLabel);
			this.Footer1ButtonVisible = true;
			this.Footer2ButtonVisible = true;
			this.Footer3ButtonVisible = true;
			this.Footer4ButtonVisible = true;
			this.Footer5ButtonVisible = true;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CopyFilesDuplicateDialog";
			this.Text = "Overwrite duplicate file?";
			this.Controls.SetChildIndex(this.messageLabel, 0);
			this.ResumeLayout(false);

		}
		#endregion

		#region overriden footer methods

		/// <summary>
		/// Footer buttons 5 down to 1 store Yes, YesToAll, No, NoToAll and Cancel, matching the
		/// captions set in OnLoad.
		/// </summary>
		protected override void HandleFooter5Button()
		{
			result = CopyFilesDuplicateEnum.Yes;
			Close();
		}

		protected override void HandleFooter4Button()
		{
			result = CopyFilesDuplicateEnum.YesToAll;
			Close();
		}

		protected override void HandleFooter3Button()
		{
			result = CopyFilesDuplicateEnum.No;
			Close();				
		}

		protected override void HandleFooter2Button()
		{
			result = CopyFilesDuplicateEnum.NoToAll;
			Close();			
		}

		protected override void HandleFooter1Button()
		{
			result = CopyFilesDuplicateEnum.Cancel;
			Close();			
		}

		#endregion

		/// <summary>
		/// Sets the captions before calling base.OnLoad, so each button's caption names the choice
		/// its handler stores.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			Footer5ButtonText = "Yes";
			Footer4ButtonText = "Yes to all";
			Footer3ButtonText = "No";
			Footer2ButtonText = "No to all";
			Footer1ButtonText = "Cancel";

			base.OnLoad (e);
		}

		/// <summary>
		/// Read this after the dialog closes to get the stored choice.
		/// </summary>
		public CopyFilesDuplicateEnum Result
		{
			get
			{
				return result;
			}
		}
	}
}
