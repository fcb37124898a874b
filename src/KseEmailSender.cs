/*
 * Sends an email through EWS by feeding the message's parts into a builder chain. Each send builds
 * a new builder, and with it a new ExchangeService. To and Cc addresses are merged, so every
 * recipient ends up on the To line. A message id is applied only when it is not blank.
 */
using Common.Emailing;
using Enterprise.Common;
using Enterprise.Common.Mailing;
using System.Linq;

namespace ExchangeWebServicesMailSender
{
    public sealed class KseEmailSender : IKseEmailSender
    {
        private readonly EwsMessageBuilderFactory _ewsMessageBuilderFactory;

        public KseEmailSender(EwsMessageBuilderFactory ewsMessageBuilderFactory)
        {
            _ewsMessageBuilderFactory = ewsMessageBuilderFactory;
        }

        public void SendEmail(IEmailMessage message)
            => SendEmail(new EmailMessageWithHeaders(message));

        public void SendEmail(IEmailMessageWithHeaders message)
        {
            // The builder adds these through AddRecipient, so Cc recipients are sent as To
            // recipients.
            IEwsMessageBuilder messageBuilder = _ewsMessageBuilderFactory.Create()
                .WithRecipients(message.ToRecipients.Concat(message.CcRecipients))
                .WithReplyTo(message.ReplayToRecipients)
                .WithSubject(message.Subject)
                .WithBody(message.BodyType, message.Body)
                .WithAttachments(message.Attachments)
                .WithHeaders(message.Headers);

            // A blank id is skipped, so the message gets no id from this code.
            if (message.MessageId.IsNotBlank())
            {
                messageBuilder = messageBuilder.WithMessageId(message.MessageId);
            }

            messageBuilder.Build().Send();
        }
    }
}
