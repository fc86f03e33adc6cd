/*
 * Pulls parts out of a Korean word for conjugation: its final letter, its final character, its
 * last vowel letter, and the stem left after dropping a final 다. Letter-level work goes through
 * PureTranliteration: Transliterator splits the word into single letters, and Proof turns a letter
 * back into its Hangul form. KoreanVowels uses the letter methods and KoreanVerb uses the stem
 * method.
 */
using System;
using System.Collections.Generic;

namespace LanguagePatternsdd
{
    public class KoreanParser
    {
        public KoreanParser()
        {
        }

        /// <summary>
        /// Returns the Hangul form of the very last letter in the split list, whether vowel or
        /// consonant, so a word ending in a consonant gives that consonant.
        /// </summary>
        public string GetLastLetter(string word)
        {
            word=word.Trim().ToLower();
            PureTranliteration.Transliterator m_transliterator = new PureTranliteration.Transliterator();
            List<PureTranliteration.CharFinder> m_InitialCharFinderlist = m_transliterator.GetInitialWordList(word);
            List<PureTranliteration.SingleLetter> m_SingleLetterList = m_transliterator.GetLetterList(m_InitialCharFinderlist);


            int lastLetter = m_SingleLetterList.Count - 1;
            string m_result = "";

            PureTranliteration.Proof m_proof = new PureTranliteration.Proof();
                m_result += m_proof.GetHangukLetter(m_SingleLetterList[lastLetter].LetterNumber,
                    m_SingleLetterList[lastLetter].IsVowel);
    
            
            return m_result;
        }

        /// <summary>
        /// Works on whole characters, not letters: 먹다 gives 다, and an empty or blank word gives "".
        /// </summary>
        public string GetLastSylable(string word)
        {
            word = word.Trim().ToLower();
            string m_result = "";

            if (word.Length > 0)
            {
                m_result = m_result + word[word.Length - 1];
            }

            return m_result;
        }

        /// <summary>
        /// Each vowel found overwrites the result, so the last vowel in the word wins and no vowel
        /// gives "". Unlike GetLastLetter, the word is not trimmed or lower-cased first.
        /// </summary>
        public string GetVowelFromLastSylable(string word)
        {
            PureTranliteration.Transliterator m_transliterator = new PureTranliteration.Transliterator();
            List<PureTranliteration.CharFinder> m_InitialCharFinderlist = m_transliterator.GetInitialWordList(word);
            List<PureTranliteration.SingleLetter> m_SingleLetterList = m_transliterator.GetLetterList(m_InitialCharFinderlist);

            PureTranliteration.Proof m_proof = new PureTranliteration.Proof();

            string m_result = "";

            for (int i = 0; i < m_SingleLetterList.Count; i++)
            {
                if (m_SingleLetterList[i].IsVowel)
                {
                    m_result = m_proof.GetHangukLetter(m_SingleLetterList[i].LetterNumber,
                        m_SingleLetterList[i].IsVowel);
                }
            }

            return m_result;
        }

        /// <summary>
        /// For 먹다 the final character is 다, so every character but the last is copied and 먹 is
        /// returned; other words come back only trimmed and lower-cased.
        /// </summary>
        public string GetVerbStemFromVerbBaseForm(string VerbBaseForm )
        {
            string VerbStem = "";
            VerbBaseForm = VerbBaseForm.ToLower().Trim();

            string LastSylable = GetLastSylable( VerbBaseForm );
            if (LastSylable == "다")
            {
                for (int i = 0; i < VerbBaseForm.Length - 1; i++)
                {
                    VerbStem = VerbStem + VerbBaseForm[i];
                }
            }
            else
            {
                VerbStem = VerbBaseForm;
            }

            return VerbStem;
        }

    }
}
