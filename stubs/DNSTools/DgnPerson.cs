// Stand-in for the DNS engine's COM library (DNSTools): what a person does at the engine (speaks,
// closes a dialog, says a command), for tests and the example to call. Each COM object of the
// stand-in makes itself the one these act on when it is created.
namespace DNSTools
{
    public static class DgnPerson
    {
        internal static DgnEngineControlClass EngineControl;
        internal static DgnDictCustomClass DictCustom;
        internal static DgnVoiceCmdClass VoiceCmd;
        internal static DgnMicBtnClass MicBtn;

        /// <summary>
        /// One utterance: UtteranceBegin, the words written at the insertion point, UtteranceEnd.
        /// </summary>
        public static void Speak(string strWords)
        {
            EngineControl.OnUtteranceBegin();
            DictCustom.Transcribe(strWords);
            EngineControl.OnUtteranceEnd();
        }

        /// <summary>
        /// Closes an engine dialog, a DgnDialogConstants value, with the exit code; 1 is OK. The
        /// dialog comes as a number because the assemblies that use this one cannot name the enum,
        /// which is embedded here as an interop type.
        /// </summary>
        public static void CloseDialog(int nDialog, int nExitCode)
        {
            EngineControl.CloseDialog((DgnDialogConstants)nDialog, nExitCode);
        }

        public static void SayCommand(string strCommand)
        {
            VoiceCmd.Recognize(strCommand);
        }

        /// <summary>
        /// Clicks the engine's microphone button on.
        /// </summary>
        public static void TurnMicOn()
        {
            ((IDgnMicBtn)MicBtn).MicState = DgnMicStateConstants.dgnmicOn;
        }
    }
}
