using System;

namespace VRModuleLib.Dictation
{
    /// <summary>
    /// Provides a class that extends the Dragon SDK PlaybackController class.
    /// This class provides the same functionlity with additional safeguards
    /// that are missing in the DragonPlaybackController class
    /// </summary>
    public class DragonPlaybackControlEx : IPlaybackControl
    {
        /// <summary>
        /// Provids an instance of the Dragon/DPI Engine object
        /// </summary>
        private IEngineHybrid _engInst = null;
        /// <summary>
        /// Provides an instance of the IPlaybackControl interface
        /// </summary>
        private IPlaybackControl _dnsPlaybackControl = null;

        /// <summary>
        /// An event handler for the PlaybackStopped event
        /// </summary>
        public event EventHandler PlaybackStopped;
        /// <summary>
        /// An event handler for the NowPlaying event
        /// </summary>
        public event PlaybackEventHandler NowPlaying;
        /// <summary>
        /// An event handler for the PlaybackStarted event
        /// </summary>
        public event EventHandler PlaybackStarted;

        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        public DragonPlaybackControlEx()
        {
            // The engine object supplies the shared state that every playback request checks and
            // changes before touching the wrapped control.
            _engInst = ComponentFactory.CreateEngineHybrid();
            _dnsPlaybackControl = new DnsPlaybackControl();
            // Events from the wrapped control are re-raised through this object so subscribers
            // never attach to the inner control directly; Dispose detaches these same three
            // handlers.
            _dnsPlaybackControl.NowPlaying += new PlaybackEventHandler(_dnsPlaybackControl_NowPlaying);
            _dnsPlaybackControl.PlaybackStarted += new EventHandler(_dnsPlaybackControl_PlaybackStarted);
            _dnsPlaybackControl.PlaybackStopped += new EventHandler(_dnsPlaybackControl_PlaybackStopped);
        }

        /// <summary>
        /// An event handler for the PlaybackStopped event that occurs when the
        /// DragonPlaybackControl object raises the event.
        /// </summary>
        /// <remarks>This is private because this object will raise this event as needed itself</remarks>
        /// <param name="sender">The object that raised the event</param>
        /// <param name="e">The EventArgs of the event</param>
        private void _dnsPlaybackControl_PlaybackStopped(object sender, EventArgs e)
        {
            // The stop notification is passed on only when the engine is not running, pending or
            // idle, so a stop reported while recognition is active or after the state has already
            // returned to idle does not reach subscribers.
            if (_engInst.State != EngineStateConstants.RecognitionRunning &&
                _engInst.State != EngineStateConstants.RecognitionPending &&
                _engInst.State != EngineStateConstants.Idle)
            {
                // A null check is needed because raising an event with no subscribers would throw
                // a NullReferenceException.
                if (PlaybackStopped != null)
                {
                    PlaybackStopped(sender, e);
                }
            }
        }

        /// <summary>
        /// An event handler for the PlaybackStarted event that occurs when the
        /// DragonPlaybackControl object raises the event.
        /// </summary>
        /// <remarks>This is private because this object will raise this event as needed itself</remarks>
        /// <param name="sender">The object that raised the event</param>
        /// <param name="e">The EventArgs of the event</param>
        private void _dnsPlaybackControl_PlaybackStarted(object sender, EventArgs e)
        {
            if (PlaybackStarted != null)
            {
                PlaybackStarted(sender, e);
            }
        }

        /// <summary>
        /// An event handler for the NowPlaying event that occurs when the
        /// DragonPlaybackControl object raises the event.
        /// </summary>
        /// <remarks>This is private because this object will raise this event as needed itself</remarks>
        /// <param name="sender">The object that raised the event</param>
        /// <param name="e">The EventArgs of the event</param>
        private void _dnsPlaybackControl_NowPlaying(object sender, PlaybackEventArgs e)
        {
            if (NowPlaying != null)
            {
                NowPlaying(sender, e);
            }
        }


