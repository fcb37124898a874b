/*
 * Tests the checks and failure paths under the jobs: settings validation in both factories, body
 * type checking, name resolution edge cases, caching of the Drafts name and the fallback for
 * unknown trace kinds.
 */
using System;
using System.Linq;
using Common.Emailing;
using Enterprise.Common;
using ExchangeWebServicesMailSender;
using Microsoft.Exchange.WebServices.Data;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The rules and error paths that the jobs rest on.
    /// </summary>
    public sealed class RuleTests
    {
        [Fact]
        public void ServiceFactoryRefusesAndLogsBadSettings()
        {
            // A blank address, a blank login and a login with two backslashes must each be
            // refused; a fresh logger per case lets Single() count only that case's entry.
            foreach ((string address, string login) in new[] { (" ", TestHost.Login), (TestHost.Address, " "), (TestHost.Address, @"CORP\alice\x") })
            {
                var logger = new TestLogger();

                Assert.Throws<ContractViolationException>(() => TestHost.ServiceFactory(logger, login, TestHost.Password, address).Create());
                Assert.Equal(LogEventType.BadConfiguration, logger.Entries.Single().Type);
            }
        }

        [Fact]
        public void BuilderFactoryRefusesAndLogsBadSettingsButNotUnreadableLogin()
        {
            foreach ((string address, string login) in new[] { (" ", TestHost.Login), (TestHost.Address, " ") })
            {
                var logger = new TestLogger();

                Assert.Throws<HumanReadableException>(() => TestHost.BuilderFactory(logger, login, address).Create());
                Assert.Equal(LogEventType.BadConfiguration, logger.Entries.Single().Type);
            }

            var unreadableLoginLogger = new TestLogger();
            // The two factories differ here: the builder factory lets a login with an extra
            // backslash fail as a FormatException and logs nothing for it.
            Assert.Throws<FormatException>(() => TestHost.BuilderFactory(unreadableLoginLogger, @"CORP\alice\x").Create());
            Assert.Empty(unreadableLoginLogger.Entries);
        }

        [Fact]
        public void BodyTypeOtherThanTextOrHtmlIsRefused()
        {
            var message = new SendableMessage(new ExchangeService(ExchangeVersion.Exchange2010_SP2, TimeZoneInfo.Utc));

            Assert.Throws<InvalidEnumValueException>(() => message.SetBody((EmailMessageBodyType)2, "text"));
        }

        [Fact]
        public void ResolverKeepsAddressesAndUnmatchedNamesAndRefusesMatchesWithoutMailbox()
        {
            IRecipientNameResolver resolver = new RecipientNameResolverFactory(TestHost.ServiceFactory(new TestLogger()), new TestLogger()).Create();

            // An address needs no resolving, a name with no match comes back unchanged, and
            // "sales" must throw, which the test name ties to a match that has no mailbox.
            Assert.False(resolver.IsRecipientResolvingRequired("carol@corp.example"));
            Assert.Equal("nobody", resolver.ResolveRecipient("nobody"));
            Assert.Throws<InvalidOperationException>(() => resolver.ResolveRecipient("sales"));
        }

        [Fact]
        public void FolderHelperFetchesDraftsNameAgainOnlyAfterPeriodOrNewSettings()
        {
            var clock = new Clock();
            var factory = new FailingServiceFactory();
            var helper = new ExchangeFolderHelper(factory, clock, new TestLogger(), TimeSpan.FromMinutes(5))
            {
                EmailSendingSettingsSubset = new Setting(TestHost.Address),
            };

            // The failing factory throws on each Create, so the answer is false; the second call
            // reuses the cached result, failure included, and asks for no new service.
            Assert.False(helper.IsDraftsFolderPath(@"Mailbox\Drafts"));
            helper.IsDraftsFolderPath(@"Mailbox\Drafts");
            Assert.Equal(1, factory.Calls);

            // Exactly the five-minute period is enough to fetch again, so a cached name is stale
            // once its age reaches the period, not only beyond it.
            clock.CurrentTime += TimeSpan.FromMinutes(5);
            helper.IsDraftsFolderPath(@"Mailbox\Drafts");
            Assert.Equal(2, factory.Calls);

            // Setting is a record, so this new value equals the old one, yet the name is fetched
            // again: assigning the settings drops the cache whatever their value.
            helper.EmailSendingSettingsSubset = new Setting(TestHost.Address);
            helper.IsDraftsFolderPath(@"Mailbox\Drafts");
            Assert.Equal(3, factory.Calls);
        }

        [Fact]
        public void UnknownTraceKindIsReportedAndKeptAsVerbose()
        {
            var logger = new TestLogger();
            // "Other" is no known trace kind: an error entry names it, and then the message itself
            // is kept as verbose.
            new EwsTraceListener(logger).Trace("Other", "<Message />");

            Assert.Equal(
                new (object, string)[] { ("Error", "Failed to get LogEventType from traceType: Other"), ("Verbose", "<Message />") },
                logger.Entries);
        }

        /// <summary>
        /// Counts each Create before throwing, so the tests can see how often the helper asked for
        /// a service.
        /// </summary>
        private sealed class FailingServiceFactory : IExchangeServiceFactory
        {
            public int Calls { get; private set; }

            public ExchangeService Create()
            {
                Calls++;
                throw new InvalidOperationException("The server is down.");
            }
        }
    }
}
