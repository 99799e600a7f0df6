using System.Windows.Forms;

namespace Valvinix.DL2.Management.Server.Dialog
{
	/// <summary>
	/// One page of a BaseWizard.
	/// </summary>
	internal class BaseWizardPage : TabPage
	{
	}
}
