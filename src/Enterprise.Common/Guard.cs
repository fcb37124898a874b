/*
 * Throws when a contract condition fails. The exception is created by a factory only when the
 * condition is false, so checks that pass create no exception object.
 */
using System;

namespace Enterprise.Common
{
    /// <summary>
    /// Contract checks that throw when a condition does not hold.
    /// </summary>
    public static class Guard
    {
        public static void CheckTrue<TException>(bool condition, Func<TException> createException)
            where TException : Exception
        {
            if (!condition)
            {
                throw createException();
            }
        }

        /// <summary>
        /// A null value throws ArgumentNullException, with the name given as the parameter name.
        /// </summary>
        public static void CheckNotNull(object value, string name)
            => CheckTrue(value != null, () => new ArgumentNullException(name));

        public static void CheckNotNull(object value, Func<Exception> createException)
            => CheckTrue(value != null, createException);

        /// <summary>
        /// Null and "" fail, but whitespace such as " " passes.
        /// </summary>
        public static void CheckNotEmpty(string value, string name)
            => CheckTrue(!string.IsNullOrEmpty(value), () => new ArgumentException("Value cannot be empty.", name));
    }
}
