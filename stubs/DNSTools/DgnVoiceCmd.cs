// Stand-in for the DNS engine's COM library (DNSTools): the voice command object's interface.
namespace DNSTools
{
    public interface DgnVoiceCmd
    {
        event DgnActionCompleteEventHandler ActionComplete;
        event DgnCommandRecognizeEventHandler CommandRecognize;
    }
}
