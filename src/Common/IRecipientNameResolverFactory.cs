namespace Common.Emailing
{
    /// <summary>
    /// Creates recipient name resolvers.
    /// </summary>
    public interface IRecipientNameResolverFactory
    {
        IRecipientNameResolver Create();
    }
}
