/*
 * Classifies Korean vowel letters as bright, dark or neutral from a fixed table of jamo strings.
 * The two Determine methods take a letter from the word through KoreanParser and look it up. Any
 * letter missing from the table, including the empty string, maps to VowelType.Consonant.
 * KoreanVerb.Conjugate uses the result to choose a suffix.
 */
using System;
using System.Collections.Generic;

namespace LanguagePatterns
{
    public class KoreanVowels
    {
        public System.Collections.Generic.Dictionary<string, VowelType> m_VowelTypeDictionary;

        public KoreanVowels()
        {
            Initialize();
        }
        /// <summary>
        /// Initialize builds a new dictionary each call. Dictionary.Add throws on a repeated key,
        /// so each jamo may appear only once below.
        /// </summary>
        public void Initialize()
        {
             m_VowelTypeDictionary  =new System.Collections.Generic.Dictionary<string,VowelType>();

             // Bright group: ㅏ ㅑ ㅗ ㅛ ㅘ.
             m_VowelTypeDictionary.Add("ㅏ", VowelType.BrightVowel);
             m_VowelTypeDictionary.Add("ㅑ", VowelType.BrightVowel);
             m_VowelTypeDictionary.Add("ㅗ", VowelType.BrightVowel);
             m_VowelTypeDictionary.Add("ㅛ", VowelType.BrightVowel);
             m_VowelTypeDictionary.Add("ㅘ", VowelType.BrightVowel);

             // Dark group, which also holds ㅐ ㅔ and the other compound vowels not listed as
             // bright.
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



             // ㅡ and ㅣ are the only neutral entries.
             m_VowelTypeDictionary.Add("ㅡ", VowelType.NeutralVowel);
             m_VowelTypeDictionary.Add("ㅣ", VowelType.NeutralVowel);

        }

        /// <summary>
        /// Looks only at the final letter. If that letter is not in the table, such as a final
        /// consonant, the answer is Consonant rather than the syllable's vowel.
        /// </summary>
        public VowelType DetermineEndingVowelType(string word)
        {
            KoreanParser parser=new KoreanParser();

            string letter= parser.GetLastLetter(word);
            // Consonant is the default, returned for any key the table lacks.
            VowelType m_VowelType = VowelType.Consonant;
            string key = letter.ToLower().Trim();
            if (m_VowelTypeDictionary.ContainsKey(key) == true)
            {
                 m_VowelType = m_VowelTypeDictionary[key];
            }

            return m_VowelType;
        }

       
        public VowelType DetermineLastSylablesVowel(string word)
        {
            KoreanParser parser = new KoreanParser();

            // Takes the last vowel anywhere in the word, so a trailing consonant does not hide it.
            // If the parser finds no vowel, the key is "" and the result is Consonant.
            string letter = parser.GetVowelFromLastSylable(word);
            VowelType m_VowelType = VowelType.Consonant;
            string key = letter.ToLower().Trim();
            if (m_VowelTypeDictionary.ContainsKey(key) == true)
            {
                m_VowelType = m_VowelTypeDictionary[key];
            }

            return m_VowelType;
        }

    }
}
