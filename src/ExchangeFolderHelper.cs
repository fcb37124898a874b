/*
 * Answers whether a folder path ends in the Drafts folder's display name, as reported by Exchange.
 * The name is fetched lazily on the first check and cached. Fetch attempts go through an
 * InfrequentDoer built with the configured timeout. A successful fetch clears the update flag, so
 * later checks use the cache without calling Exchange. Assigning new settings sets the flag again
 * and resets the doer, so the name is looked up again for the new server. A failed fetch logs the
 * error and leaves the cached name empty.
 */
using Configuration.SecurityForExchange;
using Enterprise.Common;
using Enterprise.Common.ExtensionAlgorithms;
using Enterprise.Common.Logging;
using Enterprise.Common.Threading;
using Microsoft.Exchange.WebServices.Data;
using System;

namespace ExchangeWebServicesMailSender
{
    public sealed class ExchangeFolderHelper : IExchangeFolderHelper
    {
        private IEmailSendingSettingsSubset _emailSendingSettingsSubset;
        /// <summary>
        /// Empty until a fetch succeeds, and set back to empty after a failed one.
        /// </summary>
        private string _draftsFolderName;
        private bool _shouldDraftsFolderNameBeUpdated;
        private readonly InfrequentDoer _infrequentDoer;
        private readonly IExchangeServiceFactory _exchangeServiceFactory;
        private readonly IComponentLogger _logger;

        public ExchangeFolderHelper(
            IExchangeServiceFactory exchangeServiceFactory,
            ICurrentTimeProvider currentTimeProvider,
            IComponentLogger logger,
            TimeSpan updateExchangeFolderNamesTimeout)
        {
            _exchangeServiceFactory = exchangeServiceFactory;
            _logger = logger;
            // Throttles how often UpdateDraftsFolderName is attempted while the flag stays set.
            _infrequentDoer = new InfrequentDoer(updateExchangeFolderNamesTimeout, currentTimeProvider, true);
            _draftsFolderName = string.Empty;
            _shouldDraftsFolderNameBeUpdated = true;
        }

        public IEmailSendingSettingsSubset EmailSendingSettingsSubset
        {
            get => _emailSendingSettingsSubset;

            set
            {
                _emailSendingSettingsSubset = value;

                _shouldDraftsFolderNameBeUpdated = true;
                // Both the flag and the doer are reset, so the next check can fetch the name for
                // the new settings.
                _infrequentDoer.Reset();
            }
        }

        public bool IsDraftsFolderPath(string folderPath)
        {
            if (_shouldDraftsFolderNameBeUpdated)
            {
                // Fetch failures are logged and swallowed here, so the comparison below still runs
                // against an empty name.
                ExceptionHandling.CriticalExceptionSafeHandle(
                    () => _infrequentDoer.InfrequentDo(UpdateDraftsFolderName),
                    exception =>
                    {
                        _draftsFolderName = string.Empty;
                        _logger.WriteException($"Cannot update Drafts folder name for EWS {EmailSendingSettingsSubset.WebServiceAddress}.", exception);
                    });
            }

            // Takes the last segment. For example, "Inbox\Drafts\" trims to "Inbox\Drafts" and
            // yields "Drafts". A path with no backslash is compared whole.
            string[] splited = folderPath.TrimEnd('\\').Split('\\');
            string folderName = splited[splited.Length - 1];
            return _draftsFolderName.EqualsIgnoreCase(folderName);
        }

        private void UpdateDraftsFolderName()
        {
            var exchangeService = _exchangeServiceFactory.Create();

            _draftsFolderName = Folder.Bind(exchangeService, WellKnownFolderName.Drafts).DisplayName;
            // Cleared only after the bind succeeds, so a failed fetch is retried on later calls.
            _shouldDraftsFolderNameBeUpdated = false;
        }
    }
}
