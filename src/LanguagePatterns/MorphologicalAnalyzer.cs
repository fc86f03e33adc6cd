using System;
using System.Collections.Specialized;
using System.IO;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using System.Text;

namespace LanguagePatterns
{
    /// <summary>
    /// Finds recurring word sequences in a text by sliding a binary pattern over its words and
    /// counting each distinct result.
    /// </summary>
    public class PatternSearch
    {
        public PatternSearch()
        {
        }
        /// <summary>
        /// This opens a text file.
        /// </summary>
        /// <param name="filename">The filename of the file to open.</param>
        /// <returns>Returns the contents of the file as a string.</returns>
        public string GetFileText(string filename)
        {
            string m_value = "";
            // The true argument lets the reader detect the encoding from a byte order mark.
            StreamReader rd = new StreamReader(filename, true);
            m_value = rd.ReadToEnd();
            rd.Close();
            return m_value;
        }
        /// <summary>
        /// This takes the contents of a typical English text file and separates it by words.
        /// </summary>
        /// <param name="data">The contents of the file being separated.</param>
        /// <returns></returns>
        public StringCollection CutWords(string data)
        {
            StringCollection m_coll = new StringCollection();
            // \w+ takes runs of letters, digits and underscores as words, and drops punctuation
            // and whitespace. For example, "Don't stop." gives "don", "t" and "stop".
            string pattern = @"\w+";

            foreach (Match m in Regex.Matches(data, pattern, RegexOptions.Singleline))
            {
                m_coll.Add(m.Value.ToLower().Trim());
            }

            return m_coll;
        }
        /// <summary>
        /// This creates the binary pattern, used extensively below in the code, from 
        /// an integer number. This is not the method to use in creating any old
        /// pattern, but only those particular ones that this section of the documentary
        /// is using.
        /// </summary>
        /// <param name="seed">This is the integer number that is passed in.</param>
        /// <returns>Returns the binary pattern.</returns>
        public string CreatBinaryPattern(int seed)
        {
            // Seeds -2 and -1 are special cases for the shortest patterns. Any other seed is
            // written in binary between two 1s. Examples: seed 0 gives "101" and seed 5 gives "1"
            // + "101" + "1" = "11011". SearchForPatterns passes i - 2, so i = 0, 1, 2, 3 and 4
            // give "1", "11", "101", "111" and "1101".
            if (seed == -2)
            {
                return "1";
            }
            if (seed == -1)
            {
                return "11";
            }
            string m_result = "1";
            m_result = m_result + System.Convert.ToString(seed, 2);
            m_result = m_result + "1";
            return m_result;
        }
        /// <summary>
        /// This is a general function for making the binary pattern containing only 1's. 
        /// </summary>
        /// <param name="NumberOfConsecutiveWords"></param>
        /// <returns></returns>
        public string CreatBinaryPattern2(int NumberOfConsecutiveWords)
        {
            // Builds a string of that many 1s, for example 3 gives "111". Zero or a negative
            // number gives an empty string.
            string m_return = "";
            for (int i = 0; i < NumberOfConsecutiveWords; i++)
            {
                m_return = m_return + "1";
            }
            return m_return;
        }
        /// <summary>
        /// This is the main search program. It takes a source collection of words and 
        /// tries to identify recurring patterns. It does so using the binary pattern
        /// given to the following function.
        /// </summary>
        /// <param name="sc">This is the collection of words that make up the source data.</param>
        /// <param name="searchPattern">This is the search pattern.</param>
        /// <returns>Returns the patterns that were found. </returns>
        public PatternUnitCollection SearchPattern(StringCollection sc, string searchPattern)
        {
            PatternUnitCollection m_result = new PatternUnitCollection();
            StringDictionary sd_semanticPatterns = new StringDictionary();
            StringCollection m_semanticPatternsKeyList = new StringCollection();
            string blankString = " (blank) ";
            // The window moves one word at a time, and the bound keeps its last word inside sc.
            // For example, 10 words and a pattern of length 3 give start positions 0 to 7, which
            // is 8 windows. With fewer words than the pattern length there are no windows at all.
            for (int i = 0; i < sc.Count - (searchPattern.Length - 1); i++)
            {
                StringBuilder sb_CurrentInstance = new StringBuilder();
                for (int j = i; j < i + searchPattern.Length; j++)
                {
                    // A '1' keeps the word at that position. Any other character writes the blank
                    // marker instead. Each kept word is followed by a space, so keys end with a
                    // space.
                    if (searchPattern[j - i] == '1')
                    {
                        sb_CurrentInstance.Append(sc[j] + " ");
                    }
                    else
                    {
                        sb_CurrentInstance.Append(blankString);
                    }
                }
                string m_currentKey = sb_CurrentInstance.ToString();
                // StringDictionary holds its values as strings, so each count is parsed, raised by
                // one and written back as text.
                if (sd_semanticPatterns.ContainsKey(m_currentKey))
                {
                    int m_keyInt = System.Convert.ToInt32(sd_semanticPatterns[m_currentKey], 10);
                    m_keyInt++;
                    sd_semanticPatterns[m_currentKey] = m_keyInt.ToString();
                }
                else
                {
                    sd_semanticPatterns.Add(m_currentKey, "1");
                    // This key list remembers the order in which keys were first seen, because
                    // StringDictionary gives no order when enumerated.
                    m_semanticPatternsKeyList.Add(m_currentKey);
                }

            }

            for (int t = 0; t < m_semanticPatternsKeyList.Count; t++)
            {
                string CurrentKeyList = m_semanticPatternsKeyList[t];
                int CurrentFrequency = System.Convert.ToInt32(sd_semanticPatterns[CurrentKeyList], 10);

                PatternUnit m_unit = new PatternUnit();
                m_unit.FrequencyCount = CurrentFrequency;
                m_unit.Pattern = searchPattern;
                // Each Replace turns non-overlapping pairs of adjacent blank markers into one
                // marker, roughly halving a run. Four passes bring a run of up to 16 markers down
                // to one. This changes only the displayed instance; counting used the uncollapsed
                // key.
                m_unit.PatternInstance = CurrentKeyList.Replace(blankString + blankString, blankString);
                m_unit.PatternInstance = m_unit.PatternInstance.Replace(blankString + blankString, blankString);
                m_unit.PatternInstance = m_unit.PatternInstance.Replace(blankString + blankString, blankString);
                m_unit.PatternInstance = m_unit.PatternInstance.Replace(blankString + blankString, blankString);

                m_result.m_List.Add(m_unit);
            }
            // Sorting compares pattern length only. Every unit here has the same pattern, so this
            // sort gives no meaningful order.
            m_result.m_List.Sort();
            return m_result;

        }
        /// <summary>
        /// This is the main search procedure.
        /// </summary>
        /// <param name="SourceTextFileName">This is the filename that is being used as the source data for this search.</param>
        /// <param name="OutputDirectory">This is the directory that the patterns will go in as XML files.</param>
        /// <param name="FirstPattern">This is the first pattern size that will be attempted with this method.</param>
        /// <param name="LastPattern">This is the last pattern size that will be attempted with this search.</param>
        public void SearchForPatterns(bool UsePattern2, string SourceTextFileName, string OutputDirectory, int FirstPattern, int LastPattern)
        {
            string SourceText = GetFileText(SourceTextFileName);
            StringCollection m_words = CutWords(SourceText);
            // LastPattern is inclusive. With UsePattern2, step i searches for i + 1 consecutive
            // words; otherwise the pattern comes from seed i - 2.
            for (int i = FirstPattern; i < (LastPattern + 1); i++)
            {
                string CurrentPattern = "";

                //This method looks only for patterns of 1's. The other one searches
                //for gapped patterns.
                if (UsePattern2)
                {
                    CurrentPattern = CreatBinaryPattern2((i + 1));
                }
                else
                {
                    CurrentPattern = CreatBinaryPattern((i - 2));
                }

                //Here is where the actual searching takes place. The actual method is 
                //similar for both patterns, but produces different results.
                PatternUnitCollection m_CurrentPatternContents = this.SearchPattern(m_words, CurrentPattern);
                // The file is named after the binary pattern. Two steps that produce the same
                // pattern write to the same file, and the later one replaces the earlier. The
                // content is XML even though the extension is .txt.
                string m_OutputFile = OutputDirectory + "/" + CurrentPattern + ".txt";
                m_CurrentPatternContents.Save(m_OutputFile);
            }
        }
        /// <summary>
        /// This method is called when all the pattern files have been created. 
        /// 
        /// This procedure combines all the pattern files, and then tries to
        /// clean them up, by removing all the small collections and other
        /// junk from the file, and then merges a file containing all the patterns.
        /// </summary>
        public void MergePatternFiles(string PatternDirectories, string MergedPatternFilename)
        {
            PatternUnitCollection MasterMergedFile = new PatternUnitCollection();


            // Every file in the directory is opened as a pattern list. A file that is not one
            // makes Open throw, and the merge stops there.
            string[] files = Directory.GetFiles(PatternDirectories);
            for (int i = 0; i < files.Length; i++)
            {
                PatternUnitCollection m_NewPatternData = new PatternUnitCollection();
                m_NewPatternData.Open(files[i]);
                // Units with the same pattern and instance have their frequencies added together.
                // Units not seen before are copied in.
                MasterMergedFile.Merge(m_NewPatternData);
            }
            MasterMergedFile.m_List.Sort();
            // Clean sorts the list itself, so the sort just above does not decide the final order.
            MasterMergedFile.Clean();
            MasterMergedFile.Save(MergedPatternFilename);
        }

