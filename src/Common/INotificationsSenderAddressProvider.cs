namespace Common.Emailing
{
    /// <summary>
    /// Tells the address that notifications are sent from.
    /// </summary>
    public interface INotificationsSenderAddressProvider
    {
        string GetSenderAddress();
    }
}
