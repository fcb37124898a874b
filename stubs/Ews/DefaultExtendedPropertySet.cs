// Stand-in for the EWS client library.
namespace Microsoft.Exchange.WebServices.Data
{
    /// <summary>
    /// Property sets that named MAPI properties belong to.
    /// </summary>
    public enum DefaultExtendedPropertySet
    {
        InternetHeaders
    }
}
