namespace Common.Emailing
{
    /// <summary>
    /// Turns a recipient name into an e-mail address.
    /// </summary>
    public interface IRecipientNameResolver
    {
        bool IsRecipientResolvingRequired(string recipient);

        string ResolveRecipient(string recipient);
    }
}
