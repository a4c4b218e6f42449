/*
 * Controls playback of dictated audio by sending play and fast forward to a DnsPlayer, and rewind
 * to a TextSelectionControl that walks the text buffer. One PlayerState field records the active
 * mode. Playback, Rewind and FastForward each stop their mode when it is already active; otherwise
 * they silently stop whatever else is running before starting their own. Now-playing and stop
 * events from both sources are re-raised with this control as sender, and their stop events reset
 * the mode to Stopped. Dispose detaches those handlers before releasing the player and quitting
 * the selection control.
 */
using System;

namespace VRModuleLib.Dictation
{
    public class DnsPlaybackControl : IPlaybackControl
    {
        public event EventHandler PlaybackStopped;
        public event PlaybackEventHandler NowPlaying;
        public event EventHandler PlaybackStarted;

        private DnsPlayer _dnsPlayer;
        private TextSelectionControl _textSelControl;
        /// <summary>
        /// Every public command reads this to decide whether to toggle off or switch modes, and
        /// both stop handlers reset it when a source finishes on its own.
        /// </summary>
        private PlayerState _eState;
        /// <summary>
        /// Copied into the selection control on each Rewind, so TextBuffer must be set before
        /// rewinding.
        /// </summary>
        private string _strTextBuffer;
        private IEngineHybrid _engInst;

        public DnsPlaybackControl()
        {
            _dnsPlayer = new DnsPlayer();
            _dnsPlayer.PlaybackNowPlaying +=new PlaybackEventHandler(_dnsPlayer_PlaybackNowPlaying);
            _dnsPlayer.PlaybackStopped +=new EventHandler(_dnsPlayer_PlaybackStopped);

            _textSelControl = new TextSelectionControl();
            _textSelControl.PlaybackNowPlaying +=new PlaybackEventHandler(_textSelControl_PlaybackNowPlaying);
            _textSelControl.PlaybackStopped +=new EventHandler(_textSelControl_PlaybackStopped);
            
            _eState = PlayerState.Stopped;

            _engInst = ComponentFactory.CreateEngineHybrid();
        }

        

        private void _textSelControl_PlaybackStopped(object sender, EventArgs e)
        {
            if (PlaybackStopped != null)
            {
                // Events are raised with null EventArgs, so subscribers must not read members of
                // e.
                PlaybackStopped(this, null);
            }

            _eState = PlayerState.Stopped;
        }
    
        private void _dnsPlayer_PlaybackStarted(object sender, EventArgs e)
        {
            if(PlaybackStarted != null)
            {
                PlaybackStarted(this, null);
            }
        }

        private void _dnsPlayer_PlaybackStopped(object sender, EventArgs e)
        {
            if (PlaybackStopped != null)
            {
                PlaybackStopped(this, null);
            }

            _eState = PlayerState.Stopped;
        }

        private void _textSelControl_PlaybackNowPlaying(object sender, PlaybackEventArgs e)
        {
            if (NowPlaying != null)
            {
                NowPlaying(this, e);
            }
        }

        private void _dnsPlayer_PlaybackNowPlaying(object sender, PlaybackEventArgs e)
        {
            if (NowPlaying != null)
            {
                NowPlaying(this, e);
            }
        }

        public void PlaySingleWord(int nStart, int nLength)
        {
            _dnsPlayer.PlaySingleWord(nStart, nLength);
        }

    
        public ResultCode Playback(int nStart, int nLength)
        {
            ResultCode result = ResultCode.Success;
            
            // A negative start or a non-positive length does nothing and still reports Success.
            if (nStart < 0 || nLength <= 0)
                return ResultCode.Success;

            if (_eState == PlayerState.Playback)
            {
                // Calling Playback while already playing toggles it off and raises
                // PlaybackStopped.
                result = Stop();
            }
            else if(_eState == PlayerState.Forward  || _eState == PlayerState.Rewind)
            {
                // When leaving rewind or fast forward, the old mode is stopped without an event.
                // Only the result of the new Playback call is returned, and PlaybackStarted is not
                // raised on this path.
                this.Stop(false); //dont fire the stop event
                result = _dnsPlayer.PlaybackStop();
                //In all cases we stop the player
                result = _dnsPlayer.Playback(nStart, nLength);
                _eState = PlayerState.Playback;
                
            }
            else if(_eState == PlayerState.Stopped)
            {
                // From Stopped, the player is told to stop first, then playback starts and
                // PlaybackStarted is raised.
                result = _dnsPlayer.PlaybackStop();
                result = _dnsPlayer.Playback(nStart, nLength);
                _eState = PlayerState.Playback;
                if (PlaybackStarted != null)
                {
                    PlaybackStarted(this, null);
                }
            }

            return result;   
        }

