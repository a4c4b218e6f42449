using DNSTools;
using VRModuleLib.Dictation;
using Xunit;

namespace VRModuleLib.Tests
{
    [Collection("Engine")]
    public class DragonPlaybackControlExTests
    {
        /// <summary>
        /// Four words: one at 0, two at 4, three at 8, and four at 14 with 4 characters, which is
        /// the span the rewind test waits for.
        /// </summary>
        private const string Text = "one two three four";

        [Fact]
        public void PlaybackFromIdleStopsWhileStillPlayingForTheCallerToFinish()
        {
            IEngineHybrid engine = EngineCollection.IdleEngine();
            using (DragonPlaybackControlEx control = new DragonPlaybackControlEx())
            {
                PlaybackRecorder recorder = new PlaybackRecorder(control);
                EngineStateConstants eStateAtStop = EngineStateConstants.Idle;
                // Records the state at the moment of the stop and only then returns the engine to
                // Idle, as a caller finishing the playback would.
                recorder.OnStopped = () =>
                {
                    eStateAtStop = engine.State;
                    engine.ChangeState(EngineStateConstants.Idle);
                };
                control.TextBuffer = Text;

                control.Playback(0, Text.Length);
                // Playback from Idle moves the engine to PlaybackRunning before the call returns.
                Assert.Equal(EngineStateConstants.PlaybackRunning, engine.State);
                Assert.True(recorder.WaitStopped());

                Assert.Equal(1, recorder.Started);
                Assert.NotEmpty(recorder.Spans);
                Assert.Equal(EngineStateConstants.PlaybackRunning, eStateAtStop);
                Assert.Equal(EngineStateConstants.Idle, engine.State);
            }
        }

        [Fact]
        public void FastForwardPlaybackAndRewindMoveTheEngineState()
        {
            IEngineHybrid engine = EngineCollection.IdleEngine();
            using (DragonPlaybackControlEx control = new DragonPlaybackControlEx())
            {
                PlaybackRecorder recorder = new PlaybackRecorder(control);
                recorder.OnStopped = () => engine.ChangeState(EngineStateConstants.Idle);
                control.TextBuffer = Text;

                control.FastForward(0, Text.Length);
                Assert.Equal(EngineStateConstants.PlaybackFastForward, engine.State);
                control.Playback(0, Text.Length);
                Assert.Equal(EngineStateConstants.PlaybackRunning, engine.State);
                control.Rewind(Text.Length, 1);
                Assert.Equal(EngineStateConstants.PlaybackFastRewind, engine.State);
                // The span (14, 4), the word four, shows that the rewind is walking over the text.
                Assert.True(EngineCollection.WaitUntil(() => recorder.Spans.Contains((14, 4))));

                control.Stop();
                // Stop raises the stop once, and the recorder's handler then sets Idle.
                Assert.Equal(1, recorder.Stopped);
                Assert.Equal(EngineStateConstants.Idle, engine.State);

                // A second rewind stops, and subscribers hear it like a stop.
                control.Rewind(Text.Length, 1);
                control.Rewind(Text.Length, 1);
                // The count reaches 2 through the second Rewind alone, because the first one only
                // started the walk.
                Assert.Equal(2, recorder.Stopped);
                Assert.Equal(EngineStateConstants.Idle, engine.State);
            }
        }

        [Fact]
        public void PlaybackAndFastForwardReportTheEngineRefusingToPlay()
        {
            IEngineHybrid engine = EngineCollection.IdleEngine();
            using (DragonPlaybackControlEx control = new DragonPlaybackControlEx())
            {
                control.TextBuffer = Text;
                // With the microphone on, the engine refuses to play, so both calls report Failed
                // and the state stays Idle.
                DgnPerson.TurnMicOn();
                try
                {
                    Assert.Equal(ResultCode.Failed, control.Playback(0, Text.Length));
                    Assert.Equal(EngineStateConstants.Idle, engine.State);
                    Assert.Equal(ResultCode.Failed, control.FastForward(0, Text.Length));
                    Assert.Equal(EngineStateConstants.Idle, engine.State);
                }
                finally
                {
                    // Runs even when an assertion fails, so the engine shared with the other tests
                    // of the Engine collection is not left busy.
                    engine.StopCurrentActivity();
                }
            }
        }

        [Fact]
        public void StopReservesIdleUntilTheCallerCompletesIt()
        {
            IEngineHybrid engine = EngineCollection.IdleEngine();
            using (DragonPlaybackControlEx control = new DragonPlaybackControlEx())
            {
                PlaybackRecorder recorder = new PlaybackRecorder(control);
                control.TextBuffer = Text;
                control.Playback(0, Text.Length);

                // Stop raises the stop but keeps the engine in PlaybackRunning, reserved for the
                // caller to move to Idle.
                control.Stop();
                Assert.Equal(1, recorder.Stopped);
                Assert.Equal(EngineStateConstants.PlaybackRunning, engine.State);

                // While that reservation is pending, a second Stop and a new Playback do nothing:
                // there is no second stop and no second start.
                control.Stop();
                control.Playback(0, Text.Length);
                Assert.Equal(1, recorder.Stopped);
                Assert.Equal(1, recorder.Started);

                // ChangeState to Idle succeeds, which completes the stop that the control
                // reserved.
                Assert.True(engine.ChangeState(EngineStateConstants.Idle));
            }
        }

        [Fact]
        public void PlaybackDuringRecognitionTurnsTheMicOffAndGoesStraightToPlayback()
        {
            IEngineHybrid engine = EngineCollection.IdleEngine();
            using (DragonPlaybackControlEx control = new DragonPlaybackControlEx())
            {
                control.TextBuffer = Text;
                // A negative start, a zero length and a negative second argument each leave the
                // engine Idle without playing.
                control.Playback(-1, 4);
                control.FastForward(0, 0);
                control.Rewind(2, -1);
                Assert.Equal(EngineStateConstants.Idle, engine.State);

                List<short> micStates = new List<short>();
                DnsMicStateChangeEventHandler handler = state => micStates.Add(state);
                DnsShared.EventHub.MicStateChange += handler;
                // Notification is switched on around this one change and call only, so micStates
                // holds just the mic changes they cause.
                DnsShared.EventHub.NotifyMicStateChange = true;
                // Puts the engine in recognition, so the Playback that follows must turn the
                // microphone off first.
                engine.ChangeState(EngineStateConstants.RecognitionRunning);
                control.Playback(0, Text.Length);
                DnsShared.EventHub.NotifyMicStateChange = false;
                DnsShared.EventHub.MicStateChange -= handler;

                // 1 is dgnmicOff.
                Assert.Equal(new short[] { 1 }, micStates);
                Assert.Equal(EngineStateConstants.PlaybackRunning, engine.State);
                control.Stop();
                engine.DismissStateChange();
                // The state before playback was recognition, not Idle.
                engine.RevertState();
                Assert.Equal(EngineStateConstants.RecognitionRunning, engine.State);
                // Leaves the shared engine Idle for the tests that follow.
                engine.ChangeState(EngineStateConstants.Idle);
            }
        }
    }
}
