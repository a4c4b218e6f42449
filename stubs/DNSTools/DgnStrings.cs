// Stand-in for the DNS engine's COM library (DNSTools): a list of strings, the words a voice
// command's lists matched. The library receives it and reads nothing from it.
namespace DNSTools
{
    public interface DgnStrings
    {
    }
}
