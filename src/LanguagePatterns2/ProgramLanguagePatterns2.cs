/*
 * Declares, in the LanguagePatterns2 namespace, the same seven value sets as LanguagePatterns,
 * with matching names and member order, so their underlying numbers agree.
 */
using System.Xml.Serialization;

using System.Security.Cryptography;


namespace LanguagePatterns2
{
    /// <summary>
    /// These are separate types from the LanguagePatterns ones, so passing a value between
    /// namespaces needs a cast through its number.
    /// </summary>
    public enum SuffixFirstSylableState { SingleConsonant, notApplicable };
    public enum ConnectionRule { CheckVowelinEntireLastSylable, CheckForVowelinFinalPositionOnly ,notApplicable};
    /// <summary>
    /// notApplicable is value 6 here.
    /// </summary>
    public enum VerbTense { Simple_Present, Simple_Past, Future_Definite, Future_Probable, Imparative, Propositive, notApplicable };
    public enum SpeechLevel { Formal_High, Formal, Standard_High, Standard, Casual, Low_Casual, notApplicable };
    public enum PartOfSpeech { verb,verbTense }
    public enum VowelType { BrightVowel, DarkVowel, NeutralVowel, Consonant, AllVowelTypes };
    public enum RegExPatterns { BasicWordPattern, WordPattern2};
}
