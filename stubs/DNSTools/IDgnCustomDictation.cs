// Stand-in for the DNS engine's COM library (DNSTools): the playback speed of custom dictation.
namespace DNSTools
{
    /// <summary>
    /// Sets the speed of the next playback; the argument is reserved.
    /// </summary>
    public interface IDgnCustomDictation
    {
        void PlaybackSlowDown(object Reserved);
        void PlaybackSpeedUp(object Reserved);
    }
}
