namespace ZenleNia
{
    /// <summary>
    /// Has no state or members; it is only constructed.
    /// </summary>
    public class ManagedMediaFileChecker
    {
        public ManagedMediaFileChecker()
        {
        }
    }
}
