using System;

namespace Enterprise.Common.Logging
{
    /// <summary>
    /// The log of one component of the program; the program hands in its implementation.
    /// </summary>
    public interface IComponentLogger
    {
        void WriteError(string message);

        void WriteVerbose(string message);

        void WriteException(string message, Exception exception);
    }
}
