/*
 * Builds the same word-to-translation-words pairing as Solver_A, but indexes the segments once
 * instead of rescanning them for every word. Solve counts the chosen language over the joined text
 * and builds a dictionary from each word to the indexes of the segments whose own text yields it.
 * For each word it then gathers those segments and counts their opposite-language text.
 * FormatDataForListBox turns the result into a four-column DataTable inside a DataSet.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using System.Data;
using TranslationHelper;

namespace WordListCreator2.Classes
{
    public class Solver_AFast
    {

         #region Solver_AFast
        public Solver_AFast()
        {
        }

        /// <summary>
        /// Joins one language of all segments with a space after each and one leading space, so
        /// words of neighbouring segments stay apart; an empty list gives an empty string.
        /// </summary>
        public string GetLanguageText(bool SourceLanguage, List<Segment> m_SegmentList)
        {
            StringBuilder sb = new StringBuilder();
            if (m_SegmentList.Count > 0)
            {
                if (SourceLanguage)
                {
                    sb.Append(" " + m_SegmentList[0].Source + " ");
                }
                else
                {
                    sb.Append(" " + m_SegmentList[0].Translation + " ");
                }
            }
            for (int s = 1; s < m_SegmentList.Count; s++)
            {
                if (SourceLanguage)
                {
                    sb.Append(m_SegmentList[s].Source + " ");
                }
                else
                {
                    sb.Append(m_SegmentList[s].Translation + " ");
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Counts Pattern matches in the joined text; the final Sort follows the SortAlphabetically
        /// flag that WordCounter copies into each unit.
        /// </summary>
        public List<MatchUnit> GetMatchesFromText(bool SortAlphabetically, string Pattern, bool SourceLanguage, List<Segment> m_SegmentList)
        {
            string text = GetLanguageText(SourceLanguage, m_SegmentList);
            WordCounter wordCounter = new WordCounter();
            wordCounter.ShowFrequencyNumbers = true;
            wordCounter.ShowPercentageOfTotal = true;
            wordCounter.ShowWordCount = true;
            wordCounter.SortAlphabeticallyFirst = SortAlphabetically;
            List<MatchUnit> m_MatchUnitList = wordCounter.SortFromText(text, Pattern);
            m_MatchUnitList.Sort();
            return m_MatchUnitList;
        }

        /// <summary>
        /// Maps indexes back to segments in the given order. Index lists from
        /// BuildWordToSegmentDictionary are ascending and hold each segment once, because a
        /// segment's count yields each word once and s only increases.
        /// </summary>
        public List<Segment> FindAllSegmentsWithWord(List<int> m_indexes, List<Segment> m_segments)
        {

            List<Segment> m_returned = new List<Segment>();
            for (int i = 0; i < m_indexes.Count;i++ )
            {
                m_returned.Add(m_segments[m_indexes[i]]);
            }
            return m_returned;
        }


        /// <summary>
        /// Counts each segment on its own and records, for every distinct word it yields, that
        /// segment's index. For example, if cat is found in segments 0 and 2, the entry is cat
        /// -&gt; [0, 2]. SortAlphabetically changes only the order in which keys are first added,
        /// not the keys or the index lists.
        /// </summary>
        public Dictionary<string,List<int>> BuildWordToSegmentDictionary(bool SortAlphabetically, string Pattern, bool SourceLanguage, List<Segment> m_SegmentList)
        {
            Dictionary<string, List<int>> m_dictionary = new Dictionary<string, List<int>>();
            WordCounter wordCounter = new WordCounter();
            wordCounter.ShowFrequencyNumbers = true;
            wordCounter.ShowPercentageOfTotal = true;
            wordCounter.ShowWordCount = true;
            wordCounter.SortAlphabeticallyFirst = SortAlphabetically;

            for (int s = 0; s < m_SegmentList.Count; s++)
            {
                List<MatchUnit> m_MatchUnitList = new List<MatchUnit>();
                if (SourceLanguage)
                {
                    m_MatchUnitList = wordCounter.SortFromText(m_SegmentList[s].Source, Pattern);
                }
                else
                {
                    m_MatchUnitList = wordCounter.SortFromText(m_SegmentList[s].Translation, Pattern);
                }
                for (int w = 0; w < m_MatchUnitList.Count; w++)
                {

                    string word = m_MatchUnitList[w].word;
                    if (m_dictionary.ContainsKey(word))
                    {
                        m_dictionary[word].Add(s); // add the number of the segment - so that it is easy to do a lookup
                    }
                    else
                    {
                        List<int> lst = new List<int>();
                        lst.Add(s);
                        m_dictionary.Add(word, lst);
                    }
                }
            }
            return m_dictionary;

        }

      
        /// <summary>
        /// The word list and the dictionary are built with the same Pattern and language; a word
        /// found in no single segment gets no translation words, as in Solver_A.
        /// </summary>
        public List<Solver_A_DataElement> Solve(string Pattern, bool SourceLanguage, TranslationControl m_TranslationControl)
        {
            DateTime startTime = DateTime.Now;

            List<Solver_A_DataElement> m_solver_a_dataelement_list = new List<Solver_A_DataElement>();
            List<MatchUnit> m_MatchUnitList = GetMatchesFromText(true, Pattern, SourceLanguage, m_TranslationControl.Data.SegmentList);
            // Built once before the loop, so each word costs a dictionary lookup instead of a
            // rescan of all segments.
            Dictionary<string, List<int>> dictionary = BuildWordToSegmentDictionary(false, Pattern, SourceLanguage, m_TranslationControl.Data.SegmentList);

            for (int i = 0; i < m_MatchUnitList.Count; i++)
            {
                string searchThisWord = m_MatchUnitList[i].word;
                // The whole text is counted with padding spaces between segments, while each
                // segment is counted alone; a match spanning a segment boundary exists only in the
                // joined text and has no key here, so no segment holds it.
                List<int> m_lstIndexes = dictionary.ContainsKey(searchThisWord) ? dictionary[searchThisWord] : new List<int>();
                List<Segment> m_SegmentList2 = FindAllSegmentsWithWord(m_lstIndexes, m_TranslationControl.Data.SegmentList);
                // Counts the other language over just the segments that hold the word, with no
                // alphabetical ordering.
                List<MatchUnit> m_MatchUnitList2 = GetMatchesFromText(false, Pattern, !SourceLanguage, m_SegmentList2);

                Solver_A_DataElement m_solver_a_dataelement = new Solver_A_DataElement();
                m_solver_a_dataelement.m_list = m_MatchUnitList2;
                m_solver_a_dataelement.Word = searchThisWord;
                m_solver_a_dataelement_list.Add(m_solver_a_dataelement);
            }
            DateTime ft = DateTime.Now;
            TimeSpan ts = ft.Subtract(startTime);

            return m_solver_a_dataelement_list;
        } // end solve

        /// <summary>
        /// Builds one table. For each element it first adds a separator row whose Word column holds
        /// its 1-based position, with zero counts and a blank translation. It then adds rows giving
        /// the word, the rank, a translation word and its frequency. The Word column has no
        /// declared type, so the position is stored as text.
        /// </summary>
        public DataSet FormatDataForListBox(List<Solver_A_DataElement> m_elements)
        {
            DataSet m_returnedDataSet  = new DataSet();
            DataTable myTable = new DataTable();
            myTable.Columns.Add("Word");
            myTable.Columns.Add("Count", Type.GetType("System.Int32"));
            myTable.Columns.Add("Translation Matches by Frequency");
            myTable.Columns.Add("Frequency", Type.GetType("System.Int32"));

            for (int i = 0; i < m_elements.Count; i++)
            {
                DataRow topDummyRow = myTable.NewRow();
                topDummyRow[0] = (i + 1);
                topDummyRow[1] = 0;
                topDummyRow[2] = " ";
                topDummyRow[3] = 0;
                myTable.Rows.Add(topDummyRow);
                for (int j = 0; j < m_elements[i].m_list.Count; j++)
                {
                    DataRow myRow = myTable.NewRow();
                    myRow[0] = m_elements[i].Word;
                    myRow[1] = j + 1;
                    myRow[2] = m_elements[i].m_list[j].word;
                    myRow[3] = m_elements[i].m_list[j].frequency;

                    // Only ranks 1 to 12 are added; rows for later ranks are built but not added
                    // to the table.
                    if (j < 12)
                    {
                        myTable.Rows.Add(myRow);
                    }
                }
            }
            m_returnedDataSet.Tables.Add(myTable);
            return m_returnedDataSet;
        }
        #endregion
       
    } // end class
} // end namespace