        /// <summary>
        /// An event handler to respond to the Playback Stopped event of the TextSelectController
        /// </summary>
        /// <param name="sender">The object that raised the event</param>
        /// <param name="e">The event args of the event</param>
        private void _textSelController_PlaybackStopped(object sender, EventArgs e)
        {
            // Unlike the wrapped-control handler above, this one forwards the stop without
            // checking the engine state.
            if (PlaybackStopped != null)
            {
                PlaybackStopped(sender, e);
            }
        }


        #region IPlaybackControl Members

        /// <summary>
        /// The text buffer to use for playback
        /// </summary>
        public string TextBuffer
        {
            get
            {
                return _dnsPlaybackControl.TextBuffer;
            }
            set
            {
                _dnsPlaybackControl.TextBuffer = value;
            }
        }

        /// <summary>
        /// Starts playback from a specific word or phrase in the TextBuffer
        /// </summary>
        /// <param name="nStart">The start index of the word or phrase from which to be started</param>
        /// <param name="nLength">The number of characters to play back</param>
        /// <returns>A ResultCode that specifies the success or failure of the request</returns>
        public ResultCode Playback(int nStart, int nLength)
        {
            ResultCode result = ResultCode.Success;

            // The lock serialises the read of the engine state and the change that follows, so two
            // callers cannot both act on the same starting state.
            lock (this)
            {
                // A negative start or a length of zero or less does nothing and still returns
                // Success, and so does any engine state without a case below; otherwise the
                // result is the wrapped control's.
                if (nStart >= 0 && nLength > 0)
                {
                    switch (this._engInst.State)
                    {
                        case EngineStateConstants.PlaybackFastRewind:
                            // The state is changed first and reverted if playback fails, so the
                            // engine never stays in PlaybackRunning without audio playing.
                            if (this._engInst.ChangeState(EngineStateConstants.PlaybackRunning))
                            {
                                if (ResultCode.Success != (result = _dnsPlaybackControl.Playback(nStart, nLength)))
                                {
                                    _engInst.RevertState();
                                }
                            }

                            break;

                        case EngineStateConstants.PlaybackRunning:
                            // Calling Playback while already playing acts as a toggle: it starts a
                            // change to Idle and stops, dismissing the pending change if the stop
                            // fails.
                            if (this._engInst.InitiateStateChange(EngineStateConstants.Idle))
                            {
                                if (ResultCode.Success != (result = _dnsPlaybackControl.Stop()))
                                {
                                    _engInst.DismissStateChange();
                                }
                            }

                            break;

                        case EngineStateConstants.Idle:
                            if (this._engInst.ChangeState(EngineStateConstants.PlaybackRunning))
                            {
                                if (ResultCode.Success != (result = _dnsPlaybackControl.Playback(nStart, nLength)))
                                {
                                    _engInst.RevertState();
                                }
                            }

                            break;

                        case EngineStateConstants.PlaybackFastForward:
                            if (this._engInst.ChangeState(EngineStateConstants.PlaybackRunning))
                            {
                                if (ResultCode.Success != (result = _dnsPlaybackControl.Playback(nStart, nLength)))
                                {
                                    _engInst.RevertState();
                                }
                            }

                            break;

                        case EngineStateConstants.RecognitionRunning:
                            // Recognition is halted with the state mechanism disabled so the stop
                            // does not itself move the engine state; the change to PlaybackRunning
                            // below is then made from RecognitionRunning.
                            IEngineHybrid hInst = ComponentFactory.CreateEngineHybrid();
                            hInst.DisableStateChangeMechanism = true;
                            hInst.StopCurrentActivity();
                            // The mechanism is re-enabled before ChangeState, which would
                            // otherwise not take effect.
                            hInst.DisableStateChangeMechanism = false;

                            if (this._engInst.ChangeState(EngineStateConstants.PlaybackRunning))
                            {
                                if (ResultCode.Success != (result = _dnsPlaybackControl.Playback(nStart, nLength)))
                                {
                                    _engInst.RevertState();
                                }
                            }

                            break;
                    }
                }
                else
                {
                    result = ResultCode.Success;
                }
            }
            return result;
        }

