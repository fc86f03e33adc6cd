/*
 * Turns text into a list of distinct lowercase words with their occurrence counts, in the order
 * MatchUnit's comparison gives. The four Sort methods share one pipeline: find regex matches in a
 * file or string, lowercase each, and skip any token whose first character is not a letter. They
 * tally counts in a StringDictionary while m_stringlist keeps first-seen order, then build and
 * sort MatchUnits. GetBasicTextResults re-sorts such a list and renders it as tab-separated lines,
 * and MatchUnit.CompareTo decides every order.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace ParallelTextCompare
{
    public class WordSorter
    {

        public WordSorter()
        {
        }

        /// <summary>
        /// Reads the whole file into memory, then counts tokens with the apostrophe-aware pattern.
        /// SortAlphabeticallyFirst is stored on each unit and picks the order the final Sort uses.
        /// </summary>
        public List<MatchUnit> SortFromFile(string filename, bool SortAlphabeticallyFirst)
        {
            List<MatchUnit> m_list = new List<MatchUnit>();

            System.IO.StreamReader sr = new System.IO.StreamReader(filename);
            string FileText = sr.ReadToEnd();
            sr.Close();

            string pattern = @"\w+";
            pattern = @"\b\w+\b";
            // Runs of word characters and apostrophes: "Don't stop" gives don't and stop.
            pattern = @"[\w']+";

            System.Text.RegularExpressions.MatchCollection mc = System.Text.RegularExpressions.Regex.Matches(FileText, pattern);

            System.Collections.Specialized.StringDictionary sd = new System.Collections.Specialized.StringDictionary();
            List<string> m_stringlist = new List<string>();

            for (int i = 0; i < mc.Count; i++)
            {
                string s = mc[i].Value;
                string w = s.ToLower();

                // Tokens like "123" or "'tis" are skipped because their first character is not a
                // letter. A match of this pattern is never empty, so index 0 exists.
                if(Char.IsLetter(w, 0))
                    if (!sd.ContainsKey(w))
                    {
                        // Counts are kept as strings because StringDictionary stores string
                        // values. The first sighting records "1" and appends the word to
                        // m_stringlist, so each word gets exactly one MatchUnit.
                        sd.Add(w, "1");
                        m_stringlist.Add(w);
                    }
                    else
                    {
                        // Example: a third "cat" reads "2", increments it to 3 and stores "3".
                        long n = Convert.ToInt32(sd[w]);
                        n++;
                        sd[w] = n.ToString();
                    }
            }

            for (int k = 0; k < m_stringlist.Count; k++)
            {
                MatchUnit m = new MatchUnit();
                m.word = m_stringlist[k];
                m.frequency = Convert.ToInt32(sd[m_stringlist[k]],10);
                m.SortAlphabeticallyFirst = SortAlphabeticallyFirst;
                m_list.Add(m);
            }

            m_list.Sort();

            return m_list;
        }

        /// <summary>
        /// Same pipeline as SortFromFile, but with a pattern supplied by the caller.
        /// </summary>
        public List<MatchUnit> SortFromFileWithPattern(string Pattern, 
            string filename, bool SortAlphabeticallyFirst)
        {
            List<MatchUnit> m_list = new List<MatchUnit>();

            System.IO.StreamReader sr = new System.IO.StreamReader(filename);
            string FileText = sr.ReadToEnd();
            sr.Close();

            System.Text.RegularExpressions.MatchCollection mc = System.Text.RegularExpressions.Regex.Matches(FileText, Pattern);

            System.Collections.Specialized.StringDictionary sd = new System.Collections.Specialized.StringDictionary();
            List<string> m_stringlist = new List<string>();

            for (int i = 0; i < mc.Count; i++)
            {
                string s = mc[i].Value;
                string w = s.ToLower();

                // A caller's pattern may match empty strings, and Char.IsLetter on index 0 of an
                // empty string throws, so the length check must come first.
                if (w.Length > 0 && Char.IsLetter(w, 0))
                    if (!sd.ContainsKey(w))
                    {
                        sd.Add(w, "1");
                        m_stringlist.Add(w);
                    }
                    else
                    {
                        long n = Convert.ToInt32(sd[w]);
                        n++;
                        sd[w] = n.ToString();
                    }
            }

            for (int k = 0; k < m_stringlist.Count; k++)
            {
                MatchUnit m = new MatchUnit();
                m.word = m_stringlist[k];
                m.frequency = Convert.ToInt32(sd[m_stringlist[k]], 10);
                m.SortAlphabeticallyFirst = SortAlphabeticallyFirst;
                m_list.Add(m);
            }

            m_list.Sort();

            return m_list;
        }

        /// <summary>
        /// In-memory twin of SortFromFile, using the same apostrophe-aware pattern.
        /// </summary>
        public List<MatchUnit> SortFromText(string FileText, bool SortAlphabeticallyFirst)
        {
            List<MatchUnit> m_list = new List<MatchUnit>();

            string pattern = @"\w+";
            pattern = @"\b\w+\b";
            pattern = @"[\w']+";

            System.Text.RegularExpressions.MatchCollection mc = System.Text.RegularExpressions.Regex.Matches(FileText, pattern);

            System.Collections.Specialized.StringDictionary sd = new System.Collections.Specialized.StringDictionary();
            List<string> m_stringlist = new List<string>();

            for (int i = 0; i < mc.Count; i++)
            {
                string s = mc[i].Value;
                string w = s.ToLower();

                if (Char.IsLetter(w, 0))
                    if (!sd.ContainsKey(w))
                    {
                        sd.Add(w, "1");
                        m_stringlist.Add(w);
                    }
                    else
                    {
                        long n = Convert.ToInt32(sd[w]);
                        n++;
                        sd[w] = n.ToString();
                    }
            }

            for (int k = 0; k < m_stringlist.Count; k++)
            {
                MatchUnit m = new MatchUnit();
                m.word = m_stringlist[k];
                m.frequency = Convert.ToInt32(sd[m_stringlist[k]], 10);
                m.SortAlphabeticallyFirst = SortAlphabeticallyFirst;
                m_list.Add(m);
            }

            m_list.Sort();

            return m_list;
        }

        /// <summary>
        /// Used by the solvers and segments; works like SortFromFileWithPattern but on a string.
        /// Example with false and text "b a b": the counts are a 1 and b 2, so frequency-first
        /// order gives b(2), then a(1).
        /// </summary>
        public List<MatchUnit> SortFromTextWithPattern(string FileText, bool SortAlphabeticallyFirst, string Pattern)
        {
            List<MatchUnit> m_list = new List<MatchUnit>();

            System.Text.RegularExpressions.MatchCollection mc = System.Text.RegularExpressions.Regex.Matches(FileText, Pattern);

            System.Collections.Specialized.StringDictionary sd = new System.Collections.Specialized.StringDictionary();
            List<string> m_stringlist = new List<string>();

            for (int i = 0; i < mc.Count; i++)
            {
                string s = mc[i].Value;
                string w = s.ToLower();

                if (w.Length > 0 && Char.IsLetter(w, 0))
                    if (!sd.ContainsKey(w))
                    {
                        sd.Add(w, "1");
                        m_stringlist.Add(w);
                    }
                    else
                    {
                        long n = Convert.ToInt32(sd[w]);
                        n++;
                        sd[w] = n.ToString();
                    }
            }

            for (int k = 0; k < m_stringlist.Count; k++)
            {
                MatchUnit m = new MatchUnit();
                m.word = m_stringlist[k];
                m.frequency = Convert.ToInt32(sd[m_stringlist[k]], 10);
                m.SortAlphabeticallyFirst = SortAlphabeticallyFirst;
                m_list.Add(m);
            }

            // Every word appears once in the list, so the tie-breakers in CompareTo only matter
            // between equal frequencies.
            m_list.Sort();

            return m_list;
        }



        /// <summary>
        /// Sets the chosen order on every unit and sorts the caller's list in place, so the list
        /// stays re-ordered after the call. Each line is an optional 1-based rank, an optional
        /// frequency, then the word, ending in CRLF; with both options a line reads
        /// "1\t5\tcat\r\n".
        /// </summary>
        public string GetBasicTextResults(List<MatchUnit> m_MatchUnitList,
            bool ShowFrequencyNumbers, 
            bool SortAlphabeticallyFirst, bool ShowWordCount)
        {
            for (int k = 0; k < m_MatchUnitList.Count; k++)
            {
                m_MatchUnitList[k].SortAlphabeticallyFirst = SortAlphabeticallyFirst;
            }
            m_MatchUnitList.Sort();

            StringBuilder sb = new StringBuilder();

            if (ShowFrequencyNumbers)
            {
                for (int i = 0; i < m_MatchUnitList.Count; i++)
                {
                    if (ShowWordCount)
                    {
                        sb.Append((i + 1).ToString() + "\t");
                    }
                    
                    sb.Append(m_MatchUnitList[i].frequency.ToString() + "\t");
                    sb.Append(m_MatchUnitList[i].word.Trim());
                    sb.Append("\r\n");
                }
            }
            else
            {
                for (int i = 0; i < m_MatchUnitList.Count; i++)
                {
                    if (ShowWordCount)
                    {
                        sb.Append((i + 1).ToString() + "\t");
                    }

                    sb.Append(m_MatchUnitList[i].word.Trim());
                    sb.Append("\r\n");
                }
            }
            // A single space follows the last line, so the result is never empty, even for an
            // empty list.
            sb.Append(" ");

            return sb.ToString();
        }
    }

    /// <summary>
    /// One counted word. The flags on the unit whose CompareTo runs, not on the other unit, pick
    /// the order.
    /// </summary>
    public class MatchUnit : IComparable
    {
        public bool SortAlphabeticallyFirst;
        public long frequency;
        public string word;
        /// <summary>
        /// When true, it overrides both other orders: longer words come first, and equal lengths go
        /// alphabetical.
        /// </summary>
        public bool SortByLength;

        public MatchUnit()
        {
            word = "";
            frequency = 0;
            SortAlphabeticallyFirst = true;
            SortByLength = false;
        }
        public MatchUnit(long mFrequency, string mWord, bool mSortAlphabeticallyFirst)
        {
            word = mWord;
            frequency = mFrequency;
            SortAlphabeticallyFirst = mSortAlphabeticallyFirst;
            SortByLength = false;
        }

        /// <summary>
        /// Alphabetical mode: word ascending, then higher frequency first. Frequency mode: higher
        /// frequency first (p compared to this), then word ascending. Example in frequency mode:
        /// this has 2 and p has 5, 5.CompareTo(2) is 1, so this sorts after p. String.CompareTo is
        /// culture-sensitive, so word order follows the current culture, and o must be a MatchUnit
        /// or the cast throws.
        /// </summary>
        public int CompareTo(object o)
        {
            MatchUnit p = (MatchUnit)o;
            int result = 0;

            if (SortAlphabeticallyFirst)
            {
                result = word.CompareTo(p.word);
                if (result == 0)
                {
                    result = p.frequency.CompareTo(frequency);
                }
            }
            else
            {
                result = p.frequency.CompareTo(frequency);
                if (result == 0)
                {
                    result = word.CompareTo(p.word);
                }
            }

            if (SortByLength)
            {
                result = p.word.Length.CompareTo(word.Length);
                if (result == 0)
                {
                    result = word.CompareTo(p.word);
                }
            }
            return result;
        }
    }
}
