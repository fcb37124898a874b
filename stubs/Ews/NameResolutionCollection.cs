// Stand-in for the EWS client library.
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Microsoft.Exchange.WebServices.Data
{
    /// <summary>
    /// The matches that the server found for a name.
    /// </summary>
    public sealed class NameResolutionCollection : ReadOnlyCollection<NameResolution>
    {
        internal NameResolutionCollection(IList<NameResolution> resolutions)
            : base(resolutions)
        {
        }
    }
}
