/*
 * Counts word occurrences in a file or a string and formats the counts as text, keeping no state
 * between calls. All four counting methods follow one loop: match the text case-sensitively,
 * lowercase each match, keep it only if its first character is a letter, and tally it. The File
 * variants read the whole file first. The Pattern variants take the regex from the caller instead
 * of the built-in [\w']+. The two GetBasicTextResults methods sort a unit list in the requested
 * order and write one CRLF-terminated line per unit.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Collections.Specialized;

namespace WordListCreator2.Classes
{


    public class WordSorter
    {
        ////////////////////////////////////////////////////////
        // CONSTRUCTOR
        public WordSorter()
        {
        }

        //////////////////////////////////////////
        /// <summary>
        /// Used to sort a text files words
        /// </summary>
        /// <param name="filename">the filename being sorted</param>
        /// <returns>A collection of match-units containing frequency matches</returns>
        public List<MatchUnit> SortFromFile(string filename, bool SortAlphabeticallyFirst)
        {

            // Reads the whole file, then counts it with the default pattern [\w']+, which takes
            // runs of letters, digits, underscores and apostrophes; "Don't" and "don't" both count
            // under don't.
            List<MatchUnit> m_MatchUnitList = new List<MatchUnit>();
            /* File usage*/
            StreamReader myStreamReader = new StreamReader(filename);
            // ReadToEnd loads the file as one string; StreamReader uses a byte order mark to pick
            // the encoding and otherwise reads UTF-8.
            string FileText = myStreamReader.ReadToEnd();
            myStreamReader.Close();
            /* End file Stuff */
            string Pattern = "[\\w']+";

            // No RegexOptions are passed, so matching is case-sensitive; case is merged afterwards
            // by ToLower.
            MatchCollection m_matchCollection = Regex.Matches(FileText, Pattern);
            StringDictionary my_dictionary = new StringDictionary();
            List<string> wordArray = new List<string>();

            for (int i = 0; i < m_matchCollection.Count; i++)
            {
                string word = m_matchCollection[i].Value;
                // Only matches whose first character is a letter are kept, so tokens such as 42,
                // _x or 'tis are dropped. [\w']+ never yields an empty match, so index 0 always
                // exists here.
                string wordLower = word.ToLower();
  
                // check for just underscores.
                if (Char.IsLetter(wordLower,0)) // addition to this recently.  First letter
                {
                    // Words are lowercased before lookup, so each distinct lowercase word gets one
                    // entry; wordArray keeps first-seen order for the build loop below.
                    if (!my_dictionary.ContainsKey(wordLower))
                    {
                        my_dictionary.Add(wordLower, "1");
                        wordArray.Add(wordLower); // add string key to array
                    }
                    else
                    {
                        // Each repeat parses the stored string, adds one and writes it back; for
                        // example, "the" seen three times goes "1" -> "2" -> "3".
                        Int64 count = Convert.ToInt32(my_dictionary[wordLower]);
                        count++; // increment by one
                        my_dictionary[wordLower] = count.ToString();
                    }
                } 
            }

            // Builds one MatchUnit per distinct word in first-seen order, each carrying the
            // ordering flag that Sort will use.
            for (int i = 0; i < wordArray.Count; i++)
            {
                MatchUnit m_matchUnit = new MatchUnit();
                m_matchUnit.word = wordArray[i];
                m_matchUnit.frequency = Convert.ToInt32(my_dictionary[wordArray[i]], 10);
                m_matchUnit.SortAlphabeticallyFirst = SortAlphabeticallyFirst;
                m_MatchUnitList.Add(m_matchUnit);
            }

            // The order comes from MatchUnit's comparison, using the flag set on each unit.
            m_MatchUnitList.Sort();
            return m_MatchUnitList;
        } // end sortfrom file

        //////////////////////////////////////////
        /// <summary>
        /// Used to sort a text files words
        /// </summary>
        /// <param name="filename">the filename being sorted</param>
        /// <returns>A collection of match-units containing frequency matches</returns>
        public List<MatchUnit> SortFromFileWithPattern(string Pattern, string filename, bool SortAlphabeticallyFirst)
        {

            // Counts the same way as SortFromFile but with the caller's Pattern, still matched
            // case-sensitively.
            List<MatchUnit> m_MatchUnitList = new List<MatchUnit>();
            /* File usage*/
            StreamReader myStreamReader = new StreamReader(filename);
            string FileText = myStreamReader.ReadToEnd();
            myStreamReader.Close();
            /* End file Stuff */

            MatchCollection m_matchCollection = Regex.Matches(FileText, Pattern);
            StringDictionary my_dictionary = new StringDictionary();
            List<string> wordArray = new List<string>();

            for (int i = 0; i < m_matchCollection.Count; i++)
            {
                string word = m_matchCollection[i].Value;
                // A caller's pattern may produce empty matches, so the length check comes before
                // index 0 is read; empty matches are skipped.
                string wordLower = word.ToLower();

                // check for just underscores.
                if (wordLower.Length > 0 && Char.IsLetter(wordLower, 0)) // addition to this recently.  First letter
                {
                    if (!my_dictionary.ContainsKey(wordLower))
                    {
                        my_dictionary.Add(wordLower, "1");
                        wordArray.Add(wordLower); // add string key to array
                    }
                    else
                    {
                        Int64 count = Convert.ToInt32(my_dictionary[wordLower]);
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
                m_MatchUnitList.Add(m_matchUnit);
            }

            m_MatchUnitList.Sort();
            return m_MatchUnitList;
        } // end sortfrom file


        //////////////////////////////////////////
        /// <summary>
        /// Used to sort the file array text
        /// </summary>
        /// <param name="FileText">The text being sorted</param>
        /// <returns>A collection of match-units containing frequency matches</returns>
        public List<MatchUnit> SortFromText(string FileText, bool SortAlphabeticallyFirst)
        {

            // Counts a string already in memory with the default [\w']+ pattern, filtering and
            // tallying as SortFromFile does.
            List<MatchUnit> m_MatchUnitList = new List<MatchUnit>();
            string Pattern = "[\\w']+";

            MatchCollection m_matchCollection = Regex.Matches(FileText, Pattern);
            StringDictionary my_dictionary = new StringDictionary();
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
                        Int64 count = Convert.ToInt32(my_dictionary[wordLower]);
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
                m_MatchUnitList.Add(m_matchUnit);
            }

            m_MatchUnitList.Sort();
            return m_MatchUnitList;
        } // end sortfromtext

        //////////////////////////////////////////
        /// <summary>
        /// Used to sort the file array text
        /// </summary>
        /// <param name="FileText">The text being sorted</param>
        /// <returns>A collection of match-units containing frequency matches</returns>
        public List<MatchUnit> SortFromTextWithPattern(string Pattern, string FileText, bool SortAlphabeticallyFirst)
        {

            // String counterpart of SortFromFileWithPattern: uses the caller's Pattern and skips
            // empty matches and matches that do not start with a letter.
            List<MatchUnit> m_MatchUnitList = new List<MatchUnit>();

            MatchCollection m_matchCollection = Regex.Matches(FileText, Pattern);
            StringDictionary my_dictionary = new StringDictionary();
            List<string> wordArray = new List<string>();

            for (int i = 0; i < m_matchCollection.Count; i++)
            {
                string word = m_matchCollection[i].Value;
                string wordLower = word.ToLower();

                // check for just underscores.
                if (wordLower.Length > 0 && Char.IsLetter(wordLower, 0)) // addition to this recently.  First letter
                {
                    if (!my_dictionary.ContainsKey(wordLower))
                    {
                        my_dictionary.Add(wordLower, "1");
                        wordArray.Add(wordLower); // add string key to array
                    }
                    else
                    {
                        Int64 count = Convert.ToInt32(my_dictionary[wordLower]);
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
                m_MatchUnitList.Add(m_matchUnit);
            }

            m_MatchUnitList.Sort();
            return m_MatchUnitList;
        } // end sortfromtext

        /// <summary>
        /// Sets every unit's SortAlphabeticallyFirst and sorts the list in place, so the caller's
        /// list order changes. Each line is an optional 1-based rank and tab, then the frequency
        /// and tab when ShowFrequencyNumbers is set, then the trimmed word and CRLF; with rank and
        /// frequency on, the first line reads like 1, tab, 5, tab, the.
        /// </summary>
        public string GetBasicTextResults(List<MatchUnit> m_MatchUnitList, bool ShowFrequencyNumbers, bool SortAlphabeticallyFirst,bool ShowWordCount)
        {

            /*
               *  Sorting & Displaying Data                      
               * 
               * 
               */

            for (int i = 0; i < m_MatchUnitList.Count; i++)
            {
                // Overwrites each unit's own flag, so this call's SortAlphabeticallyFirst wins
                // over the one used when the list was counted.
                m_MatchUnitList[i].SortAlphabeticallyFirst = SortAlphabeticallyFirst;
            }

            m_MatchUnitList.Sort();

            /*
               * Sorting & Displaying Data                      
               * 
               * 
               */
            StringBuilder sb = new StringBuilder();
            // The branch is chosen once for the whole list, not for each line.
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
            // Ends the text with a single space, so an empty list returns " " rather than an empty
            // string.
            sb.Append(" ");
            return sb.ToString();
        }

        /// <summary>
        /// Works like GetBasicTextResults, plus an optional percentage column computed against the
        /// caller's Total and placed after the rank, before the frequency.
        /// </summary>
        public string GetBasicTextResults2(List<MatchUnit> m_MatchUnitList, bool ShowFrequencyNumbers, bool SortAlphabeticallyFirst, bool ShowWordCount, bool ShowPercentageOfTotal, int Total)
        {

            /*
               *  Sorting & Displaying Data                      
               * 
               * 
               */

            for (int i = 0; i < m_MatchUnitList.Count; i++)
            {
                // As in GetBasicTextResults, the flag passed here replaces each unit's own before
                // sorting.
                m_MatchUnitList[i].SortAlphabeticallyFirst = SortAlphabeticallyFirst;
            }

            m_MatchUnitList.Sort();

            /*
               * Sorting & Displaying Data                      
               * 
               * 
               */
            StringBuilder sb = new StringBuilder();
            if (ShowFrequencyNumbers)
            {
                for (int i = 0; i < m_MatchUnitList.Count; i++)
                {
                    if (ShowWordCount)
                    {
                        sb.Append((i + 1).ToString() + "\t");
                    }
                    if (ShowPercentageOfTotal)
                    {
                        double idouble, totaldouble, division;


                        // 100 * frequency / Total, to two decimals; frequency 2 of Total 8 gives
                        // 200 / 8 = 25.00%.
                        idouble = Convert.ToDouble((100 * m_MatchUnitList[i].frequency));
                        totaldouble = Convert.ToDouble(Total);

                        division = idouble / totaldouble;
                        sb.Append(division.ToString("F2") + "%\t");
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

                    // The branch without frequencies still writes the percentage when asked, so a
                    // line can hold just rank, percentage and word.
                    if (ShowPercentageOfTotal)
                    {
                        double idouble, totaldouble, division;


                        idouble = Convert.ToDouble((100 * m_MatchUnitList[i].frequency));
                        totaldouble = Convert.ToDouble(Total);

                        division = idouble / totaldouble;
                        sb.Append(division.ToString("F2") + "%\t");

                    }
                    sb.Append(m_MatchUnitList[i].word.Trim());
                    sb.Append("\r\n");
                }
            }
            // Ends with the same single trailing space as GetBasicTextResults.
            sb.Append(" ");
            return sb.ToString();
        }
        
    } // end class
} // end namespace
