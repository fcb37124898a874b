/*
 * Event categories written to the component logger by this sender.
 */
namespace ExchangeWebServicesMailSender
{
    public enum LogEventType
    {
        Request = 0,
        Response,
        TooManyEmailsWaitingToBeSent,
        BadConfiguration,
        SendMailFail,
        DebugMessage
    }
}
