/*
 * Dialog that asks for a single item name in a text box placed in the base dialog's content panel.
 * On load it hides footer buttons 3 to 5, maps Enter to Footer2Button and Escape to Footer1Button.
 * Each edit re-checks the name and enables Footer2Button only when the name is valid.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text.RegularExpressions;

namespace Valvinix.DL2.Management.Server.Dialog
{
	internal class FolderManipulationDialog : BaseDialog
	{
		private TextBox itemNameTextBox;
		private Label	label1;

		private System.ComponentModel.Container components = null;

		public FolderManipulationDialog()
		{
			InitializeComponent();

			itemNameTextBox.TextChanged += new EventHandler(this.itemNameTextBox_TextChanged);
		}

		#region Windows.Form Variances

		protected override void OnLoad(System.EventArgs e)
		{
			Footer3ButtonVisible = false;
			Footer4ButtonVisible = false;
			Footer5ButtonVisible = false;

			this.AcceptButton = this.Footer2Button;
			this.CancelButton = this.Footer1Button;
				
			base.OnLoad (e);
		}

		#endregion

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.itemNameTextBox = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.ContentPanel.SuspendLayout();
			// 
			// ContentPanel
			// 
			this.ContentPanel.Controls.Add(this.label1);
			this.ContentPanel.Controls.Add(this.itemNameTextBox);
			this.ContentPanel.Name = "contentPanel";
			this.ContentPanel.Size = new System.Drawing.Size(292, 105);
			// 
			// itemNameTextBox
			// 
			this.itemNameTextBox.Location = new System.Drawing.Point(16, 40);
			this.itemNameTextBox.Name = "itemNameTextBox";
			this.itemNameTextBox.Size = new System.Drawing.Size(160, 20);
			this.itemNameTextBox.TabIndex = 0;
			this.itemNameTextBox.Text = "";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(128, 23);
			this.label1.TabIndex = 2;
			this.label1.Text = "Enter folder name";
			// 
			// FolderManipulationDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(292, 221);
			this.Footer1ButtonVisible = true;
			this.Footer2ButtonVisible = true;
			this.Footer3ButtonVisible = true;
			this.Footer4ButtonVisible = true;
			this.Footer5ButtonVisible = true;
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CreateFolderDialog";
			this.Text = "";
			this.ContentPanel.ResumeLayout(false);
		}
		#endregion

		#region Clean up
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}

			base.Dispose( disposing );
		}
		#endregion

		public virtual string ItemName
		{
			get{ return itemNameTextBox.Text; }
			set{ itemNameTextBox.Text = value; }
		} 

		/// <summary>
		/// Write-only, so subclasses can replace the prompt text set in InitializeComponent.
		/// </summary>
		protected string LabelText
		{
			set{ label1.Text = value; }
		}

		protected override void HandleOkButton()
		{
			DialogResult = DialogResult.OK;
		}

		protected override void HandleCancelButton()
		{
			DialogResult = DialogResult.Cancel;
		}

		private void itemNameTextBox_TextChanged(object sender, System.EventArgs e)
		{			
			// Allows only whitespace, word characters, dots and hyphens, so "my.docs" passes and
			// "a/b" fails; the * also matches an empty name, which the length test below rejects.
			bool valid = Regex.Match(itemNameTextBox.Text,@"^[\s\w\.-]*$").Success;

			if(itemNameTextBox.Text.Length == 0 || !valid)
				Footer2Button.Enabled = false;
			else
				Footer2Button.Enabled = true;
		}
	}
}
