using System;
using System.Threading;

namespace VRModuleLib.Dictation
{
    /// <summary>
    /// A one-shot countdown of Interval milliseconds that raises OnStop, on a timer thread, when it
    /// runs out.
    /// </summary>
    public class WaitTimer : IDisposable
    {
        public enum WaitTimeState
        {
            Stopped,
            Counting
        }

        public event EventHandler OnStop;

        private object _syncObj;
        private Timer _timer;
        private int _nInterval;
        private WaitTimeState _eState;
        /// <summary>
        /// Counts every Start and Dismiss, so a countdown that has since been restarted or
        /// dismissed raises nothing when its timer fires.
        /// </summary>
        private int _nCountdown;
        private bool _bDisposed;

        public WaitTimer()
        {
            _syncObj = new object();
            _eState = WaitTimeState.Stopped;
        }

        public int Interval
        {
            get
            {
                return _nInterval;
            }
            set
            {
                _nInterval = value;
            }
        }

        public WaitTimeState State
        {
            get
            {
                return _eState;
            }
        }

        /// <summary>
        /// Starts the countdown, or starts it over while it is counting.
        /// </summary>
        public void Start()
        {
            lock (_syncObj)
            {
                if (_bDisposed)
                    return;

                StopTimer();
                _eState = WaitTimeState.Counting;
                _timer = new Timer(new TimerCallback(Timer_Elapsed), _nCountdown, _nInterval, Timeout.Infinite);
            }
        }

        /// <summary>
        /// Cancels a running countdown; OnStop is not raised.
        /// </summary>
        public void Dismiss()
        {
            lock (_syncObj)
            {
                StopTimer();
            }
        }

        public void Dispose()
        {
            lock (_syncObj)
            {
                _bDisposed = true;
                StopTimer();
            }
        }

        private void StopTimer()
        {
            _nCountdown++;
            _eState = WaitTimeState.Stopped;
            if (_timer != null)
            {
                _timer.Dispose();
                _timer = null;
            }
        }

        private void Timer_Elapsed(object state)
        {
            lock (_syncObj)
            {
                if ((int)state != _nCountdown)
                    return;
                _eState = WaitTimeState.Stopped;
            }
            if (OnStop != null)
                OnStop(this, null);
        }
    }
}
