/*
 * Works out letter- and syllable-level facts about a Korean word: its final letter and final vowel
 * (through the Transliterator letter list and Proof's letter lookup), its final character, and the
 * verb stem left after a trailing 다 is dropped.
 */
using System;
using System.Collections.Generic;
using PureTranliteration;

namespace LanguagePatterns2
{
    public class KoreanParser
    {
        public KoreanParser()
        {
        }

        /// <summary>
        /// Splits the trimmed, lower-cased word into letters with the Transliterator, then converts
        /// only the final letter back through Proof using its letter number and vowel flag.
        /// </summary>
        public string GetLastLetter(string word)
        {
            word = word.Trim().ToLower();
            Transliterator t = new Transliterator();
            List<CharFinder> wordList;
            List<SingleLetter> letters;
            wordList = t.GetInitialWordList(word);
            letters = t.GetLetterList(wordList);
            int pos = letters.Count - 1;
            string rval= "";
            Proof pr = new Proof();
            rval += pr.GetHangukLetter(letters[pos].LetterNumber, letters[pos].IsVowel);
            return rval;
        }

        public string GetLastSylable(string word)
        {
            word = word.Trim().ToLower();
            string rval = "";
            if (word.Length > 0)
            {
                rval += word[word.Length - 1];
            }
            return rval;
        }

        /// <summary>
        /// Unlike GetLastLetter, the word is passed on without trimming or lower-casing.
        /// </summary>
        public string GetVowelFromLastSylable(string word)
        {
            Transliterator t = new Transliterator();
            List<CharFinder> wordList;
            List<SingleLetter> letters;
            wordList = t.GetInitialWordList(word);
            letters = t.GetLetterList(wordList);
            Proof pr = new Proof();
            string rval = "";
            // get the last vowel.
            for (int i = 0; i < letters.Count; i++)
            {
                // Each vowel overwrites rval, so the result is the last vowel letter anywhere in
                // the word, and an empty string when there is none.
                if (letters[i].IsVowel )
                {
                    rval = pr.GetHangukLetter(letters[i].LetterNumber, letters[i].IsVowel);
                }
            }
            return rval;

        }

        /// <summary>
        /// For example "가다" becomes "가"; a form whose last character is not 다, including an empty
        /// one, comes back trimmed and lower-cased but otherwise unchanged.
        /// </summary>
        public string GetVerbStemFromVerbBaseForm(string VerbBaseForm)
        {
            string rval = "";
            VerbBaseForm = VerbBaseForm.ToLower().Trim();
            string lastSylable = GetLastSylable(VerbBaseForm);
            if (lastSylable == "다")
            {
                for (int i = 0; i < VerbBaseForm.Length - 1; i++)
                {
                    rval += VerbBaseForm[i];
                }
            }
            else
            {
                rval = VerbBaseForm;
            }
            return rval;
        }
    }
}
