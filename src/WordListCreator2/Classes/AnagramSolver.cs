using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace WordListCreator2.Classes
{
    public class AnagramSolver
    {

        public AnagramSolver()
        {
        }


        /// <summary>
        /// Finds words in Text that use only the letters of anagram, each no more often than it
        /// appears there.
        /// </summary>
        public List<MatchUnit> solve(String anagram, String Text)
        {

            anagram = anagram.Trim();
            StringBuilder regex = new StringBuilder();
            // The letters go into a character class as \uXXXX escapes, so a ], \ or - in anagram
            // stands for itself.
            regex.Append("\\b[");
            for (int i = 0; i < anagram.Length; i++)
            {
                regex.Append("\\u" + ((int)anagram[i]).ToString("X4"));
            }
            regex.Append("]");
            // Length is capped at the letter count: for "tea" the pattern is \b[tea]{1,3}\b.
            regex.Append("{1," + anagram.Length.ToString() + "}\\b");

            List<MatchUnit> m_matchUnitList = SortFromText(regex.ToString(), Text, true);
            List<MatchUnit> m_MatchListReturned = new List<MatchUnit>();


            for (int i = 0; i < m_matchUnitList.Count; i++)
            {
                bool validmatch = true;
                String tempWord = anagram;
                String wordText = m_matchUnitList[i].word;

                // For each letter, the number removed from the word must not exceed the number
                // removed from the anagram; "tee" fails against "tea" because two e's exceed one.
                for (int jj = 0; jj < anagram.Length; jj++)
                {
                    String searchChar = "";
                    searchChar += anagram[jj];

                    // now let's create a new word that does not contain it.
                    int oldLength = tempWord.Length;
                    int oldLengthWord = wordText.Length;

                    // Replace removes every copy at once, so a repeated letter is settled on its
                    // first pass and later passes remove nothing.
                    tempWord = tempWord.Replace(searchChar, "");
                    wordText = wordText.Replace(searchChar, "");

                    oldLength = oldLength - tempWord.Length;
                    oldLengthWord = oldLengthWord - wordText.Length;

                    if (oldLength < oldLengthWord)
                    {
                        // then less than the anagram and SORT DON'T ADD!

                        validmatch = false;
                        jj = anagram.Length;

                    }
                } // end for

                if (validmatch)
                {
                    m_MatchListReturned.Add(m_matchUnitList[i]);
                }

            }
            return m_MatchListReturned;
        } // end solve
        
        //////////////////////////////////////////
        /// <summary>
        /// Used to sort the file array text
        /// </summary>
        /// <param name="FileText">The text being sorted</param>
        /// <returns>A collection of match-units containing frequency matches</returns>
        public List<MatchUnit> SortFromText(string Pattern, string FileText, bool SortAlphabeticallyFirst)
        {


            List<MatchUnit> m_matchUnitList = new List<MatchUnit>();

            MatchCollection m_matchCollection = Regex.Matches(FileText, Pattern);
            System.Collections.Specialized.StringDictionary my_dictionary = new System.Collections.Specialized.StringDictionary();
            List<string> wordArray = new List<string>();

            for (int i = 0; i < m_matchCollection.Count; i++)
            {
                string word = m_matchCollection[i].Value;
                string wordLower = word.ToLower();

                // check for just underscores.
                if (Char.IsLetter(wordLower, 0)) // addition to this recently.  First letter
                {
                    if (!my_dictionary.ContainsKey(wordLower))
                    {
                        my_dictionary.Add(wordLower, "1");
                        wordArray.Add(wordLower); // add string key to array
                    }
                    else
                    {
                        // Counts are held as strings in a StringDictionary, so each increment
                        // parses and re-formats the value.
                        long count = Convert.ToInt32(my_dictionary[wordLower]);
                        count++; // increment by one
                        my_dictionary[wordLower] = count.ToString();
                    }
                }
            }

            for (int i = 0; i < wordArray.Count; i++)
            {
                MatchUnit m_matchUnit = new MatchUnit();
                m_matchUnit.word = wordArray[i];
                m_matchUnit.frequency = Convert.ToInt32(my_dictionary[wordArray[i]], 10);
                m_matchUnit.SortAlphabeticallyFirst = SortAlphabeticallyFirst;
                m_matchUnitList.Add(m_matchUnit);
            }

            m_matchUnitList.Sort();
            return m_matchUnitList;
        }


    } // end classs
} // end namespace
