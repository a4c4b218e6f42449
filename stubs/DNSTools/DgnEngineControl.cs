// Stand-in for the DNS engine's COM library (DNSTools): the engine control object's interface.
namespace DNSTools
{
    /// <summary>
    /// Speakers (users) with their topics, the open speaker, and the engine's dictation events. A
    /// refused call throws, as a failing COM call does.
    /// </summary>
    public interface DgnEngineControl
    {
        event DgnDialogClosedEventHandler DialogClosed;
        event DgnEventHandler SpeakerChanged;
        event DgnEventHandler SpeakerClosing;
        event DgnEventHandler UtteranceBegin;
        event DgnEventHandler UtteranceEnd;

        /// <summary>
        /// The open speaker's name, or an empty string with none open.
        /// </summary>
        string Speaker { get; }

        bool UserExists(string User);
        void UserCreate(string User, string Topic, DgnDictationSourceConstants Source);
        void UserDelete(string User);
        bool UserAudioSetupCompleted(string User);
        bool UserDictationSourceTrained(string User);
        void TopicCreate(string User, string Topic, string BasedOn);
        void TopicDelete(string User, string Topic);
        void SpeakerOpen(string User, string Topic);
        void SpeakerSave();
        void SpeakerClose();
    }
}
