// Stand-in for the EWS client library.
namespace Microsoft.Exchange.WebServices.Data
{
    /// <summary>
    /// The EWS schema version that requests are written for.
    /// </summary>
    public enum ExchangeVersion
    {
        Exchange2010_SP2
    }
}
