/*
 * Adapter states; Stopped and Started reuse the Released and Acquired values.
 */
namespace Valvinix.DL2.Tools
{
    public enum NetworkAdapterStatus
    {
        Released = 0,

        Acquired = 1,

        Stopped = Released,

        Started = Acquired
    }
}
