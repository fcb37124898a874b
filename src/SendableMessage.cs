/*
 * Wraps an EWS EmailMessage bound to the given service and exposes the few operations the builder
 * needs. Subject, body, recipients, reply-to addresses and attachments go straight onto the
 * EmailMessage. Headers and the message id are written as extended properties. Send uses
 * EmailMessage.Send, which sends without saving a copy to Sent Items.
 */
using System;
using System.Collections.Generic;
using Common.Emailing;
using Enterprise.Common;
using Enterprise.Common.Collections;
using Enterprise.Common.Mailing;
using Microsoft.Exchange.WebServices.Data;
using System.Linq;

namespace ExchangeWebServicesMailSender
{
    public sealed class SendableMessage
    {
        private readonly EmailMessage _emailMessage;

        public SendableMessage(ExchangeService exchangeService)
        {
            Guard.CheckNotNull(exchangeService, nameof(exchangeService));
            _emailMessage = new EmailMessage(exchangeService);
        }

        public string Subject
        {
            // Write-only, because the builder only ever sets the subject.
            set => _emailMessage.Subject = value;
        }

        public void Send()
        {
            _emailMessage.Send();
        }

        public void SetBody(EmailMessageBodyType bodyType, string text)
        {
            // The body type is mapped first, so an unsupported type throws before the body is
            // replaced.
            _emailMessage.Body = new MessageBody(ToEwsBodyType(bodyType), text);
        }

        public void AddHeaders(IEnumerable<MessageHeader> headers)
        {
            // Materialized once so the sequence is enumerated only one time. An empty sequence
            // adds nothing.
            MessageHeader[] headersList = headers.ToArray();
            if (!headersList.Any())
            {
                return;
            }

            headersList.ForEach(header =>
            {
                AddHeader(header.Name, header.Value);
            });
        }

        public void AddMessageId(string messageId)
        {
            // A MAPI string property identified by a numeric tag, set with the caller's id
            // unchanged.
            ExtendedPropertyDefinition internetMessageIdProperty = new ExtendedPropertyDefinition(0x1035,
                MapiPropertyType.String);
            _emailMessage.SetExtendedProperty(internetMessageIdProperty, messageId);
        }

        public void AddRecipient(string smtpAddress)
        {
            _emailMessage.ToRecipients.Add(new EmailAddress(smtpAddress));
        }

        public void AddReplyTo(string smtpAddress)
        {
            _emailMessage.ReplyTo.Add(new EmailAddress(smtpAddress));
        }

        public void AddAttachment(string name, byte[] content)
        {
            // The attachment bytes are passed directly from the caller.
            _emailMessage.Attachments.AddFileAttachment(name, content);
        }

        private static BodyType ToEwsBodyType(EmailMessageBodyType bodyType)
        {
            switch (bodyType)
            {
                case EmailMessageBodyType.Text:
                    return BodyType.Text;
                case EmailMessageBodyType.Html:
                    return BodyType.HTML;
                default:
                    // Any body type other than Text or Html throws, and the message keeps its
                    // previous body.
                    throw new InvalidEnumValueException(bodyType);
            }
        }

        private void AddHeader(string name, string value)
        {
            // Each header becomes a named string property in the InternetHeaders set, the set EWS
            // uses for internet message headers.
            var customHeader = new ExtendedPropertyDefinition(DefaultExtendedPropertySet.InternetHeaders, name, MapiPropertyType.String);
            _emailMessage.SetExtendedProperty(customHeader, value);
        }
    }
}
