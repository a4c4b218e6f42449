// Stand-in for the DNS engine's COM library (DNSTools): the delegate types of its objects' events.
namespace DNSTools
{
    public delegate void DgnEventHandler();

    public delegate void DgnMicStateEventHandler(ref short NewState);

    public delegate void DgnDialogClosedEventHandler(ref DgnDialogConstants Dialog, ref int ExitCode);

    public delegate void DgnPlaybackNowPlayingEventHandler(ref DgnNowPlayingInfos PlayInfos);

    public delegate void DgnGetChangesEventHandler(ref bool HaveChanges, ref int Start, ref int NumChars, ref string Text,
                                                   ref int SelStart, ref int SelNumChars, ref int VisibleStart, ref int VisibleNumChars);

    public delegate void DgnMakeChangesEventHandler(ref int Start, ref int NumChars, ref string Text, ref int SelStart, ref int SelNumChars);

    public delegate void DgnActionCompleteEventHandler(ref int ID, ref bool Aborted);

    public delegate void DgnCommandRecognizeEventHandler(ref string Command, ref int ID, ref string Action, ref DgnStrings ListResults);
}
