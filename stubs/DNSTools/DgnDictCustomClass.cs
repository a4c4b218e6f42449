// Stand-in for the DNS engine's COM object DgnDictCustom, in memory: plays a span of the text back
// on a timer (no audio), in spans of a few characters that each last a per-character time at the
// current speed, and writes dictated words at the insertion point it keeps with the editor. As an
// engine in its own process does, it raises the playback events on its own threads, and it refuses
// to play back while the microphone is on.
using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace DNSTools
{
    [Guid("A0E850E3-91DB-11D1-96DC-0080C72FD13C")]
    public class DgnDictCustomClass : DgnDictCustom, IDgnCustomDictation
    {
        /// <summary>
        /// Milliseconds a character plays at normal and at fast speed, and the bounds that
        /// PlaybackAccel and PlaybackBrake keep to.
        /// </summary>
        private const int NormalCharTime = 30;
        private const int FastCharTime = 10;
        private const int MinCharTime = 5;
        private const int MaxCharTime = 60;
        /// <summary>
        /// Characters a span holds; the last span of a playback may hold fewer.
        /// </summary>
        private const int SpanChars = 4;
        /// <summary>
        /// The PlaybackEx flag that plays only the first span.
        /// </summary>
        private const int PlaybackSingleWord = 4;

        private readonly object _syncObj = new object();
        private int _nCharTime = NormalCharTime;
        /// <summary>
        /// Counts every start and stop, so the timer thread of a playback that has since been
        /// replaced or stopped raises nothing more.
        /// </summary>
        private int _nGeneration;
        private bool _bPlaying;
        private int _nPlayStart;
        private int _nPlayEnd;
        private int _nPlayTick;
        private int _nSelStart;
        private int _nSelNumChars;

        public event DgnEventHandler PlaybackBeginning;
        public event DgnEventHandler PlaybackStopped;
        public event DgnPlaybackNowPlayingEventHandler PlaybackNowPlaying;
        public event DgnGetChangesEventHandler GetChanges;
        public event DgnMakeChangesEventHandler MakeChanges;

        public DgnDictCustomClass()
        {
            DgnPerson.DictCustom = this;
        }

        public void PlaybackEx(int Start, int NumChars, int Flags)
        {
            if (((IDgnMicBtn)DgnPerson.MicBtn).MicState == DgnMicStateConstants.dgnmicOn)
                throw new COMException("The microphone is on");
            if ((Flags & PlaybackSingleWord) != 0)
                NumChars = Math.Min(NumChars, SpanChars);
            Play(Start, Start + NumChars);
        }

        public void PlaybackStop()
        {
            lock (_syncObj)
            {
                _nGeneration++;
                if (!_bPlaying)
                    return;
                _bPlaying = false;
            }
            Thread stopped = new Thread(() =>
            {
                if (PlaybackStopped != null)
                    PlaybackStopped();
            });
            stopped.IsBackground = true;
            stopped.Start();
        }

        public void PlaybackAccel()
        {
            ChangeSpeed(Math.Max(MinCharTime, _nCharTime / 2));
        }

        public void PlaybackBrake()
        {
            ChangeSpeed(Math.Min(MaxCharTime, _nCharTime * 2));
        }

        public void PlaybackSlowDown(object Reserved)
        {
            _nCharTime = NormalCharTime;
        }

        public void PlaybackSpeedUp(object Reserved)
        {
            _nCharTime = FastCharTime;
        }

        /// <summary>
        /// Goes on at the new speed from the character playing now.
        /// </summary>
        private void ChangeSpeed(int nCharTime)
        {
            int nPosition;
            int nEnd;
            lock (_syncObj)
            {
                nPosition = _nPlayStart + (Environment.TickCount - _nPlayTick) / _nCharTime;
                nEnd = _nPlayEnd;
                _nCharTime = nCharTime;
                if (!_bPlaying)
                    return;
            }
            Play(Math.Min(nPosition, nEnd - 1), nEnd);
        }

        /// <summary>
        /// A timer thread raises PlaybackBeginning, then PlaybackNowPlaying with the spans of
        /// [nStart, nEnd), and PlaybackStopped once their time is over.
        /// </summary>
        private void Play(int nStart, int nEnd)
        {
            int nGeneration;
            int nCharTime;
            lock (_syncObj)
            {
                nGeneration = ++_nGeneration;
                nCharTime = _nCharTime;
                _bPlaying = true;
                _nPlayStart = nStart;
                _nPlayEnd = nEnd;
                _nPlayTick = Environment.TickCount;
            }

            Thread timer = new Thread(() => RunPlayback(nGeneration, nStart, nEnd, nCharTime));
            timer.IsBackground = true;
            timer.Start();
        }

        private void RunPlayback(int nGeneration, int nStart, int nEnd, int nCharTime)
        {
            if (nGeneration == _nGeneration && PlaybackBeginning != null)
                PlaybackBeginning();

            int nBeginTick = Environment.TickCount;
            DgnNowPlayingInfosClass infos = new DgnNowPlayingInfosClass();
            for (int nSpan = nStart; nSpan < nEnd; nSpan += SpanChars)
            {
                int nNumChars = Math.Min(SpanChars, nEnd - nSpan);
                infos.Add(new DgnNowPlayingInfo(nSpan, nNumChars, nNumChars * nCharTime));
            }

            DgnNowPlayingInfos playInfos = infos;
            if (nGeneration == _nGeneration && PlaybackNowPlaying != null)
                PlaybackNowPlaying(ref playInfos);

            int nWait = (nEnd - nStart) * nCharTime - (Environment.TickCount - nBeginTick);
            if (nWait > 0)
                Thread.Sleep(nWait);

            lock (_syncObj)
            {
                if (nGeneration != _nGeneration)
                    return;
                _bPlaying = false;
            }
            if (PlaybackStopped != null)
                PlaybackStopped();
        }

        /// <summary>
        /// Asks the editor for its changes and selection, then has it write the words in place of
        /// the selection and put the insertion point after them; the engine keeps the selection
        /// the editor hands back.
        /// </summary>
        internal void Transcribe(string strWords)
        {
            bool bHaveChanges = false;
            int nStart = 0;
            int nNumChars = 0;
            string strText = "";
            int nSelStart = _nSelStart;
            int nSelNumChars = _nSelNumChars;
            int nVisibleStart = 0;
            int nVisibleNumChars = 0;

            if (GetChanges != null)
                GetChanges(ref bHaveChanges, ref nStart, ref nNumChars, ref strText, ref nSelStart, ref nSelNumChars, ref nVisibleStart, ref nVisibleNumChars);
            if (bHaveChanges)
            {
                _nSelStart = nSelStart;
                _nSelNumChars = nSelNumChars;
            }

            nStart = _nSelStart;
            nNumChars = _nSelNumChars;
            strText = strWords;
            nSelStart = nStart + strWords.Length;
            nSelNumChars = 0;
            if (MakeChanges != null)
                MakeChanges(ref nStart, ref nNumChars, ref strText, ref nSelStart, ref nSelNumChars);
            _nSelStart = nSelStart;
            _nSelNumChars = nSelNumChars;
        }
    }
}
