// Stand-in for the DNS engine's COM object DgnMicBtn, in memory: the microphone's state, raising
// MicState whenever it is set.
using System.Runtime.InteropServices;

namespace DNSTools
{
    [Guid("9A809F62-4A46-11D1-A48F-00A024A3A678")]
    public class DgnMicBtnClass : DgnMicBtn
    {
        private DgnMicStateConstants _eMicState = DgnMicStateConstants.dgnmicOff;

        public event DgnMicStateEventHandler MicState;

        public DgnMicBtnClass()
        {
            DgnPerson.MicBtn = this;
        }

        DgnMicStateConstants IDgnMicBtn.MicState
        {
            get
            {
                return _eMicState;
            }
            set
            {
                _eMicState = value;
                short nNewState = (short)value;
                if (MicState != null)
                    MicState(ref nNewState);
            }
        }
    }
}
