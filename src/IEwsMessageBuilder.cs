/*
 * Fluent builder for one outgoing EWS message. Each With method returns a builder so calls can be
 * chained. Build returns the SendableMessage, which the caller sends.
 */
using Common.Emailing;
using Enterprise.Common.Mailing;
using System.Collections.Generic;

namespace ExchangeWebServicesMailSender
{
    public interface IEwsMessageBuilder
    {
        IEwsMessageBuilder WithSubject(string subject);

        IEwsMessageBuilder WithBody(EmailMessageBodyType bodyType, string text);

        /// <summary>
        /// Addresses given here become To recipients of the message.
        /// </summary>
        IEwsMessageBuilder WithRecipients(IEnumerable<string> recipients);

        IEwsMessageBuilder WithReplyTo(IEnumerable<string> recipients);

        IEwsMessageBuilder WithAttachments(IEnumerable<IEmailAttachment> attachments);
        
        IEwsMessageBuilder WithHeaders(IEnumerable<MessageHeader> headers);

        IEwsMessageBuilder WithMessageId(string messageId);

        SendableMessage Build();
    }
}
