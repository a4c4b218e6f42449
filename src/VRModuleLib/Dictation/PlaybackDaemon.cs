/*
 * Runs a worker thread that raises CallbackProc in a loop while playback is resumed. The pause
 * event gates each pass: Resume sets it, and Start and Pause reset it. The quit event lets Quit
 * wait for the loop to end. Start leaves the loop blocked until Resume; while the gate is open,
 * CallbackProc is raised back to back with no delay. Quit sets the quit flag and opens the gate so
 * a blocked loop can exit.
 */
using System;
using System.Threading;

namespace VRModuleLib.Dictation
{
    public class PlaybackDaemon
    {
        public event EventHandler CallbackProc;  

        private Thread _worker;
        private bool _bQuit;
        private ManualResetEvent _evQuitPlayback;
        private ManualResetEvent _evPausePlayback;

        private int _nStartTime;
        private bool _bEnableCallback; // enable or disable callback call back
        public const int DefaultEventWaitTimeOut = 10000;

        public PlaybackDaemon()
        {
            _nStartTime = -1;
            _evQuitPlayback = new ManualResetEvent(false);
            _evPausePlayback = new ManualResetEvent(false);
            // The thread is created here but started in Start, so Start works only once. It is a
            // foreground thread, so the process stays alive until the loop ends.
            _worker = new Thread(new ThreadStart(ThreadProc));
            _bEnableCallback = true;
        }

        public void Start()
        {
            _bEnableCallback = true;
            _evPausePlayback.Reset();
            _worker.Start();
        }

        public void Pause()
        {
            _bEnableCallback = false;
            _evPausePlayback.Reset();
        }

        public void Resume()
        {
            _bEnableCallback = true;
            // Resume restarts the clock, so ElapsedTime counts from the latest Resume.
            _nStartTime = Environment.TickCount;
            _evPausePlayback.Set();
        }
        
        public int StartTime
        {
            get 
            {
            return _nStartTime;
            }

            set 
            {
            _nStartTime = value;
            }
        }

        public int ElapsedTime
        {
            get
            {
                // Example: StartTime 1000 and TickCount 3500 give 2500 ms. A value of -1 means the
                // clock was never started and is returned unchanged.
                if (_nStartTime != -1)
                    return (Environment.TickCount - _nStartTime);

                return _nStartTime;
            }
        }

        public void Quit()
        {
            _evQuitPlayback.Reset();
            _bQuit = true;
            _evPausePlayback.Set();
            // If Start was never called, nothing sets the quit event, so this call waits the full
            // 10000 ms.
            _evQuitPlayback.WaitOne(DefaultEventWaitTimeOut);
        }

        private void ThreadProc()
        { 
            while (true)
            {   
                if (_bQuit)
                    break;

                _evPausePlayback.WaitOne(); // wait for callback enable
               
                if (_bQuit)
                    break;

                // Pause clears this flag before closing the gate, so a pass already past the wait
                // skips the callback.
                if (!_bEnableCallback)
                    continue;

                if (CallbackProc != null)
                {
                    // Raised on the worker thread with null EventArgs.
                    CallbackProc(this, null);
                }
            }
            
            _evQuitPlayback.Set();
        }
    }
}
