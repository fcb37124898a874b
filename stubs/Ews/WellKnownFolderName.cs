// Stand-in for the EWS client library.
namespace Microsoft.Exchange.WebServices.Data
{
    /// <summary>
    /// Folders that every mailbox has, whatever their display names.
    /// </summary>
    public enum WellKnownFolderName
    {
        Inbox,
        Drafts
    }
}
