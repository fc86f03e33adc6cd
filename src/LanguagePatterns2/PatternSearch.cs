using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Collections.Specialized;
using System.Text;
using System.Windows.Forms;

namespace LanguagePatterns2
{
	public class PatternSearch
	{
		public PatternSearch()
		{
      
		
		}

		public string GetFileText(string filename)
		{
			string result = "";
			StreamReader sr = new StreamReader(filename, true);
 
			result = sr.ReadToEnd();
			sr.Close();
			return result;
		}

		/// <summary>
		/// Words are runs of \w characters, which include Hangul and digits; punctuation and spaces
		/// only separate them.
		/// </summary>
		public StringCollection CutWords(string data)
		{
			StringCollection sc = new StringCollection();
      
			string pattern = @"\w+";
			foreach(Match m in Regex.Matches(data, pattern, RegexOptions.Singleline   ))
			{
				sc.Add(m.Value.ToLower().Trim());
			}
			return sc;
		}

		/// <summary>
		/// Builds a gap pattern framed by 1s: seed 2 gives "1101" and seed 5 gives "11011"; -1
		/// gives "11" and -2 gives "1".
		/// </summary>
		public string CreatBinaryPattern(int seed)
		{
			if(seed == -2)
			{
				return "1";
			}
			if(seed == -1)
			{
				return "11";
			}
			string binarystring = "1";
			binarystring  = binarystring + Convert.ToString(seed,2); 
			binarystring += "1";
			return binarystring;
		}

		/// <summary>
		/// Returns a run of ones of the given length; zero or less gives an empty pattern.
		/// </summary>
		public string CreatBinaryPattern2(int NumberOfConsecutiveWords)
		{
			string returnPattern = "";
			for(int i = 0; i < NumberOfConsecutiveWords; i++)
			{
				returnPattern += "1";
			}
			return returnPattern;

		}


		/// <summary>
		/// Each position in searchPattern maps one word: '1' keeps the word, any other character
		/// becomes a blank. Windows slide one word at a time, so overlapping instances are all
		/// counted.
		/// </summary>
		public PatternUnitCollection SearchPattern(StringCollection sc, string searchPattern)
		{


			PatternUnitCollection m_PatternUnitCollection = new PatternUnitCollection();
      
			StringDictionary sd = new StringDictionary();
			StringCollection TempList = new StringCollection();

			string blank = " (blank) ";
			//Loop through the string collection for words
			for(int i = 0; i < sc.Count - (searchPattern.Length - 1); i++)
			{

				StringBuilder sb  = new StringBuilder();
				//It uses the binary string searchpattern to figure out what words to add to the string Builder
				//As it encounters a one in the string it adds a word of the string collection to the stringbuilder
				//If it sees a 0 it adds the text blank to the string builder.

				for(int k = i; k < i + searchPattern.Length; k++)
				{
					if(searchPattern[k-i]=='1')
					{
						sb.Append(sc[k]+ " "); 

					}
					else
					{
						sb.Append(blank);
					}
				}
				string buildWord	= sb.ToString();

				if(sd.ContainsKey(buildWord))
				{
					int amount = Convert.ToInt32(sd[buildWord],10); 

					amount++;
					sd[buildWord] = amount.ToString();
				}
				else
				{
					//Add the pattern :  with the combined sentence pieces
					sd.Add(buildWord,"1");
					//Get a list of all words to a string collection.
					TempList.Add(buildWord);
				}

			}


			//Go through a list of the pattern with the combined sentance pieces and add them
			//to the collection.

			for(int l = 0; l < TempList.Count; l++)
			{
				string thisPattern = TempList[l]; 

				int PatternAmount = Convert.ToInt32(sd[thisPattern],10);

				PatternUnit m_unit = new PatternUnit();

				m_unit.FrequencyCount = PatternAmount;
				m_unit.Pattern = searchPattern;
				// Each pass shortens runs of blanks; four passes fold a run of up to sixteen
				// blanks into one.
				m_unit.PatternInstance = thisPattern.Replace(blank + blank,blank);
				m_unit.PatternInstance = m_unit.PatternInstance.Replace(blank + blank,blank);
				m_unit.PatternInstance = m_unit.PatternInstance.Replace(blank + blank,blank);
				m_unit.PatternInstance = m_unit.PatternInstance.Replace(blank + blank,blank);
				m_PatternUnitCollection.m_List.Add(m_unit);

			}

			m_PatternUnitCollection.m_List.Sort();
			return m_PatternUnitCollection;
		}


		/// <summary>
		/// Pattern i is "1" repeated i+1 times with UsePattern2, or else CreatBinaryPattern(i-2);
		/// each pattern writes one file named after itself in OutputDirectory.
		/// </summary>
		public void SearchForPatterns(bool UsePattern2, string SourceTextFileName, string OutputDirectory,int FirstPattern, int LastPattern)
		{


			//Open sourceTextFile
			string m_text = GetFileText(SourceTextFileName);

			//Break file up into words.
			StringCollection sc  = CutWords(m_text);
			//Loop through This
			for(int i = FirstPattern; i < LastPattern +1; i++)
			{
				//Get bitmap pattern, for example: 1110, or 11010 etc.

				string BinaryPattern="";
				if(UsePattern2)
				{
					BinaryPattern = CreatBinaryPattern2(i + 1);
				}
				else
				{
					BinaryPattern = CreatBinaryPattern(i-2);
				}

				//Search for all instances of this pattern
				PatternUnitCollection coll = SearchPattern(sc,BinaryPattern);
				//Filename
				string OutFileName = OutputDirectory + "/" + BinaryPattern + ".txt";
				//Save to file
				coll.Save(OutFileName);
			}
		}

		/// <summary>
		/// Every file in the directory must be a saved PatternUnitCollection, or Open fails during
		/// deserialisation.
		/// </summary>
		public void MergePatternFiles(string PatternDirectories, string MergedPatternFilename)
		{
			PatternUnitCollection m_PatternUnitCollection = new PatternUnitCollection();


			string[] FilesInDirectory = System.IO.Directory.GetFiles(PatternDirectories);

			for(int i = 0; i < FilesInDirectory.Length; i ++)
			{
				PatternUnitCollection m_coll = new PatternUnitCollection();

				m_coll.Open(FilesInDirectory[i]);

				m_PatternUnitCollection.Merge(m_coll);

			}
			m_PatternUnitCollection.m_List.Sort();

			m_PatternUnitCollection.Clean();

			m_PatternUnitCollection.Save(MergedPatternFilename);
		}

		public PatternUnitCollection SearchForPatternsWithSpecificPattern(string binaryPattern,string SourceText)
		{

			//Break text up into words.
			StringCollection sc  = this.CutWords(SourceText);
			PatternUnitCollection m_PatternUnitCollection = SearchPattern(sc ,binaryPattern);
			return m_PatternUnitCollection;
		}


	}
}
