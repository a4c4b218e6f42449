/*
 * Checks that UtteranceMonitor raises OnUtteranceComplete once, TimeOut after the last utterance,
 * that a new utterance restarts the wait, and that Dismiss cancels it. CreateMonitor resets the
 * engine, sets a short TimeOut and records completion times from a stopwatch each test starts
 * right after its last Speak; each monitor is disposed when its test ends.
 */
using System.Diagnostics;
using DNSTools;
using VRModuleLib.Dictation;
using Xunit;

namespace VRModuleLib.Tests
{
    [Collection("Engine")]
    public class UtteranceMonitorTests
    {
        /// <summary>
        /// All waits below are multiples of this value, which keeps each test to a few hundred
        /// milliseconds.
        /// </summary>
        private const int TimeOut = 200;

        private static UtteranceMonitor CreateMonitor(List<long> completions, Stopwatch watch)
        {
            EngineCollection.IdleEngine();
            UtteranceMonitor monitor = new UtteranceMonitor();
            monitor.TimeOut = TimeOut;
            monitor.OnUtteranceComplete += (sender, e) =>
            {
                lock (completions)
                {
                    // The handler runs off the test thread, so adding is locked.
                    completions.Add(watch.ElapsedMilliseconds);
                }
            };
            return monitor;
        }

        /// <summary>
        /// Waits for the completion, then long enough for a second one to show.
        /// </summary>
        private static void AssertOneCompletionAfterTheTimeOut(List<long> completions)
        {
            Assert.True(EngineCollection.WaitUntil(() => completions.Count > 0));
            // Waiting twice TimeOut, 400 ms, gives any further completion time to be recorded
            // before counting.
            Thread.Sleep(TimeOut * 2);

            Assert.Single(completions);
            // Allows 20 ms of slack: with TimeOut 200 a completion stamped at 180 ms or later
            // passes.
            Assert.True(completions[0] >= TimeOut - 20);
        }

        [Fact]
        public void UtteranceCompletesOnceAfterTheTimeOut()
        {
            List<long> completions = new List<long>();
            Stopwatch watch = new Stopwatch();
            using (UtteranceMonitor monitor = CreateMonitor(completions, watch))
            {
                DgnPerson.Speak("hello");
                watch.Start();
                AssertOneCompletionAfterTheTimeOut(completions);
            }
        }

        [Fact]
        public void NewUtteranceHoldsCompletionOff()
        {
            List<long> completions = new List<long>();
            Stopwatch watch = new Stopwatch();
            using (UtteranceMonitor monitor = CreateMonitor(completions, watch))
            {
                DgnPerson.Speak("hello");
                // The second utterance comes halfway, at 100 ms; since the watch starts after it,
                // a stamp of at least 180 ms shows the wait restarted instead of ending 200 ms
                // after the first.
                Thread.Sleep(TimeOut / 2);
                DgnPerson.Speak("again");
                watch.Start();
                AssertOneCompletionAfterTheTimeOut(completions);
            }
        }

        [Fact]
        public void DismissCancelsThePendingCompletion()
        {
            List<long> completions = new List<long>();
            Stopwatch watch = new Stopwatch();
            using (UtteranceMonitor monitor = CreateMonitor(completions, watch))
            {
                DgnPerson.Speak("hello");
                // Dismissed straight after the utterance, so no completion may arrive during the
                // 400 ms that follow.
                monitor.Dismiss();
                Thread.Sleep(TimeOut * 2);

                Assert.Empty(completions);
            }
        }
    }
}
