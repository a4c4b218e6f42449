// Stand-in for the recording mixer library (MuteMicCSharp), in memory: one line of a recording
// device, with its name and volume.
namespace MuteMicCSharp
{
    public class MixerLine
    {
        private Mixer _mxMixer;
        private string _strName;
        private int _nVolume;

        public MixerLine(Mixer mxMixer, string strName, int nVolume)
        {
            _mxMixer = mxMixer;
            _strName = strName;
            _nVolume = nVolume;
        }

        /// <summary>
        /// The device the line belongs to.
        /// </summary>
        public Mixer Mixer
        {
            get { return _mxMixer; }
        }

        public string Name
        {
            get { return _strName; }
        }

        public int Volume
        {
            get { return _nVolume; }
            set { _nVolume = value; }
        }
    }
}
