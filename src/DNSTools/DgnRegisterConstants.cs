/*
 * dgnregNone is 0 and the other three members are distinct powers of two, but the enum has no
 * Flags attribute.
 */
namespace DNSTools
{
    using System.Runtime.InteropServices;

    [TypeIdentifier("5c486340-2f92-11d1-a47c-00a024a3a678", "DNSTools.DgnRegisterConstants")]
    public enum DgnRegisterConstants
    {
        dgnregAltListSeparator = 2,
        dgnregGlobalCM = 1,
        dgnregNone = 0,
        dgnregNoTrayMic = 4
    }
}
