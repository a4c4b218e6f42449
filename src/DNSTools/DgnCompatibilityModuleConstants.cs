/*
 * Lists compatibility modules as ordinals 0 to 10, each value used once; dgncompmoduleAll is 0,
 * which is also the enum's default. TypeIdentifier marks the enum for runtime type equivalence by
 * scope and name.
 */
namespace DNSTools
{
    using System.Runtime.InteropServices;

    [TypeIdentifier("5c486340-2f92-11d1-a47c-00a024a3a678", "DNSTools.DgnCompatibilityModuleConstants")]
    public enum DgnCompatibilityModuleConstants
    {
        dgncompmoduleAll = 0,
        dgncompmoduleEditControlSupport = 5,
        dgncompmoduleExcel = 1,
        dgncompmoduleInternetExplorer = 4,
        dgncompmoduleMyCommands = 8,
        dgncompmoduleNatText = 6,
        dgncompmoduleNlp = 7,
        dgncompmoduleOpenOfficeWriter = 10,
        dgncompmoduleTracking = 9,
        dgncompmoduleWord = 2,
        dgncompmoduleWordPerfect = 3
    }
}
