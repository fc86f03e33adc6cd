/*
 * Classifies the relevant vowel of a word as bright, dark or neutral, and gives Consonant when the
 * letter it inspects is not in the table. Each instance builds its own lookup table on
 * construction. Both Determine methods hand letter extraction to a new KoreanParser and differ
 * only in which letter they look up: the final letter or the last vowel.
 */
using System;
using System.Collections.Generic;

namespace LanguagePatternsdd
{
    /// <summary>
    /// Classifies Korean vowels as bright, dark or neutral.
    /// </summary>
    public class KoreanVowels
    {
        /// <summary>
        /// Keys are single Hangul vowel letters; compound vowels are listed one by one, and ㅘ is
        /// the only compound classed as bright.
        /// </summary>
        public Dictionary<string, VowelType> m_VowelTypeDictionary;

        public KoreanVowels()
        {
            
            //Initialize Korean Vowel Contractions
            Initialize();
        }


        /// <summary>
        /// Rebuilds the table from scratch, so calling it again drops any entries added since; each
        /// letter may appear only once, because Dictionary.Add throws on a duplicate key.
        /// </summary>
        public void Initialize()
        {
            m_VowelTypeDictionary = new Dictionary<string, VowelType>();

            m_VowelTypeDictionary.Add("ㅏ",VowelType.BrightVowel);
            m_VowelTypeDictionary.Add("ㅑ",VowelType.BrightVowel);
            m_VowelTypeDictionary.Add("ㅗ",VowelType.BrightVowel);
            m_VowelTypeDictionary.Add("ㅛ",VowelType.BrightVowel);
            m_VowelTypeDictionary.Add("ㅘ",VowelType.BrightVowel);

            m_VowelTypeDictionary.Add("ㅓ",VowelType.DarkVowel);
            m_VowelTypeDictionary.Add("ㅕ",VowelType.DarkVowel);
            m_VowelTypeDictionary.Add("ㅜ",VowelType.DarkVowel);
            m_VowelTypeDictionary.Add("ㅠ",VowelType.DarkVowel);
            m_VowelTypeDictionary.Add("ㅝ",VowelType.DarkVowel);
            m_VowelTypeDictionary.Add("ㅐ",VowelType.DarkVowel);
            m_VowelTypeDictionary.Add("ㅒ",VowelType.DarkVowel);
            m_VowelTypeDictionary.Add("ㅔ",VowelType.DarkVowel);
            m_VowelTypeDictionary.Add("ㅖ",VowelType.DarkVowel);
            m_VowelTypeDictionary.Add("ㅙ",VowelType.DarkVowel);
            m_VowelTypeDictionary.Add("ㅚ",VowelType.DarkVowel);
            m_VowelTypeDictionary.Add("ㅞ",VowelType.DarkVowel);
            m_VowelTypeDictionary.Add("ㅟ",VowelType.DarkVowel);
            m_VowelTypeDictionary.Add("ㅢ",VowelType.DarkVowel);

            m_VowelTypeDictionary.Add("ㅡ",VowelType.NeutralVowel);
            m_VowelTypeDictionary.Add("ㅣ",VowelType.NeutralVowel);

        }


        /// <summary>
        /// Looks at the final letter only: a final consonant, or anything outside the table, gives
        /// Consonant, while a final ㅗ gives BrightVowel.
        /// </summary>
        public VowelType DetermineEndingVowelType(string word)
        {
            
            //find the last sylable
            KoreanParser m_parser = new KoreanParser();
            string m_LastSylable = m_parser.GetLastLetter(word);
            
            //test to see if the last sylable has a dictionary attachment
            VowelType m_connectorType = VowelType.Consonant;
            
            string key = m_LastSylable.ToLower().Trim();
            if (m_VowelTypeDictionary.ContainsKey(key))
            {
                m_connectorType = m_VowelTypeDictionary[key];
            }
            return m_connectorType;

        }

        /// <summary>
        /// Looks at the last vowel letter and ignores any final consonant: a last vowel of ㅣ gives
        /// NeutralVowel, and a word with no vowel gives Consonant because the parser returns "".
        /// </summary>
        public VowelType DetermineLastSylablesVowel(string word)
        {

            //find the last sylable
            KoreanParser m_parser = new KoreanParser();
            string m_LastSylable = m_parser.GetVowelFromLastSylable(word);

            //test to see if the last sylable has a dictionary attachment
            VowelType m_connectorType = VowelType.Consonant;

            string key = m_LastSylable.ToLower().Trim();
            if (m_VowelTypeDictionary.ContainsKey(key))
            {
                m_connectorType = m_VowelTypeDictionary[key];
            }
            return m_connectorType;
        }
    }
}