        /// <summary>
        /// Starts fast forward playback from a specific word or phrase in the TextBuffer
        /// </summary>
        /// <param name="nStart">The start index of the word or phrase from which to be started</param>
        /// <param name="nLength">The number of characters to play back</param>
        /// <returns>A ResultCode that specifies the success or failure of the request</returns>
        public ResultCode FastForward(int nStart, int nLength)
        {
            ResultCode result = ResultCode.Success;

            lock (this)
            {
                if (nStart >= 0 && nLength > 0)
                {
                    switch (this._engInst.State)
                    {
                        case EngineStateConstants.PlaybackFastRewind:
                            // Each case moves the engine to PlaybackFastForward before starting
                            // and reverts the state if the wrapped control reports failure.
                            if (this._engInst.ChangeState(EngineStateConstants.PlaybackFastForward))
                            {
                                if (ResultCode.Success != (result = _dnsPlaybackControl.FastForward(nStart, nLength)))
                                {
                                    _engInst.RevertState();
                                }
                            }

                            break;

                        case EngineStateConstants.PlaybackRunning:
                            if (this._engInst.ChangeState(EngineStateConstants.PlaybackFastForward))
                            {
                                if (ResultCode.Success != (result = _dnsPlaybackControl.FastForward(nStart, nLength)))
                                {
                                    _engInst.RevertState();
                                }
                            }

                            break;

                        case EngineStateConstants.Idle:
                            if (this._engInst.ChangeState(EngineStateConstants.PlaybackFastForward))
                            {
                                if (ResultCode.Success != (result = _dnsPlaybackControl.FastForward(nStart, nLength)))
                                {
                                    _engInst.RevertState();
                                }
                            }
                            
                            break;

                        case EngineStateConstants.PlaybackFastForward:
                            // A second fast-forward request while fast-forwarding acts as a toggle
                            // and stops playback.
                            if (this._engInst.InitiateStateChange(EngineStateConstants.Idle))
                            {
                                if (ResultCode.Success != (result = _dnsPlaybackControl.Stop()))
                                {
                                    _engInst.DismissStateChange();
                                }
                            }
                            
                            break;

                        case EngineStateConstants.RecognitionRunning:
                            // As in Playback, recognition is stopped without a state change so the
                            // engine can then move straight to PlaybackFastForward.
                            IEngineHybrid hInst = ComponentFactory.CreateEngineHybrid();
                            hInst.DisableStateChangeMechanism = true;
                            hInst.StopCurrentActivity();
                            hInst.DisableStateChangeMechanism = false;

                            if (this._engInst.ChangeState(EngineStateConstants.PlaybackFastForward))
                            {
                                if (ResultCode.Success != (result = _dnsPlaybackControl.FastForward(nStart, nLength)))
                                {
                                    _engInst.RevertState();
                                }
                            }
                            
                            break;
                    }
                }
                else
                {
                    result = ResultCode.Success;
                }
            }

            return result;
        }

