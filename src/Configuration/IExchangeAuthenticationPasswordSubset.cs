namespace Configuration.SecurityForExchange.ExchangeAuthentication
{
    /// <summary>
    /// The Exchange password setting; the program hands in its implementation.
    /// </summary>
    public interface IExchangeAuthenticationPasswordSubset
    {
        string Value { get; }
    }
}
