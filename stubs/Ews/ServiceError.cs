// Stand-in for the EWS client library.
namespace Microsoft.Exchange.WebServices.Data
{
    /// <summary>
    /// Error codes that the server answers with.
    /// </summary>
    public enum ServiceError
    {
        ErrorAccountDisabled,
        ErrorInvalidMbxConfiguration,
        ErrorMailboxMoveInProgress
    }
}
