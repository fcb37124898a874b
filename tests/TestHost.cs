using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Common.Emailing;
using Configuration.SecurityForExchange;
using Configuration.SecurityForExchange.ExchangeAuthentication;
using Enterprise.Common;
using Enterprise.Common.Logging;
using Enterprise.Common.Mailing;
using ExchangeWebServicesMailSender;
using Stubs.EwsServer;

namespace Tests
{
    /// <summary>
    /// The stand-in server on a free loopback port, and the library's factories set up for it as
    /// the program sets them up.
    /// </summary>
    internal static class TestHost
    {
        public const string Login = @"CORP\alice";
        public const string Password = "alice-pass";

        static TestHost()
        {
            // Binding to port 0 lets the system pick a free port; the probe is stopped so that the
            // HTTP listener can take that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            // Static, so every test in the process shares this server and its SentMessages list.
            Server = new ExchangeServer(Path.Combine(AppContext.BaseDirectory, "accounts.xml"));
            Server.Start($"http://127.0.0.1:{port}/");
            Address = $"http://127.0.0.1:{port}{ExchangeServer.EwsPath}";
        }

        public static ExchangeServer Server { get; }

        public static string Address { get; }

        /// <summary>
        /// A null address falls back to the server's own; the same Setting type serves as address,
        /// login and password.
        /// </summary>
        public static ExchangeServiceFactory ServiceFactory(TestLogger logger, string login = Login, string password = Password, string address = null)
            => new ExchangeServiceFactory(CultureInfo.InvariantCulture, logger, new MailSenderResourceProvider())
            {
                EmailSendingSettingsSubset = new Setting(address ?? Address),
                AuthenticationLoginSubset = new Setting(login),
                AuthenticationPasswordSubset = new Setting(password),
            };

        /// <summary>
        /// Unlike ServiceFactory, this one takes no password argument and always uses
        /// TestHost.Password.
        /// </summary>
        public static EwsMessageBuilderFactory BuilderFactory(TestLogger logger, string login = Login, string address = null)
            => new EwsMessageBuilderFactory(CultureInfo.InvariantCulture, logger, new MailSenderResourceProvider())
            {
                EmailSendingSettingsSubset = new Setting(address ?? Address),
                AuthenticationLoginSubset = new Setting(login),
                AuthenticationPasswordSubset = new Setting(Password),
            };
    }

    internal sealed class TestLogger : IComponentLogger<LogEventType>
    {
        /// <summary>
        /// Type is object so that LogEventType values and the strings Error, Verbose and Exception
        /// can share one list and be compared in assertions.
        /// </summary>
        public List<(object Type, string Message)> Entries { get; } = new List<(object Type, string Message)>();

        public void Write(string message, LogEventType eventType) => Entries.Add((eventType, message));

        public void WriteError(string message) => Entries.Add(("Error", message));

        public void WriteVerbose(string message) => Entries.Add(("Verbose", message));

        /// <summary>
        /// Only the message is kept; the exception is dropped.
        /// </summary>
        public void WriteException(string message, Exception exception) => Entries.Add(("Exception", message));
    }

    internal sealed class Clock : ICurrentTimeProvider
    {
        /// <summary>
        /// Settable, so a test can move time forward to expire cached values.
        /// </summary>
        public DateTime CurrentTime { get; set; } = new DateTime(2026, 1, 1);
    }

    /// <summary>
    /// Value-based record equality makes two Settings with the same text equal; WebServiceAddress
    /// just returns that text.
    /// </summary>
    internal sealed record Setting(string Value)
        : IEmailSendingSettingsSubset, IExchangeAuthenticationLoginSubset, IExchangeAuthenticationPasswordSubset
    {
        public string WebServiceAddress => Value;
    }

    internal sealed record Attachment(string Name, byte[] Content) : IEmailAttachment;

    internal sealed record Message(
        IEnumerable<string> ToRecipients,
        IEnumerable<string> CcRecipients,
        IEnumerable<string> ReplayToRecipients,
        string Subject,
        EmailMessageBodyType BodyType,
        string Body,
        IEnumerable<IEmailAttachment> Attachments,
        IEnumerable<MessageHeader> Headers,
        string MessageId) : IEmailMessageWithHeaders;
}
