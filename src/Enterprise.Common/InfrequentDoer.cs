using System;

namespace Enterprise.Common.Threading
{
    /// <summary>
    /// Runs an action at most once per period; a run that throws counts as a run, so a failing
    /// action is not tried again before the period ends.
    /// </summary>
    public sealed class InfrequentDoer
    {
        private readonly TimeSpan _period;
        private readonly ICurrentTimeProvider _currentTimeProvider;
        private readonly bool _doOnFirstCall;
        private DateTime? _lastDoTime;

        public InfrequentDoer(TimeSpan period, ICurrentTimeProvider currentTimeProvider, bool doOnFirstCall)
        {
            _period = period;
            _currentTimeProvider = currentTimeProvider;
            _doOnFirstCall = doOnFirstCall;
        }

        public void InfrequentDo(Action action)
        {
            DateTime now = _currentTimeProvider.CurrentTime;
            if (_lastDoTime.HasValue && now - _lastDoTime.Value < _period)
            {
                return;
            }

            bool isFirstCall = !_lastDoTime.HasValue;
            _lastDoTime = now;
            if (!isFirstCall || _doOnFirstCall)
            {
                action();
            }
        }

        /// <summary>
        /// Forgets the last run, so the next call is taken as the first.
        /// </summary>
        public void Reset() => _lastDoTime = null;
    }
}
