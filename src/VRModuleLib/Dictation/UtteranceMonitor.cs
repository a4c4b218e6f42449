using System;

namespace VRModuleLib.Dictation
{
    /// <summary>
    /// Dragon 11에서 Audio Focus change시에 Microphone OFF --> ON으로 자동 Microphone이 변경되고 
    /// 사용자의 마이킹을 받아들인다. 이때 들어가는 소리가 들어가 인식에 안좋은 영향을 끼치게 되므로
    /// 그것을 Block하기 위해 Dictation이 Start되었는지 Stop되었는지를 계속 모니터링 한다.
    /// Audio Focus이동시 사용해야 하며 일정한 Timeout을 계속 체크하고 계속 Utterence가 들어오지 않을 경우
    /// OnUtteranceComplete를 발생시킨다.
    /// </summary>
    public class UtteranceMonitor : IDisposable
    {
        /// <summary>
        /// Timer interval for a new monitor, passed straight to WaitTimer.Interval; TimeOut
        /// replaces it later.
        /// </summary>
        public const int		DefaultUtterenceTimeout	= 300;
        //Dictation 종료후 Timeout Count
        private int             _nTimeOut;
        //Dictation을 받아들이고 있는지의 상태값(Utterence Begin --> Audio Focus Change)
        private bool            _bUtterenceBegin;
        //Timer
        private WaitTimer       _waitTimer;
        //Utterence Monitering을 Enable/Disable시킬수 있다.
        private bool            _bEnable;
        public event EventHandler		OnUtteranceComplete;
        /// <summary>
        /// Hooks the shared engine events here, so each instance must be disposed or it stays
        /// subscribed. Errors are only logged, which can leave the object half built.
        /// </summary>
        public UtteranceMonitor()
        {
            try
            {
                _nTimeOut       = DefaultUtterenceTimeout;
                _waitTimer      = new WaitTimer();
                _waitTimer.Interval = _nTimeOut;
                _waitTimer.OnStop +=new EventHandler(_waitTimer_OnStop);
                _bEnable        = true;
                DnsShared.EventHub.UtteranceBegin +=new DnsEventHandler(_dgnEngine_UtteranceBegin);
                DnsShared.EventHub.UtteranceEnd   +=new DnsEventHandler(_dgnEngine_UtteranceEnd);
            }
            catch(Exception ex)
            {
                VRLog.Output(VRLog.LogType.Error, "UtteranceMonitor", "UtteranceMonitor", ex.Message);
            }
        }
        /// <summary>
        /// Raised when the timer stops. The event fires only if no new utterance began meanwhile,
        /// so a timer stopped by UtteranceBegin does not report completion.
        /// </summary>
        private void _waitTimer_OnStop(object sender, EventArgs e)
        {
            if(!_bUtterenceBegin)
            {
                // OnUtteranceComplete is raised with null event args, so handlers must not read e.
                if(OnUtteranceComplete != null)
                    OnUtteranceComplete(this, null);
            }
        }
        /// <summary>
        /// Each utterance end restarts the countdown. With Enable false the flag is still cleared
        /// but no completion event will follow.
        /// </summary>
        private void _dgnEngine_UtteranceEnd()
        {
            _bUtterenceBegin = false;
            if(_bEnable)
                _waitTimer.Start();
        }
        /// <summary>
        /// Setting the flag before Dismiss matters: if dismissing raises OnStop, the handler
        /// already sees an utterance in progress and stays quiet.
        /// </summary>
        private void _dgnEngine_UtteranceBegin()
        {
            _bUtterenceBegin = true;
            if(_waitTimer.State == WaitTimer.WaitTimeState.Counting)
            {
                _waitTimer.Dismiss();
            }
        }
        /// <summary>
        /// Cancels a pending countdown without changing the utterance flag.
        /// </summary>
        public void Dismiss()
        {
            _waitTimer.Dismiss();
        }
        /// <summary>
        /// Unsubscribes with new delegates over the same methods, which removes the earlier
        /// subscriptions because delegate equality compares target and method.
        /// </summary>
        public void Dispose()
        {
            try
            {
                DnsShared.EventHub.UtteranceBegin -=new DnsEventHandler(_dgnEngine_UtteranceBegin);
                DnsShared.EventHub.UtteranceEnd   -=new DnsEventHandler(_dgnEngine_UtteranceEnd);
                _waitTimer.Dispose();
            }
            catch(Exception ex)
            {
                VRLog.Output(VRLog.LogType.Error, "UtteranceMonitor", "Dispose", ex.Message);
            }
        }
        /// <summary>
        /// Takes effect on the timer at once; the null check covers a constructor that failed
        /// before the timer was created.
        /// </summary>
        public int TimeOut
        {
            get
            {
                return _nTimeOut;
            }
            set
            {
                _nTimeOut = value;
                if(_waitTimer != null)
                    _waitTimer.Interval = value;
            }
        }
        /// <summary>
        /// Only gates starting the timer. A countdown already running still completes and can raise
        /// the event.
        /// </summary>
        public bool Enable
        {
            get
            {
                return _bEnable;
            }
            set
            {
                _bEnable = value;
            }
        }
        public bool UtterenceBegin
        {
            get
            {
                return _bUtterenceBegin;
            }
        }
    }
}
