// Stand-in for the EWS client library.
namespace Microsoft.Exchange.WebServices.Data
{
    /// <summary>
    /// Kinds of directory entries.
    /// </summary>
    public enum MailboxType
    {
        Mailbox,
        PublicGroup
    }
}
