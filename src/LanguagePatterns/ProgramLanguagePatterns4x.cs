/*
 * Declares value sets for verb tense, speech level and vowel type in the LanguagePatterns
 * namespace.
 */
using System.Xml.Serialization;

using System.Security.Cryptography;



namespace LanguagePatterns
{
    public enum VerbTense { Simple_Present, Simple_Past, Future_Definite, Future_Probable, Imparative, Propositive,notApplicable};
    public enum SpeechLevel { Formal_High, Formal , Standard_High, Standard , Casual, Low_Casual,notApplicable };
    /// <summary>
    /// Consonant sits among the vowel kinds as value 3, before AllVowelTypes.
    /// </summary>
    public enum VowelType { BrightVowel, DarkVowel,NeutralVowel,Consonant,AllVowelTypes};
}
