/*
 * Picks apart a Korean word in four ways. GetLastLetter and GetVowelFromLastSylable split the word
 * into letters with PureTranliteration and map a letter back to Hangul through Proof.
 * GetLastSylable takes the last character as it is. GetVerbStemFromVerbBaseForm uses that last
 * character to drop a final 다. KoreanVowels and KoreanVerb call these methods to classify stems
 * before attaching suffixes.
 */
using System;
using System.Collections.Generic;

namespace LanguagePatterns
{
    public class KoreanParser
    {
        public KoreanParser()
        {

        }
        public string GetLastLetter(string word)
        {
            word = word.Trim().ToLower();

            PureTranliteration.Transliterator finder = new PureTranliteration.Transliterator();  
            System.Collections.Generic.List<PureTranliteration.CharFinder> list = finder.GetInitialWordList(word);
            System.Collections.Generic.List<PureTranliteration.SingleLetter> SingleLetterList = finder.GetLetterList(list);

            // If the letter list is empty, LetterIndex is -1 and the list indexer throws
            // ArgumentOutOfRangeException.
            int LetterIndex = SingleLetterList.Count - 1;
            string finalLetter = "";
            PureTranliteration.Proof prove = new PureTranliteration.Proof();
            // The last letter's number and vowel flag are turned back into a letter string, which
            // KoreanVowels then looks up in its vowel table.
            finalLetter = finalLetter + prove.GetHangukLetter(SingleLetterList[LetterIndex].LetterNumber, SingleLetterList[LetterIndex].IsVowel);
            return finalLetter;
        }
        public string GetLastSylable(string word)
        {
            word = word.Trim().ToLower();
            string LastSylable = "";
            if (word.Length > 0)
            {
                // A precomposed Hangul syllable is a single UTF-16 char, so the last char is the
                // last syllable, e.g. "먹다" gives "다". An empty or all-blank word returns "".
                LastSylable = LastSylable + word[word.Length - 1];
            }
            return LastSylable;
        }

        public string GetVowelFromLastSylable(string word)
        {
            PureTranliteration.Transliterator finder = new PureTranliteration.Transliterator();

            System.Collections.Generic.List<PureTranliteration.CharFinder> list = finder.GetInitialWordList(word);
            System.Collections.Generic.List<PureTranliteration.SingleLetter> SingleLetterList = finder.GetLetterList(list);

            PureTranliteration.Proof prove = new PureTranliteration.Proof();
            string finalLetter = "";


            // Each vowel found overwrites finalLetter, so the last vowel in the word wins. With no
            // vowel the result is "". Unlike GetLastLetter, the input is not trimmed or lowercased
            // here.
            for (int i = 0; i < SingleLetterList.Count; i++)
            {
                if (SingleLetterList[i].IsVowel == true)
                {
                    finalLetter = prove.GetHangukLetter(SingleLetterList[i].LetterNumber, SingleLetterList[i].IsVowel);
                }
            }


            return finalLetter;
        }

        public string GetVerbStemFromVerbBaseForm(string VerbBaseForm)
        {
            string Stem = "";
            VerbBaseForm = VerbBaseForm.ToLower().Trim();
            string LastLetter = GetLastSylable(VerbBaseForm);

            // Example: "먹다" ends in "다", so the loop copies every char but the last and gives "먹".
            // A word not ending in 다, such as "먹", is returned unchanged.
            if (LastLetter == "다")
            {
                for (int i = 0; i < VerbBaseForm.Length - 1; i++)
                {
                    Stem = Stem + VerbBaseForm[i]; 
                }
            }
            else
            {
                 Stem=VerbBaseForm; 
            }

            return Stem;
        }




    }
}
