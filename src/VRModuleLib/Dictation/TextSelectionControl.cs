using System;
using System.Threading;

namespace VRModuleLib.Dictation
{
    /// <summary>
    /// Walks the text buffer word by word from SelectionStart toward its start, on a PlaybackDaemon
    /// worker, reporting each word as it goes: the rewind of DnsPlaybackControl.
    /// </summary>
    public class TextSelectionControl
    {
        /// <summary>
        /// Milliseconds each word stays reported before the walk moves to the one before it.
        /// </summary>
        public const int WordInterval = 250;

        public event PlaybackEventHandler PlaybackNowPlaying;
        public event EventHandler PlaybackStopped;

        private PlaybackDaemon _daemon;
        private ManualResetEvent _evPause;
        private object _syncObj;
        private bool _bWalking;
        private int _nSelectionStart;
        private Direction _eDirection;
        private string _strBuffer;
        /// <summary>
        /// The next word reported is the nearest one that starts before this index.
        /// </summary>
        private int _nPosition;

        public TextSelectionControl()
        {
            _syncObj = new object();
            _evPause = new ManualResetEvent(false);
            _daemon = new PlaybackDaemon();
            _daemon.CallbackProc += new EventHandler(_daemon_CallbackProc);
            _daemon.Start();
        }

        public int SelectionStart
        {
            get
            {
                return _nSelectionStart;
            }
            set
            {
                _nSelectionStart = value;
            }
        }

        public Direction SelectionDirection
        {
            get
            {
                return _eDirection;
            }
            set
            {
                _eDirection = value;
            }
        }

        public string Buffer
        {
            get
            {
                return _strBuffer;
            }
            set
            {
                _strBuffer = value;
            }
        }

        /// <summary>
        /// Starts the walk from SelectionStart on the worker thread.
        /// </summary>
        public void Run()
        {
            lock (_syncObj)
            {
                _nPosition = _nSelectionStart;
                _bWalking = true;
                _evPause.Reset();
            }
            _daemon.Resume();
        }

        /// <summary>
        /// Stops the walk; no event follows.
        /// </summary>
        public void Pause()
        {
            lock (_syncObj)
            {
                _bWalking = false;
                _evPause.Set();
                _daemon.Pause();
            }
        }

        /// <summary>
        /// Stops the walk and ends the worker thread for good.
        /// </summary>
        public void Quit()
        {
            Pause();
            _daemon.Quit();
        }

        /// <summary>
        /// One step of the walk: reports the word before the position and waits WordInterval, or,
        /// with no word left, ends the walk with PlaybackStopped.
        /// </summary>
        private void _daemon_CallbackProc(object sender, EventArgs e)
        {
            lock (_syncObj)
            {
                if (!_bWalking)
                    return;

                string strBuffer = _strBuffer == null ? "" : _strBuffer;
                // Back over white space to the last character of a word, then to that word's start.
                int nStart = Math.Min(_nPosition, strBuffer.Length) - 1;
                while (nStart >= 0 && Char.IsWhiteSpace(strBuffer[nStart]))
                    nStart--;
                while (nStart > 0 && !Char.IsWhiteSpace(strBuffer[nStart - 1]))
                    nStart--;

                if (nStart < 0)
                {
                    _bWalking = false;
                    _daemon.Pause();
                    if (PlaybackStopped != null)
                        PlaybackStopped(this, null);
                    return;
                }

                int nEnd = nStart;
                while (nEnd < strBuffer.Length && !Char.IsWhiteSpace(strBuffer[nEnd]))
                    nEnd++;
                _nPosition = nStart;
                if (PlaybackNowPlaying != null)
                    PlaybackNowPlaying(this, new PlaybackEventArgs(nStart, nEnd - nStart));
            }
            _evPause.WaitOne(WordInterval);
        }
    }
}
