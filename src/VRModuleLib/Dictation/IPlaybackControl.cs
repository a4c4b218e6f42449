using System;

namespace VRModuleLib.Dictation
{
    /// <summary>
    /// Plays dictated audio back in step with the text: playback, fast forward, rewind and stop
    /// over a span of TextBuffer.
    /// </summary>
    public interface IPlaybackControl : IDisposable
    {
        event EventHandler PlaybackStopped;
        event PlaybackEventHandler NowPlaying;
        event EventHandler PlaybackStarted;

        /// <summary>
        /// The text whose audio is played; rewind walks through it.
        /// </summary>
        string TextBuffer { get; set; }

        ResultCode Playback(int nStart, int nLength);
        ResultCode FastForward(int nStart, int nLength);
        ResultCode Rewind(int nStart, int nLength);
        ResultCode Stop();
    }
}
