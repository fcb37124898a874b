using System.Net.Mail;

namespace Common.Emailing
{
    /// <summary>
    /// E-mail address checks.
    /// </summary>
    public static class EmailHelper
    {
        /// <summary>
        /// True for a bare address such as user@domain; a display name or a plain name is not one.
        /// </summary>
        public static bool IsValidEmailAddress(string address)
            => MailAddress.TryCreate(address, out MailAddress parsed) && parsed.Address == address;
    }
}
