/*
 * Gives microphone states as ordinals 0 to 5; dgnmicDisabled is 0 and therefore the default value.
 */
namespace DNSTools
{
    using System.Runtime.InteropServices;

    [TypeIdentifier("5c486340-2f92-11d1-a47c-00a024a3a678", "DNSTools.DgnMicStateConstants")]
    public enum DgnMicStateConstants
    {
        dgnmicDisabled = 0,
        dgnmicOff = 1,
        dgnmicOn = 2,
        dgnmicPause = 4,
        dgnmicResume = 5,
        dgnmicSleeping = 3
    }
}
