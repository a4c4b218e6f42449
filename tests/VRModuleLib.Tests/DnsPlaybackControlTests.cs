using System.Diagnostics;
using VRModuleLib.Dictation;
using Xunit;

namespace VRModuleLib.Tests
{
    /// <summary>
    /// Tests of the Engine collection share the one engine, and xUnit runs them one at a time
    /// rather than in parallel.
    /// </summary>
    [Collection("Engine")]
    public class DnsPlaybackControlTests
    {
        /// <summary>
        /// Thirteen characters in three words; the rewind spans expected below are its word
        /// positions: one at 0, two at 4, three at 8.
        /// </summary>
        private const string Text = "one two three";

        [Fact]
        public void PlaybackReportsSpansInOrderThenStopsOnce()
        {
            EngineCollection.IdleEngine();
            using (DnsPlaybackControl control = new DnsPlaybackControl())
            {
                PlaybackRecorder recorder = new PlaybackRecorder(control);

                // The engine begins on its own thread; the call does not sit out the player's
                // 3-second wait for that.
                Stopwatch watch = Stopwatch.StartNew();
                Assert.Equal(ResultCode.Success, control.Playback(0, Text.Length));
                Assert.True(watch.ElapsedMilliseconds < 1000);
                Assert.True(recorder.WaitStopped());
                // Gives a second stop time to arrive, so that Stopped equal to 1 shows the
                // playback stopped only once.
                Thread.Sleep(200);

                Assert.Equal(1, recorder.Started);
                Assert.Equal(1, recorder.Stopped);
                var spans = recorder.Spans;
                Assert.True(spans.Length > 1);
                Assert.Equal(0, spans[0].Start);
                // Each span lies inside the text, holds at least one character and starts no
                // earlier than the end of the one before, so the spans neither overlap nor go
                // backwards.
                for (int i = 0; i < spans.Length; i++)
                {
                    Assert.True(spans[i].Count > 0 && spans[i].Start + spans[i].Count <= Text.Length);
                    Assert.True(i == 0 || spans[i].Start >= spans[i - 1].Start + spans[i - 1].Count);
                }
            }
        }

        [Fact]
        public void PlaybackAgainWhilePlayingStops()
        {
            EngineCollection.IdleEngine();
            using (DnsPlaybackControl control = new DnsPlaybackControl())
            {
                PlaybackRecorder recorder = new PlaybackRecorder(control);
                control.Playback(0, Text.Length);
                Assert.True(EngineCollection.WaitUntil(() => recorder.Spans.Length > 0));

                // The second call stops the running playback before it returns, rather than
                // starting another one.
                control.Playback(0, Text.Length);
                Assert.Equal(1, recorder.Stopped);
                // The stopped playback's own end never comes.
                Thread.Sleep(Text.Length * 30 + 200);
                // With 13 characters, the sleep above lasts 13 * 30 + 200 = 590 ms, and the count
                // must still be 1 after it.
                Assert.Equal(1, recorder.Stopped);
            }
        }

        [Fact]
        public void SwitchingFromFastForwardToPlaybackIsOnePlayback()
        {
            EngineCollection.IdleEngine();
            using (DnsPlaybackControl control = new DnsPlaybackControl())
            {
                PlaybackRecorder recorder = new PlaybackRecorder(control);
                // The longer text gives the fast-forward more to cover, so it is still running
                // when Playback switches to it.
                string strText = Text + " four five six seven eight nine ten";
                control.FastForward(0, strText.Length);
                Assert.True(EngineCollection.WaitUntil(() => recorder.Spans.Length > 0));

                control.Playback(0, Text.Length);
                // Switching modes raises neither a start nor a stop; the only stop comes when the
                // playback ends.
                Assert.Equal(0, recorder.Started);
                Assert.Equal(0, recorder.Stopped);
                Assert.True(recorder.WaitStopped());
                Assert.Equal(1, recorder.Stopped);
            }
        }

        [Fact]
        public void RewindReportsEachWordBeforeTheStartThenStops()
        {
            EngineCollection.IdleEngine();
            using (DnsPlaybackControl control = new DnsPlaybackControl())
            {
                PlaybackRecorder recorder = new PlaybackRecorder(control);
                control.TextBuffer = Text;

                control.Rewind(Text.Length, 1);
                Assert.True(recorder.WaitStopped());
                // Rewinding from the end reports the words backwards: three (8, 5), two (4, 3) and
                // one (0, 3), and then it stops.
                Assert.Equal(new[] { (8, 5), (4, 3), (0, 3) }, recorder.Spans);
                // The control leaves its rewind mode just after it raises PlaybackStopped.
                Thread.Sleep(100);

                // Position 7 is the space after "two", so the walk begins with two, the last word
                // that ends at or before it; the new spans follow the earlier three.
                control.Rewind(7, 1);
                Assert.True(recorder.WaitStopped());
                Assert.Equal(new[] { (8, 5), (4, 3), (0, 3), (4, 3), (0, 3) }, recorder.Spans);
                Assert.Equal(2, recorder.Stopped);
            }
        }

        [Fact]
        public void RewindAgainMidWalkStopsIt()
        {
            EngineCollection.IdleEngine();
            using (DnsPlaybackControl control = new DnsPlaybackControl())
            {
                PlaybackRecorder recorder = new PlaybackRecorder(control);
                control.TextBuffer = Text;
                control.Rewind(Text.Length, 1);
                Assert.True(EngineCollection.WaitUntil(() => recorder.Spans.Length > 0));

                // A second Rewind while the first is still walking stops it rather than starting a
                // new walk.
                control.Rewind(Text.Length, 1);
                int nSpans = recorder.Spans.Length;
                // Three word intervals leave time for further spans to arrive if the walk had gone
                // on; the span count must not change.
                Thread.Sleep(TextSelectionControl.WordInterval * 3);
                Assert.Equal(1, recorder.Stopped);
                Assert.Equal(nSpans, recorder.Spans.Length);
            }
        }

        [Fact]
        public void RewindOverAnEmptyBufferOnlyStops()
        {
            EngineCollection.IdleEngine();
            using (DnsPlaybackControl control = new DnsPlaybackControl())
            {
                PlaybackRecorder recorder = new PlaybackRecorder(control);
                control.TextBuffer = "";

                // With no words to walk over, the rewind from 5, past the end of the empty buffer,
                // raises only the stop.
                control.Rewind(5, 1);
                Assert.True(recorder.WaitStopped());
                Assert.Empty(recorder.Spans);
            }
        }
    }
}
