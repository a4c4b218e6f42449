/*
 * Gives recognition modes as ordinals 0 to 5 without gaps; dgnrecmodeNormal is 0, so an unset
 * field reads as normal mode.
 */
namespace DNSTools
{
    using System.Runtime.InteropServices;

    [TypeIdentifier("5c486340-2f92-11d1-a47c-00a024a3a678", "DNSTools.DgnRecognitionModeConstants")]
    public enum DgnRecognitionModeConstants
    {
        dgnrecmodeCommand = 2,
        dgnrecmodeDictation = 1,
        dgnrecmodeLetters = 4,
        dgnrecmodeMouseMotion = 5,
        dgnrecmodeNormal = 0,
        dgnrecmodeNumbers = 3
    }
}
