/*
 * Signature for handlers of a fixture-add event, carrying the fixture data in
 * FixtureDataEventArgs.
 */
#region


#endregion

namespace Valvinix.DL2.Management.Server
{
    internal delegate void AddFixtureEventHandler(object sender, FixtureDataEventArgs e);
}
