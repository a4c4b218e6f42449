/*
 * Maps dialog names to integer identifiers. The members are ordered by name, not by value, and mix
 * decimal and hex literals.
 */
namespace DNSTools
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// TypeIdentifier makes the runtime treat this enum as equivalent to any type that carries the
    /// same scope GUID and type name.
    /// </summary>
    [TypeIdentifier("5c486340-2f92-11d1-a47c-00a024a3a678", "DNSTools.DgnDialogConstants")]
    public enum DgnDialogConstants
    {
        /// <summary>
        /// No member is 0, so default(DgnDialogConstants) matches no dialog name.
        /// </summary>
        dgndlgAbout = 20,
        dgndlgAccuracyAssistant = 0x21,
        dgndlgAccuracyCenter = 0x20,
        dgndlgAddWord = 0x19,
        dgndlgAddWordsFromDocs = 0x1b,
        dgndlgAddWordsFromList = 0x23,
        dgndlgAudioSetupWizard = 1,
        dgndlgCommandBrowser = 0x22,
        dgndlgDictationShortcuts = 30,
        dgndlgEditCommandWizard = 11,
        dgndlgFormattingOptions = 0x37,
        dgndlgGeneralTraining = 2,
        dgndlgHelpTopics = 0x13,
        dgndlgImportDVC = 0x15,
        dgndlgManageUsers = 0x25,
        dgndlgMobileTraining = 0x11,
        dgndlgNewCommandWizard = 10,
        dgndlgOptions = 0x12,
        dgndlgPerformanceAssistant = 0x24,
        dgndlgRecognitionHistory = 0x1c,
        dgndlgRemoveDVC = 0x16,
        dgndlgRoamingUsersOptions = 0x36,
        dgndlgSpeakerNew = 6,
        dgndlgSpeakerOpen = 7,
        dgndlgSpeakerSave = 8,
        dgndlgTrainWords = 0x10,
        dgndlgTranscribe = 0x1d,
        dgndlgUpgradeWizard = 0x1a,
        dgndlgUserBackup = 0x17,
        dgndlgUserRestore = 0x18,
        dgndlgVocabularyBuilder = 3,
        dgndlgVocabularyEditor = 14,
        dgndlgVocabularyNew = 12,
        dgndlgVocabularyOpen = 13,
        /// <summary>
        /// dgndlgVocBuilder and dgndlgVocabularyBuilder share the value 3, so converting 3 back to
        /// a name with ToString or Enum.GetName may give either one.
        /// </summary>
        dgndlgVocBuilder = 3
    }
}