        /// <summary>
        /// This searches and returns the pattern that corrisponds with the desired binary pattern.
        /// </summary>
        /// <param name="binaryPattern">The desired binary pattern.</param>
        /// <param name="SourceText">The source text.</param>
        /// <returns>Returns the collection of patterns that corrispond.</returns>
        public PatternUnitCollection SearchForPatternsWithSpecificPattern(string binaryPattern, string SourceText)
        {
            StringCollection m_words = this.CutWords(SourceText);
            PatternUnitCollection m_result = this.SearchPattern(m_words, binaryPattern);
            return m_result;
        }
    }
    /// <summary>
    /// This is a list of all the patterns that were found.
    /// </summary>
    public class PatternUnitCollection
    {
        /// <summary>
        /// This is a dictionary of all the entries. This makes it easier to check for 
        /// duplicates.
        /// </summary>
        public Dictionary<string, int> m_SelfDictionary = new Dictionary<string, int>();
        /// <summary>
        /// This is the actual list of pattern units.
        /// </summary>
        public List<PatternUnit> m_List = new List<PatternUnit>();
        public PatternUnitCollection()
        {
        }
        /// <summary>
        /// Creates the Self Dictionary object. It does exactly what the name suggests. It collects all the
        /// entries and stores them in this dictionary.
        /// </summary>
        public void CreateSelfDictionary()
        {
            // Maps each unit key to its position in m_List. If a key is duplicated, the position
            // of its first occurrence is kept. Rebuild this whenever m_List is replaced.
            m_SelfDictionary = new Dictionary<string, int>();
            for (int i = 0; i < m_List.Count; i++)
            {
                string m_currentKey = m_List[i].GetKey();
                if (!m_SelfDictionary.ContainsKey(m_currentKey))
                {
                    m_SelfDictionary.Add(m_currentKey, i);
                }
            }
        }
        /// <summary>
        /// Merges a new PatternUnitCollection with itself. If they have the same
        /// pattern, but different frequencies, the frequencies are merged.
        /// </summary>
        /// <param name="m_NewCollection"></param>
        public void Merge(PatternUnitCollection m_NewCollection)
        {
            for (int i = 0; i < m_NewCollection.m_List.Count; i++)
            {
                string m_CurrentKey = m_NewCollection.m_List[i].GetKey();
                // This relies on m_SelfDictionary matching m_List. A new collection starts empty,
                // and Open rebuilds the dictionary after loading.
                if (this.m_SelfDictionary.ContainsKey(m_CurrentKey))
                {
                    int m_CurrentDictionaryValue = this.m_SelfDictionary[m_CurrentKey];
                    this.m_List[m_CurrentDictionaryValue].Merge(m_NewCollection.m_List[i]);
                }
                else
                {
                    int m_count = this.m_List.Count;
                    this.m_SelfDictionary.Add(m_NewCollection.m_List[i].GetKey(), m_count);
                    // A clone is stored so that later merges into this collection never change
                    // units owned by the other collection.
                    this.m_List.Add(m_NewCollection.m_List[i].Clone());
                }
            }
        }
        /// <summary>
        /// This method is called to save the pattern list as an XML file.
        /// </summary>
        /// <param name="filename">This is the filename of the file.</param>
        public void Save(string filename)
        {
            // The whole XML text is built in memory first and then written out, replacing any
            // existing file.
            XmlSerializer xser = new XmlSerializer(typeof(List<PatternUnit>));
            StringBuilder sb_XML = new StringBuilder();
            StringWriter sw = new StringWriter(sb_XML);
            xser.Serialize(sw, this.m_List);
            StreamWriter m_sw = new StreamWriter(filename);
            m_sw.Write(sb_XML.ToString());
            m_sw.Close();
            sw.Close();
        }
        /// <summary>
        /// This is the method used to open one of the XML pattern files created by this program.
        /// </summary>
        /// <param name="filename">This is the filename of the file being opened.</param>
        public void Open(string filename)
        {
            // The current list is thrown away, and the loaded list replaces it.
            this.m_List = new List<PatternUnit>();
            XmlSerializer xser = new XmlSerializer(typeof(List<PatternUnit>));
            StreamReader sr = new StreamReader(filename);
            try
            {
                this.m_List = (List<PatternUnit>)xser.Deserialize(sr);
            }
            finally
            {
                sr.Close();
            }
            this.CreateSelfDictionary();
        }
        /// <summary>
        /// This clears the file.
        /// </summary>
        public void Clean()
        {
            // Sorting by frequency, then shorter patterns before longer ones, makes each frequency
            // one run with its shorter units first.
            this.m_List.Sort(delegate (PatternUnit a, PatternUnit b) { int c = a.FrequencyCount.CompareTo(b.FrequencyCount); return c != 0 ? c : ((IComparable)a).CompareTo(b); });
            List<PatternUnitCollection> m_list = new List<PatternUnitCollection>();
            int CurrentFrequency = 0;
            PatternUnitCollection m_CurrentCollectionForFrequency = new PatternUnitCollection();
            // Splits the list into runs. A run is closed when a unit's frequency differs from
            // CurrentFrequency, the frequency of the unit before it.
            for (int i = 0; i < this.m_List.Count; i++)
            {
                int NewFrequency = this.m_List[i].FrequencyCount;
                if ((CurrentFrequency != NewFrequency) && (m_CurrentCollectionForFrequency.m_List.Count > 0))
                {
                    m_list.Add(m_CurrentCollectionForFrequency);
                    m_CurrentCollectionForFrequency = new PatternUnitCollection();
                }
                CurrentFrequency = NewFrequency;
                m_CurrentCollectionForFrequency.m_List.Add(this.m_List[i].Clone());
            }
            if (m_CurrentCollectionForFrequency.m_List.Count > 0)
            {
                m_list.Add(m_CurrentCollectionForFrequency);
            }
            this.m_List = new List<PatternUnit>();
            for (int i = 0; i < m_list.Count; i++)
            {
                // Within each run, the solid patterns are gathered together with their positions
                // in the run.
                List<int> m_SolidPatterns = new List<int>();
                PatternUnitCollection m_SolidList = new PatternUnitCollection();
                for (int j = 0; j < m_list[i].m_List.Count; j++)
                {
                    if (m_list[i].m_List[j].ContainsASolidPattern())
                    {
                        m_SolidList.m_List.Add(m_list[i].m_List[j].Clone());
                        m_SolidPatterns.Add(j);
                    }
                }
                List<int> m_Delete = new List<int>();
                Dictionary<int, int> m_notsame = new Dictionary<int, int>();
                for (int j = 0; j < m_SolidList.m_List.Count; j++)
                {
                    // k walks the solid positions after j. Because of m_notsame, each position is
                    // marked once, by the first longer unit that holds it.
                    for (int k = j + 1; k < m_SolidPatterns.Count; k++)
                    {
                        int k2 = m_SolidPatterns[k];
                        if (!m_notsame.ContainsKey(m_SolidPatterns[j]))
                        {
                            // A unit is marked when it is a shorter solid pattern with the same
                            // frequency whose words appear inside the candidate's instance.
                            if (m_SolidList.m_List[j].RemoveThisItem(m_list[i].m_List[k2]))
                            {
                                m_notsame.Add(m_SolidPatterns[j], 1);
                                m_Delete.Add(m_SolidPatterns[j]);
                            }
                        }
                    }
                }
                // Removal goes from the highest position down, so the positions still to be
                // removed stay valid.
                m_Delete.Sort();
                for (int j = m_Delete.Count - 1; j > -1; j--)
                {
                    m_list[i].m_List.RemoveAt(m_Delete[j]);
                }
            }
            for (int i = 0; i < m_list.Count; i++)
            {
                for (int j = 0; j < m_list[i].m_List.Count; j++)
                {
                    this.m_List.Add(m_list[i].m_List[j].Clone());
                }
            }
            // The dictionary is rebuilt after the sort because m_List was replaced above.
            this.m_List.Sort();
            this.CreateSelfDictionary();
        }
    }
    /// <summary>
    /// This represents a single pattern found. 
    /// </summary>
    public class PatternUnit : IComparable
    {
        /// <summary>
        /// This is the binary pattern that returned the following search results.
        /// </summary>
        public string Pattern = "";
        /// <summary>
        /// The actual search results entered into this pattern.
        /// </summary>
        public string PatternInstance = "";
        /// <summary>
        /// The number of times that this pattern recurred in the search collection.
        /// </summary>
        public int FrequencyCount = 0;
        public PatternUnit()
        {
            Pattern = "";
            PatternInstance = "";
            FrequencyCount = 0;
        }
        /// <summary>
        /// Clones a current pattern unit.
        /// </summary>
        /// <returns></returns>
        public PatternUnit Clone()
        {
            PatternUnit a = new PatternUnit();
            a.FrequencyCount = this.FrequencyCount;
            a.Pattern = this.Pattern;
            a.PatternInstance = this.PatternInstance;
            return a;
        }
        /// <summary>
        /// This uses the pattern and the found pattern instance to return a key 
        /// value for use in a Dictionary. 
        /// </summary>
        /// <returns></returns>
        public string GetKey()
        {
            // The key combines pattern and instance, so the same words found under different gap
            // patterns stay separate entries.
            return this.Pattern + " : " + this.PatternInstance;
        }
        /// <summary>
        /// merges two pattern units together using the above method.
        /// </summary>
        /// <param name="m_unit"></param>
        public void Merge(PatternUnit m_unit)
        {
            PatternUnit m_newunit = m_unit.Clone();
            // Only the frequency is added. This unit keeps its own pattern and instance.
            this.FrequencyCount = this.FrequencyCount + m_newunit.FrequencyCount;
        }
        /// <summary>
        /// This is called to help clean the file. It simply returns true if the whole pattern is solid, which means all 1's and no 0's
        /// </summary>
        /// <returns></returns>
        public bool ContainsASolidPattern()
        {
            // A pattern counts as solid when it has no '0'. An empty pattern is therefore solid.
            if (this.Pattern.IndexOf("0") > -1)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Cleaning the file requires detecting this.
        /// </summary>
        /// <param name="m_unit"></param>
        /// <returns></returns>
        public bool IsTheSmallerPattern(PatternUnit m_unit)
        {
            if (this.Pattern.Length < m_unit.Pattern.Length)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// This method is also used in cleaning the file.
        /// </summary>
        /// <param name="m_unit"></param>
        /// <returns></returns>
        public bool RemoveThisItem(PatternUnit m_unit)
        {
            // Example: this unit "11" with "big dog " and frequency 4, against the unit "111" with
            // "the big dog " and frequency 4, returns true. This unit's instance must stand in the
            // other's from a word start, so "he " is not found inside "the dog ".
            if (m_unit.ContainsASolidPattern() && this.IsTheSmallerPattern(m_unit) && this.FrequencyCount == m_unit.FrequencyCount)
            {
                if ((" " + m_unit.PatternInstance).IndexOf(" " + this.PatternInstance) > -1)
                {
                    return true;
                }
                else
                {
                    this.ContainsASolidPattern();
                }
            }
            return false;
        }
        /// <summary>
        /// This can also be used to clean the file.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        int IComparable.CompareTo(object obj)
        {
            PatternUnit m_PatternUnit = (PatternUnit)obj;
            // Orders by pattern length only. Units with equal-length patterns compare as equal.
            int m_result = this.Pattern.Length.CompareTo(m_PatternUnit.Pattern.Length);
            return m_result;
        }
        /// <summary>
        /// This method is called when checking the whole words.
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public StringCollection CutWords(string data)
        {
            // Splits words in the same way as PatternSearch.CutWords, so keys built from either
            // method line up.
            StringCollection m_coll = new StringCollection();
            string pattern = @"\w+";

            foreach (Match m in Regex.Matches(data, pattern, RegexOptions.Singleline))
            {
                m_coll.Add(m.Value.ToLower().Trim());
            }
            return m_coll;
        }
    }
}
