/*
 * Counts how often word sequences recur in a text. PatternSearch reads a file and splits it into
 * lowercased word tokens. For each binary mask it slides a window over the tokens, keeping a word
 * where the mask has '1' and a blank where it has '0'. Each distinct window becomes a PatternUnit
 * with its count, and the sorted collection for that mask is saved as XML. MergePatternFiles later
 * combines all saved files in a directory into one collection, and PatternUnitCollection.Clean
 * prunes it before saving. TranslationMemoryUnit holds an English–Korean text pair with a
 * frequency, and MemoryInformation gathers indexes and word tallies for entries that share an
 * ExtraInfo value.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Text.RegularExpressions;
using System.Collections.Specialized;
using System.Xml.Serialization;

namespace LanguagePatternsdd
{
    public class TranslationMemoryUnit : IComparable
    {
        public string English;
        public string Korean;
        
        public string Source;
        public int Frequency;

        /// <summary>
        /// Fields start as empty strings rather than null, so GetText, ToString and CompareTo can
        /// read them straight away; CompareTo would throw on a null English.
        /// </summary>
        public TranslationMemoryUnit()
        {
            English = "";
            Korean = "";
            Source = "";
            Frequency = 0;
        }
        
        public string GetText(bool GetEnglishText)
        {
            string TheText = "";
            if (GetEnglishText) { TheText = English; } else { TheText = Korean; }
            return TheText;
        }
        public override string ToString()
        {
            return English + " : " + Korean + " : " + Frequency.ToString();
        }
        /// <summary>
        /// Ordering uses only the length of English, so "cat" sorts before "house" (3 against 5),
        /// and any two units whose English has the same length compare equal whatever their Korean.
        /// A null argument or one of another type throws.
        /// </summary>
        int IComparable.CompareTo(object obj)
        {
            TranslationMemoryUnit NewTranslationMemoryUnit = (TranslationMemoryUnit)obj;
            int rc = this.English.Length.CompareTo(NewTranslationMemoryUnit.English.Length);
       
            return rc;
        }
        /// <summary>
        /// Field-by-field copy into a new unit, so changing the clone's Frequency leaves this unit
        /// unchanged.
        /// </summary>
        public TranslationMemoryUnit Clone()
        {
            TranslationMemoryUnit tmu = new TranslationMemoryUnit();
            tmu.English = English;
            tmu.Korean = Korean;
            tmu.Source = Source;
            tmu.Frequency = Frequency;
            return tmu;
                               
        }

    }

    /// <summary>
    /// Collects distinct indexes and a tally of words. m_dictionary acts as a set of the indexes
    /// already seen, sc records each word the first time it is tallied, and m_WordListDictionary
    /// holds each word's running count.
    /// </summary>
    public class MemoryInformation
    {
        public bool English;
        public System.Collections.Generic.Dictionary<int, int> m_dictionary;
        public List<int> IndexList;
        public System.Collections.Generic.Dictionary<string, int> m_WordListDictionary;
        public StringCollection sc;

        public List<WordEntry> m_WordList;

        public MemoryInformation()
        {
            English = true;
            m_dictionary = new Dictionary<int, int>();
            IndexList = new List<int>();
            m_WordList = new List<WordEntry>();
            // Keys are lowercased and trimmed before every lookup, so an exact ordinal match is
            // enough.
            m_WordListDictionary = new Dictionary<string, int>(StringComparer.Ordinal);
            sc = new StringCollection();

        }
        /// <summary>
        /// Meant to run after the AddIndex calls. It turns each tallied word, in the first-seen
        /// order kept by sc, into a WordEntry carrying its count, then sorts both the entries and
        /// the index list.
        /// </summary>
        public void SetWordList()
        {

            for (int i = 0; i < sc.Count; i++)
            {
                WordEntry NewEntry = new WordEntry();
                string k = sc[i].ToLower().Trim();
                // This lookup cannot miss, because sc only receives a word in the same step that
                // adds it as a key, in the same lowercased, trimmed form.
                NewEntry.count = m_WordListDictionary[k];
                NewEntry.word = k;
                NewEntry.SortByCountFirst = true;
                m_WordList.Add(NewEntry);
            }
            m_WordList.Sort();
            IndexList.Sort();
        
        }
        /// <summary>
        /// An index that is already recorded is ignored. Otherwise the index is recorded, and each
        /// entry whose ExtraInfo matches the key's ExtraInfo (ignoring case and surrounding spaces)
        /// adds one to its word's tally. Example: two matching entries with words "Go " and "go"
        /// leave the key "go" with a count of 2.
        /// </summary>
        public void AddIndex(int NewIndex, WordEntry m_key, List<WordEntry> WordEntries)
        {
            if (m_dictionary.ContainsKey(NewIndex))
            { 
                //dont add agin
                return;
            }
            IndexList.Add(NewIndex);
            m_dictionary.Add(NewIndex,1);

            for(int i = 0; i < WordEntries.Count; i++)
            {
                if (WordEntries[i].ExtraInfo.ToLower().Trim() == m_key.ExtraInfo.ToLower().Trim())
                {
                    //add this to the wordlist
                    WordEntry NewW = WordEntries[i].Clone();
                    NewW.count = 1;
                    if (m_WordListDictionary.ContainsKey(NewW.word.ToLower().Trim()))
                    {
                        m_WordListDictionary[NewW.word.ToLower().Trim()] = m_WordListDictionary[NewW.word.ToLower().Trim()] + 1;
                    }
                    else
                    {
                        // The key and sc are added together so the two stay aligned for
                        // SetWordList.
                        m_WordListDictionary.Add(NewW.word.ToLower().Trim(),1);
                        sc.Add(NewW.word.ToLower().Trim());
                    }
                }
            }
        }
    }
   
    public class PatternSearch
    {
        public PatternSearch()
        { 
        }
        public string GetFileText(string filename)
        {
            string AllTextDataFromFile = "";
            // The true argument lets StreamReader pick the encoding from a byte order mark;
            // without a mark it decodes the file as UTF-8.
            StreamReader r = new StreamReader(filename,true);//becareful for encoding
            AllTextDataFromFile = r.ReadToEnd();
            r.Close();
            return AllTextDataFromFile;

        }
        public StringCollection CutWords(string data)
        {
            StringCollection DestinationCollection = new StringCollection();

            // In .NET, \w matches letters of any script (Hangul included), digits and underscores,
            // so only punctuation and spaces split words. Lowercasing each token makes the counts
            // ignore case.
            string pattern = @"\w+";
            MatchCollection mc = Regex.Matches(data, pattern, RegexOptions.Singleline);
            foreach (Match m in mc)
            {
                DestinationCollection.Add(m.Value.ToLower().Trim());
            }

            return DestinationCollection;

        }
        /// <summary>
        /// Builds a mask that starts and ends with '1' and has the binary digits of seed in
        /// between. Seeds -2 and -1 give the one-word and two-word masks. Examples: seed 0 gives
        /// "101", seed 2 gives "1101" and seed 5 gives "11011".
        /// </summary>
        public string CreatBinaryPattern(int seed)
        {
            if (seed == -2)
            {
                return "1";
            } 
            if (seed == -1) 
            {
                return "11";
            }

            string result = "1";

            result += System.Convert.ToString(seed, 2);

            result += "1";

            return result;
            
        }
        /// <summary>
        /// Returns a mask of n ones, so every word in a window is kept. A zero or negative n gives
        /// an empty string.
        /// </summary>
        public string CreatBinaryPattern2(int NumberOfConsecutiveWords)
        { 
            string m_Result = "";
            for (int i = 0; i < NumberOfConsecutiveWords; i++)
            { 
                m_Result += "1";
            }

            return m_Result;
        }
        /// <summary>
        /// Counts each distinct window of the mask's length over the word list. Example: the words
        /// a b c d with mask "101" give the windows "a  (blank) c " and "b  (blank) d ", each with
        /// a count of 1.
        /// </summary>
        public PatternUnitCollection SearchPattern(StringCollection sc, string searchPattern)
        {
            PatternUnitCollection DestinationPatternList = new PatternUnitCollection() ;

            // StringDictionary stores counts as strings, so each repeat parses the count,
            // increments it and writes it back. KeysCollection keeps the first-seen order of the
            // keys, which the dictionary does not keep.
            StringDictionary dic = new StringDictionary();
            StringCollection KeysCollection = new StringCollection();
            string blank = " (blank) ";
            // The bound stops at the last window that fits. With fewer words than mask positions,
            // no window is built and the result is empty.
            for (int i = 0; i < sc.Count - (searchPattern.Length - 1); i++)
            {
                StringBuilder sb = new StringBuilder();
                for (int j = i; j < i + searchPattern.Length; j++)
                {
                    if (searchPattern[j - i] == '1')
                    { sb.Append(sc[j] + " "); }
                    else
                    { sb.Append(blank); }
                }
                string keys = sb.ToString();
                if (dic.ContainsKey(keys))
                {
                    int temp = Convert.ToInt32(dic[keys], 10);
                    temp++;
                    dic[keys] = temp.ToString();
                }
                else
                {
                    dic.Add(keys, "1");
                    KeysCollection.Add(keys);
                }

            }
            for (int i = 0; i < KeysCollection.Count; i++)
            {
                string key = KeysCollection[i];
                int count = Convert.ToInt32(dic[key], 10);
                PatternUnit NewIndex = new PatternUnit();
                NewIndex.FrequencyCount = count;
                NewIndex.Pattern = searchPattern;
                // Each Replace pass joins pairs of adjacent blanks, roughly halving any run, so
                // four passes reduce a run of up to 16 blanks to one. Example: three blanks become
                // two after the first pass and one after the second.
                NewIndex.PatternInstance = key.Replace(blank + blank, blank);
                NewIndex.PatternInstance = NewIndex.PatternInstance.Replace(blank + blank, blank);
                NewIndex.PatternInstance = NewIndex.PatternInstance.Replace(blank + blank, blank);
                NewIndex.PatternInstance = NewIndex.PatternInstance.Replace(blank + blank, blank);

                DestinationPatternList.m_List.Add(NewIndex);

            }

            DestinationPatternList.m_List.Sort();

            return DestinationPatternList;
        }

        public void SearchForPatterns(bool UsePattern2,
           string SourceTextFileName, string OutputDirectory, int FirstPattern, int LastPattern)
        {
                    string AllSourceText = GetFileText(SourceTextFileName);
                    StringCollection WordsList = CutWords(AllSourceText);
                    for (int i = FirstPattern; i < LastPattern + 1; i++)
                    {
                        string searchPattern = "";
                        if (UsePattern2)
                        {
                            searchPattern = CreatBinaryPattern2(i+1);
                        }
                        else
                        {
                            searchPattern = CreatBinaryPattern(i - 2);
                        }
                        PatternUnitCollection newPatternUnitCollection = SearchPattern(WordsList, searchPattern);
                        string outputfilename = OutputDirectory + "/" + searchPattern + ".txt";
                        newPatternUnitCollection.Save(outputfilename);
                    }
      
        }
        /// <summary>
        /// Reads every file in the directory, with no filter on extension, so each file must hold
        /// XML written by Save or Open will throw.
        /// </summary>
        public void MergePatternFiles(string PatternDirectories,string MergedPatternFilename)
        { 
            // This collection starts empty, so Merge alone builds its key index as units arrive.
            PatternUnitCollection MergedPatternCollection = new PatternUnitCollection();
            String[] FilenamesCollection = System.IO.Directory.GetFiles(PatternDirectories);
            for (int i = 0; i < FilenamesCollection.Length; i++)
            {
                PatternUnitCollection newCollection = new PatternUnitCollection();
                newCollection.Open(FilenamesCollection[i]);
                MergedPatternCollection.Merge(newCollection);
            }
            // Clean sorts again, both before grouping and at its end, so this sort does not set
            // the final order.
            MergedPatternCollection.m_List.Sort();
            MergedPatternCollection.Clean();
            MergedPatternCollection.Save(MergedPatternFilename);
        
        }
        /// <summary>
        /// Works on text already in memory and returns the counts without writing any file.
        /// </summary>
        public PatternUnitCollection SearchForPatternsWithSpecificPattern(string binaryPattern, string SourceText)
        {
            StringCollection WordsList = CutWords(SourceText);
            PatternUnitCollection newPatternUnitCollection = SearchPattern(WordsList, binaryPattern);
            return newPatternUnitCollection;
        }

    }
}
