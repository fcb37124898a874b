// Stand-in for the EWS client library.
using System.Net;

namespace Microsoft.Exchange.WebServices.Data
{
    /// <summary>
    /// The credentials that each HTTP request of the service carries.
    /// </summary>
    public sealed class WebCredentials
    {
        public WebCredentials(NetworkCredential credential)
        {
            Credential = credential;
        }

        internal NetworkCredential Credential { get; }
    }
}
