/*
 * Supplies configured ExchangeService instances to EWS-based components.
 */
using Microsoft.Exchange.WebServices.Data;

namespace ExchangeWebServicesMailSender
{
    public interface IExchangeServiceFactory
    {
        ExchangeService Create();
    }
}
