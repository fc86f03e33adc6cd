/*
 * Counts recurring sequences of consecutive regex matches in a text. SortFromText turns a mask
 * string into flags and slides a window of that many matches over the lowercased text. It joins
 * each window into a key, writing masked positions as <blank>, tallies the keys into
 * m_MatchUnitList and sets Total to the number of windows. GetBasicTextResults, LoadListBox and
 * GetRepetitionsCount all read that list, so SortFromText must run first for them to reflect a
 * text.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace WordListCreator
{
    public class LanguagePatterns
	{

		public List<MatchUnit> m_MatchUnitRepetitionList;

		public List<MatchUnit> m_MatchUnitList;
		public bool ShowFrequencyNumbers, SortAlphabeticallyFirst, ShowWordCount, ShowPercentageOfTotal;
		/// <summary>
		/// Denominator for percentages; it starts at 1, and SortFromText replaces it with the
		/// window count.
		/// </summary>
		public int Total;
		public RegexOptions options;
        public string OriginalText;

		public LanguagePatterns()
		{
			m_MatchUnitList=new List<MatchUnit>();
            m_MatchUnitRepetitionList = new List<MatchUnit>();
			
			ShowFrequencyNumbers = false;
			SortAlphabeticallyFirst = false;
			ShowWordCount = false;
            ShowPercentageOfTotal = false;
			Total=1;
			options = RegexOptions.IgnoreCase;
            OriginalText = "";
		}

		public List<MatchUnit> SortFromFile(string filename,string Pattern,string BinaryWordPattern)
		{
			StreamReader fp = new StreamReader(filename);
			string sFileText=fp.ReadToEnd();
			fp.Close();
			return SortFromText(sFileText,Pattern,BinaryWordPattern);
		}


        /// <summary>
        /// Maps each character of the lowercased, trimmed mask to a flag: 'x' becomes false (a
        /// blank slot) and any other character true, so "wxw" gives true, false, true.
        /// </summary>
        public List<bool> ConvertToBooleanArray(string BinaryWordPattern)
        {
            BinaryWordPattern = BinaryWordPattern.ToLower().Trim();
            List<bool> x = new List<bool>();
            for (int i = 0; i < BinaryWordPattern.Length; i++)
			{
                if (BinaryWordPattern[i] == 'x')
                    x.Add(false);
                else
                    x.Add(true);
			}
            return x;
        }

        public List<MatchUnit> SortFromText(string FileText, string Pattern, string BinaryWordPattern)
		{
            List<bool> binaryWP =  ConvertToBooleanArray(BinaryWordPattern);

            m_MatchUnitList = new List<MatchUnit>();

            
            // The appended line break gives the text's last word some following whitespace;
            // matching uses options, which defaults to IgnoreCase.
            MatchCollection matches = Regex.Matches(FileText.ToLower() + "\r\n", Pattern, options);
            
            Total = 0;
			StringDictionary dHash=new StringDictionary();
			List<string> ListofWords=new List<string>();

			
			// Windows overlap and advance by one match, so n matches and a mask of length k give
			// n-k+1 keys. With matches "a b c d" and mask "wxw", the keys are "a <blank> c" and "b
			// <blank> d". With fewer matches than mask positions, no key is made and Total stays
			// 0.
			for (int i=0;i<=matches.Count-binaryWP.Count;i++)
			{
                StringBuilder CombinedWord = new StringBuilder();
                int counter = 0;
                for (counter = 0; counter < binaryWP.Count; counter++)
                {
                    if (binaryWP[counter])
                    {
                        CombinedWord.Append(matches[i + counter].Value);
                    }
                    else
                    {
                        CombinedWord.Append("<blank>");
                    }
                    CombinedWord.Append(" ");
                }

                String sword = CombinedWord.ToString().Trim();
				
                Total++;

				if (!dHash.ContainsKey(sword))
				{
					dHash.Add(sword,"1");
					ListofWords.Add(sword);
				}
				else
				{
					long num=Convert.ToInt32(dHash[sword]);
					num++;
					dHash[sword]=num.ToString();
				}
			}
		
			for (int i=0;i<ListofWords.Count;i++)
			{
				MatchUnit m=new MatchUnit();
				m.word=ListofWords[i];
				m.frequency=Convert.ToInt32(dHash[ListofWords[i]],10);
                m.SortAlphabeticallyFirst = SortAlphabeticallyFirst;
				m_MatchUnitList.Add(m);
			}
			
			m_MatchUnitList.Sort();
			return m_MatchUnitList;
		}



		/// <summary>
		/// Builds a string that holds each entry with frequency f above 1 exactly f-1 times, padded
		/// with spaces, and returns how many matches NewPattern finds in it, so only the extra
		/// occurrences are searched.
		/// </summary>
		public int GetRepetitionsCount(string NewPattern)
        {

            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < m_MatchUnitList.Count; i++)
            {
                if (m_MatchUnitList[i].frequency > 1)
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

		public StringCollection GetBasicTextResults()
		{
			StringCollection sc = new StringCollection();
			for (int i=0;i<m_MatchUnitList.Count;i++)
			{
				// Reapplying the current flag and re-sorting lets a change to
				// SortAlphabeticallyFirst made after SortFromText reorder the list in place.
				m_MatchUnitList[i].SortAlphabeticallyFirst=SortAlphabeticallyFirst;
			}
			m_MatchUnitList.Sort();
			
			for (int i = 0; i < m_MatchUnitList.Count; i++)
			{
				StringBuilder sb = new StringBuilder();
				if (ShowWordCount)
				{
					sb.Append((i+1).ToString()+"\t");
				}
				if (ShowPercentageOfTotal)
				{
                    // The 100L factor makes the product a long before conversion; a frequency of 3
                    // with a Total of 40 prints 7.50%.
                    double percentage = Convert.ToDouble(100L * m_MatchUnitList[i].frequency);
                    double dTot = Convert.ToDouble(Total);
                    double dValue = percentage / dTot;
					sb.Append(dValue.ToString("F2")+"%\t");
				}
				if (ShowFrequencyNumbers)
				{
					sb.Append(m_MatchUnitList[i].frequency.ToString() + "\t");
				}
				sb.Append(m_MatchUnitList[i].word.Trim());
				
				sc.Add(sb.ToString());
			}		
			return sc;
		}

		public void LoadListBox(ref ListBox m_ListBox)
		{
			StringCollection sc = GetBasicTextResults();
	
			m_ListBox.Items.Clear();
			for (int i = 0; i < sc.Count; i++)
			{
				m_ListBox.Items.Add(sc[i]);
			}
		}


    }
}
