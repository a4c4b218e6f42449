// Stand-in for the recording mixer library (MuteMicCSharp), in memory: the machine's mixers.
namespace MuteMicCSharp
{
    public class Mixers
    {
        private Mixer _mxRecording = new Mixer();

        /// <summary>
        /// The recording devices, with the first one selected.
        /// </summary>
        public Mixer Recording
        {
            get { return _mxRecording; }
        }
    }
}
