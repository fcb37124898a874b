using System;

namespace Enterprise.Common
{
    /// <summary>
    /// A failure whose message can be shown to the user as it is.
    /// </summary>
    public sealed class HumanReadableException : Exception
    {
        public HumanReadableException(string message)
            : base(message)
        {
        }
    }
}
