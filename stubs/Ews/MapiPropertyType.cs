// Stand-in for the EWS client library.
namespace Microsoft.Exchange.WebServices.Data
{
    /// <summary>
    /// Types of MAPI property values.
    /// </summary>
    public enum MapiPropertyType
    {
        String
    }
}
