/*
 * Finds the SMTP address of the mailbox the configured credentials open. It binds the Inbox, then
 * asks Exchange to convert the folder's id to the same EwsId format and reads the mailbox from the
 * converted id. Every call builds a new service and makes two EWS requests.
 */
using Common.Emailing;
using Microsoft.Exchange.WebServices.Data;

namespace ExchangeWebServicesMailSender
{
    public class EwsNotificationsSenderAddressProvider : INotificationsSenderAddressProvider
    {
        private readonly IExchangeServiceFactory _exchangeServiceFactory;

        public EwsNotificationsSenderAddressProvider(IExchangeServiceFactory exchangeServiceFactory)
        {
            _exchangeServiceFactory = exchangeServiceFactory;
        }

        public string GetSenderAddress()
        {
            var exchangeService = _exchangeServiceFactory.Create();

            Folder inboxFolder = Folder.Bind(exchangeService, WellKnownFolderName.Inbox);

            // The mailbox passed here is only a placeholder. The value returned is the Mailbox on
            // the converted id.
            var alternateId = new AlternateId(IdFormat.EwsId,
                inboxFolder.Id.UniqueId, "mailbox@domain.com");

            AlternateId idConversion =
                    (AlternateId)exchangeService.ConvertId(alternateId, IdFormat.EwsId);

            return idConversion.Mailbox;
        }
    }
}
