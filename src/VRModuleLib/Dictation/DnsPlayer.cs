/*
 * Drives text playback through the dictation engine and reconciles it with engine notifications
 * that arrive on other threads through the shared event hub. Most public calls take the instance
 * lock and raise the disabled flag. They reset a begin or stop signal, issue the engine command,
 * and wait for the matching notification for up to DefaultSyncWaitTime. A now-playing notification
 * rebuilds the token list and restarts the daemon clock. The daemon callback then maps elapsed
 * time to a token and raises PlaybackNowPlaying with its text start and character count.
 */
using System;
using System.Threading;
using System.Reflection;

namespace VRModuleLib.Dictation
{
    /// <summary>
    /// Editor의 Playback Event간에 발생하는 Event가 다른 Event끼리 Thread Safe하게 유지시킨다.
    /// SendKey, Mouse이벤트하고 함계 잘못된 Timming으로 Playback에 영향을 줄수 있다.
    /// PlaybackCompleted event, PlaybackStopped event, PlaybackNowPlaying event,
    /// Play Event, Stop Event등등에 대해 서로 Lock을 검.
    /// </summary>
    public class DnsPlayer : IDisposable
    {
        /// <summary>
        /// Timeout in milliseconds for WaitOne. If no notification arrives by then, the command
        /// simply carries on and re-enables events.
        /// </summary>
        private const	int		DefaultSyncWaitTime		= 3000;
        /// <summary>
        /// Reset just before each begin-type engine command, so only a beginning notification that
        /// comes after the command can end the wait.
        /// </summary>
        private ManualResetEvent				_evPlaybackBeginSync;
        /// <summary>
        /// Reset and waited on only by PlaybackStop; the stop notification handler sets it.
        /// </summary>
        private ManualResetEvent 				_evPlaybackStopSync;
        /// <summary>
        /// Volatile because the stop and beginning handlers read it on their own threads before
        /// taking the lock. While it is true, stop and now-playing notifications change nothing.
        /// </summary>
        private	volatile bool	_bDisableEvents;
        /// <summary>
        /// PlaybackStop only acts while this is Playback or Forward. A stop notification with
        /// events enabled sets it back to Stopped.
        /// </summary>
        private PlayerState		_eState;
        /// <summary>
        /// Its CallbackProc drives token lookups. Pause and Resume gate that activity, and
        /// StartTime is set when tokens are rebuilt.
        /// </summary>
        private PlaybackDaemon	      			_playbackDaemon;
		
        /// <summary>
        /// PlaybackNowPlaying에 대한 Token을 Collection으로 가지고 있는다.
        /// </summary>
        private PlaybackTokenCollection 			_playbackTokens;

        /// <summary>
        /// Raised on the daemon's callback thread outside the lock, carrying the matched token's
        /// start and character count.
        /// </summary>
        public event PlaybackEventHandler		PlaybackNowPlaying;
        /// <summary>
        /// Raised while the instance lock is held, with null arguments. The same thread can call
        /// back into this class because Monitor locks are reentrant.
        /// </summary>
        public event EventHandler			        PlaybackStopped;

        /// <summary>
        /// Playback을 실행시키기 위해 Playback관련 Thread를 실행시킨다.
        /// </summary>
		
        public DnsPlayer()
        {
            // Starts disabled, so stop and now-playing notifications are ignored until the first
            // command re-enables events.
            _bDisableEvents		= true;
            _playbackDaemon		= new PlaybackDaemon();
            _playbackDaemon.Start();
			
            _playbackTokens             = new PlaybackTokenCollection();

            _eState                     = PlayerState.Stopped;
            _evPlaybackStopSync	        = new ManualResetEvent(false);
            _evPlaybackBeginSync 	= new ManualResetEvent(false);

            DnsShared.EventHub.PlaybackBeginning	+= new DnsEventHandler(EventHub_PlaybackBeginning);
            DnsShared.EventHub.PlaybackStopped		+= new DnsEventHandler(EventHub_PlaybackStopped);
            DnsShared.EventHub.PlaybackNowPlaying	+= new DnsPlaybackNowPlayingEventHandler(EventHub_PlaybackNowPlaying);
            // Attached last, after the token list and both signals exist.
            _playbackDaemon.CallbackProc += new EventHandler(_playbackDaemon_CallbackProc);
        }
 
        private void EventHub_PlaybackNowPlaying(ref DNSTools.DgnNowPlayingInfos PlayInfos)
        {
            _editor_PlaybackNowPlaying(ref PlayInfos);
        }

