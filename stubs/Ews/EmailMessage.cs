// Stand-in for the EWS client library.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Microsoft.Exchange.WebServices.Data
{
    /// <summary>
    /// A message that the server sends from the account's mailbox.
    /// </summary>
    public sealed class EmailMessage
    {
        private readonly ExchangeService _service;
        private readonly Dictionary<ExtendedPropertyDefinition, object> _extendedProperties = new Dictionary<ExtendedPropertyDefinition, object>();

        public EmailMessage(ExchangeService service)
        {
            _service = service;
        }

        public string Subject { get; set; }

        public MessageBody Body { get; set; }

        public List<EmailAddress> ToRecipients { get; } = new List<EmailAddress>();

        public List<EmailAddress> ReplyTo { get; } = new List<EmailAddress>();

        public AttachmentCollection Attachments { get; } = new AttachmentCollection();

        public void SetExtendedProperty(ExtendedPropertyDefinition extendedPropertyDefinition, object value)
            => _extendedProperties[extendedPropertyDefinition] = value;

        /// <summary>
        /// This stub posts one SendItem XML element through its own Call, whereas the EWS library
        /// sends the message with a CreateItem SOAP request.
        /// </summary>
        public void Send()
            => _service.Call(new XElement(
                "SendItem",
                new XElement("Subject", Subject),
                Body == null ? null : new XElement("Body", new XAttribute("Type", Body.BodyType), Body.Text),
                ToRecipients.Select(address => new XElement("To", address.Address)),
                ReplyTo.Select(address => new XElement("ReplyTo", address.Address)),
                Attachments.Files.Select(file => new XElement("Attachment", new XAttribute("Name", file.Name), Convert.ToBase64String(file.Content))),
                _extendedProperties.Select(property => property.Key.ToXml(property.Value))));
    }
}
