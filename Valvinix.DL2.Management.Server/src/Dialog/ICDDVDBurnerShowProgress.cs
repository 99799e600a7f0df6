/*
 * Callback contract through which a disc burner reports percent done, remaining time and status
 * text.
 */
namespace Valvinix.DL2.Management.Server.Dialog
{
    public interface ICDDVDBurnerShowProgress
    {
        void ShowProgress(int percent, int remainTime);
        void UpdateStatus(string status);
    }
}
