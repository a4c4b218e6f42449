// Stand-in for the DNS engine's COM library (DNSTools): the microphone button's event.
namespace DNSTools
{
    public interface _DDgnMicBtnEvents_Event
    {
        /// <summary>
        /// Raised with the new state, a DgnMicStateConstants value.
        /// </summary>
        event DgnMicStateEventHandler MicState;
    }
}
