// Stand-in for the DNS engine's COM library (DNSTools): the custom dictation object's interface.
namespace DNSTools
{
    /// <summary>
    /// Plays dictated audio back and exchanges text changes with the editor.
    /// </summary>
    public interface DgnDictCustom
    {
        event DgnEventHandler PlaybackBeginning;
        event DgnEventHandler PlaybackStopped;
        event DgnPlaybackNowPlayingEventHandler PlaybackNowPlaying;
        event DgnGetChangesEventHandler GetChanges;
        event DgnMakeChangesEventHandler MakeChanges;

        void PlaybackEx(int Start, int NumChars, int Flags);
        void PlaybackStop();
        void PlaybackAccel();
        void PlaybackBrake();
    }
}
