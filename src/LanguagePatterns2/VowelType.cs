/*
 * Describes verb conjugation rules and classifies Korean vowels. A KoreanVerbConjugation maps
 * vowel-type names to suffix units, so a conjugator can pick the ending that matches a stem's
 * vowel. KoreanVowels holds a fixed table of vowel letters grouped as bright, dark or neutral. It
 * reads a word's last letter or last vowel through KoreanParser to report its type, falling back
 * to Consonant.
 */
using System;
using System.Collections.Generic;


namespace LanguagePatterns2
{
    public class KoreanVerbConjugation
    {
        public SpeechLevel m_SpeechLevel;
        public VerbTense m_VerbTense;
        public string VisualRule;
        /// <summary>
        /// Keyed by the VowelType name from GenerateKey, so there is at most one suffix per vowel
        /// type.
        /// </summary>
        public Dictionary<string, VerbConjugationUnit> m_rule;
        public ConnectionRule m_ConnectionRule;


        public KoreanVerbConjugation()
        {
            m_SpeechLevel = SpeechLevel.notApplicable;
            m_VerbTense = VerbTense.notApplicable;
            VisualRule = "";
            m_rule = new Dictionary<string, VerbConjugationUnit>();
            m_ConnectionRule = ConnectionRule.notApplicable;
        }
        public string GenerateKey(VowelType m_ConnectorType)
        {
            string key = "";
            key = m_ConnectorType.ToString();
            return key;
        }

        /// <summary>
        /// Returns false and keeps the existing suffix when a rule for that vowel type is already
        /// present, so the first rule added wins.
        /// </summary>
        public bool SetNewRule(VowelType m_ConnectorType, string suffix, SuffixFirstSylableState m_SuffixFirstSylableState)
        {
            bool success = false;
            string key = GenerateKey(m_ConnectorType);
            if (m_rule.ContainsKey(key) == false)
            {
                VerbConjugationUnit newUnit = new VerbConjugationUnit();
                newUnit.m_Suffix = suffix;
                newUnit.m_SuffixFirstSylableState = m_SuffixFirstSylableState;
                m_rule.Add(key, newUnit);
                success = true;
            }
            return success;
        }

        /// <summary>
        /// Returns a copy, or an empty unit with notApplicable state when no rule exists, so
        /// callers never receive null or alter the stored rule.
        /// </summary>
        public VerbConjugationUnit GetSuffix(VowelType m_ConnectorType)
        {
            VerbConjugationUnit rval = new VerbConjugationUnit();
            string key = GenerateKey(m_ConnectorType);
            if (m_rule.ContainsKey(key))
            {
                rval = m_rule[key].Clone();
            }
            return rval;
        }
       
    }

    /// <summary>
    /// Pairs a suffix with the state of its first syllable; Clone copies both fields.
    /// </summary>
    public class VerbConjugationUnit
    {
        public string m_Suffix;
        public SuffixFirstSylableState m_SuffixFirstSylableState;

        public VerbConjugationUnit()
        {
            m_Suffix = ""; 
            m_SuffixFirstSylableState = SuffixFirstSylableState.notApplicable;
        }

        public VerbConjugationUnit Clone()
        {
            VerbConjugationUnit newUnit = new VerbConjugationUnit();
            newUnit.m_SuffixFirstSylableState = m_SuffixFirstSylableState;
            newUnit.m_Suffix = m_Suffix;
            return newUnit;
        }
    }


    public class KoreanVowels
    {
        public Dictionary<string, VowelType> m_VowelTypeDictionary;
        public KoreanVowels()
        {
            Initialize();
        }

        /// <summary>
        /// Replaces the table each time it runs; any letter not listed here, including every
        /// consonant, is reported as Consonant by the lookups below.
        /// </summary>
        public void Initialize()
        {
            m_VowelTypeDictionary = new Dictionary<string, VowelType>();
            m_VowelTypeDictionary.Add("ㅏ", VowelType.BrightVowel);
            m_VowelTypeDictionary.Add("ㅑ", VowelType.BrightVowel);
            m_VowelTypeDictionary.Add("ㅗ", VowelType.BrightVowel);
            m_VowelTypeDictionary.Add("ㅛ", VowelType.BrightVowel);
            m_VowelTypeDictionary.Add("ㅘ", VowelType.BrightVowel);

            m_VowelTypeDictionary.Add("ㅓ", VowelType.DarkVowel);
            m_VowelTypeDictionary.Add("ㅕ", VowelType.DarkVowel);
            m_VowelTypeDictionary.Add("ㅜ", VowelType.DarkVowel);
            m_VowelTypeDictionary.Add("ㅠ", VowelType.DarkVowel);
            m_VowelTypeDictionary.Add("ㅝ", VowelType.DarkVowel);
            m_VowelTypeDictionary.Add("ㅐ", VowelType.DarkVowel);
            m_VowelTypeDictionary.Add("ㅒ", VowelType.DarkVowel);
            m_VowelTypeDictionary.Add("ㅔ", VowelType.DarkVowel);
            m_VowelTypeDictionary.Add("ㅖ", VowelType.DarkVowel);
            m_VowelTypeDictionary.Add("ㅙ", VowelType.DarkVowel);
            m_VowelTypeDictionary.Add("ㅚ", VowelType.DarkVowel);
            m_VowelTypeDictionary.Add("ㅞ", VowelType.DarkVowel);
            m_VowelTypeDictionary.Add("ㅟ", VowelType.DarkVowel);
            m_VowelTypeDictionary.Add("ㅢ", VowelType.DarkVowel);

            m_VowelTypeDictionary.Add("ㅡ", VowelType.NeutralVowel);
            m_VowelTypeDictionary.Add("ㅣ", VowelType.NeutralVowel);
        }
        /// <summary>
        /// Looks only at the single final letter: a word ending in a consonant letter yields
        /// Consonant even when its last syllable holds a vowel.
        /// </summary>
        public VowelType DetermineEndingVowelType(string word)
        {
            KoreanParser p = new KoreanParser();
            string lastLetter = p.GetLastLetter(word);
            VowelType rval = VowelType.Consonant;
            string ll = lastLetter.ToLower().Trim();

            if (m_VowelTypeDictionary.ContainsKey(ll))
            {
                rval = m_VowelTypeDictionary[ll];
            }
            return rval;
        }

        /// <summary>
        /// Goes through GetVowelFromLastSylable, which keeps the last vowel letter found anywhere
        /// in the word, and gives Consonant if the word has no vowel or an unlisted one.
        /// </summary>
        public VowelType DetermineLastSylablesVowel(string word)
        {
            KoreanParser p = new KoreanParser();
            string vowel = p.GetVowelFromLastSylable(word);
            VowelType rval = VowelType.Consonant;
            string v = vowel.ToLower().Trim();
            if (m_VowelTypeDictionary.ContainsKey(v))
            {
                rval = m_VowelTypeDictionary[v];
            }
            return rval;
        }
    }

}
