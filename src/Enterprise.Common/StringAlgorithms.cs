using System;

namespace Enterprise.Common.ExtensionAlgorithms
{
    /// <summary>
    /// String comparisons used as extension methods.
    /// </summary>
    public static class StringAlgorithms
    {
        public static bool EqualsIgnoreCase(this string value, string other)
            => string.Equals(value, other, StringComparison.OrdinalIgnoreCase);
    }
}
