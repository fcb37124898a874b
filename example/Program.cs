/*
 * Runs each mail-sender job once from the command-line arguments and prints each result, or a
 * description of its failure, to the console. Arguments 0 to 2 are the address, login and
 * password, 3 is a folder path, 4 and 5 are comma-separated To and Reply-To lists, 6 is the
 * subject, 7 is the body, and any further arguments are files to attach. The jobs run in a fixed
 * order: sender address, Drafts check, Reply-To resolution, then sending. Each job goes through
 * Run, so a failing job is reported and the next one still runs.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Common.Emailing;
using Configuration.SecurityForExchange;
using Configuration.SecurityForExchange.ExchangeAuthentication;
using Enterprise.Common;
using Enterprise.Common.Logging;
using ExchangeWebServicesMailSender;

namespace Example
{
    /// <summary>
    /// Does what the larger program does with the mail sender, each job once:
    /// Example ADDRESS LOGIN PASSWORD FOLDER_PATH TO,... REPLY_TO,... SUBJECT BODY [FILE...]
    /// </summary>
    internal static class Program
    {
        private static void Main(string[] args)
        {
            var logger = new ConsoleLogger();
            var resourceProvider = new MailSenderResourceProvider();
            var describer = new ExchangeMailSendErrorDescriber(resourceProvider);
            // One Setting record serves as the address, login and password settings alike.
            // Arguments 0 to 5 are read here and at the Drafts job, outside any Run, so with fewer
            // than six arguments the program stops with an unhandled IndexOutOfRangeException
            // before any job runs.
            var address = new Setting(args[0]);
            var login = new Setting(args[1]);
            var password = new Setting(args[2]);
            // Empty entries are dropped, so "a,,b" gives two entries and "," gives none, in which
            // case no Reply-To jobs run. The same array is later used as the message's Reply-To
            // list.
            string[] replyTo = args[5].Split(',', StringSplitOptions.RemoveEmptyEntries);

            // The action is invoked inside the try, so anything it throws is caught and described
            // instead of ending the program. Its result is printed through string formatting, so a
            // bool shows as True or False.
            void Run(string job, Func<object> action)
            {
                try
                {
                    Console.WriteLine($"{job}: {action()}");
                }
                catch (Exception exception)
                {
                    Console.WriteLine($"{job} failed: {describer.GetExceptionDescription(exception)}");
                }
            }

            var serviceFactory = new ExchangeServiceFactory(CultureInfo.CurrentCulture, logger, resourceProvider)
            {
                EmailSendingSettingsSubset = address,
                AuthenticationLoginSubset = login,
                AuthenticationPasswordSubset = password,
            };
            Run("Sender address", () => new EwsNotificationsSenderAddressProvider(serviceFactory).GetSenderAddress());

            // Only the address setting is assigned to the folder helper; it receives the UTC clock
            // and a ten-minute span.
            var folderHelper = new ExchangeFolderHelper(serviceFactory, new Clock(), logger, TimeSpan.FromMinutes(10))
            {
                EmailSendingSettingsSubset = address,
            };
            // The path is read here, outside Run, to build the job label, so a missing argument 3
            // throws before the check runs.
            Run($"{args[3]} is the Drafts folder", () => folderHelper.IsDraftsFolderPath(args[3]));

            var resolverFactory = new RecipientNameResolverFactory(serviceFactory, logger);
            foreach (string entry in replyTo)
            {
                Run($"Reply-To {entry} resolves to", () =>
                {
                    // A new resolver is created for each entry. An entry that needs no resolving
                    // is printed unchanged.
                    IRecipientNameResolver resolver = resolverFactory.Create();
                    return resolver.IsRecipientResolvingRequired(entry) ? resolver.ResolveRecipient(entry) : entry;
                });
            }

            // This builder factory gets the same three settings as the service factory.
            var builderFactory = new EwsMessageBuilderFactory(CultureInfo.CurrentCulture, logger, resourceProvider)
            {
                EmailSendingSettingsSubset = address,
                AuthenticationLoginSubset = login,
                AuthenticationPasswordSubset = password,
            };
            Run("Message", () =>
            {
                // A body whose first non-blank character is '<' is sent as HTML: " <p>Hi</p>"
                // gives Html, while "Hi <b>" gives Text. Attachments are named by file name only
                // and are read in full by ToList before sending, inside Run, so a missing file
                // fails the Message job. Arguments 4, 6 and 7 are also read inside Run, so if any
                // is missing, the failure is reported and the program does not stop.
                new KseEmailSender(builderFactory).SendEmail(new Message(
                    args[4].Split(',', StringSplitOptions.RemoveEmptyEntries),
                    replyTo,
                    args[6],
                    args[7].TrimStart().StartsWith('<') ? EmailMessageBodyType.Html : EmailMessageBodyType.Text,
                    args[7],
                    args.Skip(8).Select(path => new Attachment(Path.GetFileName(path), File.ReadAllBytes(path))).ToList()));
                // "sent" is printed only when SendEmail returns without throwing.
                return "sent";
            });
        }
    }

    internal sealed class ConsoleLogger : IComponentLogger<LogEventType>
    {
        public void Write(string message, LogEventType eventType) => Console.WriteLine($"[{eventType}] {message}");

        public void WriteError(string message) => Console.WriteLine($"[Error] {message}");

        public void WriteVerbose(string message) => Console.WriteLine($"[Verbose] {message}");

        /// <summary>
        /// Only the exception's message is printed, without its type or stack trace.
        /// </summary>
        public void WriteException(string message, Exception exception) => Console.WriteLine($"[Exception] {message} {exception.Message}");
    }

    internal sealed class Clock : ICurrentTimeProvider
    {
        public DateTime CurrentTime => DateTime.UtcNow;
    }

    /// <summary>
    /// The single Value answers both the login and password interfaces, and WebServiceAddress
    /// returns the same text.
    /// </summary>
    internal sealed record Setting(string Value)
        : IEmailSendingSettingsSubset, IExchangeAuthenticationLoginSubset, IExchangeAuthenticationPasswordSubset
    {
        public string WebServiceAddress => Value;
    }

    internal sealed record Attachment(string Name, byte[] Content) : IEmailAttachment;

    internal sealed record Message(
        IEnumerable<string> ToRecipients,
        IEnumerable<string> ReplayToRecipients,
        string Subject,
        EmailMessageBodyType BodyType,
        string Body,
        IEnumerable<IEmailAttachment> Attachments) : IEmailMessage
    {
        /// <summary>
        /// The example never sends Cc copies and never sets a message id, so these return an empty
        /// sequence and null.
        /// </summary>
        public IEnumerable<string> CcRecipients => Enumerable.Empty<string>();

        public string MessageId => null;
    }
}
