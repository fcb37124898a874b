using System;
using System.Linq;
using System.Xml.Linq;
using Common.Emailing;
using Enterprise.Common.Mailing;
using ExchangeWebServicesMailSender;
using Microsoft.Exchange.WebServices.Data;
using Xunit;

namespace Tests
{
    /// <summary>
    /// One test for each job of the library, against the stand-in server.
    /// </summary>
    public sealed class JobTests
    {
        [Fact]
        public void KseEmailSenderSendsMessageThatServerKeeps()
        {
            // "team" is a name rather than an address, so it has to be resolved through the server
            // before it can serve as the reply-to address.
            new KseEmailSender(TestHost.BuilderFactory(new TestLogger())).SendEmail(new Message(
                new[] { "carol@corp.example" },
                new[] { "alice@corp.example" },
                new[] { "team" },
                "Report\u0001",
                EmailMessageBodyType.Html,
                "<p>Done</p>",
                new[] { new Attachment("report.txt", new byte[3]) },
                new[] { new MessageHeader("X-Job", "1") },
                "<job@corp.example>"));

            Assert.Equal(
                XElement.Parse("""
                    <Message Sender="alice@corp.example">
                      <Subject>Report</Subject>
                      <Body Type="HTML">&lt;p&gt;Done&lt;/p&gt;</Body>
                      <To>carol@corp.example</To>
                      <To>alice@corp.example</To>
                      <ReplyTo>teamlead@corp.example</ReplyTo>
                      <Attachment Name="report.txt" Size="3" />
                      <Property Set="InternetHeaders" Name="X-Job" Type="String">1</Property>
                      <Property Tag="0x1035" Type="String">&lt;job@corp.example&gt;</Property>
                    </Message>
                    """).ToString(),
                TestHost.Server.SentMessages.Single().ToString());
        }

        [Fact]
        public void ExchangeServiceFactoryMakesServiceThatServerAccepts()
        {
            ExchangeService service = TestHost.ServiceFactory(new TestLogger()).Create();

            Assert.Equal("Inbox", Folder.Bind(service, WellKnownFolderName.Inbox).DisplayName);
        }

        [Fact]
        public void SenderAddressIsTheAccountsOwnAddress()
        {
            var provider = new EwsNotificationsSenderAddressProvider(TestHost.ServiceFactory(new TestLogger()));

            Assert.Equal("alice@corp.example", provider.GetSenderAddress());
        }

        [Fact]
        public void FolderHelperKnowsTheServersDraftsName()
        {
            var helper = new ExchangeFolderHelper(TestHost.ServiceFactory(new TestLogger()), new Clock(), new TestLogger(), TimeSpan.FromMinutes(5))
            {
                EmailSendingSettingsSubset = new Setting(TestHost.Address),
            };

            // The server calls this account's Drafts folder Entwürfe, so only that last segment
            // counts, compared regardless of case and of a trailing backslash; the well-known name
            // Drafts itself is refused.
            Assert.True(helper.IsDraftsFolderPath(@"Mailbox\Entwürfe"));
            Assert.True(helper.IsDraftsFolderPath(@"Mailbox\ENTWÜRFE\"));
            Assert.False(helper.IsDraftsFolderPath(@"Mailbox\Drafts"));
        }

        [Fact]
        public void ResolverTurnsNameIntoMailboxAddress()
        {
            var factory = new RecipientNameResolverFactory(TestHost.ServiceFactory(new TestLogger()), new TestLogger());

            Assert.Equal("teamlead@corp.example", factory.Create().ResolveRecipient("team"));
        }

        [Fact]
        public void DescriberNamesEachFailure()
        {
            var resources = new MailSenderResourceProvider();
            var describer = new ExchangeMailSendErrorDescriber(resources);
            string Describe(string login, string password, string address = null) => describer.GetExceptionDescription(Record.Exception(
                () => new EwsNotificationsSenderAddressProvider(TestHost.ServiceFactory(new TestLogger(), login, password, address)).GetSenderAddress()));

            // bob's credentials are known but his account is disabled, so the failure arrives as
            // the error code ErrorAccountDisabled, not as an HTTP status.
            Assert.Equal(resources.GetString_Diagnostic_Settings_AccoundDisabledOrWithoutMailBoxError(), Describe(@"CORP\bob", "bob-pass"));
            Assert.Equal(resources.GetString_Diagnostic_Settings_UnauthorizedUserError(), Describe(TestHost.Login, "wrong"));
            // The server checks credentials before the path, so valid ones are needed here;
            // cutting .asmx off the address then yields a 404.
            Assert.Equal(
                resources.GetString_Diagnostic_Settings_EwsAddressNotFoundError(),
                Describe(TestHost.Login, TestHost.Password, TestHost.Address.Replace(".asmx", string.Empty)));
            Assert.Equal(
                resources.GetString_Diagnostic_Settings_SendMailGeneralError("boom"),
                describer.GetExceptionDescription(new InvalidOperationException("boom")));
        }

        [Fact]
        public void TraceOfEachCallGoesToLogAsRequestAndResponse()
        {
            var logger = new TestLogger();
            Folder.Bind(TestHost.ServiceFactory(logger).Create(), WellKnownFolderName.Drafts);

            Assert.Equal(new object[] { LogEventType.Request, LogEventType.Response }, logger.Entries.Select(entry => entry.Type));
            Assert.StartsWith("<GetFolder Name=\"Drafts\"", logger.Entries[0].Message);
            Assert.Contains("DisplayName=\"Entwürfe\"", logger.Entries[1].Message);
        }
    }
}