        private void EventHub_PlaybackStopped()
        {
            _editor_PlaybackStopped();
        }

        private void EventHub_PlaybackBeginning()
        {
            _editor_PlaybackBeginning();
        }
		
        /// <summary>
        /// Reads the count without the lock, looks up the token under the lock, then raises the
        /// event after releasing it. A slow subscriber therefore does not hold up the notification
        /// handlers. Exceptions, including a subscriber's, are logged rather than passed up to the
        /// daemon.
        /// </summary>
        private void _playbackDaemon_CallbackProc(object sender, EventArgs e)
        {
            try
            {
                if(_playbackTokens != null && _playbackTokens.Count > 0)
                {
                    DnsPlaybackToken playback;
                    lock(this)
                    {
                        playback = _playbackTokens.FindToken(_playbackDaemon.ElapsedTime);
                    }
                    if(playback != null && PlaybackNowPlaying != null)
                        PlaybackNowPlaying(this, 
                            new PlaybackEventArgs(playback.Start, playback.NumChars));
                }
            }
            catch(Exception ex)
            {
                VRLog.Output(VRLog.LogType.Error, "DnsPlayer", "_playbackDaemon_CallbackProc", ex.Message);
            }
        }
        /// <summary>
        /// Removing a newly created delegate works because delegates compare equal when target and
        /// method match.
        /// </summary>
        public void Dispose()
        {
            try
            {
                DnsShared.EventHub.PlaybackBeginning	-= new DnsEventHandler(EventHub_PlaybackBeginning);
                DnsShared.EventHub.PlaybackStopped	-= new DnsEventHandler(EventHub_PlaybackStopped);
                DnsShared.EventHub.PlaybackNowPlaying	-= new DnsPlaybackNowPlayingEventHandler(EventHub_PlaybackNowPlaying);
                _playbackDaemon.Quit();
                _playbackDaemon.CallbackProc -= new EventHandler(_playbackDaemon_CallbackProc);
            }
            catch(Exception ex)
            {
                VRLog.Output(VRLog.LogType.Error, "DnsPlayer", "Dispose", ex.Message);
            }
        }
        private void LogEvent(string strText)
        {
        }
        /// <summary>
        /// Sends the single-word engine call directly, with no lock, flag change, state change or
        /// wait. Its notifications are handled under whatever flag is current.
        /// </summary>
        public void PlaySingleWord(int nStart, int nLength)
        {
            DnsShared.DNSDictEdit.PlaybackEx(nStart, nLength, 
                (int)DnsPlayback.SingleWord);
        }
        private void DisableEvents()
        {
            _bDisableEvents = true;
        }
        private void EnableEvents()
        {
            _bDisableEvents = false;
        }
        /// <summary>
        /// The disabled flag is read and the stop signal set before the lock is taken: PlaybackStop
        /// holds the lock while it waits for this signal, so a callback on another thread neither
        /// stalls that wait nor misses the suppression it falls under.
        /// </summary>
        private void _editor_PlaybackStopped()
        {
            bool bDisableEvents = _bDisableEvents;
            _evPlaybackStopSync.Set();
            lock(this)
            {
                if(bDisableEvents)
                {
                    LogEvent("Playback Stopped event : EventsDisabled");
                    return;
                }

                LogEvent("Playback Stopped event : EventsEnabled");
                // Only reached for a stop notification while events are enabled, that is, one not
                // produced by a command in progress.
                _eState = PlayerState.Stopped;
                
                ProcessPlaybackStopped();
            }
        }
        /// <summary>
        /// Sets the begin signal regardless of suppression, before taking the lock that the playback
        /// calls hold while they wait on it.
        /// </summary>
        private void _editor_PlaybackBeginning()
        {
            bool bDisableEvents = _bDisableEvents;
            _evPlaybackBeginSync.Set();
            lock(this)
            {
                if(bDisableEvents)
                {
                    ProcessPlaybackBeginning_EvDisable();
                    LogEvent("Playback beginning event : EventsDisabled");
                    return;
                }

                LogEvent("Playback Stopped event : EventsEnabled");
                ProcessPlaybackBeginning_EvEnable();
            }
        }
        /// <summary>
        /// Unlike the other handlers, this reads the flag inside the lock. A notification that
        /// arrives during a command's wait blocks until the command re-enables events, and is then
        /// processed instead of dropped.
        /// </summary>
        private void _editor_PlaybackNowPlaying(ref DNSTools.DgnNowPlayingInfos PlayInfos)
        {
            lock(this)
            {
                if(_bDisableEvents)
                {
                    LogEvent("Playback NowPlaying event : EventsDisabled");
                    return;
                }

                LogEvent("Playback NowPlaying event : EventsEnabled");
                ProcessPlaybackNowPlaying(ref PlayInfos);
            }

        }
        private void ProcessPlaybackBeginning_EvEnable()
        {
        }
		
