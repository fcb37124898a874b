// Stand-in for the EWS client library.
namespace Microsoft.Exchange.WebServices.Data
{
    /// <summary>
    /// An id in a given format, with the mailbox that owns it.
    /// </summary>
    public sealed class AlternateId
    {
        public AlternateId(IdFormat format, string id, string mailbox)
        {
            Format = format;
            UniqueId = id;
            Mailbox = mailbox;
        }

        public IdFormat Format { get; }

        public string UniqueId { get; }

        public string Mailbox { get; }
    }
}
