namespace VRModuleLib.Dictation
{
    /// <summary>
    /// The engine's speakers, topics and state. Every object that ComponentFactory hands out works
    /// on the same engine and the same state.
    /// </summary>
    public interface IEngineHybrid
    {
        EngineStateConstants State { get; }
        bool ChangeState(EngineStateConstants eNewState);
        void RevertState();
        bool InitiateStateChange(EngineStateConstants eNewState);
        bool DismissStateChange();

        /// <summary>
        /// While set, every state change request answers true and the state stays.
        /// </summary>
        bool DisableStateChangeMechanism { set; }

        /// <summary>
        /// Turns the microphone off and returns the engine to Idle.
        /// </summary>
        void StopCurrentActivity();

        bool IsSpeakerExists(string strSpeakerName);
        ResultCode CreateSpeaker(string strSpeakerName);
        ResultCode CreateUserWithDictationSource(string strSpeakerName, string strTopicName, DictationSourceType eType);
        ResultCode DeleteSpeaker(string strSpeakerName);
        ResultCode SaveSpeaker();
        ResultCode CloseSpeaker();

        /// <summary>
        /// Closes the open speaker and returns once none is open.
        /// </summary>
        ResultCode CloseSpeakerWait();

        /// <summary>
        /// The open speaker's audio setup state; false with no speaker open.
        /// </summary>
        bool IsAudioSetupCompleted();

        /// <summary>
        /// The open speaker's dictation source training state; false with no speaker open.
        /// </summary>
        bool IsDictationSourceTrained();

        ResultCode TopicDelete(string strSpeakerName, string strTopicName);
    }
}
