// Stand-in for the EWS client library.
using System.Xml.Linq;

namespace Microsoft.Exchange.WebServices.Data
{
    /// <summary>
    /// A mailbox folder, as the server reports it.
    /// </summary>
    public sealed class Folder
    {
        private Folder(FolderId id, string displayName)
        {
            Id = id;
            DisplayName = displayName;
        }

        public FolderId Id { get; }

        public string DisplayName { get; }

        public static Folder Bind(ExchangeService service, WellKnownFolderName name)
        {
            XElement answer = service.Call(new XElement("GetFolder", new XAttribute("Name", name)));
            return new Folder(new FolderId((string)answer.Attribute("Id")), (string)answer.Attribute("DisplayName"));
        }
    }
}
