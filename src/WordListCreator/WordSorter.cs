/*
 * Builds word-frequency lists from a file or a string and formats them as text. The three Sort
 * methods share one routine: run a regular expression over the text, lowercase each match so case
 * variants merge, skip matches that do not start with a letter, tally the rest, and return one
 * MatchUnit per distinct word sorted under the given flag. The two GetBasicTextResults methods
 * re-sort a list supplied by the caller and render it as tab-separated lines.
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
	public class WordSorter
	{
		public WordSorter()
		{
		}

        /// <summary>
        /// Reads the whole file into memory, then counts tokens made of letters, digits,
        /// underscores and apostrophes. For example, "The cat, the dog's 2 dogs" gives the 2, cat
        /// 1, dog's 1 and dogs 1, and "2" is dropped.
        /// </summary>
        public List<MatchUnit> SortFromFile(string filename, bool SortAlphabeticallyFirst)
		{
            List<MatchUnit> m_MatchUnitList = new List<MatchUnit>();
            
			StreamReader fp = new StreamReader(filename);
			string sFileText=fp.ReadToEnd();
			fp.Close();

            string Pattern = "[\\w']+";

			MatchCollection matches = Regex.Matches(sFileText, Pattern);
			
			StringDictionary dHash=new StringDictionary();
			// ListofWords keeps the first-seen order of distinct words, while dHash stores each
			// count as a decimal string that is parsed, incremented and written back on every
			// repeat.
			List<string> ListofWords=new List<string>();

			
			for (int i=0;i<matches.Count;i++)
			{
				String sword=matches[i].Value;
				String lsword=sword.ToLower();

				//ingore numbers and punctuation
				if (Char.IsLetter(lsword, 0))
				{

					if (!dHash.ContainsKey(lsword))
					{
						dHash.Add(lsword,"1");
						ListofWords.Add(lsword);
					}
					else
					{
						long num=Convert.ToInt32(dHash[lsword]);
						num++;
						dHash[lsword]=num.ToString();
					}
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
        /// Works like SortFromFile but uses the caller's pattern, matched case-sensitively with no
        /// options. The pattern must not yield empty matches, because the first-character test
        /// reads index 0.
        /// </summary>
        public List<MatchUnit> SortFromFileWithPattern(string Pattern,string filename, bool SortAlphabeticallyFirst)
		{
            List<MatchUnit> m_MatchUnitList = new List<MatchUnit>();
			StreamReader fp = new StreamReader(filename);
			string sFileText=fp.ReadToEnd();
			fp.Close();

			MatchCollection matches = Regex.Matches(sFileText, Pattern);
			
			StringDictionary dHash=new StringDictionary();
			List<string> ListofWords=new List<string>();

			
			for (int i=0;i<matches.Count;i++)
			{
				String sword=matches[i].Value;
				String lsword=sword.ToLower();

                if (Char.IsLetter(lsword, 0))
                {
					if (!dHash.ContainsKey(lsword))
					{
						dHash.Add(lsword,"1");
						ListofWords.Add(lsword);
					}
					else
					{
						long num=Convert.ToInt32(dHash[lsword]);
						num++;
						dHash[lsword]=num.ToString();
					}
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
        /// Applies the same counting as SortFromFile to text that is already in memory.
        /// </summary>
        public List<MatchUnit> SortFromText(string FileText,  bool SortAlphabeticallyFirst)
        {
            List<MatchUnit> m_MatchUnitList = new List<MatchUnit>();

            string Pattern = "[\\w']+";

            MatchCollection matches = Regex.Matches(FileText, Pattern);

            StringDictionary dHash = new StringDictionary();
            List<string> ListofWords = new List<string>();


            for (int i = 0; i < matches.Count; i++)
            {
                String sword = matches[i].Value;
                String lsword = sword.ToLower();

                //ingore numbers and punctuation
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
        

        /// <summary>
        /// Sorts the caller's list in place under the given flag, then writes one line per word
        /// ending in "\r\n". Each line holds an optional 1-based rank, an optional count and then
        /// the word, separated by tabs.
        /// </summary>
        public string GetBasicTextResults(List<MatchUnit> m_MatchUnitList,bool ShowFrequencyNumbers,bool SortAlphabeticallyFirst,bool ShowWordCount)
		{
			for (int i=0;i<m_MatchUnitList.Count;i++)
			{
				m_MatchUnitList[i].SortAlphabeticallyFirst=SortAlphabeticallyFirst;
			}
			m_MatchUnitList.Sort();
			
            StringBuilder sb = new StringBuilder();
			if (ShowFrequencyNumbers)
			{
				for (int i=0;i<m_MatchUnitList.Count;i++)
				{
				    if (ShowWordCount)
				    {
					    sb.Append((i+1).ToString()+ "\t");
				    }
					sb.Append(m_MatchUnitList[i].frequency.ToString() + "\t");
					sb.Append(m_MatchUnitList[i].word.Trim());
				    sb.Append("\r\n");			
				}
			}
			else
			{
				for (int i=0;i<m_MatchUnitList.Count;i++)
				{
					if (ShowWordCount)
					{
                        sb.Append((i+1).ToString()+ "\t");
					}
					sb.Append(m_MatchUnitList[i].word.Trim());
				
                    sb.Append("\r\n");
				}
				
			}
				
            // A single space follows the last line, so even an empty list returns " ".
            sb.Append(" ");
            return sb.ToString();
		}





        /// <summary>
        /// Works like GetBasicTextResults but can add a percentage column between rank and count,
        /// computed as 100 times the count divided by the caller's Total.
        /// </summary>
        public string GetBasicTextResults2(List<MatchUnit> m_MatchUnitList, bool ShowFrequencyNumbers, bool SortAlphabeticallyFirst, bool ShowWordCount, bool ShowPercentageOfTotal,int Total)
        {
            for (int i = 0; i < m_MatchUnitList.Count; i++)
            {
                m_MatchUnitList[i].SortAlphabeticallyFirst = SortAlphabeticallyFirst;
            }
            m_MatchUnitList.Sort();
			
            StringBuilder sb = new StringBuilder();
			if (ShowFrequencyNumbers)
			{
				for (int i=0;i<m_MatchUnitList.Count;i++)
				{
					if (ShowWordCount)
					{
                        sb.Append((i+1).ToString()+ "\t");
					}
					
					if (ShowPercentageOfTotal)
					{
                        // The 100L factor makes the product a long; a count of 3 with a Total of
                        // 40 prints 7.50%, and a Total of 0 yields an infinite double rather than
                        // an exception.
                        double percentage = Convert.ToDouble(100L*m_MatchUnitList[i].frequency);
                        double dTot = Convert.ToDouble(Total);
                        double dValue = percentage / dTot;
                        sb.Append(dValue.ToString("F2") + "%\t");
					}
					
					sb.Append(m_MatchUnitList[i].frequency.ToString() + "\t");
					sb.Append(m_MatchUnitList[i].word.Trim());
                    sb.Append("\r\n");
							
				}
			}
			else
			{
				for (int i=0;i<m_MatchUnitList.Count;i++)
				{
                    if (ShowWordCount)
                    {
                        sb.Append((i+1).ToString()+ "\t");
                    }
										
					if (ShowPercentageOfTotal)
					{
						// Uses the same percentage formula as above; with ShowFrequencyNumbers
						// off, only rank, percentage and word are written.
						double percentage=Convert.ToDouble(100L*m_MatchUnitList[i].frequency);
                        double dTot = Convert.ToDouble(Total);
                        double dValue = percentage / dTot;
						sb.Append(dValue.ToString("F2")+"%\t");
					}
					
					sb.Append(m_MatchUnitList[i].word.Trim());
                    sb.Append("\r\n");
				}
				
			}
				
            sb.Append(" ");
            return sb.ToString();
        }
	}
}
