/*
 * Counts how often each regex match occurs in a text and formats the counts for display.
 * SortFromText lowercases the text, matches Pattern case-insensitively, and stores both the unit
 * list and the raw match count Total in fields. GetRepetitionsCount, GetTotalCount,
 * GetBasicTextResults and LoadListBox read those fields, so they describe the most recent
 * SortFromText call. The display flags decide which columns each output line carries.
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
    public class WordCounter
    {
        /////////////
        ///  CLASS VARIABLES

        public List<MatchUnit> m_MatchUnitRepetitionList;
        /// <summary>
        /// Replaced by each SortFromText call; the other methods read it, and GetBasicTextResults
        /// re-sorts it in place.
        /// </summary>
        public List<MatchUnit> m_MatchUnitList;
        public bool ShowFrequencyNumbers;
        public bool SortAlphabeticallyFirst;
        public bool ShowWordCount;
        public bool ShowPercentageOfTotal;
        /// <summary>
        /// Number of raw matches in the last counted text, repeats included; the percentage column
        /// divides by it.
        /// </summary>
        public int Total;
        /// <summary>
        /// IgnoreCase by default, and applied to every regex this class runs.
        /// </summary>
        public RegexOptions options;
        public string OriginalText;

        ////////////////////////////////////////////////////////
        // CONSTRUCTOR
        public WordCounter()
        {
            m_MatchUnitList = new List<MatchUnit>();
            m_MatchUnitRepetitionList = new List<MatchUnit>();
            ShowFrequencyNumbers = false;
            SortAlphabeticallyFirst = false;
            ShowWordCount = false;
            ShowPercentageOfTotal = false;
            Total = 1;
            options = RegexOptions.IgnoreCase;
            OriginalText = "";
        }

        //////////////////////////////////////////
        /// <summary>
        /// Used to sort a text files words
        /// </summary>
        /// <param name="filename">the filename being sorted</param>
        /// <returns>A collection of match-units containing frequency matches</returns>
        public List<MatchUnit> SortFromFile(string filename, string Pattern)
        {
            /* File usage*/
            StreamReader myStreamReader = new StreamReader(filename);
            // Reads the whole file into one string and counts it with SortFromText, so the fields
            // describe this file afterwards.
            string FileText = myStreamReader.ReadToEnd();
            myStreamReader.Close();
            /* End file Stuff */

            return SortFromText(FileText, Pattern);
        } // end sortfrom file

        //////////////////////////////////////////
        /// <summary>
        /// Used to sort the file array text
        /// </summary>
        /// <param name="FileText">The text being sorted</param>
        /// <returns>A collection of match-units containing frequency matches</returns>
        public List<MatchUnit> SortFromText(string FileText, string Pattern)
        {

            m_MatchUnitList = new List<MatchUnit>();

            // Lowercases the text and appends CRLF, so a pattern that needs whitespace after a
            // word can still match the last word of the text.
            MatchCollection m_matchCollection = Regex.Matches(FileText.ToLower() + "\r\n", Pattern, options);
            // Counts every match before duplicates are merged; for example, "a b a" with \w+ gives
            // Total 3 and two units.
            Total = m_matchCollection.Count;

            System.Collections.Specialized.StringDictionary my_dictionary = new System.Collections.Specialized.StringDictionary();
            List<string> wordArray = new List<string>();

            for (int i = 0; i < m_matchCollection.Count; i++)
            {
                string word = m_matchCollection[i].Value;
                // Trimmed as well as lowercased, so matches that differ only by surrounding
                // whitespace merge into one entry.
                string wordLower = word.Trim().ToLower();

                if (!my_dictionary.ContainsKey(wordLower))
                {
                    my_dictionary.Add(wordLower, "1");
                    wordArray.Add(wordLower); // add string key to array
                }
                else
                {
                    // Counts are kept as strings in the StringDictionary and parsed back for each
                    // increment.
                    Int64 count = Convert.ToInt32(my_dictionary[wordLower]);
                    count++; // increment by one
                    my_dictionary[wordLower] = count.ToString();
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

            // The order comes from MatchUnit's comparison, using the SortAlphabeticallyFirst value
            // copied into each unit above.
            m_MatchUnitList.Sort();

            return m_MatchUnitList;
        } // end sortfromtext

        /// <summary>
        /// Writes each repeated word frequency - 1 times, space-padded, and counts NewPattern
        /// matches in that text. With the counting pattern, a word seen 3 times adds 2 matches and
        /// a word seen once adds nothing.
        /// </summary>
        public int GetRepetitionsCount(string NewPattern)
        {
            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < m_MatchUnitList.Count; i++)
            {
                if (m_MatchUnitList[i].frequency > 1) // only do results that have multiple repetition
                {
                    for (int j = 1; j < m_MatchUnitList[i].frequency; j++)
                    {
                        sb.Append(" " + m_MatchUnitList[i].word + " ");
                    }
                }
            }
            MatchCollection matches = Regex.Matches(sb.ToString().ToLower() + "\r\n", NewPattern, options);

            return matches.Count;
        }

        /// <summary>
        /// Sums the frequencies from the last count; NewPattern plays no part in the result.
        /// </summary>
        public int GetTotalCount(string NewPattern)
        {
            int count = 0;
            // new faster total algorithm less regexes
            for (int i = 0; i < m_MatchUnitList.Count; i++)
            {
                count += Convert.ToInt32(m_MatchUnitList[i].frequency);
            }
            return count;
        }

        /// <summary>
        /// Rebuilds a text with every word repeated frequency times and counts NewPattern over it
        /// in one regex pass.
        /// </summary>
        public int GetTotalCountOld(string NewPattern)
        {
            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < m_MatchUnitList.Count; i++)
            {
                for (int j = 0; j < m_MatchUnitList[i].frequency; j++)
                {
                    sb.Append("   " + m_MatchUnitList[i].word + " ");
                }
            }
            MatchCollection matches = Regex.Matches(sb.ToString().ToLower() + "\r\n", NewPattern, options);
            return matches.Count;
        }

        /// <summary>
        /// Re-sorts the stored units with the current SortAlphabeticallyFirst, then builds one line
        /// per unit. Each line holds an optional 1-based rank, percentage and frequency, each
        /// followed by a tab, then the word.
        /// </summary>
        public StringCollection GetBasicTextResults()
        {

            StringCollection m_strCollection = new StringCollection();

            /*
               *  Sorting & Displaying Data                      
               * 
               * 
               */

            for (int i = 0; i < m_MatchUnitList.Count; i++)
            {
                m_MatchUnitList[i].SortAlphabeticallyFirst = SortAlphabeticallyFirst;
            }

            m_MatchUnitList.Sort();

            /*
               * Sorting & Displaying Data                      
               * 
               * 
               */
            for (int i = 0; i < m_MatchUnitList.Count; i++)
            {
                StringBuilder sb = new StringBuilder();
                if (ShowWordCount)
                {
                    sb.Append((i + 1).ToString() + "\t");
                }

                if (ShowPercentageOfTotal)
                {
                    double idouble, totaldouble, division;


                    // Percent of Total, to two decimals; frequency 3 with Total 12 gives 300 / 12
                    // = 25.00%.
                    idouble = Convert.ToDouble((100 * m_MatchUnitList[i].frequency));
                    totaldouble = Convert.ToDouble(Total);

                    division = idouble / totaldouble;
                    sb.Append(division.ToString("F2") + "%\t");

                }

                if (ShowFrequencyNumbers)
                {
                    sb.Append(m_MatchUnitList[i].frequency.ToString() + "\t");

                }
                sb.Append(m_MatchUnitList[i].word.Trim());
                m_strCollection.Add(sb.ToString());

            } // end i loop - for loop


            return m_strCollection;
        }

        /// <summary>
        /// Replaces the list box contents with the lines from GetBasicTextResults, which also
        /// re-sorts m_MatchUnitList.
        /// </summary>
        public void LoadListBox(ref ListBox m_ListBox)
        {
            StringCollection m_resultsCollection = GetBasicTextResults();
            m_ListBox.Items.Clear();
            for (int i = 0; i < m_resultsCollection.Count; i++)
            {
                m_ListBox.Items.Add(m_resultsCollection[i]);
            } // loop for it
        } //procedure load listbox
    } // end class
} // end namespace
