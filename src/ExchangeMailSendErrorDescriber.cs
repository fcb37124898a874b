/*
 * Turns an exception raised while sending into a localized, user-facing message. Three EWS account
 * or mailbox error codes map to one "account disabled or without mailbox" text. An HTTP 401 or 404
 * in the innermost WebException maps to its own text. Everything else yields the general error,
 * which includes the exception's message.
 */
using Enterprise.Common.Localizing;
using Microsoft.Exchange.WebServices.Data;
using System.Net;

namespace ExchangeWebServicesMailSender
{
    public sealed class ExchangeMailSendErrorDescriber
    {
        private readonly IResourceProvider _resourceProvider;

        public ExchangeMailSendErrorDescriber(IResourceProvider resourceProvider)
        {
            _resourceProvider = resourceProvider;
        }

        public string GetExceptionDescription(System.Exception exception)
        {
            var serviceResponseException = exception as ServiceResponseException;
            if (serviceResponseException != null)
            {
                // Only these three EWS error codes get the account text. Any other
                // ServiceResponseException falls through to the HTTP checks.
                if (serviceResponseException.ErrorCode == ServiceError.ErrorAccountDisabled ||
                    serviceResponseException.ErrorCode == ServiceError.ErrorInvalidMbxConfiguration ||
                    serviceResponseException.ErrorCode == ServiceError.ErrorMailboxMoveInProgress)
                {
                    return _resourceProvider.GetString_Diagnostic_Settings_AccoundDisabledOrWithoutMailBoxError();
                }
            }

            // GetBaseException follows InnerException to the innermost exception, so a
            // WebException wrapped by the EWS client is still found.
            var webException = exception.GetBaseException() as WebException;
            // A WebException without a response, such as a connection failure, skips the status
            // check.
            if (webException?.Response != null)
            {
                HttpStatusCode statusCode = ((HttpWebResponse)webException.Response).StatusCode;
                switch (statusCode)
                {
                    case HttpStatusCode.Unauthorized:
                        return _resourceProvider.GetString_Diagnostic_Settings_UnauthorizedUserError();
                    case HttpStatusCode.NotFound:
                        return _resourceProvider.GetString_Diagnostic_Settings_EwsAddressNotFoundError();
                }
            }

            // Also reached for HTTP statuses other than 401 and 404.
            return _resourceProvider.GetString_Diagnostic_Settings_SendMailGeneralError(exception.Message);
        }
    }
}
