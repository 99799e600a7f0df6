/*
 * Severity levels: errors are negative, success zero, warnings positive.
 */
namespace Valvinix.DL2.Tools
{
    public enum MediaIssueSeverity
    {
        Error = -1,

        Success = 0,

        Warning = 1
    }
}
