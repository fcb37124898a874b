using System.Net;

namespace Common.Helpers
{
    /// <summary>
    /// Sets the protocols that web requests of the process may use.
    /// </summary>
    public static class ServicePointManagerHelper
    {
        public static void ConfigureServicePointManager(bool enableSsl3)
        {
            SecurityProtocolType protocols = SecurityProtocolType.Tls12 | SecurityProtocolType.Tls13;
#pragma warning disable CS0618
            ServicePointManager.SecurityProtocol = enableSsl3 ? protocols | SecurityProtocolType.Ssl3 : protocols;
#pragma warning restore CS0618
        }
    }
}
