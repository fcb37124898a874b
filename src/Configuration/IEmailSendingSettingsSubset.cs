namespace Configuration.SecurityForExchange
{
    /// <summary>
    /// The e-mail sending settings; the program hands in its implementation.
    /// </summary>
    public interface IEmailSendingSettingsSubset
    {
        string WebServiceAddress { get; }
    }
}
