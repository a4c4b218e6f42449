// Stand-in for the recording mixer library (MuteMicCSharp), in memory: one recording device.
namespace MuteMicCSharp
{
    public class MixerDetail
    {
        private int _nDeviceId;

        public MixerDetail(int nDeviceId)
        {
            _nDeviceId = nDeviceId;
        }

        public int DeviceId
        {
            get { return _nDeviceId; }
        }
    }
}
