using System.Collections.Generic;

namespace Common.Emailing
{
    /// <summary>
    /// An e-mail message to send; the caller implements it.
    /// </summary>
    public interface IEmailMessage
    {
        IEnumerable<string> ToRecipients { get; }

        IEnumerable<string> CcRecipients { get; }

        IEnumerable<string> ReplayToRecipients { get; }

        string Subject { get; }

        EmailMessageBodyType BodyType { get; }

        string Body { get; }

        IEnumerable<IEmailAttachment> Attachments { get; }

        string MessageId { get; }
    }
}
