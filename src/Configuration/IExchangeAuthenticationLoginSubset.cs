namespace Configuration.SecurityForExchange.ExchangeAuthentication
{
    /// <summary>
    /// The Exchange login setting; the program hands in its implementation.
    /// </summary>
    public interface IExchangeAuthenticationLoginSubset
    {
        string Value { get; }
    }
}
