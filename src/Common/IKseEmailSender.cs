namespace Common.Emailing
{
    /// <summary>
    /// Sends the program's e-mail messages.
    /// </summary>
    public interface IKseEmailSender
    {
        void SendEmail(IEmailMessage message);

        void SendEmail(IEmailMessageWithHeaders message);
    }
}
