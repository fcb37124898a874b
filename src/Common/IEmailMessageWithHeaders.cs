using System.Collections.Generic;
using Enterprise.Common.Mailing;

namespace Common.Emailing
{
    /// <summary>
    /// An e-mail message that carries Internet headers of its own.
    /// </summary>
    public interface IEmailMessageWithHeaders : IEmailMessage
    {
        IEnumerable<MessageHeader> Headers { get; }
    }
}
