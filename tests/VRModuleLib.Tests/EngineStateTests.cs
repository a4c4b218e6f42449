/*
 * Exercises EngineState on its own, without the engine: which moves ChangeState accepts or
 * refuses, how RevertState swaps current and previous state, that only one initiated change can be
 * pending at a time, that Disable makes calls report success without moving, and that
 * DisableNotifications silences OnStateChange. Each test builds a fresh EngineState, which starts
 * in Idle, so the tests share no state.
 */
using VRModuleLib.Dictation;
using Xunit;

namespace VRModuleLib.Tests
{
    public class EngineStateTests
    {
        [Fact]
        public void ForbiddenMoveIsRefusedAndRevertSwapsStates()
        {
            EngineState state = new EngineState();
            Assert.True(state.ChangeState(EngineStateConstants.PlaybackRunning));

            // From PlaybackRunning both a move to RecognitionPending and a move to the state
            // already held are refused, and neither refusal touches State or PreviousState.
            Assert.False(state.ChangeState(EngineStateConstants.RecognitionPending));
            Assert.False(state.ChangeState(EngineStateConstants.PlaybackRunning));
            Assert.Equal(EngineStateConstants.PlaybackRunning, state.State);
            Assert.Equal(EngineStateConstants.Idle, state.PreviousState);

            // RevertState swaps the two values instead of only stepping back, so calling it twice
            // would return to PlaybackRunning.
            state.RevertState();
            Assert.Equal(EngineStateConstants.Idle, state.State);
            Assert.Equal(EngineStateConstants.PlaybackRunning, state.PreviousState);
        }

        [Fact]
        public void OnlyOneChangeIsPendingUntilMadeOrDismissed()
        {
            EngineState state = new EngineState();
            // With nothing pending there is nothing to dismiss, and initiating a change to Idle,
            // the current state, is refused.
            Assert.False(state.DismissStateChange());
            Assert.False(state.InitiateStateChange(EngineStateConstants.Idle));

            Assert.True(state.InitiateStateChange(EngineStateConstants.RecognitionRunning));
            // While one change is pending a second initiation is refused, and initiating alone
            // leaves State at Idle.
            Assert.False(state.InitiateStateChange(EngineStateConstants.PlaybackRunning));
            Assert.Equal(EngineStateConstants.Idle, state.State);

            // Making the change clears the pending one, so a new initiation is accepted;
            // dismissing clears it too, allowing the next initiation.
            Assert.True(state.ChangeState(EngineStateConstants.RecognitionRunning));
            Assert.True(state.InitiateStateChange(EngineStateConstants.RecognitionPending));
            Assert.True(state.DismissStateChange());
            Assert.True(state.InitiateStateChange(EngineStateConstants.Idle));
        }

        [Fact]
        public void IdleAndPendingRecognitionReachEachOther()
        {
            EngineState state = new EngineState();

            Assert.True(state.ChangeState(EngineStateConstants.RecognitionPending));
            Assert.True(state.ChangeState(EngineStateConstants.Idle));
        }

        [Fact]
        public void DisabledStateAnswersTrueAndMovesNothing()
        {
            EngineState state = new EngineState();
            state.Disable = true;

            // With Disable set every call answers true, yet State stays Idle, so a true result
            // does not prove a move.
            Assert.True(state.ChangeState(EngineStateConstants.RecognitionPending));
            Assert.True(state.InitiateStateChange(EngineStateConstants.RecognitionPending));
            Assert.True(state.ForceChangeState(EngineStateConstants.PlaybackRunning));
            Assert.Equal(EngineStateConstants.Idle, state.State);
        }

        [Fact]
        public void NotificationCarriesOldAndNewStateUnlessDisabled()
        {
            EngineState state = new EngineState();
            List<(EngineStateConstants, EngineStateConstants)> changes = new List<(EngineStateConstants, EngineStateConstants)>();
            state.OnStateChange += (sender, e) => changes.Add((e.OldState, e.NewState));

            state.ChangeState(EngineStateConstants.RecognitionRunning);
            state.DisableNotifications = true;
            // The change still happens, as State shows below, but no event is raised, so only the
            // first change is recorded.
            state.ChangeState(EngineStateConstants.Idle);

            Assert.Equal(new[] { (EngineStateConstants.Idle, EngineStateConstants.RecognitionRunning) }, changes);
            Assert.Equal(EngineStateConstants.Idle, state.State);
        }
    }
}
