// Stand-in for the EWS client library.
namespace Microsoft.Exchange.WebServices.Data
{
    /// <summary>
    /// Formats of a message body.
    /// </summary>
    public enum BodyType
    {
        HTML,
        Text
    }
}
