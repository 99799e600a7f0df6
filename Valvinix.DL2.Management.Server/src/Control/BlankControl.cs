using System.Windows.Forms;

namespace Valvinix.DL2.Management.Server.Control
{
	/// <summary>
	/// The empty page that lies behind the other pages of the right panel.
	/// </summary>
	internal class BlankControl : UserControl
	{
		public BlankControl()
		{
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Name = "BlankControl";
		}
	}
}
