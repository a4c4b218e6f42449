using DNSTools;

namespace VRModuleLib.Dictation
{
    /// <summary>
    /// An engine event that carries no arguments.
    /// </summary>
    public delegate void DnsEventHandler();

    /// <summary>
    /// The microphone moved to a new state, a DgnMicStateConstants value.
    /// </summary>
    public delegate void DnsMicStateChangeEventHandler(short nNewState);

    /// <summary>
    /// An engine dialog closed with the given exit code; both pass by ref back to the engine.
    /// </summary>
    public delegate void DnsDialogClosedEventHandler(ref DgnDialogConstants eDialog, ref int nExitCode);

    /// <summary>
    /// The engine reports the spans it is about to play back, with their durations.
    /// </summary>
    public delegate void DnsPlaybackNowPlayingEventHandler(ref DgnNowPlayingInfos playInfos);

    /// <summary>
    /// The engine asks the editor what changed in its text and where the selection is.
    /// </summary>
    public delegate void DnsEditorGetChangesEventHandler(ref bool bHaveChanges, ref int nStart, ref int nNumChars, ref string strText,
                                                         ref int nSelStart, ref int nSelNumChars, ref int nVisibleStart, ref int nVisibleNumChars);

    /// <summary>
    /// The engine asks the editor to replace a span with new text and set the selection.
    /// </summary>
    public delegate void DnsEditorMakeChangesEventHandler(ref int nStart, ref int nNumChars, ref string strText, ref int nSelStart, ref int nSelNumChars);

    /// <summary>
    /// The engine state changed; the arguments carry the old and the new state.
    /// </summary>
    public delegate void EngineStateChangeEventHandler(object sender, EngineStateChangeEventArgs e);

    /// <summary>
    /// A span of the text buffer is playing; the arguments carry its start and length.
    /// </summary>
    public delegate void PlaybackEventHandler(object sender, PlaybackEventArgs e);
}
