using System;

namespace VRModuleLib.Dictation
{
    #region Dictation Specific Stuff

    /// <summary>
    /// Provides a class representing the parameters destined for the NowPlaying event of the DragonPlaybackControl object
    /// </summary>
    public class PlaybackEventArgs : EventArgs
    {
        /// <summary>
        /// Stores the start index of the phrase being played back
        /// </summary>
        private int _nStart;
        /// <summary>
        /// Stores the count of characters being played back
        /// </summary>
        private int _nCount;

        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        /// <param name="nStart"></param>
        /// <param name="nCount"></param>
        public PlaybackEventArgs(int nStart, int nCount)
        {
            // The values are stored as given with no range check; Start is a character index into
            // the text buffer and Count is a number of characters.
            _nStart = nStart;
            _nCount = nCount;
        }

        /// <summary>
        /// Returns the start index of the phrase being played back
        /// </summary>
        public int Start
        {
            get
            {
                return _nStart;
            }
        }

        /// <summary>
        /// Returns the count of characters being played back
        /// </summary>
        public int Count
        {
            get
            {
                return _nCount;
            }
        }
    }

    /// <summary>
    /// Provides a class representing the parameters destined for the StateChanged event of the IEngine object
    /// </summary>
    public class EngineStateChangeEventArgs : EventArgs
    {
        /// <summary>
        /// Stores the old state of the Dragon NaturallySpeaking engine.
        /// </summary>
        private EngineStateConstants _eOldState;
        /// <summary>
        /// Stores the new state of the Dragon NaturallySpeaking engine.
        /// </summary>
        private EngineStateConstants _eNewState;

        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        /// <param name="eOldState">Specifies the state that the Dragon Engine is exiting.</param>
        /// <param name="eNewState">Specifies the state that the Dragon Engine is entering.</param>
        public EngineStateChangeEventArgs(EngineStateConstants eOldState, EngineStateConstants eNewState)
        {
            // Both states are fixed at construction so every handler sees the same transition.
            _eOldState = eOldState;
            _eNewState = eNewState;
        }

        /// <summary>
        /// Returns the value of the old state.
        /// </summary>
        public EngineStateConstants OldState
        {
            get
            {
                return _eOldState;
            }
        }

        /// <summary>
        /// Returns the value of the new state.
        /// </summary>
        public EngineStateConstants NewState
        {
            get
            {
                return _eNewState;
            }
        }
    }

    /// <summary>
    /// Provides a class representing the parameters destined for the OnAudioSourceChange event of the IEngine object
    /// </summary>
    public class DictationSourceStateEventArgs : EventArgs
    {
        /// <summary>
        /// Stores the state of the dictation source object.
        /// </summary>
        private DictationSourceState _eState;

        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        /// <param name="state">Specifies the new state of the dictation source.</param>
        public DictationSourceStateEventArgs(DictationSourceState state)
        {
            // The state is read-only once the argument object is built.
            _eState = state;
        }

        /// <summary>
        /// Returns the state of the dictation source.
        /// </summary>
        public DictationSourceState State
        {
            get
            {
                return _eState;
            }
        }
    }

    /// <summary>
    /// Provides a class representing the parameters destined for the OnEngineToolClose event of the IEngine object.
    /// </summary>
    public class EngineToolCloseEventArgs : EventArgs
    {
        /// <summary>
        /// Stores the result of closing the tool, which indicates whether the user canceled or the user
        /// clicked OK, to close the dialog box.
        /// </summary>
        private EngineToolExitCode _closeResult;

        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        /// <param name="closeResult"></param>
        public EngineToolCloseEventArgs(EngineToolExitCode closeResult)
        {
            // The exit code tells whether the tool dialog closed through OK or Cancel.
            _closeResult = closeResult;
        }

        /// <summary>
        /// Indicates whether the user canceled or the user clicked OK, to close the dialog box.
        /// </summary>
        public EngineToolExitCode ExitCode
        {
            get
            {
                return _closeResult;
            }
        }

    }

    #endregion

    #region General Stuff
    /// <summary>
    /// Provides a class representing the parameters destined for the Exception Handling Event
    /// </summary>
    public class VRExceptionEventArgs : EventArgs
    {
        /// <summary>
        /// Carries an exception to event handlers instead of throwing it across the event boundary.
        /// </summary>
        private Exception _ex;

        public VRExceptionEventArgs(Exception ex)
        {
            _ex = ex;
        }

        /// <summary>
        /// Returns the exception as given, which may be null.
        /// </summary>
        public Exception ExceptionObject
        {
            get
            {
                return _ex;
            }
        }
    }
    #endregion
}
