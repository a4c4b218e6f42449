/*
 * Names language codes as fixed integers. The values are sparse and unordered, so compare members
 * by name rather than by numeric range.
 */
namespace DNSTools
{
    using System.Runtime.InteropServices;

    [TypeIdentifier("5c486340-2f92-11d1-a47c-00a024a3a678", "DNSTools.DgnLanguageConstants")]
    public enum DgnLanguageConstants
    {
        /// <summary>
        /// No two members share a value and none is 0, so an unset field of this type matches no
        /// language.
        /// </summary>
        dgnlangAustralianEnglish = 0xc09,
        dgnlangCastilianSpanish = 0xf00a,
        dgnlangDutch = 0x413,
        dgnlangEnglish = 9,
        dgnlangFrench = 0x40c,
        dgnlangGerman = 0x407,
        dgnlangIndianEnglish = 0xf009,
        dgnlangItalian = 0x410,
        dgnlangJapanese = 0x411,
        dgnlangLatinAmericanSpanish = 0xf40a,
        dgnlangPortuguese = 0x416,
        dgnlangSingaporeanEnglish = 0xf409,
        dgnlangSpanish = 0x40a,
        dgnlangUKEnglish = 0x809,
        dgnlangUSEnglish = 0x409
    }
}
