/*
 * Pairs each word found in one language side of a segment list with the words counted on the other
 * side of the segments that contain it. Solve counts words over all segments' joined text, then
 * for each word rescans every segment to find those holding it, and counts the opposite-language
 * text of just those segments. FormatDataForListBox flattens the result into indented list box
 * lines. Each step builds its own WordCounter, so no counting state carries over between calls.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using TranslationHelper;

namespace WordListCreator2.Classes
{
    public class Solver_A
    {

         #region Solver_A
        public Solver_A()
        {
        }

        /// <summary>
        /// Joins the Source or Translation of every segment, each followed by a space, with one
        /// extra space before the first; an empty list gives an empty string. The spaces keep words
        /// of neighbouring segments from running together.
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
        /// Counts Pattern matches over the joined text; the SortAlphabetically flag is handed to
        /// the counter so each MatchUnit carries it into the final Sort.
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
        /// Counts each segment of the control on its own and keeps the segment when one of its
        /// counted words equals Word exactly. WordCounter trims and lowercases its words, so Word
        /// must already be lowercase to match.
        /// </summary>
        public List<Segment> FindAllSegmentsWithWord(bool SortAlphabetically, string Word, string Pattern, bool SourceLanguage, TranslationControl m_TranslationControl)
        {

            List<Segment> m_MatchSegments = new List<Segment>();

            WordCounter wordCounter = new WordCounter();
            wordCounter.ShowFrequencyNumbers = true;
            wordCounter.ShowPercentageOfTotal = true;
            wordCounter.ShowWordCount = true;
            wordCounter.SortAlphabeticallyFirst = SortAlphabetically;

            for (int i = 0; i < m_TranslationControl.Data.SegmentList.Count; i++)
            {
                string nvText = "";
                if (SourceLanguage)
                {
                    nvText = m_TranslationControl.Data.SegmentList[i].Source;

                }
                else
                {
                    nvText = m_TranslationControl.Data.SegmentList[i].Translation;
                }
                List<MatchUnit> m_MatchUnitList = wordCounter.SortFromText(nvText, Pattern);
                
                for (int j = 0; j < m_MatchUnitList.Count; j++)
                {
                    if (Word == m_MatchUnitList[j].word)
                    {        
                        // found it already - go to the next text - move on...
                        m_MatchSegments.Add(m_TranslationControl.Data.SegmentList[i]);
                        // Ends the scan of this segment once it has been added.
                        j = m_MatchUnitList.Count;
                    }                 
                }


            }

            return m_MatchSegments;
        }

      

        public List<Solver_A_DataElement> Solve(string Pattern, bool SourceLanguage, TranslationControl m_TranslationControl)
        {

            List<Solver_A_DataElement> m_solver_a_dataelement_list = new List<Solver_A_DataElement>();
            // All words of the chosen language over every segment, with alphabetical ordering
            // requested.
            List<MatchUnit> m_MatchUnitList = GetMatchesFromText(true, Pattern, SourceLanguage, m_TranslationControl.Data.SegmentList);

            for (int i = 0; i < m_MatchUnitList.Count; i++)
            {
                string searchThisWord = m_MatchUnitList[i].word;
                // Rescans every segment for each word, so the work grows with the number of words
                // times the number of segments.
                List<Segment> m_SegmentList = FindAllSegmentsWithWord(false, searchThisWord, Pattern, SourceLanguage, m_TranslationControl);
                // Counts the other language (!SourceLanguage) of only the segments that hold the
                // word, without alphabetical ordering.
                List<MatchUnit> m_MatchUnitList2 = GetMatchesFromText(false, Pattern,  !SourceLanguage, m_SegmentList);
                
                Solver_A_DataElement m_solver_a_dataelement = new Solver_A_DataElement();
                m_solver_a_dataelement.m_list = m_MatchUnitList2;
                m_solver_a_dataelement.Word = searchThisWord;
                m_solver_a_dataelement_list.Add(m_solver_a_dataelement);
            }
            return m_solver_a_dataelement_list;
        } // end solve

        public void FormatDataForListBox(List<Solver_A_DataElement> m_elements, ref ListBox m_ListBox)
        {
            m_ListBox.Items.Clear();
            for (int i = 0; i < m_elements.Count; i++)
            {
                m_ListBox.Items.Add(m_elements[i].Word);
                for (int j = 0; j < m_elements[i].m_list.Count; j++)
                {
                    // Shows at most four translation words under each word, tab-indented with a
                    // 1-based rank and frequency; j = 0 to 3 appear as ranks 1 to 4.
                    if (j < 4)
                    {
                        m_ListBox.Items.Add("\t" + (j + 1) + " " + m_elements[i].m_list[j].word + "\t" + m_elements[i].m_list[j].frequency);
                     
                    }
                }
            }
        }
        #endregion
       
    } // end class
} // end namespace
