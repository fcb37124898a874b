/*
 * Checks whether a folder path refers to the Drafts folder.
 */
namespace ExchangeWebServicesMailSender
{
    public interface IExchangeFolderHelper
    {
        bool IsDraftsFolderPath(string folderPath);
    }
}
