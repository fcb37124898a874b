using System;

namespace Enterprise.Common
{
    /// <summary>
    /// Hands non-critical exceptions to a handler; critical ones, after which the process cannot
    /// be trusted to go on, are rethrown.
    /// </summary>
    public static class ExceptionHandling
    {
        public static void CriticalExceptionSafeHandle(Action action, Action<Exception> handler)
            => CriticalExceptionSafeHandle<object>(
                () =>
                {
                    action();
                    return null;
                },
                exception =>
                {
                    handler(exception);
                    return null;
                });

        public static T CriticalExceptionSafeHandle<T>(Func<T> func, Func<Exception, T> handler)
        {
            try
            {
                return func();
            }
            catch (Exception exception) when (!IsCritical(exception))
            {
                return handler(exception);
            }
        }

        private static bool IsCritical(Exception exception)
            => exception is OutOfMemoryException || exception is StackOverflowException || exception is AccessViolationException;
    }
}