        /// <summary>
        /// Starts rewind playback from a specific word or phrase in the TextBuffer
        /// </summary>
        /// <param name="nStart">The start index of the word or phrase from which to be started</param>
        /// <param name="nLength">The number of characters to play back</param>
        /// <returns>A ResultCode that specifies the success or failure of the request</returns>
        public ResultCode Rewind(int nStart, int nLength)
        {
            ResultCode result = ResultCode.Success;

            lock (this)
            {
                if (nStart >= 0 && nLength > 0)
                {
                    switch (this._engInst.State)
                    {
                        case EngineStateConstants.PlaybackRunning:
                            if (this._engInst.ChangeState(EngineStateConstants.PlaybackFastRewind))
                            {
                                if (ResultCode.Success != (result = _dnsPlaybackControl.Rewind(nStart, nLength)))
                                {
                                    _engInst.RevertState();
                                }
                            }

                            break;

                        case EngineStateConstants.PlaybackFastForward:
                            if (this._engInst.ChangeState(EngineStateConstants.PlaybackFastRewind))
                            {
                                if (ResultCode.Success != (result = _dnsPlaybackControl.Rewind(nStart, nLength)))
                                {
                                    _engInst.RevertState();
                                }
                            }

                            break;

                        case EngineStateConstants.PlaybackFastRewind:
                            // A second rewind request while rewinding stops playback, leaving the
                            // change to Idle pending as the other toggles do.
                            if (this._engInst.InitiateStateChange(EngineStateConstants.Idle))
                            {
                                if (ResultCode.Success != (result = _dnsPlaybackControl.Stop()))
                                {
                                    _engInst.DismissStateChange();
                                }
                            }

                            break;

                        case EngineStateConstants.Idle:
                            if (this._engInst.ChangeState(EngineStateConstants.PlaybackFastRewind))
                            {
                                if (ResultCode.Success != (result = _dnsPlaybackControl.Rewind(nStart, nLength)))
                                {
                                    _engInst.RevertState();
                                }
                            }

                            break;

                        case EngineStateConstants.RecognitionRunning:
                            // Recognition is stopped without a state change before the engine
                            // moves to PlaybackFastRewind.
                            IEngineHybrid hInst = ComponentFactory.CreateEngineHybrid();
                            hInst.DisableStateChangeMechanism = true;
                            hInst.StopCurrentActivity();
                            hInst.DisableStateChangeMechanism = false;

                            if (this._engInst.ChangeState(EngineStateConstants.PlaybackFastRewind))
                            {
                                if (ResultCode.Success != (result = _dnsPlaybackControl.Rewind(nStart, nLength)))
                                {
                                    _engInst.RevertState();
                                }
                            }

                            break;
                    }
                }
                else
                {
                    result = ResultCode.Success;
                }
            }

            return result;
        }

        /// <summary>
        /// Stops playback
        /// </summary>
        /// <returns>A ResultCode that specifies the success or failure of the request</returns>
        public ResultCode Stop()
        {
            ResultCode result = ResultCode.Success;

            lock (this)
            {
                // Only the three playback states are stopped; any other state returns Success
                // without calling the wrapped control.
                switch (this._engInst.State)
                {
                    case EngineStateConstants.PlaybackRunning:
                    case EngineStateConstants.PlaybackFastForward:
                    case EngineStateConstants.PlaybackFastRewind:
                        // If the change to Idle cannot be started, the wrapped control is not
                        // stopped and Success is still returned.
                        if (this._engInst.InitiateStateChange(EngineStateConstants.Idle))
                        {
                            result = _dnsPlaybackControl.Stop();
                        }

                        break;
                }
            }

            return result;
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Disposes of the object
        /// </summary>
        public void Dispose()
        {
            try
            {
                // Removing a new delegate detaches the earlier one because delegates built from
                // the same method and target compare equal.
                _dnsPlaybackControl.NowPlaying -= new PlaybackEventHandler(_dnsPlaybackControl_NowPlaying);
                _dnsPlaybackControl.PlaybackStarted -= new EventHandler(_dnsPlaybackControl_PlaybackStarted);
                _dnsPlaybackControl.PlaybackStopped -= new EventHandler(_dnsPlaybackControl_PlaybackStopped);

                // Errors during teardown are logged and swallowed so Dispose never throws; a
                // second call would hit the null field and only log.
                _dnsPlaybackControl.Dispose();
                _dnsPlaybackControl = null;
            }
            catch (Exception ex)
            {
                VRLog.Output(VRLog.LogType.Error, "DragonPlabackControlEx", "Dispose", ex.Message);
            }
        }

        #endregion
    }
}
