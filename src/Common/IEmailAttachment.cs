namespace Common.Emailing
{
    /// <summary>
    /// A file attached to a message; the caller implements it.
    /// </summary>
    public interface IEmailAttachment
    {
        string Name { get; }

        byte[] Content { get; }
    }
}
