/*
 * Identifies dictation audio sources, covering microphones, recorders, telephony and wave files,
 * by number; values run from 0 to 0x13 without repeats.
 */
namespace DNSTools
{
    using System.Runtime.InteropServices;

    [TypeIdentifier("5c486340-2f92-11d1-a47c-00a024a3a678", "DNSTools.DgnDictationSourceConstants")]
    public enum DgnDictationSourceConstants
    {
        dgndictsrcMicrophoneBluetooth = 0x11,
        dgndictsrcMicrophoneFarField = 10,
        dgndictsrcMicrophoneFarFieldAndrea = 15,
        dgndictsrcMicrophoneFarFieldLineIn = 13,
        dgndictsrcMicrophoneFarFieldUsb = 14,
        dgndictsrcMicrophoneLineIn = 1,
        /// <summary>
        /// dgndictsrcMicrophoneMicIn is 0 and so is the default. No member has the value 3 or 9;
        /// casting those integers still works, but Enum.IsDefined reports false for them.
        /// </summary>
        dgndictsrcMicrophoneMicIn = 0,
        dgndictsrcMicrophonePowerMicI = 0x13,
        dgndictsrcMicrophonePowerMicII = 0x12,
        dgndictsrcMicrophoneUsb = 2,
        dgndictsrcRecorderGeneric = 4,
        dgndictsrcRecorderIpaq = 12,
        dgndictsrcRecorderOlympus = 6,
        dgndictsrcRecorderPanasonicRr = 11,
        dgndictsrcRecorderSony = 5,
        dgndictsrcRecorderSonyCX = 7,
        dgndictsrcTelephony = 0x10,
        dgndictsrcWaveFiles = 8
    }
}
