using System;

namespace Enterprise.Common
{
    /// <summary>
    /// The clock, handed in by the caller.
    /// </summary>
    public interface ICurrentTimeProvider
    {
        DateTime CurrentTime { get; }
    }
}
