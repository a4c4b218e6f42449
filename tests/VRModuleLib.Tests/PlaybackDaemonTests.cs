/*
 * Checks the PlaybackDaemon thread's life cycle: Start runs no callbacks until Resume, Pause stops
 * them again, and Quit returns quickly once the thread ends. ElapsedTime reads -1 before playback
 * has run and a non-negative value once resumed.
 */
using System.Diagnostics;
using VRModuleLib.Dictation;
using Xunit;

namespace VRModuleLib.Tests
{
    public class PlaybackDaemonTests
    {
        [Fact]
        public void CallsBackOnlyWhileResumedAndQuitEndsTheThread()
        {
            PlaybackDaemon daemon = new PlaybackDaemon();
            int nCalls = 0;
            daemon.CallbackProc += (sender, e) =>
            {
                // The callback runs on the daemon thread, so the count is raised atomically.
                Interlocked.Increment(ref nCalls);
                Thread.Sleep(1);
            };
            Assert.Equal(-1, daemon.ElapsedTime);

            daemon.Start();
            Thread.Sleep(100);
            Assert.Equal(0, nCalls);

            daemon.Resume();
            Assert.True(EngineCollection.WaitUntil(() => nCalls > 0));
            Assert.True(daemon.ElapsedTime >= 0);

            daemon.Pause();
            // The 50 ms sleep lets a callback already under way finish before the count is
            // sampled; the next 100 ms must then add none.
            Thread.Sleep(50);
            int nPaused = nCalls;
            Thread.Sleep(100);
            Assert.Equal(nPaused, nCalls);

            // Quit waits up to 10 s for the thread; a thread that ends lets it return at once.
            Stopwatch watch = Stopwatch.StartNew();
            daemon.Quit();
            Assert.True(watch.ElapsedMilliseconds < 5000);
        }
    }
}
