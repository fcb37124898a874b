using System;
using System.Linq;
using System.Net;

namespace Enterprise.Common.Network
{
    /// <summary>
    /// Turns a login of the form DOMAIN\user, or a plain user name, into a credential.
    /// </summary>
    public static class NetworkCredentialHelper
    {
        public static NetworkCredential CreateCredential(string login, string password)
        {
            if (string.IsNullOrWhiteSpace(login))
            {
                return new NetworkCredential(string.Empty, password);
            }

            string[] parts = login.Split('\\');
            // At most one backslash is allowed, and each part must hold a non-blank character, so
            // "CORP\" fails because its second part is empty.
            Guard.CheckTrue(
                parts.Length <= 2 && parts.All(part => part.Trim().Length > 0),
                () => new FormatException($"Login '{login}' is neither DOMAIN\\user nor a user name."));
            // For example, "CORP\alice" becomes user alice in domain CORP.
            return parts.Length == 2
                ? new NetworkCredential(parts[1], password, parts[0])
                : new NetworkCredential(login, password);
        }
    }
}
