/*
 * Finds the words of a text that can be spelled from the letters of a given anagram. solve builds
 * a regular expression matching whole words made only of the anagram's characters and no longer
 * than it, and hands it to SortFromText, which collects distinct lowercased words with their
 * counts. solve then keeps only the words that use no character more often than the anagram
 * supplies it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections.Specialized;

namespace WordListCreator
{
    public class AnagramSolver
    {
        public AnagramSolver()
        { 
        
        }


        /// <summary>
        /// Returned words may use only part of the letters: for anagram "tea", both "eat" and "at"
        /// pass, while "tee" fails because it needs two e's.
        /// </summary>
        public List<MatchUnit> solve(string anagram, string Text)
        {
            anagram = anagram.Trim();
            StringBuilder sb=new StringBuilder();
            sb.Append("\\b[");
            for (int i = 0; i < anagram.Length; i++)
            {
                // As a \uXXXX escape, a ], \ or - stands for itself in the character class.
                sb.Append("\\u" + ((int)anagram[i]).ToString("X4"));
            }

            sb.Append("]");
            // The {1,n} quantifier caps a match at the anagram's length, so longer words built
            // from the same letters never match.
            sb.Append("{1," + anagram.Length.ToString() +  "}\\b");


            List<MatchUnit> m_MatchUnitList;
            m_MatchUnitList = SortFromText(sb.ToString(), Text, true);

            List<MatchUnit> results = new List<MatchUnit>();

            for (int i = 0; i < m_MatchUnitList.Count; i++)
            {
                bool isAnagram = true;
                string x = anagram;
                string y = m_MatchUnitList[i].word;
                // For each anagram character, Replace deletes all its copies from both strings and
                // the removed counts are compared. A repeated anagram character finds nothing left
                // on later passes, so both counts are zero and it passes.
                for(int j=0;j<anagram.Length;j++)
                {
                    string s = "";
                    s += anagram[j];
                    int size1 = x.Length;
                    int size2 = y.Length;
                    x = x.Replace(s, "");
                    y = y.Replace(s, "");
                    size1 = size1 - x.Length;
                    size2 = size2 - y.Length;
                    if (size1 < size2)
                    {
                        isAnagram = false;
                        // Moving j past the end stops the check at the first character the word
                        // uses too often.
                        j = anagram.Length;
                    }

                }

                if (isAnagram)
                {
                    results.Add(m_MatchUnitList[i]);
                }

            }
            return results;
        }

        /// <summary>
        /// Lowercases each match so that case variants merge, skips matches whose first character
        /// is not a letter, and returns one MatchUnit per distinct word, ordered by MatchUnit's
        /// comparison under the given flag.
        /// </summary>
        public List<MatchUnit> SortFromText(String Pattern,string FileText, bool SortAlphabeticallyFirst)
        {
            List<MatchUnit> m_MatchUnitList;

            m_MatchUnitList = new List<MatchUnit>();

            MatchCollection matches = Regex.Matches(FileText, Pattern);

            StringDictionary dHash = new StringDictionary();
            // ListofWords keeps the first-seen order of distinct words, and dHash holds each
            // word's count as a decimal string.
            List<string> ListofWords = new List<string>();


            for (int i = 0; i < matches.Count; i++)
            {
                String sword = matches[i].Value;

                String lsword = sword.ToLower();


                if (Char.IsLetter(lsword, 0))
                {

                    if (!dHash.ContainsKey(lsword))
                    {
                        dHash.Add(lsword, "1");
                        ListofWords.Add(lsword);
                    }
                    else
                    {
                        long num = Convert.ToInt32(dHash[lsword]);
                        num++;
                        dHash[lsword] = num.ToString();
                    }
                }
            }

            for (int i = 0; i < ListofWords.Count; i++)
            {
                MatchUnit m = new MatchUnit();
                m.word = ListofWords[i];
                m.frequency = Convert.ToInt32(dHash[ListofWords[i]], 10);
                m.SortAlphabeticallyFirst = SortAlphabeticallyFirst;
                m_MatchUnitList.Add(m);
            }
            m_MatchUnitList.Sort();
            return m_MatchUnitList;
        }
    }
}