        private void ProcessPlaybackBeginning_EvDisable()
        {
        }
		
        /// <summary>
        /// Pausing first stops further token lookups before subscribers hear of the stop.
        /// </summary>
        private void ProcessPlaybackStopped()
        {
            _playbackDaemon.Pause();
            if(PlaybackStopped != null)
                PlaybackStopped(this, null);
        }
		
        /// <summary>
        /// Re-enters the lock already held by the caller, which Monitor allows. StartTime is taken
        /// before the tokens are added, so elapsed time counts from this notification. The engine
        /// collection is read from index 1 to Count, so Count 3 reads items 1, 2 and 3.
        /// </summary>
        private void ProcessPlaybackNowPlaying(ref DNSTools.DgnNowPlayingInfos PlayInfos)
        {
            try
            {
                lock(this)
                {
                    int i;
                    _playbackTokens.Clear();
                    _playbackDaemon.StartTime = Environment.TickCount;
                    for(i = 1; i <= PlayInfos.Count; i++)
                    {
                        _playbackTokens.Add(new  DnsPlaybackToken(PlayInfos[i].Start, PlayInfos[i].NumChars, PlayInfos[i].Duration));	
                    }
                }
            }
            catch(Exception ex)
            {
                VRLog.Output(VRLog.LogType.Error, "DnsPlayer", "ProcessPlaybackNowPlaying", ex.Message);
            }
        }
        /// <summary>
        /// A negative start or non-positive length returns Success without touching anything; for
        /// example, start 0 with length 0 does nothing. On an exception it returns Failed,
        /// re-enables events and sets state to Stopped.
        /// </summary>
        public ResultCode Playback(int nStart, int nLength)
        {
            ResultCode eResult = ResultCode.Success;
            if(nStart < 0 || nLength <= 0)
                return ResultCode.Success; 
            try
            {
                lock(this)
                {					
                //Playback을 할 때에는 정지 명령을 키보드를 통해서만 해야한다.(Mouse나 Click으로 하면 Playback이 정지되지 않음, 주의)
                    _playbackTokens.Clear();
                    _eState =  PlayerState.Playback;
                    // Reset before the engine command, so a beginning signal left over from an
                    // earlier call cannot satisfy this wait.
                    _evPlaybackBeginSync.Reset();
                    ((DNSTools.IDgnCustomDictation)DnsShared.DNSDictEdit).PlaybackSlowDown(Missing.Value);
                    // Raised before the engine call, so the stop and now-playing notifications the
                    // engine emits while switching playback are ignored.
                    DisableEvents();
                    DnsShared.DNSDictEdit.PlaybackEx(nStart, nLength, 
                        (int)(DnsPlayback.StartTTSAtTextStart | DnsPlayback.DisplaySelection));
                    // Resumed before the wait, so token lookups are active as soon as events are
                    // re-enabled.
                    _playbackDaemon.Resume();
                    // The wait happens while holding the lock; an engine callback on another
                    // thread signals before it takes the lock, so the callback ends the wait.
                    _evPlaybackBeginSync.WaitOne(DefaultSyncWaitTime);
                    // Re-enabled after either the signal or the timeout.
                    EnableEvents();
                }	
            }
            catch(Exception ex)
            {
                eResult = ResultCode.Failed;
                EnableEvents();
                _eState = PlayerState.Stopped;
                VRLog.Output(VRLog.LogType.Error, "DnsPlayer", "Playback", ex.Message);
            }
            return eResult;
        }
        /// <summary>
        /// Follows the same sequence and guards as Playback, but with no slow-down call and with
        /// SingleWord added to the engine flags.
        /// </summary>
        public ResultCode PlaybackSingleWord(int nStart, int nLength)
        {
            ResultCode eResult = ResultCode.Success;
            if(nStart < 0 || nLength <= 0)
                return ResultCode.Success; 
            try
            {
                lock(this)
                {
                    _playbackTokens.Clear();
                    _eState =  PlayerState.Playback;
                    _evPlaybackBeginSync.Reset();
                    DisableEvents();
                    DnsShared.DNSDictEdit.PlaybackEx(nStart, nLength, 
                        (int)(DnsPlayback.StartTTSAtTextStart | DnsPlayback.DisplaySelection | DnsPlayback.SingleWord));
                    _playbackDaemon.Resume();
                    _evPlaybackBeginSync.WaitOne(DefaultSyncWaitTime);
                    EnableEvents();
                }	
            }
            catch(Exception ex)
            {
                eResult = ResultCode.Failed;
                EnableEvents();
                _eState = PlayerState.Stopped;
                VRLog.Output(VRLog.LogType.Error, "DnsPlayer", "PlaybackSingleWord", ex.Message);
            }
            return eResult;
        }
        /// <summary>
        /// Returns Success without effect unless state is Playback or Forward. The daemon is paused
        /// before the engine stop so lookups end first. Tokens are cleared only after the wait.
        /// </summary>
        public ResultCode PlaybackStop()
        {
            ResultCode eResult = ResultCode.Success;

            try
            {
                lock(this)
                {
                    if(_eState == PlayerState.Playback || _eState == PlayerState.Forward)
                    {
                        DisableEvents();
                        _playbackDaemon.Pause();
                        _evPlaybackStopSync.Reset();
                        DnsShared.DNSDictEdit.PlaybackStop();
                        // The stop handler sets this before taking the lock, so it can end the
                        // wait while this method still holds the lock.
                        _evPlaybackStopSync.WaitOne(DefaultSyncWaitTime);
                        EnableEvents();
                        _eState = PlayerState.Stopped;
                        _playbackTokens.Clear();
                    }
                }
            }
            catch(Exception ex)
            {
                eResult = ResultCode.Failed;
                EnableEvents();
                VRLog.Output(VRLog.LogType.Error, "DnsPlayer", "PlaybackStop", ex.Message);
            }
            return eResult;
        }
        /// <summary>
        /// Unlike Playback, it has no range check on start or length. The begin signal is reset
        /// after the speed-up call but before PlaybackEx. State becomes Forward only after the
        /// wait, and an exception leaves the state unchanged.
        /// </summary>
        public ResultCode	PlaybackSpeedUp(int nStart, int nLength)
        {
            ResultCode eResult = ResultCode.Success;

            try
            {
                lock(this)
                {
                    _playbackDaemon.Resume();
                    _playbackTokens.Clear();
                    DisableEvents();
                    ((DNSTools.IDgnCustomDictation)DnsShared.DNSDictEdit).PlaybackSpeedUp(Missing.Value);
                    _evPlaybackBeginSync.Reset();
                    DnsShared.DNSDictEdit.PlaybackEx(nStart, nLength, 
                        (int)(DnsPlayback.StartTTSAtTextStart | DnsPlayback.DisplaySelection));
                    _evPlaybackBeginSync.WaitOne(DefaultSyncWaitTime);
                    EnableEvents();
                    _eState = PlayerState.Forward;
                 }
            }
            catch(Exception ex)
            {
                eResult = ResultCode.Failed;
                EnableEvents();
                VRLog.Output(VRLog.LogType.Error, "DnsPlayer", "PlaybackSpeedUp", ex.Message);
            }
            return eResult;
        }
        /// <summary>
        /// Follows the speed-up sequence without a text range. Failures are only logged, since
        /// there is no result code.
        /// </summary>
        public void PlaybackAccelerate()
        {
            try
            {
                lock(this)
                {
                    _playbackDaemon.Resume();
                    _playbackTokens.Clear();
                    DisableEvents();
                    _evPlaybackBeginSync.Reset();
                    DnsShared.DNSDictEdit.PlaybackAccel();
                    _evPlaybackBeginSync.WaitOne(DefaultSyncWaitTime);
                    EnableEvents();
                    _eState = PlayerState.Forward;
                }
            }
            catch(Exception ex)
            {
                EnableEvents();
                VRLog.Output(VRLog.LogType.Error, "DnsPlayer", "PlaybackAccelerate", ex.Message);
            }
        }
        public void PlaybackBrake()
        {
            try
            {
                lock(this)
                {
                    _playbackDaemon.Resume();
                _playbackTokens.Clear();
                DisableEvents();
                _evPlaybackBeginSync.Reset();
                DnsShared.DNSDictEdit.PlaybackBrake();
                _evPlaybackBeginSync.WaitOne(DefaultSyncWaitTime);
                EnableEvents();
                // Returning to Playback keeps PlaybackStop able to act on this playback.
                _eState = PlayerState.Playback;
                }
            }
            catch(Exception ex)
            {
                EnableEvents();
                VRLog.Output(VRLog.LogType.Error, "DnsPlayer", "PlaybackBrake", ex.Message);
            }
        }
    }
}