        public string TextBuffer
        {
            get 
            { 
                return _strTextBuffer; 
            }
            
            set 
            { 
                _strTextBuffer = value; 
            }
        }

        private ResultCode Stop(bool bFireEvent)
        {
            ResultCode result = ResultCode.Success;

            // Play and fast forward both run on the player, while rewind runs on the selection
            // control, so each mode is halted through the component that runs it.
            if (_eState == PlayerState.Forward || _eState == PlayerState.Playback)
            {
                result = _dnsPlayer.PlaybackStop();
            }
            else if (_eState == PlayerState.Rewind)
            {
                _textSelControl.Pause();
            }

            // Even when nothing was running, the state is set to Stopped and PlaybackStopped still
            // fires if requested.
            if(bFireEvent && PlaybackStopped != null)
            {
                PlaybackStopped(this, null);
            }

            _eState = PlayerState.Stopped;
            return result;
        }

        public ResultCode Stop()
        {
            return Stop(true);
        }

        public ResultCode Rewind(int nStart, int nLength)
        {
            ResultCode result = ResultCode.Success;

            if (nStart < 0 || nLength <= 0)
                return ResultCode.Success;

            if (_eState == PlayerState.Rewind)
            {
                result = Stop();
                _eState = PlayerState.Stopped;
            }
            else
            {
                result = Stop(false);

                // Rewind moves the text selection backwards from nStart over the current buffer;
                // nLength is only validated and is not passed on.
                _textSelControl.SelectionStart = nStart;
                _textSelControl.SelectionDirection = Direction.Reverse;
                _textSelControl.Buffer = _strTextBuffer;
                _textSelControl.Run();
                _eState = PlayerState.Rewind;
            }

            return result;
        }

        public ResultCode FastForward(int nStart, int nLength)
        {
            ResultCode result = ResultCode.Success;

            if (nStart < 0 || nLength <= 0)
                return ResultCode.Success;

            if (_eState == PlayerState.Forward)
            {
                result = Stop();
                _eState = PlayerState.Stopped;
            }
            else
            {
                // Example: during Playback, FastForward(100, 50) stops the player without an
                // event, passes 100 and 50 to PlaybackSpeedUp and sets Forward. A second
                // FastForward call then stops it and raises PlaybackStopped.
                result = Stop(false);
                result = _dnsPlayer.PlaybackSpeedUp(nStart, nLength);
                _eState = PlayerState.Forward;
            }

            return result;
        }

        public void Dispose()
        {
            try
            {
                // Handlers are detached first, so stop events raised while the player and
                // selection control shut down do not reach this control's subscribers.
                _dnsPlayer.PlaybackNowPlaying -= _dnsPlayer_PlaybackNowPlaying;
                _dnsPlayer.PlaybackStopped -= _dnsPlayer_PlaybackStopped;
                _textSelControl.PlaybackNowPlaying -= _textSelControl_PlaybackNowPlaying;
                _textSelControl.PlaybackStopped -= _textSelControl_PlaybackStopped;
                
                _dnsPlayer.Dispose();
                _textSelControl.Quit();
            }
            catch(Exception ex)
            {
                // Failures during teardown are logged and not rethrown.
                VRLog.Output(VRLog.LogType.Error, "DnsPlaybackControl", "Dispose", ex.Message);
            }
        }
    }
}
