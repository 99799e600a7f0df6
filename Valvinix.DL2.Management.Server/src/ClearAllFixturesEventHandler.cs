/*
 * Signature for handlers of a clear-all-fixtures event; plain EventArgs carries no data.
 */
#region

using System;

#endregion

namespace Valvinix.DL2.Management.Server
{
    internal delegate void ClearAllFixturesEventHandler(object sender, EventArgs e);
}
