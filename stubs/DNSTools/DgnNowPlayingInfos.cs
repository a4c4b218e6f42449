// Stand-in for the DNS engine's COM library (DNSTools): the spans of one playback.
namespace DNSTools
{
    /// <summary>
    /// Consecutive spans of the text, indexed from 1 to Count.
    /// </summary>
    public interface DgnNowPlayingInfos
    {
        int Count { get; }
        DgnNowPlayingInfo this[int Index] { get; }
    }
}
