namespace Enterprise.Common.Localizing
{
    /// <summary>
    /// The localized texts that the mail sender shows to the user.
    /// </summary>
    public interface IResourceProvider
    {
        string GetString_Mailer_BadExchangeWebServiceAddress();

        string GetString_Mailer_BadUserName();

        string GetString_Diagnostic_Settings_AccoundDisabledOrWithoutMailBoxError();

        string GetString_Diagnostic_Settings_UnauthorizedUserError();

        string GetString_Diagnostic_Settings_EwsAddressNotFoundError();

        string GetString_Diagnostic_Settings_SendMailGeneralError(string error);
    }
}
