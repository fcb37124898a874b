// Stand-in for the EWS client library.
using System;

namespace Microsoft.Exchange.WebServices.Data
{
    /// <summary>
    /// What the service hands to its trace listener.
    /// </summary>
    [Flags]
    public enum TraceFlags
    {
        None = 0,
        EwsRequest = 1,
        EwsResponse = 2,
        DebugMessage = 4
    }
}
