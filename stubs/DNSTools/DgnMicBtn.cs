// Stand-in for the DNS engine's COM library (DNSTools): the microphone button object's interface.
namespace DNSTools
{
    public interface DgnMicBtn : IDgnMicBtn, _DDgnMicBtnEvents_Event
    {
    }
}
