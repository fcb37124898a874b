using System;

namespace Enterprise.Common
{
    /// <summary>
    /// An enum value that the code has no branch for.
    /// </summary>
    public sealed class InvalidEnumValueException : Exception
    {
        public InvalidEnumValueException(Enum value)
            : base($"Invalid value {value} of {value.GetType().Name}.")
        {
        }
    }
}
