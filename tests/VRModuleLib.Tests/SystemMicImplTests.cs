/*
 * Checks SystemMicImpl's Mute against the recording mixer's user lines: muting stores each line's
 * volume and sets it to 0, and unmuting writes the stored levels back. Mixer levels are shared by
 * the process, so the test runs in the Engine collection and disposes the mic at the end.
 */
using MuteMicCSharp;
using VRModuleLib.Dictation;
using Xunit;

namespace VRModuleLib.Tests
{
    [Collection("Engine")]
    public class SystemMicImplTests
    {
        private static int[] Volumes()
        {
            return new Mixers().Recording.UserLines.Select(line => line.Volume).ToArray();
        }

        [Fact]
        public void MuteZeroesEveryRecordingLineAndUnmuteRestoresIt()
        {
            MixerLines lines = new Mixers().Recording.UserLines;
            // Needs at least two user lines; the distinct levels show each line is restored to its
            // own value.
            lines[0].Volume = 40000;
            lines[1].Volume = 30000;
            using (SystemMicImpl mic = new SystemMicImpl())
            {
                mic.Mute = false;
                Assert.Equal(new[] { 40000, 30000 }, Volumes());

                mic.Mute = true;
                Assert.Equal(new[] { 0, 0 }, Volumes());

                // Muting again keeps the levels saved by the first mute.
                mic.Mute = true;
                mic.Mute = false;
                Assert.Equal(new[] { 40000, 30000 }, Volumes());
            }
        }
    }
}
