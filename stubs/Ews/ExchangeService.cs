// Stand-in for the EWS client library.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml.Linq;

namespace Microsoft.Exchange.WebServices.Data
{
    /// <summary>
    /// A connection to EWS: each call is one HTTP POST of a small XML request to Url.
    /// </summary>
    public sealed class ExchangeService
    {
        private readonly ExchangeVersion _exchangeVersion;
        private readonly TimeZoneInfo _timeZone;

        public ExchangeService(ExchangeVersion exchangeVersion, TimeZoneInfo timeZone)
        {
            _exchangeVersion = exchangeVersion;
            _timeZone = timeZone;
        }

        public WebCredentials Credentials { get; set; }

        public Uri Url { get; set; }

        public int Timeout { get; set; }

        public CultureInfo PreferredCulture { get; set; }

        public bool TraceEnabled { get; set; }

        public TraceFlags TraceFlags { get; set; }

        public ITraceListener TraceListener { get; set; }

        /// <summary>
        /// Answers the directory entries whose SMTP address starts with the name.
        /// </summary>
        public NameResolutionCollection ResolveName(string nameToResolve)
        {
            XElement answer = Call(new XElement("ResolveNames", new XAttribute("Name", nameToResolve)));
            return new NameResolutionCollection(answer.Elements("Mailbox")
                .Select(mailbox => new NameResolution(new EmailAddress((string)mailbox.Attribute("Address"))
                {
                    MailboxType = Enum.Parse<MailboxType>((string)mailbox.Attribute("MailboxType")),
                }))
                .ToList());
        }

        public AlternateId ConvertId(AlternateId id, IdFormat destinationFormat)
        {
            XElement answer = Call(new XElement(
                "ConvertId",
                new XAttribute("DestinationFormat", destinationFormat),
                new XElement("AlternateId", new XAttribute("Format", id.Format), new XAttribute("Id", id.UniqueId), new XAttribute("Mailbox", id.Mailbox))));
            return new AlternateId(Enum.Parse<IdFormat>((string)answer.Attribute("Format")), (string)answer.Attribute("Id"), (string)answer.Attribute("Mailbox"));
        }

        /// <summary>
        /// Sends the request and gives the answer; an HTTP failure arrives as a WebException, and an
        /// error code in the answer as ServiceResponseException.
        /// </summary>
        internal XElement Call(XElement request)
        {
            request.Add(new XAttribute("Version", _exchangeVersion), new XAttribute("TimeZone", _timeZone.Id));
            string requestText = request.ToString();
            Trace(TraceFlags.EwsRequest, requestText);

            var httpRequest = (HttpWebRequest)WebRequest.Create(Url);
            httpRequest.Method = "POST";
            httpRequest.ContentType = "text/xml; charset=utf-8";
            httpRequest.Credentials = Credentials?.Credential;
            httpRequest.Timeout = Timeout;
            if (!string.IsNullOrEmpty(PreferredCulture?.Name))
            {
                httpRequest.Headers[HttpRequestHeader.AcceptLanguage] = PreferredCulture.Name;
            }

            using (var writer = new StreamWriter(httpRequest.GetRequestStream()))
            {
                writer.Write(requestText);
            }

            string answerText;
            using (WebResponse response = httpRequest.GetResponse())
            using (var reader = new StreamReader(response.GetResponseStream()))
            {
                answerText = reader.ReadToEnd();
            }

            Trace(TraceFlags.EwsResponse, answerText);
            XElement answer = XElement.Parse(answerText);
            string error = (string)answer.Attribute("Error");
            if (error != null)
            {
                throw new ServiceResponseException(Enum.Parse<ServiceError>(error), (string)answer.Attribute("Message"));
            }

            return answer;
        }

        private void Trace(TraceFlags traceFlag, string message)
        {
            // With no TraceListener set, this stub traces nothing. The EWS library instead writes
            // trace to a default listener that prints to the console.
            if (TraceEnabled && TraceFlags.HasFlag(traceFlag))
            {
                TraceListener?.Trace(traceFlag.ToString(), message);
            }
        }
    }
}
