// Stand-in for the DNS engine's COM library (DNSTools): one span of a playback.
namespace DNSTools
{
    /// <summary>
    /// A span of the text: its first character, its length and how long it plays, in milliseconds.
    /// </summary>
    public class DgnNowPlayingInfo
    {
        private int _nStart;
        private int _nNumChars;
        private int _nDuration;

        public DgnNowPlayingInfo(int nStart, int nNumChars, int nDuration)
        {
            _nStart = nStart;
            _nNumChars = nNumChars;
            _nDuration = nDuration;
        }

        public int Start { get { return _nStart; } }
        public int NumChars { get { return _nNumChars; } }
        public int Duration { get { return _nDuration; } }
    }
}
