namespace VRModuleLib.Dictation
{
    /// <summary>
    /// Opens a speaker in the engine for dictation.
    /// </summary>
    public interface IEngineCore
    {
        /// <summary>
        /// Opens the speaker with the topic; the editor and the dictation source are the caller's.
        /// </summary>
        ResultCode OpenSpeaker(Speaker speaker, IEditor editor, Topic topic, DictationSource dictSource);
    }
}
