using System;
using System.Collections.Generic;
using System.Collections.Specialized;

using System.Text.RegularExpressions;


namespace LanguagePatternsdd
{
    public class WordParser
    {
        public WordParser()
        {
            
        }

        /// <summary>
        /// An unrecognised pattern gives "", which matches an empty string at every position.
        /// </summary>
        public string GetPattern( RegExPatterns m_pattern )
        {
            string pattern = "";

            if (m_pattern == RegExPatterns.BasicWordPattern)
            {
                pattern = @"\w+";

            }
            else if( m_pattern == RegExPatterns.WordPattern2 )
            {
                //WordPattern2
                //We want to separate out contractions that have an apostrophe in the word
                //We also want to pick out words that are matched with hyphens "-"
                //example poison-ivy is one word, not poison and ivy
                pattern = @"[0-9a-zA-Z-]+";

            }                        

            return pattern;
        }

        /// <summary>
        /// This will return a list of unique words and number
        /// of times they appear
        /// </summary>
        /// <param name="SourceText"></param>
        /// <returns></returns>
        public List<WordEntry> GetUniqueWordEntries(string SourceText, string pattern, bool SortByCount)
        {
            // Lower-cased once here so "The" and "the" share one count.
            string SourceTextLower = SourceText.ToLower();

            // StringDictionary stores values as strings, so counts are converted on every hit.
            StringDictionary dic = new StringDictionary();

            StringCollection unique = new StringCollection();

            List<WordEntry> values = new List<WordEntry>();

            foreach (Match match in Regex.Matches(SourceTextLower, pattern,RegexOptions.Singleline))
            {
                //set the value of match
                string value = match.ToString().Trim().ToLower();

                //test to see if it already exists
                if (dic.ContainsKey(value))
                {
                    //add to the count
                    int count = System.Convert.ToInt32(dic[value], 10);
                    count++;
                    dic[value] = count.ToString();
                }
                else
                {
                    //set the count
                    dic.Add(value, "1");
                    // Keeps words in first-seen order, as StringDictionary gives no order.
                    unique.Add(value);
                }
            }

            for (int i = 0; i < unique.Count; i++)
            {
                WordEntry entry = new WordEntry();
                // Every entry gets the same flag, as CompareTo reads it only from the left-hand
                // entry.
                entry.SortByCountFirst = SortByCount;
                entry.word = unique[i].Trim();
                entry.count = System.Convert.ToInt32(dic[unique[i]], 10);
                values.Add(entry);
            }

            //sort the results
            values.Sort();

            return values;
        }

        /// <summary>
        /// This will return a list of words without sorting.
        /// </summary>
        /// <param name="SourceText"></param>
        /// <returns></returns>
        public List<WordEntry> CutWords( string SourceText, string pattern )
        {
            List<WordEntry> m_NewList = new List<WordEntry>();
            string SourceTextLower = SourceText.ToLower();

            foreach (Match match in Regex.Matches(SourceTextLower, pattern, RegexOptions.Singleline))
            {
                WordEntry m_entry = new WordEntry();
                m_entry.word = match.ToString();
                m_NewList.Add(m_entry);
            }

            return m_NewList;
        }

    }//end class


    public class WordEntry : IComparable
    {
        public string word;
        public int count;
        public bool SortByCountFirst;
        public bool IsMarked;
        public string ExtraInfo;//general notes used for matching psuedo stem words not in the dictionary. 

        public WordEntry()
        {
            this.word = "";
            this.count = 0;
            this.SortByCountFirst = true;
            this.IsMarked = false;
            this.ExtraInfo = "";
        }

        //IComparable
        int IComparable.CompareTo(Object obj)
        {
            WordEntry u = (WordEntry)obj;
            int result = 0;

            //default is to sort by count first, then by word
            if (SortByCountFirst)
            {
            
                result = u.count.CompareTo(this.count);
                if (result == 0)
                {
                    result = this.word.CompareTo(u.word);
                }
            }
            else
            {
                //else the word part is first then the count
                result = this.word.CompareTo(u.word);
                if (result == 0)
                {
                    result = this.count.CompareTo(u.count);
                }
            }
            return result;
        }

        public WordEntry Clone()
        {
            WordEntry m_entry = new WordEntry();
            m_entry.count = this.count;
            m_entry.IsMarked = this.IsMarked;
            m_entry.SortByCountFirst = this.SortByCountFirst;
            m_entry.ExtraInfo = this.ExtraInfo;
            m_entry.word = this.word;
            return m_entry;
        }

    }
}
