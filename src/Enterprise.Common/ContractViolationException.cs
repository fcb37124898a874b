using System;

namespace Enterprise.Common
{
    /// <summary>
    /// A broken precondition of a call.
    /// </summary>
    public sealed class ContractViolationException : Exception
    {
        public ContractViolationException(string message)
            : base(message)
        {
        }
    }
}
