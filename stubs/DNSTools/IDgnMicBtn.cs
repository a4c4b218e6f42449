// Stand-in for the DNS engine's COM library (DNSTools): the microphone button's state.
namespace DNSTools
{
    public interface IDgnMicBtn
    {
        DgnMicStateConstants MicState { get; set; }
    }
}
