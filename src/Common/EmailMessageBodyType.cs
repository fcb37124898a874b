namespace Common.Emailing
{
    /// <summary>
    /// The format of a message body.
    /// </summary>
    public enum EmailMessageBodyType
    {
        Text,
        Html
    }
}
