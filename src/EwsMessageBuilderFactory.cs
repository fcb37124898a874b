/*
 * Creates one EWS message builder per call, each backed by a newly configured ExchangeService.
 * Assigning any of the three subset properties copies a value into the matching string property,
 * and Create reads only those strings. Either the subsets or the strings must therefore be set
 * before Create. A later change inside an already assigned subset is not seen until the subset is
 * assigned again. Create builds the credentials, checks the address and user name, and configures
 * the service point manager. It then hands one service to both the MessageBuilder and its
 * RecipientNameResolver, so resolution and sending go through the same connection settings.
 */
using System.Globalization;
using System.Net;
using Configuration.SecurityForExchange;
using Configuration.SecurityForExchange.ExchangeAuthentication;
using Enterprise.Common;
using Enterprise.Common.Logging;
using Enterprise.Common.Localizing;
using Enterprise.Common.Network;
using System;
using Microsoft.Exchange.WebServices.Data;

namespace ExchangeWebServicesMailSender
{
    public sealed class EwsMessageBuilderFactory
    {
        /// <summary>
        /// Five minutes, which becomes 300000 ms when assigned to ExchangeService.Timeout.
        /// </summary>
        private static readonly TimeSpan HttpSendReceiveTimeout = TimeSpan.FromMinutes(5);

        private readonly CultureInfo _cultureInfo;
        private readonly IComponentLogger<LogEventType> _logger;
        private readonly IResourceProvider _resourceProvider;
        private IEmailSendingSettingsSubset _emailSendingSettingsSubset;
        private IExchangeAuthenticationLoginSubset _authenticationLoginSubset;
        private IExchangeAuthenticationPasswordSubset _authenticationPasswordSubset;

        public EwsMessageBuilderFactory(
            CultureInfo cultureInfo,
            IComponentLogger<LogEventType> logger,
            IResourceProvider resourceProvider)
        {
            _cultureInfo = cultureInfo;
            _logger = logger;
            _resourceProvider = resourceProvider;
        }

        public string ExchangeWebServiceAddress { get; set; }

        public string Login { get; set; }

        public string Password { get; set; }

        public IEmailSendingSettingsSubset EmailSendingSettingsSubset
        {
            get => _emailSendingSettingsSubset;

            set
            {
                _emailSendingSettingsSubset = value;
                // The address is copied at assignment time. A plain ExchangeWebServiceAddress
                // assignment made afterwards overrides it.
                ExchangeWebServiceAddress = value.WebServiceAddress;
            }
        }

        public IExchangeAuthenticationLoginSubset AuthenticationLoginSubset
        {
            get => _authenticationLoginSubset;

            set
            {
                _authenticationLoginSubset = value;
                Login = value.Value;
            }
        }

        public IExchangeAuthenticationPasswordSubset AuthenticationPasswordSubset
        {
            get => _authenticationPasswordSubset;

            set
            {
                _authenticationPasswordSubset = value;
                Password = value.Value;
            }
        }

        public IEwsMessageBuilder Create()
        {
            var exchangeService = CreateExchangeService();
            // The resolver gets an EmptyComponentLogger, so its "Resolved X to Y" verbose messages
            // are dropped here.
            return new MessageBuilder(exchangeService, new RecipientNameResolver(exchangeService, new EmptyComponentLogger()));
        }

        private ExchangeService CreateExchangeService()
        {
            // Credentials are built first because the configuration check below reads their
            // UserName.
            NetworkCredential exchangeNetworkCredentials = NetworkCredentialHelper.CreateCredential(Login, Password);

            // Runs before the generic null guards so that a blank address or user name surfaces as
            // a localized HumanReadableException, logged as BadConfiguration.
            AssertMailSenderConfiguration(exchangeNetworkCredentials, ExchangeWebServiceAddress);

            AdvancedGuard.CheckValuesNotNull(new { exchangeNetworkCredentials, ExchangeWebServiceAddress, _cultureInfo });
            Guard.CheckNotEmpty(exchangeNetworkCredentials.UserName, "exchangeNetworkCredentials.UserName");

            // Called on every Create, before the service issues any request.
            Common.Helpers.ServicePointManagerHelper.ConfigureServicePointManager(enableSsl3: false);

            // Dates are exchanged in UTC. Request and response traces go to EwsTraceListener,
            // which logs them as Request and Response events.
            return new ExchangeService(exchangeVersion: ExchangeVersion.Exchange2010_SP2, timeZone: TimeZoneInfo.Utc)
            {
                Credentials = new WebCredentials(exchangeNetworkCredentials),
                Url = new Uri(ExchangeWebServiceAddress),
                Timeout = (int)HttpSendReceiveTimeout.TotalMilliseconds,
                PreferredCulture = _cultureInfo,
                TraceEnabled = true,
                TraceFlags = TraceFlags.EwsRequest | TraceFlags.EwsResponse,
                TraceListener = new EwsTraceListener(_logger),
            };
        }

        private void AssertMailSenderConfiguration(NetworkCredential credentials, string exchangeWebServiceAddress)
        {
            try
            {
                // Whitespace-only addresses are rejected as well as null or empty ones.
                Guard.CheckTrue<HumanReadableException>(
                    !string.IsNullOrWhiteSpace(exchangeWebServiceAddress),
                    () => new HumanReadableException(_resourceProvider.GetString_Mailer_BadExchangeWebServiceAddress()));
                // A null credential object is treated the same as a blank user name.
                Guard.CheckTrue<HumanReadableException>(
                    !string.IsNullOrWhiteSpace(credentials?.UserName),
                    () => new HumanReadableException(_resourceProvider.GetString_Mailer_BadUserName()));
            }
            catch (HumanReadableException exception)
            {
                _logger.Write(string.Format("Settings for email sender is invalid. Exception: {0}", exception), LogEventType.BadConfiguration);
                // Rethrows the original exception with its stack intact after logging.
                throw;
            }
        }
    }
}
