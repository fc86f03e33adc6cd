/*
 * Splits text into words with a regular expression, then either counts each distinct word or lists
 * every match in order. GetPattern supplies one of two patterns, and GetUniqueWordEntries tallies
 * counts and sorts the entries. WordEntry's comparison decides whether the count or the word leads
 * that sort.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Collections.Specialized;

namespace LanguagePatterns2
{
    public class WordParser
    {
        public WordParser()
        {
        }

        /// <summary>
        /// Returns an empty string for any other enum value.
        /// </summary>
        public string GetPattern(RegExPatterns m_pattern)
        {
            string PatternChosen = "";
            if (m_pattern == RegExPatterns.BasicWordPattern)
            {
                PatternChosen = @"\w+";
            }
            else if (m_pattern == RegExPatterns.WordPattern2)
            {
                PatternChosen = @"[0-9a-zA-Z-]+";
            }
            return PatternChosen;
        }

        /// <summary>
        /// Counts are held as strings in a StringDictionary keyed by the lower-cased match, while
        /// OrderedWords records first-seen order; with the \w+ pattern, "a b a" gives a:2 then b:1
        /// before sorting.
        /// </summary>
        public List<WordEntry> GetUniqueWordEntries(string SourceText, string pattern, bool SortByCount)
        {
            string SomewhatSortedText = SourceText.ToLower();
            StringDictionary SortedText = new StringDictionary();
            StringCollection OrderedWords = new StringCollection();
            List<WordEntry> TempList = new List<WordEntry>();
            string TempStr;
            int TempInt;
            // Remove duplicate words
            foreach (Match Mt in Regex.Matches(SomewhatSortedText, pattern, RegexOptions.Singleline))
            {
                TempStr = Mt.ToString().Trim().ToLower();
                if (SortedText.ContainsKey(TempStr))
                {
                    TempInt = Convert.ToInt32(SortedText[TempStr], 10);
                    TempInt++;
                    SortedText[TempStr] = TempInt.ToString();
                }
                else
                {
                    SortedText.Add(TempStr, "1");
                    OrderedWords.Add(TempStr);
                }
            }

            int i;
            WordEntry t;
            for (i = 0; i < OrderedWords.Count; i++)
            {
                t = new WordEntry();
                t.SortByCountFirst = SortByCount;
                t.word = OrderedWords[i].Trim();
                t.count = Convert.ToInt32(SortedText[OrderedWords[i]], 10);
                TempList.Add(t);
            }
            // Sorting follows WordEntry.CompareTo using the SortByCount flag set on every entry,
            // so all entries share one ordering.
            TempList.Sort();
            return TempList;
        }

        /// <summary>
        /// Returns every match, duplicates included, in text order, with count left at 0.
        /// </summary>
        public List<WordEntry> CutWords(string SourceText, string pattern)
        {
            List<WordEntry> TempList = new List<WordEntry>();
            WordEntry t;
            foreach (Match Mt in Regex.Matches(SourceText.ToLower(), pattern, RegexOptions.Singleline))
            {
                t = new WordEntry();
                t.word = Mt.ToString();
                TempList.Add(t);
            }
            return TempList;
        }
    }


    public class WordEntry : IComparable
    {
        public string word;
        public int count;
        public bool SortByCountFirst;
        public bool IsMarked;
        public string ExtraInfo;
        public WordEntry()
        {
            word = "";
            count = 0;
            SortByCountFirst = true;
            IsMarked = false;
            ExtraInfo = "";
        }

        /// <summary>
        /// With SortByCountFirst set, higher counts come first and ties fall back to word order;
        /// otherwise words ascend and ties go to the smaller count. Only this entry's flag is used,
        /// and obj must be a WordEntry.
        /// </summary>
        int IComparable.CompareTo(object obj)
        {
            WordEntry we2 = (WordEntry)obj;
            int val = 0;
            if (SortByCountFirst)
            {
                val = we2.count.CompareTo(this.count);
                if (val == 0)
                {
                    val = this.word.CompareTo(we2.word);
                }
            }
            else
            {
                val = this.word.CompareTo(we2.word);
                if (val == 0)
                {
                    val = this.count.CompareTo(we2.count);
                }
            }
            return val;
        }

        /// <summary>
        /// Copies every field, so the copy keeps its own sort mode and mark.
        /// </summary>
        public WordEntry Clone()
        {
            WordEntry W = new WordEntry();
            W.count = this.count;
            W.IsMarked = IsMarked;
            W.SortByCountFirst = SortByCountFirst;
            W.ExtraInfo = ExtraInfo;
            W.word = this.word;
            return W;
        }
    }
}
