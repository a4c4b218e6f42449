// Stand-in for the recording mixer library (MuteMicCSharp), in memory: the newer systems' way to
// mute the microphone, over the same recording lines. SystemMicImpl takes it only on Windows NT 6
// and later.
using System.Collections.Generic;

namespace MuteMicCSharp
{
    public class VistaMicrophone
    {
        private readonly List<MixerLine> _lines = new List<MixerLine>();
        private readonly List<int> _volumes = new List<int>();

        /// <summary>
        /// Takes the lines of every recording device.
        /// </summary>
        public void Initialize()
        {
            Mixers mxMixers = new Mixers();
            foreach (MixerDetail device in mxMixers.Recording.Devices)
            {
                mxMixers.Recording.DeviceId = device.DeviceId;
                _lines.AddRange(mxMixers.Recording.UserLines);
            }
        }

        /// <summary>
        /// Saves each line's volume and sets it to zero.
        /// </summary>
        public void StoreMicVolume()
        {
            _volumes.Clear();
            foreach (MixerLine line in _lines)
            {
                _volumes.Add(line.Volume);
                line.Volume = 0;
            }
        }

        /// <summary>
        /// Writes the saved volumes back.
        /// </summary>
        public void RestoreMicVolume()
        {
            for (int i = 0; i < _volumes.Count; i++)
                _lines[i].Volume = _volumes[i];
        }

        public void Dispose()
        {
            _lines.Clear();
            _volumes.Clear();
        }
    }
}
