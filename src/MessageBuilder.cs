/*
 * Accumulates one outgoing message on a SendableMessage created in the constructor. Each With call
 * changes that message and returns the same builder, so one builder yields exactly one message.
 * Subject and body text have invalid XML characters removed before they reach the EWS request.
 * Reply-to entries that are not valid email addresses are resolved through the name resolver.
 * Plain recipients are added exactly as given.
 */
using Common.Emailing;
using Enterprise.Common;
using Enterprise.Common.Collections;
using Enterprise.Common.Mailing;
using Enterprise.Common.XmlSerialization;
using Microsoft.Exchange.WebServices.Data;
using System.Collections.Generic;

namespace ExchangeWebServicesMailSender
{
    internal sealed class MessageBuilder : IEwsMessageBuilder
    {
        private readonly IRecipientNameResolver _nameResolver;
        private readonly SendableMessage _sendableMessage;

        public MessageBuilder(ExchangeService exchangeService, IRecipientNameResolver nameResolver)
        {
            _nameResolver = nameResolver;

            // The resolver is stored without a check, but the service must be non-null before the
            // message is created from it.
            AdvancedGuard.CheckValuesNotNull(new { exchangeService });

            _sendableMessage = new SendableMessage(exchangeService);
        }

        public IEwsMessageBuilder WithSubject(string subject)
        {
            _sendableMessage.Subject = subject.RemoveInvalidXmlCharacters();
            return this;
        }

        public IEwsMessageBuilder WithBody(EmailMessageBodyType bodyType, string text)
        {
            _sendableMessage.SetBody(bodyType, text.RemoveInvalidXmlCharacters());
            return this;
        }

        public IEwsMessageBuilder WithRecipients(IEnumerable<string> recipients)
        {
            // Recipients are added unresolved, unlike reply-to entries.
            recipients.ForEach(_sendableMessage.AddRecipient);
            return this;
        }

        public IEwsMessageBuilder WithReplyTo(IEnumerable<string> recipients)
        {
            recipients.ForEach(recipient =>
            {
                // Each entry may trigger an EWS name lookup when it is not a valid address.
                AddRecipientToList(recipient, _sendableMessage.AddReplyTo);
            });
            return this;
        }

        public IEwsMessageBuilder WithAttachments(IEnumerable<IEmailAttachment> attachments)
        {
            attachments.ForEach(attachment =>
            {
                _sendableMessage.AddAttachment(attachment.Name, attachment.Content);
            });
            return this;
        }

        public IEwsMessageBuilder WithHeaders(IEnumerable<MessageHeader> headers)
        {
            _sendableMessage.AddHeaders(headers);
            return this;
        }

        public IEwsMessageBuilder WithMessageId(string messageId)
        {
            _sendableMessage.AddMessageId(messageId);
            return this;
        }

        /// <summary>
        /// Returns the same instance on every call, so any With call made after Build still changes
        /// the returned message.
        /// </summary>
        public SendableMessage Build()
        {
            return _sendableMessage;
        }

        private void AddRecipientToList(string recipient, System.Action<string> addAction)
        {
            // For example, a display name that fails email validation is replaced by the address
            // Exchange resolves for it. A valid address is kept unchanged.
            if (_nameResolver.IsRecipientResolvingRequired(recipient))
            {
                recipient = _nameResolver.ResolveRecipient(recipient);
            }

            addAction(recipient);
        }
    }
}
