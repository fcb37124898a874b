// Stand-in for the EWS client library.
namespace Microsoft.Exchange.WebServices.Data
{
    /// <summary>
    /// An SMTP address, with the kind of directory entry behind it.
    /// </summary>
    public sealed class EmailAddress
    {
        public EmailAddress(string smtpAddress)
        {
            Address = smtpAddress;
        }

        public string Address { get; }

        public MailboxType MailboxType { get; internal set; }
    }
}
