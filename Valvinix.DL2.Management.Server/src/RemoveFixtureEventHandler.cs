/*
 * Signature for handlers of a fixture-remove event, carrying the fixture data in
 * FixtureDataEventArgs.
 */
#region


#endregion

namespace Valvinix.DL2.Management.Server
{
    internal delegate void RemoveFixtureEventHandler(object sender, FixtureDataEventArgs e);
}
