/*
 * Declares value sets for suffix syllable state, connection rules, part of speech and regex
 * pattern names.
 */
using System.Xml.Serialization;

using System.Security.Cryptography;



namespace LanguagePatterns
{
    public enum SuffixFirstSylableState { SingleConsonant, notApplicable };
    /// <summary>
    /// notApplicable comes last here, value 2.
    /// </summary>
    public enum ConnectionRule { CheckVowelinEntireLastSylable, CheckForVowelinFinalPositionOnly,notApplicable};
    public enum PartOfSpeech { verb,verbTense}
    public enum RegExPatterns { BasicWordPattern, WordPattern2 };
}
