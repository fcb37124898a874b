using System;

namespace Enterprise.Common.Logging
{
    /// <summary>
    /// A logger that discards every entry.
    /// </summary>
    public sealed class EmptyComponentLogger : IComponentLogger
    {
        public void WriteError(string message)
        {
        }

        public void WriteVerbose(string message)
        {
        }

        public void WriteException(string message, Exception exception)
        {
        }
    }
}
