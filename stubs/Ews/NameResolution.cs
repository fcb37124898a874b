// Stand-in for the EWS client library.
namespace Microsoft.Exchange.WebServices.Data
{
    /// <summary>
    /// One match for a name.
    /// </summary>
    public sealed class NameResolution
    {
        internal NameResolution(EmailAddress mailbox)
        {
            Mailbox = mailbox;
        }

        public EmailAddress Mailbox { get; }
    }
}
