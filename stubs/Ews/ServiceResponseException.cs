// Stand-in for the EWS client library.
using System;

namespace Microsoft.Exchange.WebServices.Data
{
    /// <summary>
    /// An error code that the server answered a request with.
    /// </summary>
    public sealed class ServiceResponseException : Exception
    {
        internal ServiceResponseException(ServiceError errorCode, string message)
            : base(message)
        {
            ErrorCode = errorCode;
        }

        public ServiceError ErrorCode { get; }
    }
}
