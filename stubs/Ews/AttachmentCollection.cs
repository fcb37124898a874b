// Stand-in for the EWS client library.
using System.Collections.Generic;

namespace Microsoft.Exchange.WebServices.Data
{
    /// <summary>
    /// The files attached to a message.
    /// </summary>
    public sealed class AttachmentCollection
    {
        internal List<(string Name, byte[] Content)> Files { get; } = new List<(string Name, byte[] Content)>();

        public void AddFileAttachment(string name, byte[] content) => Files.Add((name, content));
    }
}
