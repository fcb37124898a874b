// Stand-in for an Exchange server, answering stubs/Ews from accounts.xml.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Linq;

namespace Stubs.EwsServer
{
    /// <summary>
    /// Serves the EWS path over HTTP with Basic authentication, one request at a time, and keeps
    /// the messages that it is asked to send. Each request body is read whole before the answer, so
    /// that a kept-alive connection stays in step.
    /// </summary>
    public sealed class ExchangeServer : IDisposable
    {
        public const string EwsPath = "/EWS/Exchange.asmx";

        private readonly HttpListener _listener = new HttpListener();
        private readonly XElement _directory;

        public ExchangeServer(string dataFile)
        {
            _directory = XElement.Load(dataFile);
        }

        public List<XElement> SentMessages { get; } = new List<XElement>();

        /// <summary>
        /// Listens at a prefix such as http://127.0.0.1:8080/.
        /// </summary>
        public void Start(string prefix)
        {
            _listener.Prefixes.Add(prefix);
            _listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Dispose() => _listener.Close();

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception) when (!_listener.IsListening)
                {
                    return;
                }

                Handle(context);
            }
        }

        private void Handle(HttpListenerContext context)
        {
            string request = new StreamReader(context.Request.InputStream).ReadToEnd();
            string authorization = context.Request.Headers["Authorization"];
            XElement account = _directory.Elements("Account").FirstOrDefault(candidate => authorization ==
                "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes($"{candidate.Attribute("Login").Value}:{candidate.Attribute("Password").Value}")));
            XElement answer = null;
            HttpStatusCode statusCode = HttpStatusCode.BadRequest;
            if (account == null)
            {
                statusCode = HttpStatusCode.Unauthorized;
                context.Response.AddHeader("WWW-Authenticate", "Basic realm=\"EWS\"");
            }
            else if (context.Request.Url.AbsolutePath != EwsPath)
            {
                statusCode = HttpStatusCode.NotFound;
            }
            else if ((bool?)account.Attribute("Disabled") == true)
            {
                answer = new XElement("Response", new XAttribute("Error", "ErrorAccountDisabled"), new XAttribute("Message", "The account is disabled."));
            }
            else
            {
                try
                {
                    answer = Answer(account, XElement.Parse(request));
                }
                catch (Exception exception) when (exception is XmlException || exception is FormatException)
                {
                }
            }

            if (answer != null)
            {
                byte[] body = Encoding.UTF8.GetBytes(answer.ToString());
                context.Response.ContentType = "text/xml; charset=utf-8";
                context.Response.OutputStream.Write(body);
            }
            else
            {
                context.Response.StatusCode = (int)statusCode;
            }

            context.Response.Close();
        }

        /// <summary>
        /// Requests and answers are bare XML elements named after the operation, unlike a real
        /// Exchange server, which speaks SOAP envelopes in the EWS schema.
        /// </summary>
        private XElement Answer(XElement account, XElement request)
        {
            string address = (string)account.Attribute("Address");
            switch (request.Name.LocalName)
            {
                case "GetFolder":
                    string folder = (string)request.Attribute("Name");
                    return new XElement(
                        "Folder",
                        new XAttribute("Id", Convert.ToBase64String(Encoding.UTF8.GetBytes($"{address}/{folder}"))),
                        new XAttribute("DisplayName", (string)account.Attribute(folder) ?? folder));
                case "ConvertId":
                    XElement id = request.Element("AlternateId");
                    string owner = Encoding.UTF8.GetString(Convert.FromBase64String((string)id.Attribute("Id"))).Split('/')[0];
                    return new XElement("AlternateId", new XAttribute("Format", (string)request.Attribute("DestinationFormat")), id.Attribute("Id"), new XAttribute("Mailbox", owner));
                case "ResolveNames":
                    string name = (string)request.Attribute("Name");
                    name = name.StartsWith("smtp:", StringComparison.OrdinalIgnoreCase) ? name.Substring(5) : name;
                    // Names match only by a prefix of an Entry's Address, with a leading smtp:
                    // stripped, whereas Exchange also matches names such as display names.
                    return new XElement("Response", _directory.Elements("Entry")
                        .Where(entry => ((string)entry.Attribute("Address")).StartsWith(name, StringComparison.OrdinalIgnoreCase))
                        .Select(entry => new XElement("Mailbox", entry.Attributes())));
                case "SendItem":
                    // Unlike a real server, nothing is delivered: the message is only kept in
                    // SentMessages and printed, and each attachment is reduced to its name and
                    // decoded byte count.
                    var message = new XElement("Message", new XAttribute("Sender", address), request.Elements().Select(part => part.Name == "Attachment"
                        ? new XElement("Attachment", part.Attribute("Name"), new XAttribute("Size", Convert.FromBase64String(part.Value).Length))
                        : part));
                    lock (SentMessages)
                    {
                        SentMessages.Add(message);
                    }

                    Console.WriteLine(message);
                    return new XElement("Response");
                default:
                    return null;
            }
        }
    }
}
