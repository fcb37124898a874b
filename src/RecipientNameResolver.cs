/*
 * Turns recipient strings that are not valid email addresses into mailbox addresses through the
 * EWS ResolveName call. The name is sent with an "smtp:" prefix. The result is the address of the
 * first match whose mailbox type is Mailbox. When there are no matches, the original string is
 * returned. If there are matches but none is a Mailbox, First throws InvalidOperationException.
 */
using Common.Emailing;
using Enterprise.Common;
using Enterprise.Common.Logging;
using Microsoft.Exchange.WebServices.Data;
using System.Linq;

namespace ExchangeWebServicesMailSender
{
    public class RecipientNameResolver : IRecipientNameResolver
    {
        private readonly ExchangeService _exchangeService;
        private readonly IComponentLogger _logger;

        public RecipientNameResolver(ExchangeService exchangeService, IComponentLogger logger)
        {
            AdvancedGuard.CheckValuesNotNull(new { exchangeService });
            _exchangeService = exchangeService;
            _logger = logger;
        }

        public bool IsRecipientResolvingRequired(string recipient)
        {
            // Only invalid addresses are resolved. Valid ones are used as they are.
            return !EmailHelper.IsValidEmailAddress(recipient);
        }

        public string ResolveRecipient(string recipient)
        {
            NameResolutionCollection nameResolutions = _exchangeService.ResolveName("smtp:" + recipient);
            string resolvedRecipient = nameResolutions.Any()
                ? nameResolutions.First(resolution => resolution.Mailbox.MailboxType == MailboxType.Mailbox).Mailbox.Address
                : recipient;

            // Logged at verbose level for both the resolved case and the unchanged case.
            _logger.WriteVerbose($"Resolved {recipient} to {resolvedRecipient}");

            return resolvedRecipient;
        }
    }
}
