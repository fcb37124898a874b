/*
 * Wraps a plain IEmailMessage so it can be passed where a message with headers is expected. Each
 * member reads through to the wrapped message on every access, and Headers is always empty.
 */
using System.Collections.Generic;
using System.Linq;
using Enterprise.Common.Mailing;

namespace Common.Emailing
{
    /// <summary>
    /// Presents a plain message as one with headers, having none.
    /// </summary>
    public sealed class EmailMessageWithHeaders : IEmailMessageWithHeaders
    {
        private readonly IEmailMessage _message;

        public EmailMessageWithHeaders(IEmailMessage message)
        {
            // The message is not checked, so a null message fails with a NullReferenceException at
            // the first member access.
            _message = message;
        }

        public IEnumerable<string> ToRecipients => _message.ToRecipients;

        public IEnumerable<string> CcRecipients => _message.CcRecipients;

        public IEnumerable<string> ReplayToRecipients => _message.ReplayToRecipients;

        public string Subject => _message.Subject;

        public EmailMessageBodyType BodyType => _message.BodyType;

        public string Body => _message.Body;

        public IEnumerable<IEmailAttachment> Attachments => _message.Attachments;

        public string MessageId => _message.MessageId;

        public IEnumerable<MessageHeader> Headers => Enumerable.Empty<MessageHeader>();
    }
}
