/*
 * Reports whether a dialog can be shown: dgndlgstatusOK is 0, and each value from 1 to 4 names a
 * disabled or unavailable case.
 */
namespace DNSTools
{
    using System.Runtime.InteropServices;

    [TypeIdentifier("5c486340-2f92-11d1-a47c-00a024a3a678", "DNSTools.DgnDlgStatusConstants")]
    public enum DgnDlgStatusConstants
    {
        dgndlgstatusDisabledForSpeaker = 2,
        dgndlgstatusDisabledOpenedSpeaker = 4,
        dgndlgstatusNotAvailable = 1,
        dgndlgstatusNotSupported = 3,
        dgndlgstatusOK = 0
    }
}
