#region


#endregion

namespace Valvinix.DL2.Management.Server
{
    /// <summary>
    /// Raised when a fixture's data changes.
    /// </summary>
    internal delegate void UpdateFixtureEventHandler(object sender, FixtureDataEventArgs e);
}
