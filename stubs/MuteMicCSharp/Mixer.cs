// Stand-in for the recording mixer library (MuteMicCSharp), in memory: the recording devices and
// their lines, shared by every Mixers object in the process. It starts with one device that holds
// two lines at non-zero volumes.
using System.Collections.Generic;

namespace MuteMicCSharp
{
    public class Mixer
    {
        private static readonly List<MixerDetail> _devices = new List<MixerDetail>();
        private static readonly List<MixerLine> _lines = new List<MixerLine>();

        private int _nDeviceId;

        static Mixer()
        {
            Mixer device = new Mixer();
            _devices.Add(new MixerDetail(device.DeviceId));
            _lines.Add(new MixerLine(device, "Microphone", 52000));
            _lines.Add(new MixerLine(device, "Line In", 26000));
        }

        public List<MixerDetail> Devices
        {
            get { return _devices; }
        }

        /// <summary>
        /// Selects the device whose lines UserLines gives.
        /// </summary>
        public int DeviceId
        {
            get { return _nDeviceId; }
            set { _nDeviceId = value; }
        }

        public MixerLines UserLines
        {
            get { return new MixerLines(_lines.FindAll(line => line.Mixer.DeviceId == _nDeviceId)); }
        }
    }
}
