// Stand-in for the EWS client library.
namespace Microsoft.Exchange.WebServices.Data
{
    /// <summary>
    /// Formats of item and folder ids.
    /// </summary>
    public enum IdFormat
    {
        EwsId
    }
}
