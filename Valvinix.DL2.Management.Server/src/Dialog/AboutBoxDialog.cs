/*
 * Shows program and runtime version details in a BaseDialog. Only the second footer button, the OK
 * button, is left visible, and it is the accept button. A link label gets its link target from a
 * resource string. Clicking the link hands that target to Process.Start.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Valvinix.DL2.Tools;

namespace Valvinix.DL2.Management.Server.Dialog
{
	internal class AboutBoxDialog : BaseDialog
	{
		private System.Windows.Forms.Label lbCopyrightInfo;
		private System.Windows.Forms.Label lbVersionInfo;
		private System.ComponentModel.IContainer components = null;
		private LinkLabel m_llValviNixLink;
		private Label m_llValviNixLabel;
		private System.Resources.ResourceManager rm;


		public AboutBoxDialog()
		{
			InitializeComponent();
			// Strings are looked up in this assembly's resources under the base name given here.
			rm = new System.Resources.ResourceManager("Valvinix.DL2.Management.Server", this.GetType().Assembly);

			// Footer 2 is the OK button of BaseDialog, and as AcceptButton it lets Enter close the
			// dialog through HandleOkButton.
			this.Footer1Button.Enabled = false;
			this.Footer2Button.Enabled = true;
			this.AcceptButton = this.Footer2Button;

			this.Footer1ButtonVisible = false;
			this.Footer3ButtonVisible = false;
			this.Footer4ButtonVisible = false;
			this.Footer5ButtonVisible = false;

			// Appends to the designer text, so the label reads the program name, the assembly
			// version, a blank line, then the runtime version.
			lbVersionInfo.Text += "    Version: " + Valvinix.DL2.Tools.ApplicationTools.AssemblyVersion;
			lbVersionInfo.Text += "\n\n";
			lbVersionInfo.Text += "Microsoft .NET Framework Version: " + Environment.Version.ToString();

			this.Text = "About ";
			this.Text += "eMotion Content Management Application";
			// The same resource string is both the text to search for in the label and the URL
			// stored as the link's data.
			string strLinkText = rm.GetString("ValviNixWebAddress");
			this.SetLinkLabelLink(strLinkText, strLinkText);

			// Both controls sit at the same spot, so at run time only the clickable link is shown.
			if (!this.DesignMode)
			{
				m_llValviNixLink.Visible = true;
				m_llValviNixLabel.Visible = false;
			}

		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Places the dialog at the top of the screen with the largest left edge; with screens at X
		/// 0 and 1920 the location is (1920, 0), and screens with negative X are never chosen
		/// because the search starts at 0.
		/// </summary>
		private void InitializeComponent()
		{
            lbCopyrightInfo = new System.Windows.Forms.Label();
            lbVersionInfo = new System.Windows.Forms.Label();
            m_llValviNixLink = new System.Windows.Forms.LinkLabel();
            m_llValviNixLabel = new System.Windows.Forms.Label();
            this.ContentPanel.SuspendLayout();
            int maxScreenPositionX = 0;
            for (int i = 0; i < System.Windows.Forms.Screen.AllScreens.Length; i++)
            {
                if (System.Windows.Forms.Screen.AllScreens[i].Bounds.X > maxScreenPositionX)
                {
                    maxScreenPositionX = System.Windows.Forms.Screen.AllScreens[i].Bounds.X;
                }
            }

            Point location = new Point(maxScreenPositionX, 0);
            this.Location = location;

            this.ContentPanel.Controls.Add(this.m_llValviNixLabel);
            this.ContentPanel.Controls.Add(this.m_llValviNixLink);
            this.ContentPanel.Controls.Add(this.lbVersionInfo);
            this.ContentPanel.Controls.Add(this.lbCopyrightInfo);
            this.ContentPanel.Name = "contentPanel";
            this.ContentPanel.Size = new System.Drawing.Size(432, 113);
            // 
            // lbCopyrightInfo
            // 
            this.lbCopyrightInfo.Location = new System.Drawing.Point(24, 64);
            this.lbCopyrightInfo.Name = "lbCopyrightInfo";
            this.lbCopyrightInfo.Size = new System.Drawing.Size(384, 16);
            this.lbCopyrightInfo.TabIndex = 0;
            this.lbCopyrightInfo.Text = "Copyright © 2004 - 2015 Sample Vendor, Inc. All Rights Reserved";
            // 
            // lbVersionInfo
            // 
            this.lbVersionInfo.Location = new System.Drawing.Point(24, 8);
            this.lbVersionInfo.Name = "lbVersionInfo";
            this.lbVersionInfo.Size = new System.Drawing.Size(384, 48);
            this.lbVersionInfo.TabIndex = 1;
            this.lbVersionInfo.Text = "eMotion Content Management Application";
            // 
            // m_llValviNixLink
            // 
            this.m_llValviNixLink.Location = new System.Drawing.Point(24, 88);
            this.m_llValviNixLink.Name = "m_llValviNixLink";
            this.m_llValviNixLink.Size = new System.Drawing.Size(384, 16);
            this.m_llValviNixLink.TabIndex = 2;
            this.m_llValviNixLink.TabStop = true;
            this.m_llValviNixLink.Text = "http://www.vendor.example";
            this.m_llValviNixLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel_LinkClicked);
            // 
            // m_llValviNixLabel
            // 
            this.m_llValviNixLabel.Location = new System.Drawing.Point(24, 88);
            this.m_llValviNixLabel.Name = "m_llValviNixLabel";
            this.m_llValviNixLabel.Size = new System.Drawing.Size(384, 16);
            this.m_llValviNixLabel.TabIndex = 0;
            this.m_llValviNixLabel.Text = "http://www.vendor.example";
            // 
            // AboutBox
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(432, 229);
            this.Footer1ButtonVisible = true;
            this.Footer2ButtonVisible = true;
            this.Footer3ButtonVisible = true;
            this.Footer4ButtonVisible = true;
            this.Footer5ButtonVisible = true;
            this.Name = "AboutBoxDialog";
            this.ContentPanel.ResumeLayout(false);

		
		}


		/// <summary>
		/// Setting DialogResult on a modal form closes it.
		/// </summary>
		protected override void HandleOkButton()
		{
			this.DialogResult = DialogResult.OK;
		}


		private void linkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// LinkData is the URL stored by SetLinkLabelLink.
			System.Diagnostics.Process.Start(e.Link.LinkData.ToString());
		}

		private void SetLinkLabelLink(string linkText , string url)
		{
			// A link region is added only if the text occurs in the label; when it does not, the
			// label gets no link region from here.
			int pos = m_llValviNixLink.Text.IndexOf(linkText);
			if (pos >= 0)
			{
				m_llValviNixLink.Links.Add(pos, linkText.Length, url);
			}
		}
	}
}
