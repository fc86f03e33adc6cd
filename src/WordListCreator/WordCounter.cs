/*
 * Counts how often each pattern match occurs in a text and formats the counts as sortable lines.
 * SortFromText, or SortFromFile, which reads a file and delegates to it, lowercases the text,
 * collects regex matches and tallies each distinct trimmed match in first-seen order. It keeps the
 * sorted MatchUnit list in m_MatchUnitList and the total match count in Total. GetBasicTextResults
 * and LoadListBox re-sort that list under the current SortAlphabeticallyFirst setting and render
 * it; GetRepetitionsCount and GetTotalCount rebuild text from the stored list and count matches of
 * another pattern in it.
 */
using System;
using System.IO;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
namespace WordListCreator
{
    public class WordCounter
    {
        public List<MatchUnit>    m_MatchUnitRepetitionList;
        public List<MatchUnit>    m_MatchUnitList;
        public bool               ShowFrequencyNumbers;
        public bool               SortAlphabeticallyFirst;
        public bool               ShowWordCount;
        public bool               ShowPercentageOfTotal;
        /// <summary>
        /// SortFromText sets this to the raw match count, repeats included; it is the denominator
        /// for percentages.
        /// </summary>
        public int                Total;
        public RegexOptions       options;
        public string             OriginalText;

        public WordCounter()
        {
            m_MatchUnitList = new List<MatchUnit>();
            m_MatchUnitRepetitionList = new List<MatchUnit>();
            ShowFrequencyNumbers   = false;
            SortAlphabeticallyFirst= false;
            ShowWordCount          = false;
            ShowPercentageOfTotal  = false;
            Total                  =1;
            options = RegexOptions.IgnoreCase ;
            OriginalText = "";
        } // end WordCounter constructor
        
        public List<MatchUnit> SortFromFile( string filename ,string Pattern )
        {
            StreamReader m=new StreamReader( filename );
            string temp = m.ReadToEnd();
            m.Close();
            return SortFromText(temp, Pattern);
        } // end SortFromFile

        public List<MatchUnit> SortFromText(string FileText ,string Pattern)
        {
            m_MatchUnitList = new List<MatchUnit>();
            MatchCollection  mc;
            // A trailing "\r\n" is appended so that patterns needing whitespace or a line end
            // after an item, such as the sentence pattern, can still match the last one.
            mc = Regex.Matches(FileText.ToLower() + "\r\n",Pattern,options);
            Total = mc.Count;
            // Counts are stored as strings keyed by the trimmed, lowercased match, while sl keeps
            // the first-seen order. E.g. "The cat the" with the plain word pattern gives the
            // matches the, cat, the, so the counts are the:2 and cat:1 and Total is 3.
            StringDictionary sd = new StringDictionary();
            List<string> sl= new List<string>();

            for(int i=0 ; i < mc.Count ;i++)
            {
                string temp = mc[i].Value;
                string key = temp.Trim().ToLower();
                if(!sd.ContainsKey(key))
                {
                    sd.Add(key,"1");
                    sl.Add(key);
                }
                else
                {
                    long count = Convert.ToInt32(sd[key]);
                    count++;
                    sd[key] = count.ToString();
                } // end loop else
            } // end loop for

            for(int i=0 ; i < sl.Count ; i++)
            {
                MatchUnit newUnit   = new MatchUnit();
                newUnit.word        = sl[i];
                newUnit.frequency   = Convert.ToInt32(sd[sl[i]],10);
                newUnit.SortAlphabeticallyFirst = SortAlphabeticallyFirst;
                m_MatchUnitList.Add(newUnit);
            } // end for loop

            // Each unit sorts by its own SortAlphabeticallyFirst, copied from this counter above;
            // SortByLength stays false.
            m_MatchUnitList.Sort();
            return m_MatchUnitList;
        } // end SortFromText

        /// <summary>
        /// Rebuilds text holding each word frequency - 1 times, which are its occurrences beyond
        /// the first, and counts NewPattern matches in it; e.g. "the" at frequency 3 becomes " the
        /// the ", which yields 2 matches under the plain word pattern.
        /// </summary>
        public int GetRepetitionsCount(string NewPattern)
        {
            StringBuilder st = new StringBuilder();
            for(int i = 0 ; i < m_MatchUnitList.Count ; i++)
            {
                if( m_MatchUnitList[i].frequency > 1 )
                {
                    for(int j =1 ; j < m_MatchUnitList[i].frequency ; j++)
                    {
                        st.Append(" " + m_MatchUnitList[i].word + " ");
                    } // end loop for j
                }
            } // end loop for i

            string strRept = st.ToString();
            MatchCollection  mc;
            mc = Regex.Matches(strRept.ToLower() + "\r\n",NewPattern,options);
            return mc.Count;
        } // end GetRepetitionsCount

        /// <summary>
        /// Like GetRepetitionsCount but repeats every word its full frequency, so the stored words
        /// can be re-counted under another pattern without the original text.
        /// </summary>
        public int GetTotalCount(string NewPattern)
        {
            StringBuilder st = new StringBuilder();
            for(int i = 0 ; i < m_MatchUnitList.Count ; i++)
            {
                    for(int j =0 ; j < m_MatchUnitList[i].frequency; j++)
                    {
                        st.Append("   " + m_MatchUnitList[i].word + " ");
                    } // end loop for j
            } // end loop for i
            string strRept = st.ToString();
            MatchCollection  mc;
            mc = Regex.Matches(strRept.ToLower() + "\r\n",NewPattern,options);

            return mc.Count;
        } // end GetTotalCount
        
        /// <summary>
        /// Each line holds optional tab-separated columns (1-based rank, percentage, frequency)
        /// followed by the word. E.g. frequency 2 with Total 8 and all flags on gives
        /// "1\t25.00%\t2\tthe".
        /// </summary>
        public StringCollection GetBasicTextResults()
        {
            StringCollection sresults = new StringCollection();
            for(int i = 0 ; i < m_MatchUnitList.Count ; i++)
            {
                //Set the comparison mode
                //VERY IMPORTANT
                m_MatchUnitList[i].SortAlphabeticallyFirst = SortAlphabeticallyFirst;
            } // end loop for i
            //Sort list
            m_MatchUnitList.Sort();

            for(int i = 0 ; i < m_MatchUnitList.Count ; i++)
            {
                StringBuilder strRept = new StringBuilder();
                if(ShowWordCount)
                {
                    strRept.Append ((i+1).ToString() + "\t");
                }
                if(ShowPercentageOfTotal)
                {
                    // The percentage is 100 times the frequency divided by Total in floating
                    // point, formatted to two decimal places.
                    double l = 100 * m_MatchUnitList[i].frequency;
                    double m = l/Total;
                    strRept.Append  ( m.ToString("F2") + "%\t");
                }
                
                if( ShowFrequencyNumbers )
                {
                    strRept.Append (m_MatchUnitList[i].frequency.ToString() + "\t");
                }
                strRept.Append   (m_MatchUnitList[i].word.Trim());
                sresults.Add(strRept.ToString());
            } // end for i
            return sresults;
        } // end GetBasicTextResults
        
        /// <summary>
        /// The list box is cleared first, so it shows only the latest results, in the current sort
        /// order.
        /// </summary>
        public void LoadListBox(ref ListBox m_ListBox)
        {
            StringCollection sresults = GetBasicTextResults();
            m_ListBox.Items.Clear();
            for(int i = 0 ; i < sresults.Count ; i++)
            {
                m_ListBox.Items.Add(sresults[i]);
            }
        } // end LoadListBox

    } // end class WordCounter
} // end namespace  WordListCreator
