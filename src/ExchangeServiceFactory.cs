/*
 * Builds a new ExchangeService on each Create call, reading the settings and credential subsets as
 * they are at that moment. The steps run in order. First it checks that the subsets are present
 * and the address and login are not blank, logging and rethrowing a ContractViolationException if
 * not. Next it builds the network credentials, where a failure is logged and reported as a
 * ContractViolationException with the bad-user-name text. Finally it configures the service point
 * manager and returns the service, with request and response tracing routed through
 * EwsTraceListener. The folder helper, the sender address provider and the resolver factory all
 * obtain their services here.
 */
using System;
using System.Globalization;
using System.Net;
using Configuration.SecurityForExchange;
using Configuration.SecurityForExchange.ExchangeAuthentication;
using Enterprise.Common;
using Enterprise.Common.Logging;
using Enterprise.Common.Localizing;
using Enterprise.Common.Network;
using Microsoft.Exchange.WebServices.Data;

namespace ExchangeWebServicesMailSender
{
    /// <summary>
    /// Builds a configured ExchangeService from the settings and credential subsets set on its
    /// properties.
    /// </summary>
    public sealed class ExchangeServiceFactory : IExchangeServiceFactory
    {
        /// <summary>
        /// Five minutes, which becomes 300000 ms for ExchangeService.Timeout.
        /// </summary>
        private static readonly TimeSpan HttpSendReceiveTimeout = TimeSpan.FromMinutes(5);

        private readonly CultureInfo _cultureInfo;
        private readonly IComponentLogger<LogEventType> _logger;
        private readonly IResourceProvider _resourceProvider;

        public ExchangeServiceFactory(
            CultureInfo cultureInfo,
            IComponentLogger<LogEventType> logger,
            IResourceProvider resourceProvider)
        {
            _cultureInfo = cultureInfo;
            _logger = logger;
            _resourceProvider = resourceProvider;
        }

        /// <summary>
        /// Read on every Create, so replacing it affects the next service built.
        /// </summary>
        public IEmailSendingSettingsSubset EmailSendingSettingsSubset { get; set; }

        public IExchangeAuthenticationLoginSubset AuthenticationLoginSubset { get; set; }

        public IExchangeAuthenticationPasswordSubset AuthenticationPasswordSubset { get; set; }

        public ExchangeService Create()
        {
            // Runs first so that missing subsets raise a localized exception instead of a
            // NullReferenceException in CreateNetworkCredentials.
            AssertMailSenderConfiguration();

            NetworkCredential credentials = CreateNetworkCredentials();
            // A null result here means credential creation threw and was logged.
            Guard.CheckNotNull(credentials, () => new ContractViolationException(_resourceProvider.GetString_Mailer_BadUserName()));

            Common.Helpers.ServicePointManagerHelper.ConfigureServicePointManager(enableSsl3: false);

            return new ExchangeService(ExchangeVersion.Exchange2010_SP2, TimeZoneInfo.Utc)
            {
                Credentials = new WebCredentials(credentials),
                Url = new Uri(EmailSendingSettingsSubset.WebServiceAddress),
                Timeout = (int)HttpSendReceiveTimeout.TotalMilliseconds,
                PreferredCulture = _cultureInfo,
                TraceEnabled = true,
                TraceFlags = TraceFlags.EwsRequest | TraceFlags.EwsResponse,
                TraceListener = new EwsTraceListener(_logger),
            };
        }

        /// <summary>
        /// Returns null instead of throwing when the credential helper fails, after logging
        /// BadConfiguration. Create turns that null into an exception.
        /// </summary>
        private NetworkCredential CreateNetworkCredentials()
            => ExceptionHandling.CriticalExceptionSafeHandle(
                () => NetworkCredentialHelper.CreateCredential(AuthenticationLoginSubset.Value, AuthenticationPasswordSubset.Value),
                exception =>
                {
                    _logger.Write($"Credentials for email sender is invalid. Exception: {exception}", LogEventType.BadConfiguration);
                    return null;
                });

        private void AssertMailSenderConfiguration()
        {
            try
            {
                Guard.CheckTrue<ContractViolationException>(
                    EmailSendingSettingsSubset != null && !string.IsNullOrWhiteSpace(EmailSendingSettingsSubset.WebServiceAddress),
                    () => new ContractViolationException(_resourceProvider.GetString_Mailer_BadExchangeWebServiceAddress()));

                // The password subset must exist, but its value is not checked for blankness.
                Guard.CheckTrue<ContractViolationException>(
                    AuthenticationLoginSubset != null && AuthenticationPasswordSubset != null && !string.IsNullOrWhiteSpace(AuthenticationLoginSubset.Value),
                    () => new ContractViolationException(_resourceProvider.GetString_Mailer_BadUserName()));
            }
            catch (ContractViolationException exception)
            {
                _logger.Write($"Settings for email sender is invalid. Exception: {exception}", LogEventType.BadConfiguration);
                // Rethrows the same exception after logging so callers still see the localized
                // message.
                throw;
            }
        }
    }
}
