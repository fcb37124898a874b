/*
 * Returns fixed English texts, one for each resource the mail sender shows, with no lookup by
 * culture.
 */
using Enterprise.Common.Localizing;

namespace ExchangeWebServicesMailSender
{
    /// <summary>
    /// The mail sender's texts for the user, in English.
    /// </summary>
    public sealed class MailSenderResourceProvider : IResourceProvider
    {
        public string GetString_Mailer_BadExchangeWebServiceAddress()
            => "The Exchange Web Services address is not set.";

        public string GetString_Mailer_BadUserName()
            => "The Exchange login is not set or cannot be read.";

        public string GetString_Diagnostic_Settings_AccoundDisabledOrWithoutMailBoxError()
            => "The Exchange account is disabled or has no mailbox.";

        public string GetString_Diagnostic_Settings_UnauthorizedUserError()
            => "The Exchange server refused the login or password.";

        public string GetString_Diagnostic_Settings_EwsAddressNotFoundError()
            => "No Exchange Web Services were found at the given address.";

        /// <summary>
        /// The error text is placed after the colon, so "timeout" gives "The e-mail could not be
        /// sent: timeout".
        /// </summary>
        public string GetString_Diagnostic_Settings_SendMailGeneralError(string error)
            => $"The e-mail could not be sent: {error}";
    }
}
