/*
 * Creates a resolver with a newly built service on each call. The resolver keeps the supplied
 * logger, whereas EwsMessageBuilderFactory gives its resolver an empty logger.
 */
using Common.Emailing;
using Enterprise.Common.Logging;

namespace ExchangeWebServicesMailSender
{
    public class RecipientNameResolverFactory : IRecipientNameResolverFactory
    {
        private readonly IExchangeServiceFactory _exchangeServiceFactory;
        private readonly IComponentLogger _logger;

        public RecipientNameResolverFactory(IExchangeServiceFactory exchangeServiceFactory, IComponentLogger logger)
        {
            _exchangeServiceFactory = exchangeServiceFactory;
            _logger = logger;
        }

        public IRecipientNameResolver Create()
        {
            return new RecipientNameResolver(_exchangeServiceFactory.Create(), _logger);
        }
    }
}
