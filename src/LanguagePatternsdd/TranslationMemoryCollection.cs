/*
 * Keeps a list of paired English and Korean translation memory units and derives word statistics,
 * searches and likely word translations from it. Units are appended from a TMX file or loaded from
 * the XmlSerializer file that Save writes, and they can be written back out as that XML or as TMX.
 * Most analyses join or scan MemoryList, split text with regular expressions, WordParser or
 * PatternSearch, count occurrences into WordEntry lists, and sort those lists with WordEntry's own
 * comparison. BuildMemoryDictionary fills MemoryDictionary, KWordListList and EWordListList from
 * MemoryList, and the methods ending in "ex" read only those structures.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using System.IO;
using System.Collections.Specialized;
using System.Data;
using System.Web;
using System.Windows.Forms;

namespace LanguagePatternsdd
{
    public class TranslationMemoryCollection
    {
        /// <summary>
        /// The translation units that every method reads. Open swaps in a new list, while
        /// ImportFromTMX appends to the existing one.
        /// </summary>
        public List<TranslationMemoryUnit> MemoryList;
        /// <summary>
        /// BuildMemoryDictionary fills this with one dictionary per unit, in MemoryList order.
        /// Entry i maps each search pattern to the pattern instances found in unit i's Korean text,
        /// and GetWordListList reads it by that index.
        /// </summary>
        public List<Dictionary<string, List<WordEntry>>> KWordListList;
        /// <summary>
        /// Counterpart of KWordListList, built from each unit's English text and kept at the same
        /// index as its unit.
        /// </summary>
        public List<Dictionary<string, List<WordEntry>>> EWordListList;
        /// <summary>
        /// Keyed by a lower-cased, trimmed word or word group from either language. The
        /// MemoryInformation records which unit indexes contain it, and a key found in both
        /// languages shares one entry.
        /// </summary>
        public Dictionary<string, MemoryInformation> MemoryDictionary;
        public TranslationMemoryCollection()
        {
            this.MemoryList = new List<TranslationMemoryUnit>();
            this.MemoryDictionary = new Dictionary<string, MemoryInformation>();
            KWordListList = new List<Dictionary<string, List<WordEntry>>>();
            EWordListList = new List<Dictionary<string, List<WordEntry>>>();
        }
        /// <summary>
        /// Counts runs of word characters. Apostrophes and hyphens split words, so "it's
        /// well-known" counts as 4: it, s, well, known.
        /// </summary>
        public int GetWordCount(string data)
        {
            string startPattern = @"\w+";

            int count = 0;
            RegexOptions myRegexOptions = RegexOptions.Singleline;
            Regex myRegex = new Regex(startPattern, myRegexOptions);
            foreach (Match myMatch in myRegex.Matches(data))
            {
                count += 1;
            }
            return count;
        }
        #region TMX
        /// <summary>
        /// Appends one unit for each &lt;tu&gt; block that holds at least two &lt;seg&gt; elements.
        /// The first seg becomes English and the second Korean, whatever their xml:lang says, and
        /// blocks with fewer segs are skipped. The whole file is read into memory first, with the
        /// encoding taken from a byte order mark when one is present.
        /// </summary>
        public void ImportFromTMX(string filename)
        {
            System.IO.StreamReader SR = new System.IO.StreamReader(filename, true);
            string allText = SR.ReadToEnd();
            SR.Close();
            // Every tag here is a regular expression fragment for CutText. "<tu[^>]*>" lets the
            // <tu> carry attributes, and each match runs lazily to the first </tu> after it.
            string startTag = "<tu[^>]*>";
            string stopTag = "</tu>";
            StringCollection sc = new StringCollection();
            sc = CutText(false, allText, startTag, stopTag);
            StringCollection sc2 = new StringCollection();
            for (int i = 0; i < sc.Count; i++)
            {
                startTag = "<tuv xml:lang=\"en-US\"><seg>";
                stopTag = "</tu>";
                StringCollection sc2a = new StringCollection();
                sc2a = CutText(false, sc[i], startTag, stopTag);
                for (int j = 0; j < sc2a.Count; j++)
                {
                    sc2.Add(sc2a[j]);
                }
            }
            // Inside each block, "<seg>.*?</seg>" takes the seg elements in document order with
            // their tags included. A <seg> that carries attributes does not match this literal
            // start tag.
            for (int i = 0; i < sc.Count; i++)
            {
                startTag = "<seg>";
                stopTag = "</seg>";
                StringCollection sc2a = new StringCollection();
                sc2a = CutText(false, sc[i], startTag, stopTag);
                if (sc2a.Count > 1)
                {
                    string english = sc2a[0];
                    string korean = sc2a[1];
                    // The tags are removed with plain string replacement. Entities such as &amp;
                    // stay as they are in the stored text.
                    english = english.Replace(startTag, "");
                    english = english.Replace(stopTag, "");
                    korean = korean.Replace(startTag, "");
                    korean = korean.Replace(stopTag, "");
                    TranslationMemoryUnit tmu = new TranslationMemoryUnit();
                    tmu.English = english;
                    tmu.Korean = korean;
                    // Every imported unit gets this fixed Source value, which
                    // SearchForSingleWordMatchC can filter on.
                    tmu.Source = "TranslationMemory8";
                    this.MemoryList.Add(tmu);
                }
            }
        }
        #endregion TMX
        #region Postpositions

        /// <summary>
        /// Finds candidate word endings. For each unique word, it records what remains of every
        /// later word that begins with it, and counts each remainder. With "file", "files" and
        /// "filesystem" next to one another, "file" yields "s" and "system", and "files" yields
        /// "ystem", each counted once. Remainders seen fewer than MinimumAllowedFrequency times are
        /// dropped.
        /// </summary>
        public List<WordEntry> GetPossiblePospositions(bool English, bool SortByFrequency, int MinimumAllowedFrequency)
        {
            // The list is sorted with SortByCountFirst false. The inner scan stops at the first
            // word that does not start with the current one, so it only finds words sharing that
            // prefix if they sit right after it in this order.
            List<WordEntry> initialList = GetUniqueWordsMethodA(English, false);
            StringCollection sc = new StringCollection();
            StringDictionary sd = new StringDictionary();
            for (int i = 0; i < initialList.Count; i++)
            {
                String preword = initialList[i].word.ToLower().Trim();
                for (int j = i + 1; j < initialList.Count; j++)
                {
                    String subj = initialList[j].word.ToLower().Trim();
                    if (subj.IndexOf(preword, 0) == 0)
                    {
                        // A later word equal to the current one leaves no remainder and is not
                        // counted.
                        if (subj.Length > preword.Length)
                        {
                            string nextSubj = subj.Substring(preword.Length);
                            // Counts are kept as strings in the StringDictionary. sc remembers
                            // each remainder once, in first-seen order, for building the result.
                            if (sd.ContainsKey(nextSubj))
                            {
                                int val = System.Convert.ToInt32(sd[nextSubj], 10);
                                val++;
                                sd[nextSubj] = val.ToString();
                            }
                            else
                            {
                                sd.Add(nextSubj, "1");
                                sc.Add(nextSubj);
                            }
                        }
                    }
                    else
                    {
                        j = initialList.Count;
                    }
                }
            }
            List<WordEntry> wordEntryList = new List<WordEntry>();
            for (int k = 0; k < sc.Count; k++)
            {
                WordEntry wordEntry = new WordEntry();
                wordEntry.word = sc[k];
                wordEntry.count = System.Convert.ToInt32(sd[sc[k]]);
                // SortByFrequency only affects the final sort; the frequency filter below applies
                // either way.
                wordEntry.SortByCountFirst = SortByFrequency;
                if (wordEntry.count >= MinimumAllowedFrequency)
                {
                    wordEntryList.Add(wordEntry);
                }
            }
            wordEntryList.Sort();
            return wordEntryList;
        }
        /// <summary>
        /// Reverses the string one UTF-16 char at a time, so "abc" becomes "cba" and "" stays "".
        /// GetPosssiblePrepositions uses it to turn shared word endings into shared prefixes.
        /// </summary>
        public string ReverseWordsLetterOrder(string word)
        {
            StringBuilder stringBuilder = new StringBuilder();
            for (int i = word.Length - 1; i > -1; i--)
            {
                stringBuilder.Append(word[i]);
            }
            return stringBuilder.ToString();
        }
        /// <summary>
        /// Uses the endings from GetPossiblePospositions to find stems. Each ending and each unique
        /// word is reversed, so a word ending in a candidate sorts right after that reversed
        /// ending. For example, ending "s" and word "files" become "s" and "selif"; the remainder
        /// "elif" is counted and turned back into "file". Words outside any such run are counted as
        /// themselves. For Korean, any result containing ASCII letters, digits or hyphens is
        /// dropped.
        /// </summary>
        public List<WordEntry> GetPosssiblePrepositions(bool English, bool sortByFrequency, int minimumPostPosistionFrequencyAllowed)
        {
            List<WordEntry> list = this.GetPossiblePospositions(English, sortByFrequency, minimumPostPosistionFrequencyAllowed);
            List<WordEntry> uniqueWords = this.GetUniqueWordsMethodA(English, false);
            List<WordEntry> possibleList = new List<WordEntry>();
            // Endings are marked so that the main loop treats them as the start of a run; unique
            // words are left unmarked.
            for (int i = 0; i < list.Count; i++)
            {
                list[i].IsMarked = true;
                list[i].SortByCountFirst = false;
                possibleList.Add(list[i]);
            }
            for (int j = 0; j < uniqueWords.Count; j++)
            {

                uniqueWords[j].IsMarked = false;
                uniqueWords[j].SortByCountFirst = false;
                possibleList.Add(uniqueWords[j]);
            }
            // Words are reversed in place before the sort, so the sorted order is by reversed
            // spelling.
            for (int i = 0; i < possibleList.Count; i++)
            {
                possibleList[i].word = this.ReverseWordsLetterOrder(possibleList[i].word);
            }
            possibleList.Sort();
            StringCollection inputStrings = new StringCollection();
            StringDictionary stringStringDictionary = new StringDictionary();
            int a = 0;
            string nextString = "";
            for (int i = 0; i < possibleList.Count; i++)
            {
                if (possibleList[i].IsMarked)
                {
                    string preword = possibleList[i].word.ToLower().Trim();
                    for (int j = i + 1; j < possibleList.Count; j++)
                    {
                        string subject = possibleList[j].word.ToLower().Trim();
                        if (subject.IndexOf(preword, 0) == 0)
                        {
                            // A word longer than the ending contributes its reversed stem. A word
                            // identical to the ending is counted under the ending itself.
                            if (subject.Length > preword.Length)
                            {
                                nextString = subject.Substring(preword.Length);
                                if (stringStringDictionary.ContainsKey(nextString))
                                {
                                    a = System.Convert.ToInt32(stringStringDictionary[nextString], 10);
                                    a++;
                                    stringStringDictionary[nextString] = a.ToString();
                                }
                                else
                                {
                                    stringStringDictionary.Add(nextString, "1");
                                    inputStrings.Add(nextString);
                                }
                            }
                            else
                            {
                                nextString = subject;
                                if (stringStringDictionary.ContainsKey(nextString))
                                {
                                    a = System.Convert.ToInt32(stringStringDictionary[nextString], 10);
                                    a++;
                                    stringStringDictionary[nextString] = a.ToString();
                                }
                                else
                                {
                                    stringStringDictionary.Add(nextString, "1");
                                    inputStrings.Add(nextString);
                                }
                            }
                        }
                        else
                        {
                            // At the first entry that does not start with the ending, i is set so
                            // the outer loop resumes on that entry, and the words inside the run
                            // are counted only through their stems. If the run reaches the end of
                            // the list, i is not moved, and those words are visited again as
                            // ordinary entries.
                            i = j - 1;
                            j = possibleList.Count;
                        }
                    }
                }
                else
                {
                    // Unmarked words reached outside a run are counted under their own reversed
                    // spelling.
                    nextString = possibleList[i].word.ToLower().Trim();
                    if (stringStringDictionary.ContainsKey(nextString))
                    {
                        a = System.Convert.ToInt32(stringStringDictionary[nextString], 10);
                        a++;
                        stringStringDictionary[nextString] = a.ToString();
                    }
                    else
                    {
                        stringStringDictionary.Add(nextString, "1");
                        inputStrings.Add(nextString);
                    }
                }
            }
            List<WordEntry> wordEntryList = new List<WordEntry>();
            for (int k = 0; k < inputStrings.Count; k++)
            {
                WordEntry wordEntry = new WordEntry();
                // Keys are reversed back to normal spelling before they are returned.
                wordEntry.word = this.ReverseWordsLetterOrder(inputStrings[k]) ;
                wordEntry.count = System.Convert.ToInt32(stringStringDictionary[inputStrings[k]], 10);
                wordEntry.SortByCountFirst = sortByFrequency;
                if (English == false)
                {
                    bool add = true;
                    // One match anywhere in the word is enough to exclude it, so a Korean result
                    // keeps only words without ASCII letters, digits or hyphens.
                    string startPattern = @"[0-9a-zA-Z-]+";
                    foreach (Match loopMatch in Regex.Matches(wordEntry.word, startPattern))
                    {
                        add = false;
                    }
                    if (add)
                    {
                        wordEntryList.Add(wordEntry);
                    }
                }
                else
                {
                    wordEntryList.Add(wordEntry);
                }
            }
            wordEntryList.Sort();
            return wordEntryList;
        }
        #endregion Postpositions

        /// <summary>
        /// Returns the unique words over the whole joined, entity-stripped text of one language,
        /// split with that language's pattern from GetPattern.
        /// </summary>
        private List<WordEntry> GetUniqueWordsMethodA(bool English, bool SortByFrequency)
        {
            string textToSearch = this.GetText(English);
            WordParser parser = new WordParser();
            string pattern = this.GetPattern(English);
            List<WordEntry> wordEntryList = parser.GetUniqueWordEntries(textToSearch, pattern, SortByFrequency);
            wordEntryList.Sort();
            return wordEntryList;
        }

        /// <summary>
        /// Runs PatternSearch with binaryPattern over the joined text of one language. Each found
        /// instance becomes a WordEntry that carries its FrequencyCount.
        /// </summary>
        public List<WordEntry> GetUniqueWordsFromBinaryPattern(bool English, bool SortByFrequency, string binaryPattern)
        {
            string sourceText = this.GetText(English);
            WordParser parser = new WordParser();
            string keyPattern = this.GetPattern(English);

            PatternSearch m_PatternSearch = new PatternSearch();
            PatternUnitCollection collection = m_PatternSearch.SearchForPatternsWithSpecificPattern(binaryPattern, sourceText);
            List<WordEntry> returnList = new List<WordEntry>();
            for (int i = 0; i < collection.m_List.Count; i++)
            {
                WordEntry entry = new WordEntry();
                entry.count = collection.m_List[i].FrequencyCount;
                entry.SortByCountFirst = SortByFrequency;
                entry.word = collection.m_List[i].PatternInstance;
                returnList.Add(entry);
            }
            returnList.Sort();
            return returnList;
        }

        /// <summary>
        /// Works like GetUniqueWordsFromBinaryPattern but over the given text, which is first
        /// wrapped in ". " and " ", the same padding GetUniqueWordEntries applies. The
        /// co-occurrence searches below call it once per unit side and again over their joined
        /// results.
        /// </summary>
        public List<WordEntry> GetUniqueWordsFromBinaryPattern2(string text, bool English, bool SortByFrequency, string binaryPattern)
        {
            string sourceText = ". " + text + " .";
            WordParser parser = new WordParser();
            string keyPattern = this.GetPattern(English);

            PatternSearch m_PatternSearch = new PatternSearch();
            PatternUnitCollection collection = m_PatternSearch.SearchForPatternsWithSpecificPattern(binaryPattern, sourceText);
            List<WordEntry> returnList = new List<WordEntry>();
            for (int i = 0; i < collection.m_List.Count; i++)
            {
                WordEntry entry = new WordEntry();
                entry.count = collection.m_List[i].FrequencyCount;
                entry.SortByCountFirst = SortByFrequency;
                entry.word = collection.m_List[i].PatternInstance;
                returnList.Add(entry);
            }
            returnList.Sort();
            return returnList;
        }
        #region DataSets
        /// <summary>
        /// Builds a one-table DataSet with string columns, with rows in list order. Count is the
        /// 1-based row number, not the word count; the occurrence count goes in Frequency.
        /// </summary>
        public DataSet GetDataSetFromWordLists(List<WordEntry> m_list)
        {
            DataSet data = new DataSet();
            DataTable dt = new DataTable();

            dt.Columns.Add("Count");
            dt.Columns.Add("Word");
            dt.Columns.Add("Frequency");
            for (int i = 0; i < m_list.Count; i++)
            {
                DataRow dr = dt.NewRow();
                dr["Count"] = (i + 1).ToString();
                dr["Word"] = m_list[i].word;
                dr["Frequency"] = m_list[i].count.ToString();
                dt.Rows.Add(dr);
            }
            data.Tables.Add(dt);
            return data;
        }
        /// <summary>
        /// Adds one row per unit in MemoryList order. Index is 1-based, SourceText holds the
        /// English text and TranslationText the Korean text.
        /// </summary>
        public DataSet CreateDataSet()
        {
            DataSet data = new DataSet();
            DataTable dt = new DataTable();

            dt.Columns.Add("Index");
            dt.Columns.Add("Source");
            dt.Columns.Add("SourceText");
            dt.Columns.Add("TranslationText");
            for (int i = 0; i < this.MemoryList.Count; i++)
            {
                DataRow dr = dt.NewRow();

                dr["Index"] = (i + 1).ToString();
                dr["Source"] = this.MemoryList[i].Source;
                dr["SourceText"] = this.MemoryList[i].English;
                dr["TranslationText"] = this.MemoryList[i].Korean;
                dt.Rows.Add(dr);
            }
            data.Tables.Add(dt);
            return data;
        }
        /// <summary>
        /// Builds the same table as GetDataSetFromWordLists, from all unique words of one language.
        /// It uses the pattern GetPattern would pick and sorts with SortByCountFirst set.
        /// </summary>
        public DataSet GetUniqueWordsDataSet(bool English)
        {
            string sentenceChunk = this.GetText(English);
            WordParser wordParser = new WordParser();
            string pattern = "";
            if (English)
            {
                pattern = wordParser.GetPattern(RegExPatterns.WordPattern2);
            }
            else
            {
                pattern = wordParser.GetPattern(RegExPatterns.BasicWordPattern);
            }
            List<WordEntry> uniqueWords = wordParser.GetUniqueWordEntries(sentenceChunk, pattern, true);
            uniqueWords.Sort();
            DataSet dataSet = new DataSet();
            DataTable dataTable = new DataTable();
            dataTable.Columns.Add("Count");
            dataTable.Columns.Add("Word");
            dataTable.Columns.Add("Frequency");
            for (int k = 0; k < uniqueWords.Count; k++)
            {
                DataRow dataRow = dataTable.NewRow();
                dataRow["Count"] = (k + 1).ToString();
                dataRow["Word"] = uniqueWords[k].word;
                dataRow["Frequency"] = uniqueWords[k].count.ToString();
                dataTable.Rows.Add(dataRow);
            }
            dataSet.Tables.Add(dataTable);
            return dataSet;
        }
        /// <summary>
        /// English text uses WordPattern2 and Korean text uses BasicWordPattern; WordParser
        /// supplies the pattern strings.
        /// </summary>
        public string GetPattern(bool English)
        {
            WordParser wordParser = new WordParser();
            string pattern = "";
            if (English)
            {
                pattern = wordParser.GetPattern(RegExPatterns.WordPattern2);
            }
            else
            {
                pattern = wordParser.GetPattern(RegExPatterns.BasicWordPattern);
            }
            return pattern;
        }
        /// <summary>
        /// Adds to each unique word the text of the first unit, in MemoryList order, whose own word
        /// list contains it, compared lower-cased and trimmed. A word found in no unit gets an
        /// empty string. Each word re-parses units until it finds a hit, so the work grows with the
        /// number of words times the number of units.
        /// </summary>
        public DataSet GetUniqueWordsDataSetWithOrighinalSentences(bool English)
        {
            string sentenceChunk = this.GetText(English);
            WordParser wordParser = new WordParser();
            string pattern = this.GetPattern(English);
            List<WordEntry> uniqueWords = wordParser.GetUniqueWordEntries(sentenceChunk, pattern, true);
            uniqueWords.Sort();
            DataSet dataSet = new DataSet();
            DataTable dataTable = new DataTable();
            dataTable.Columns.Add("Count");
            dataTable.Columns.Add("Word");
            dataTable.Columns.Add("Frequency");
            dataTable.Columns.Add("First Original Sentences");
            for (int k = 0; k < uniqueWords.Count; k++)
            {
                DataRow dataRow = dataTable.NewRow();
                dataRow["Count"] = (k + 1).ToString();
                dataRow["Word"] = uniqueWords[k].word;
                dataRow["Frequency"] = uniqueWords[k].count.ToString();
                string sentence = "";
                for (int k2 = 0; k2 < this.MemoryList.Count; k2++)
                {
                    string sentenceToSearch = this.MemoryList[k2].GetText(English);
                    WordParser wordParser2 = new WordParser();
                    List<WordEntry> searchList = wordParser2.GetUniqueWordEntries(sentenceToSearch, pattern, true);
                    for (int l = 0; l < searchList.Count; l++)
                    {
                        if (searchList[l].word.ToLower().Trim() == uniqueWords[k].word.ToLower().Trim())
                        {
                            sentence = sentenceToSearch;
                            // Setting k2 past the end stops the unit scan once this inner loop
                            // finishes, so the first matching unit is the one kept.
                            k2 = MemoryList.Count;
                        }
                    }
                }
                dataRow["First Original Sentences"] = sentence;
                dataTable.Rows.Add(dataRow);
            }
            dataSet.Tables.Add(dataTable);
            return dataSet;

        }
        #endregion DataSets
        /// <summary>
        /// Returns each non-overlapping match of startTag, then the shortest run of any characters,
        /// then stopTag, trimmed and with both tags included. The tags are used as regular
        /// expressions without escaping, and Singleline lets a match span line breaks. With
        /// showMessageBox, the first four matches are also shown in message boxes, since count is 1
        /// to 4 when the test passes.
        /// </summary>
        public StringCollection CutText(bool showMessageBox, string data, string startTag, string stopTag)
        {
            StringCollection sc = new StringCollection();

            string startPattern = startTag + ".*?" + stopTag;
            int count = 0;
            foreach (Match myMatch in Regex.Matches(data, startPattern, RegexOptions.Singleline))
            {
                String val = myMatch.Value.Trim();
                sc.Add(val);
                count += 1;
                if (showMessageBox)
                {
                    if (count < 5)
                    {
                        MessageBox.Show(val);
                    }
                }
            }
            return sc;
        }
        /// <summary>
        /// Joins one side of every unit, with a space after each, then strips entities with
        /// CleanText. An empty MemoryList gives an empty string.
        /// </summary>
        public string GetText(bool English)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < this.MemoryList.Count; i++)
            {
                if (English)
                {
                    sb.Append(this.MemoryList[i].English + " ");
                }
                else
                {
                    sb.Append(this.MemoryList[i].Korean + " ");
                }
            }
            string returnString = this.CleanText(sb.ToString());
            return returnString;
        }
        /// <summary>
        /// Replaces each run from "&amp;" to the next ";" on the same line with one space, so "a
        /// &amp;amp; b" becomes "a   b". The run is not checked to be an entity: "AT&amp;T; ok"
        /// becomes "AT  ok". An "&amp;" with no later ";" on its line stays.
        /// </summary>
        public string CleanText(string TextToClean)
        {
            string pattern = @"\&.*?\;";
            string text2 = Regex.Replace(TextToClean, pattern, " ");
            return text2;
        }
        #region xml
        /// <summary>
        /// Writes a TMX 1.4 file with one &lt;tu&gt; per memory unit. The header and per-unit
        /// attributes are fixed text. English and Korean are escaped for XML and inserted into their
        /// &lt;seg&gt; elements by string replacement.
        /// </summary>
        public void SaveAsTMXFILE(string filename)
        {
            string fileBeginning = "<?xml version='1.0' encoding='UTF-16'?>\r\n"
                + "<tmx version='1.4'>\r\n"
                + "<header creationtool='LanguagePatterns' creationtoolversion='1.00.0' segtype='sentence' o-tmf='LanguagePatterns TMX export 1.00.0' adminlang='EN-US' srclang='en-US' datatype='unknown' creationdate='20071229T123337Z'>\r\n"
                + "</header>\r\n"
                + "<body>";
            // Each unit is written from this template by replacing the two placeholders. The
            // English text is escaped before it is inserted, so it cannot carry the Korean
            // placeholder into the second replacement.
            string dataPieceBeginning = "<tu creationdate='20071219T205148Z' changedate='20071219T205148Z' creationid='Language Patterns' changeid='Language Patterns' srclang='en-US'>\r\n"
                + "<prop type='user-defined'>quality:100</prop>\r\n"
                + "<prop type='user-defined'>storing mode:1</prop>\r\n"
                + "<prop type='user-defined'>topic:Technology</prop>\r\n"
                + "<prop type='user-defined'>project:v43 OLH</prop>\r\n"
                + "<prop type='user-defined'>uncontrolled:0</prop>\r\n"
                + "<prop type='user-defined'>customer:v43</prop>\r\n"
                + "<tuv xml:lang='en-US'><seg><%%ENGLISH%%></seg></tuv>\r\n"
                + "<tuv xml:lang='ko-KR'><seg><%%KOREAN%%></seg></tuv>\r\n"
                + "</tu>";
            string fileEnd = "</body>\r\n</tmx>";
            // Written in UTF-16, as the declaration line says.
            StreamWriter sw = new StreamWriter(filename, false, Encoding.Unicode);
            sw.AutoFlush = true;
            // WriteLine adds a line break after the header, each unit and the closing tags.
            // AutoFlush pushes each write to the file as it happens.
            sw.WriteLine(fileBeginning);
            for (int i = 0; i < this.MemoryList.Count; i++)
            {
                string nextPiece = dataPieceBeginning;
                 // ImportFromTMX reads this layout back, taking the en-US seg first and the ko-KR
                 // seg second. The escapes added here stay in the imported text.
                 nextPiece = dataPieceBeginning.Replace("<%%ENGLISH%%>", System.Security.SecurityElement.Escape(MemoryList[i].English));
                nextPiece = nextPiece.Replace("<%%KOREAN%%>", System.Security.SecurityElement.Escape(MemoryList[i].Korean));
                sw.WriteLine(nextPiece);
            }
            sw.WriteLine(fileEnd);
            sw.Close();
        }
        /// <summary>
        /// Serialises the whole list into memory with XmlSerializer, then writes the string to
        /// filename, replacing any existing file. Open reads the same layout.
        /// </summary>
        public void Save(string filename)
        {
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(List<TranslationMemoryUnit>));
            StringBuilder stringBuilder = new StringBuilder();
            StringWriter stringWriter = new StringWriter(stringBuilder);
            xmlSerializer.Serialize(stringWriter, this.MemoryList);
            StreamWriter streamWriter = new StreamWriter(filename);
            streamWriter.Write(stringBuilder.ToString());
            streamWriter.Close();
            stringWriter.Close();
        }



        /// <summary>
        /// Replaces MemoryList with the file's contents once it has been read; a failed Open keeps
        /// it. MemoryDictionary and the word list lists are not rebuilt here, so
        /// BuildMemoryDictionary has to run again before the dictionary-based searches reflect
        /// the new data.
        /// </summary>
        public void Open(string filename)
        {
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(List<TranslationMemoryUnit>));
            StreamReader streamReader = new StreamReader(filename);
            try
            {
                this.MemoryList = (List<TranslationMemoryUnit>)xmlSerializer.Deserialize(streamReader);
            }
            finally
            {
                streamReader.Close();
            }
        }
        /// <summary>
        /// Runs a case-insensitive substring search on the English side. Matches are added as
        /// Clone() results rather than as the stored units. An empty or all-space phrase matches
        /// every unit, since every string contains the empty string.
        /// </summary>
        public List<TranslationMemoryUnit> SearchMemoryA(string phrase)
        {
            List<TranslationMemoryUnit> resultCollection = new List<TranslationMemoryUnit>();
            string cleanPhrase = phrase.ToLower().Trim();
            for (int i = 0; i < this.MemoryList.Count; i++)
            {
                string memoryString = this.MemoryList[i].English.ToLower().Trim();
                if (memoryString.Contains(cleanPhrase))
                {
                    resultCollection.Add(this.MemoryList[i].Clone());
                }
            }
            return resultCollection;
        }
        /// <summary>
        /// Korean-side counterpart of SearchMemoryA. The phrase and each Korean text go through
        /// CleanText, so an entity in either is compared as a space.
        /// </summary>
        public List<TranslationMemoryUnit> SearchMemoryB(string phrase)
        {
            List<TranslationMemoryUnit> resultCollection = new List<TranslationMemoryUnit>();
            phrase = this.CleanText(phrase);
            string cleanPhrase = phrase.ToLower().Trim();
            for (int i = 0; i < this.MemoryList.Count; i++)
            {
                string memoryString = this.CleanText(this.MemoryList[i].Korean.ToLower().Trim());
                if (memoryString.Contains(cleanPhrase))
                {
                    resultCollection.Add(this.MemoryList[i].Clone());
                }
            }
            return resultCollection;
        }
        /// <summary>
        /// With exactphrase, the escaped phrase must be surrounded by non-word characters; the stored
        /// text is padded as in TextContainsPhrase, so a phrase at its very start or end matches.
        /// Without it, a plain substring test is used.
        /// </summary>
        public List<TranslationMemoryUnit> SearchMemoryC(bool exactphrase, bool English, string phrase)
        {
            List<TranslationMemoryUnit> resultCollection = new List<TranslationMemoryUnit>();
            phrase = this.CleanText(phrase);
            string cleanPhrase = phrase.ToLower().Trim();
            for (int i = 0; i < this.MemoryList.Count; i++)
            {
                // Korean is searched unless English is set. Both sides are lower-cased, trimmed
                // and entity-stripped before they are compared.
                string memoryString = this.CleanText(this.MemoryList[i].Korean.ToLower().Trim());
                if (English)
                {
                    memoryString = this.CleanText(this.MemoryList[i].English.ToLower().Trim());
                }
                if (exactphrase)
                {
                    bool foundMatch = false;
                    // Regex.Escape keeps characters such as "." or "(" in the phrase literal.
                    // Because .NET's \w covers Hangul, the non-word boundaries also hold in Korean
                    // text.
                    string startPattern = @"\W" + Regex.Escape(cleanPhrase) + @"\W";
                    foreach (Match myMatch in Regex.Matches("." + memoryString + ".", startPattern, RegexOptions.Singleline))
                    {
                        foundMatch = true;
                    }
                    if (foundMatch)
                    {
                        resultCollection.Add(this.MemoryList[i].Clone());
                    }
                }
                else if (memoryString.Contains(cleanPhrase))
                {
                    resultCollection.Add(this.MemoryList[i].Clone());
                }
            }
            return resultCollection;
        }
        #endregion xml
        #region SearchMatches
        /// <summary>
        /// Lower-cases and trims both inputs. With ExactPhrase, the phrase must have a non-word
        /// character on each side, and the dots added around the text supply one at its start and
        /// end. For example, "open file" contains the exact phrase "file", since ".open file." has
        /// " file.", but "profile" does not. Otherwise a plain substring test is used.
        /// </summary>
        public bool TextContainsPhrase(string Text, string Phrase, bool ExactPhrase)
        {
            Text = Text.ToLower().Trim();
            Text = "." + Text + ".";
            Phrase = Phrase.ToLower().Trim();
            bool foundMatch = false;
            if (ExactPhrase)
            {
                string startPattern = @"\W" + Regex.Escape(Phrase) + @"\W";
                foreach (Match myMatch in Regex.Matches(Text, startPattern, RegexOptions.Singleline))
                {
                    foundMatch = true;
                }
            }
            else
            {
                foundMatch = Text.Contains(Phrase);
            }
            return foundMatch;
        }
        /// <summary>
        /// Unlike TextContainsPhrase, the text is not padded. Without CheckWordEnding, the phrase
        /// must follow a non-word character; with it, the phrase must be followed by one. For "the
        /// files" and "fil", the first form finds " fil" and returns true, while the second returns
        /// false because "e" follows. "files" on its own fails both, as nothing comes before it.
        /// </summary>
        public bool WordInTextContainsExactPhraseAtBeginningOrEnd(string Text, string Phrase, bool CheckWordEnding)
        {
            Text = Text.ToLower().Trim();
            Phrase = Phrase.ToLower().Trim();
            string startPattern = @"\W" + Regex.Escape(Phrase);
            if (CheckWordEnding)
            {
                startPattern = Regex.Escape(Phrase) + @"\W";
            }
            bool foundMatch = false;
            foreach (Match myMatch in Regex.Matches(Text, startPattern, RegexOptions.Singleline))
            {
                foundMatch = true;
            }
            return foundMatch;
        }

        #region ORIGINAL METHODS

        /// <summary>
        /// Guesses a counterpart of Word from co-occurrence. Each unit whose searched side (English
        /// when English is set, else Korean) contains Word as an exact phrase is split by
        /// BinaryPattern on both sides, and the instances are joined into two space-separated
        /// texts. A last pattern search over the other side's text gives the counts. After sorting,
        /// the first word is returned, or an empty string when no unit matched.
        /// </summary>
        public string SearchForSingleWordMatchA(string Word, bool English, string BinaryPattern)
        {
            StringBuilder nonDistinctPossibleNegativeMatchWords = new StringBuilder();
            StringBuilder nonDistinctPossiblePositiveMatchWords = new StringBuilder();
            for (int i = 0; i < this.MemoryList.Count; i++)
            {
                string nativeLanguageSentence = this.MemoryList[i].Korean;
                if (English)
                {
                    nativeLanguageSentence = this.MemoryList[i].English;
                }
                if (this.TextContainsPhrase(nativeLanguageSentence, Word, true))
                {
                    // Takes the other language of the same unit; its instances feed the positive
                    // text whose top entry becomes the result.
                    string foreignLanguageSentence = this.MemoryList[i].English;
                    if (English)
                    {
                        foreignLanguageSentence = this.MemoryList[i].Korean;
                    }

                    List<WordEntry> resultsForeignList = new List<WordEntry>();
                    List<WordEntry> resultsNativeList = new List<WordEntry>();
                    if (English)
                    {
                        resultsForeignList = this.GetUniqueWordsFromBinaryPattern2(nativeLanguageSentence, true, true, BinaryPattern);
                        resultsNativeList = this.GetUniqueWordsFromBinaryPattern2(foreignLanguageSentence, false, true, BinaryPattern);
                    }
                    else
                    {
                        resultsForeignList = this.GetUniqueWordsFromBinaryPattern2(nativeLanguageSentence, false, true, BinaryPattern);
                        resultsNativeList = this.GetUniqueWordsFromBinaryPattern2(foreignLanguageSentence, true, true, BinaryPattern);
                    }
                    for (int j = 0; j < resultsForeignList.Count; j++)
                    {
                        nonDistinctPossibleNegativeMatchWords.Append(resultsForeignList[j].word + " ");
                    }
                    for (int j = 0; j < resultsNativeList.Count; j++)
                    {
                        nonDistinctPossiblePositiveMatchWords.Append(resultsNativeList[j].word + " ");
                    }
                }
            }
            List<WordEntry> finalResultsForeignList = new List<WordEntry>();
            List<WordEntry> finalResultsNativeList = new List<WordEntry>();
            if (English)
            {
                finalResultsForeignList = this.GetUniqueWordsFromBinaryPattern2(nonDistinctPossibleNegativeMatchWords.ToString(), true, true, BinaryPattern);
                finalResultsNativeList = this.GetUniqueWordsFromBinaryPattern2(nonDistinctPossiblePositiveMatchWords.ToString(), false, true, BinaryPattern);
            }
            else
            {
                finalResultsForeignList = this.GetUniqueWordsFromBinaryPattern2(nonDistinctPossibleNegativeMatchWords.ToString(), false, true, BinaryPattern);
                finalResultsNativeList = this.GetUniqueWordsFromBinaryPattern2(nonDistinctPossiblePositiveMatchWords.ToString(), true, true, BinaryPattern);
            }

            finalResultsNativeList.Sort();
            string returnString = "";
            if (finalResultsNativeList.Count > 0)
            {
                returnString = finalResultsNativeList[0].word;
            }
            return returnString;
        }
        /// <summary>
        /// Runs the same search as SearchForSingleWordMatchA, but returns every entry of the final
        /// sorted list as a "word : count" line ending in CRLF. No match gives an empty string.
        /// </summary>
        public string SearchForSingleWordMatchB(string Word, bool English, string BinaryPattern)
        {
            StringBuilder nonDistinctPossibleNegativeMatchWords = new StringBuilder();
            StringBuilder nonDistinctPossiblePositiveMatchWords = new StringBuilder();
            for (int i = 0; i < this.MemoryList.Count; i++)
            {
                string nativeLanguageSentence = this.MemoryList[i].Korean;
                if (English)
                {
                    nativeLanguageSentence = this.MemoryList[i].English;
                }
                if (this.TextContainsPhrase(nativeLanguageSentence, Word, true))
                {
                    string foreignLanguageSentence = this.MemoryList[i].English;
                    if (English)
                    {
                        foreignLanguageSentence = this.MemoryList[i].Korean;
                    }

                    List<WordEntry> resultsForeignList = new List<WordEntry>();
                    List<WordEntry> resultsNativeList = new List<WordEntry>();
                    if (English)
                    {
                        resultsForeignList = this.GetUniqueWordsFromBinaryPattern2(nativeLanguageSentence, true, true, BinaryPattern);
                        resultsNativeList = this.GetUniqueWordsFromBinaryPattern2(foreignLanguageSentence, false, true, BinaryPattern);
                    }
                    else
                    {
                        resultsForeignList = this.GetUniqueWordsFromBinaryPattern2(nativeLanguageSentence, false, true, BinaryPattern);
                        resultsNativeList = this.GetUniqueWordsFromBinaryPattern2(foreignLanguageSentence, true, true, BinaryPattern);
                    }
                    for (int j = 0; j < resultsForeignList.Count; j++)
                    {
                        nonDistinctPossibleNegativeMatchWords.Append(resultsForeignList[j].word + " ");
                    }
                    for (int j = 0; j < resultsNativeList.Count; j++)
                    {
                        nonDistinctPossiblePositiveMatchWords.Append(resultsNativeList[j].word + " ");
                    }
                }
            }
            List<WordEntry> finalResultsForeignList = new List<WordEntry>();
            List<WordEntry> finalResultsNativeList = new List<WordEntry>();
            if (English)
            {
                finalResultsForeignList = this.GetUniqueWordsFromBinaryPattern2(nonDistinctPossibleNegativeMatchWords.ToString(), true, true, BinaryPattern);
                finalResultsNativeList = this.GetUniqueWordsFromBinaryPattern2(nonDistinctPossiblePositiveMatchWords.ToString(), false, true, BinaryPattern);
            }
            else
            {
                finalResultsForeignList = this.GetUniqueWordsFromBinaryPattern2(nonDistinctPossibleNegativeMatchWords.ToString(), false, true, BinaryPattern);
                finalResultsNativeList = this.GetUniqueWordsFromBinaryPattern2(nonDistinctPossiblePositiveMatchWords.ToString(), true, true, BinaryPattern);
            }

            finalResultsNativeList.Sort();
            string returnString = "";
            for (int i=0; i<finalResultsNativeList.Count; i++)
            {
                returnString += finalResultsNativeList[i].word + " : " + finalResultsNativeList[i].count + "\r\n";
            }
            return returnString;
        }
        #endregion ORIGINAL METHODS

        /// <summary>
        /// Returns the sorted list that SearchForSingleWordMatchB formats. With UseSource, it scans
        /// only units whose Source equals Source, ignoring case and outer spaces.
        /// </summary>
        public List<WordEntry> SearchForSingleWordMatchC(bool UseSource, string Source, string Word, bool English, string BinaryPattern)
        {
            StringBuilder nonDistinctPossibleNegativeMatchWords = new StringBuilder();
            StringBuilder nonDistinctPossiblePositiveMatchWords = new StringBuilder();
            for (int i = 0; i < this.MemoryList.Count; i++)
            {
                bool CheckThis = true;
                if (UseSource)
                {
                    if (this.MemoryList[i].Source.ToLower().Trim() != Source.ToLower().Trim())
                    {
                        CheckThis = false;
                    }
                }
                if (CheckThis)
                {
                    string nativeLanguageSentence = this.MemoryList[i].Korean;
                    if (English)
                    {
                        nativeLanguageSentence = this.MemoryList[i].English;
                    }
                    if (this.TextContainsPhrase(nativeLanguageSentence, Word, true))
                    {
                        string foreignLanguageSentence = this.MemoryList[i].English;
                        if (English)
                        {
                            foreignLanguageSentence = this.MemoryList[i].Korean;
                        }

                        List<WordEntry> resultsForeignList = new List<WordEntry>();
                        List<WordEntry> resultsNativeList = new List<WordEntry>();
                        if (English)
                        {
                            resultsForeignList = this.GetUniqueWordsFromBinaryPattern2(nativeLanguageSentence, true, true, BinaryPattern);
                            resultsNativeList = this.GetUniqueWordsFromBinaryPattern2(foreignLanguageSentence, false, true, BinaryPattern);
                        }
                        else
                        {
                            resultsForeignList = this.GetUniqueWordsFromBinaryPattern2(nativeLanguageSentence, false, true, BinaryPattern);
                            resultsNativeList = this.GetUniqueWordsFromBinaryPattern2(foreignLanguageSentence, true, true, BinaryPattern);
                        }
                        for (int j = 0; j < resultsForeignList.Count; j++)
                        {
                            nonDistinctPossibleNegativeMatchWords.Append(resultsForeignList[j].word + " ");
                        }
                        for (int j = 0; j < resultsNativeList.Count; j++)
                        {
                            nonDistinctPossiblePositiveMatchWords.Append(resultsNativeList[j].word + " ");
                        }
                    }
                }
            }
            List<WordEntry> finalResultsForeignList = new List<WordEntry>();
            List<WordEntry> finalResultsNativeList = new List<WordEntry>();
            if (English)
            {
                finalResultsForeignList = this.GetUniqueWordsFromBinaryPattern2(nonDistinctPossibleNegativeMatchWords.ToString(), true, true, BinaryPattern);
                finalResultsNativeList = this.GetUniqueWordsFromBinaryPattern2(nonDistinctPossiblePositiveMatchWords.ToString(), false, true, BinaryPattern);
            }
            else
            {
                finalResultsForeignList = this.GetUniqueWordsFromBinaryPattern2(nonDistinctPossibleNegativeMatchWords.ToString(), false, true, BinaryPattern);
                finalResultsNativeList = this.GetUniqueWordsFromBinaryPattern2(nonDistinctPossiblePositiveMatchWords.ToString(), true, true, BinaryPattern);
            }

            finalResultsNativeList.Sort();
            return finalResultsNativeList;
        }

        /// <summary>
        /// Works like SearchForSingleWordMatchC, but skips any unit whose searched side also
        /// contains DoNotIncludeWord as an exact phrase. The counts therefore come only from units
        /// that have Word and lack DoNotIncludeWord.
        /// </summary>
        public List<WordEntry> SearchForSingleWordMatchWithNegative(bool UseSource, string Source, string Word, string DoNotIncludeWord, bool English, string BinaryPattern)
        {
            StringBuilder nonDistinctPossibleNegativeMatchWords = new StringBuilder();
            StringBuilder nonDistinctPossiblePositiveMatchWords = new StringBuilder();
            for (int i = 0; i < this.MemoryList.Count; i++)
            {
                bool CheckThis = true;
                if (UseSource)
                {
                    if (this.MemoryList[i].Source.ToLower().Trim() != Source.ToLower().Trim())
                    {
                        CheckThis = false;
                    }
                }
                if (CheckThis)
                {
                    string nativeLanguageSentence = this.MemoryList[i].Korean;
                    if (English)
                    {
                        nativeLanguageSentence = this.MemoryList[i].English;
                    }
                    if (this.TextContainsPhrase(nativeLanguageSentence, Word, true))
                    {
                        if (!this.TextContainsPhrase(nativeLanguageSentence, DoNotIncludeWord, true))
                        {
                            string foreignLanguageSentence = this.MemoryList[i].English;
                            if (English)
                            {
                                foreignLanguageSentence = this.MemoryList[i].Korean;
                            }

                            List<WordEntry> resultsForeignList = new List<WordEntry>();
                            List<WordEntry> resultsNativeList = new List<WordEntry>();
                            if (English)
                            {
                                resultsForeignList = this.GetUniqueWordsFromBinaryPattern2(nativeLanguageSentence, true, true, BinaryPattern);
                                resultsNativeList = this.GetUniqueWordsFromBinaryPattern2(foreignLanguageSentence, false, true, BinaryPattern);
                            }
                            else
                            {
                                resultsForeignList = this.GetUniqueWordsFromBinaryPattern2(nativeLanguageSentence, false, true, BinaryPattern);
                                resultsNativeList = this.GetUniqueWordsFromBinaryPattern2(foreignLanguageSentence, true, true, BinaryPattern);
                            }
                            for (int j = 0; j < resultsForeignList.Count; j++)
                            {
                                nonDistinctPossibleNegativeMatchWords.Append(resultsForeignList[j].word + " ");
                            }
                            for (int j = 0; j < resultsNativeList.Count; j++)
                            {
                                nonDistinctPossiblePositiveMatchWords.Append(resultsNativeList[j].word + " ");
                            }
                        }
                    }
                }
            }
            List<WordEntry> finalResultsForeignList = new List<WordEntry>();
            List<WordEntry> finalResultsNativeList = new List<WordEntry>();
            if (English)
            {
                finalResultsForeignList = this.GetUniqueWordsFromBinaryPattern2(nonDistinctPossibleNegativeMatchWords.ToString(), true, true, BinaryPattern);
                finalResultsNativeList = this.GetUniqueWordsFromBinaryPattern2(nonDistinctPossiblePositiveMatchWords.ToString(), false, true, BinaryPattern);
            }
            else
            {
                finalResultsForeignList = this.GetUniqueWordsFromBinaryPattern2(nonDistinctPossibleNegativeMatchWords.ToString(), false, true, BinaryPattern);
                finalResultsNativeList = this.GetUniqueWordsFromBinaryPattern2(nonDistinctPossiblePositiveMatchWords.ToString(), true, true, BinaryPattern);
            }

            finalResultsNativeList.Sort();
            return finalResultsNativeList;
        }
        /// <summary>
        /// Reads the precomputed list stored for Word in MemoryDictionary, looked up lower-cased
        /// and trimmed, and returns Clone() copies of its entries. It finds nothing until
        /// BuildMemoryDictionary has run over the current MemoryList, and an unknown word gives an
        /// empty list.
        /// </summary>
        public List<WordEntry> SearchForSingleWordMatchCex(bool UseSource, string Source, string Word, bool English, string BinaryPattern)
        {
            List<WordEntry> returnList = new List<WordEntry>();
            string temp = Word.ToLower().Trim();
            if (this.MemoryDictionary.ContainsKey(temp))
            {
                for (int i = 0; i < this.MemoryDictionary[temp].m_WordList.Count; i++)
                {
                    returnList.Add(this.MemoryDictionary[temp].m_WordList[i].Clone());
                }
            }
            return returnList;
        }
        /// <summary>
        /// Uses the index lists in MemoryDictionary. The entry for DoNotIncludeWord is passed as
        /// the set of units to exclude, and Word as the word whose units are kept. The result
        /// counts other-language instances in units that contain Word but not DoNotIncludeWord. If
        /// either word is absent from the dictionary, the result is an empty list.
        /// </summary>
        public List<WordEntry> SearchForSingleWordMatchWithNegativeex(bool UseSource, string Source, string Word, string DoNotIncludeWord, bool English, string BinaryPattern)
        {
            string temp = DoNotIncludeWord.ToLower().Trim();
            if (MemoryDictionary.ContainsKey(temp))
            {
                MemoryInformation negativeMemoryInformation = this.MemoryDictionary[temp];
                return this.GetNegativeWordListFromWord(negativeMemoryInformation, BinaryPattern, English, Word);
            }
            return new List<WordEntry>();
        }

        /// <summary>
        /// Ranks candidates for Word with SearchForSingleWordMatchC, then penalises them. For each
        /// of the first max candidates other than Word, it runs
        /// SearchForSingleWordMatchWithNegative with that candidate as the word, Word excluded and
        /// the same English flag. Each count found is subtracted from the same word's entry in a
        /// copy of the list; an entry at 5 with a found count of 2 ends at 3, and counts can go
        /// below zero. The copy is re-sorted and formatted as "word : count" lines.
        /// </summary>
        public string SearchForSingleWordMatchWithNegativeLookup(int max, bool UseSource, string Source, string Word, bool English, string BinaryPattern)
        {
            List<WordEntry> returnList = new List<WordEntry>();
            List<WordEntry> inputList = this.SearchForSingleWordMatchC(UseSource, Source, Word, English, BinaryPattern);
            for (int i = 0; i < inputList.Count; i++){
                returnList.Add(inputList[i].Clone());
            }
            // max is clamped to the list length so inputList[i] stays in range. A max of zero or
            // less skips the penalty pass.
            if (inputList.Count < max)
            {
                max = inputList.Count;
            }
            for (int i = 0; i < max; i++){
                // The candidate equal to Word is skipped, because excluding Word from units that
                // must contain Word would leave none.
                if (inputList[i].word.ToLower().Trim() != Word.ToLower().Trim())
                {
                    List<WordEntry> foundList = this.SearchForSingleWordMatchWithNegative(UseSource, Source, inputList[i].word, Word, English, BinaryPattern);
                    for (int j = 0; j < foundList.Count; j++)
                    {
                        for (int k = 0; k < returnList.Count; k++)
                        {
                            if (returnList[k].word.ToLower().Trim() == foundList[j].word.ToLower().Trim())
                            {
                                returnList[k].count = returnList[k].count - foundList[j].count;
                                // Words are compared lower-cased and trimmed, and only the first
                                // equal entry in the copy is reduced.
                                k = returnList.Count;
                            }
                        }
                    }
                }
            }
            returnList.Sort();
            string returnString = "";
            for (int i = 0; i < returnList.Count; i++)
            {
                returnString += returnList[i].word + " : " + returnList[i].count + "\r\n";
            }
            return returnString;
        }



        /// <summary>
        /// Splits SourceText into unique \w+ words and looks each one up with
        /// MatchSingleWordByHighestFrequency. A word with no match still adds a newly constructed
        /// unit, so the result has one unit per unique word. The list is then sorted by
        /// TranslationMemoryUnit's own comparison.
        /// </summary>
        public List<TranslationMemoryUnit> MatchAllWordsInTextByHighestFrequency(string SourceText, bool WordsAreEnglish)
        {
            List<TranslationMemoryUnit> returnList = new List<TranslationMemoryUnit>();
            List<WordEntry> wordsToMatch = this.GetUniqueWordEntries(SourceText);
            for (int i = 0; i < wordsToMatch.Count; i++)
            {
                TranslationMemoryUnit matchingUnit = this.MatchSingleWordByHighestFrequency(wordsToMatch[i].word, WordsAreEnglish);
                returnList.Add(matchingUnit);
            }
            returnList.Sort();
            return returnList;
        }


        /// <summary>
        /// Finds the most common word on the other side of units whose side in word's language
        /// contains word as a \w+ token. Each matching unit adds its unique tokens once to each
        /// accumulator, so a final count is the number of matching units that contain the token.
        /// For example, if 3 units contain "file" and 2 of them contain one Korean token, that
        /// token counts 2. The top entries after sorting fill the returned unit.
        /// </summary>
        public TranslationMemoryUnit MatchSingleWordByHighestFrequency(string word, bool WordIsEnglish)
        {
            StringBuilder allSourceMatches = new StringBuilder();
            StringBuilder allTargetMatches = new StringBuilder();
            for (int i = 0; i < this.MemoryList.Count; i++)
            {
                // Units with exactly this Source text, compared case-sensitively, are left out.
                if (this.MemoryList[i].Source != "OLD Resource Translations")
                {
                    string sourceString = this.MemoryList[i].English;
                    string targetString = this.MemoryList[i].Korean;
                    // For a Korean word the sides are swapped, so sourceString always holds the
                    // word's own language.
                    if (!WordIsEnglish)
                    {
                        string temp = sourceString;
                        sourceString = targetString;
                        targetString = temp;
                    }
                    List<WordEntry> sourceList = this.GetUniqueWordEntries(sourceString);
                    bool foundWord = false;
                    for (int j = 0; j < sourceList.Count; j++)
                    {
                        if (word.ToLower().Trim() == sourceList[j].word.ToLower().Trim())
                        {
                            foundWord = true;
                            j = sourceList.Count;
                        }
                    }
                    if (foundWord)
                    {
                        List<WordEntry> targetList = this.GetUniqueWordEntries(targetString);

                        for (int j = 0; j < sourceList.Count; j++)
                        {
                            allSourceMatches.Append(sourceList[j].word + " ");
                        }
                        for (int j = 0; j < targetList.Count; j++)
                        {
                            allTargetMatches.Append(targetList[j].word + " ");
                        }
                    }
                }
            }
            List<WordEntry> finalSourceList = this.GetUniqueWordEntries(allSourceMatches.ToString());
            List<WordEntry> finalTargetList = this.GetUniqueWordEntries(allTargetMatches.ToString());
            finalSourceList.Sort();
            finalTargetList.Sort();
            TranslationMemoryUnit returnUnit = new TranslationMemoryUnit();
            // When nothing matched, the unit comes back as newly constructed. For an English word,
            // English keeps the word as passed, Korean takes the top target token and Frequency
            // the top source count. For a Korean word the roles are reversed, and Frequency takes
            // the top target count.
            if (finalSourceList.Count > 0 && finalTargetList.Count>0)
            {
                returnUnit.English = word;
                returnUnit.Korean = finalTargetList[0].word;
                returnUnit.Frequency = finalSourceList[0].count;
                if (!WordIsEnglish)
                {
                    returnUnit.English = finalTargetList[0].word;
                    returnUnit.Korean = word;
                    returnUnit.Frequency = finalTargetList[0].count;
                }
            }
            
            return returnUnit;
        }
        /// <summary>
        /// Returns every \w+ token, lower-cased, in text order with duplicates kept.
        /// </summary>
        public StringCollection CutWords(string data)
        {
            StringCollection sc = new StringCollection();
            string startPattern = @"\w+";
            foreach (Match myMatch in Regex.Matches(data, startPattern, RegexOptions.Singleline))
            {
                string val = myMatch.Value.ToLower().Trim();
                sc.Add(val);
            }
            return sc;
        }
        /// <summary>
        /// Unlike GetText, this does not pass the joined Korean text through CleanText, so entity
        /// names become tokens: "&amp;amp;" yields "amp".
        /// </summary>
        public List<WordEntry> GetUniqueKoreanWords()
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < this.MemoryList.Count; i++)
            {
                sb.Append(this.MemoryList[i].Korean + " ");
            }
            return this.GetUniqueWordEntries(sb.ToString());
        }
        /// <summary>
        /// Counts lower-cased \w+ tokens in first-seen order, then sorts with SortByCountFirst set.
        /// For example, "The cat, the hat" gives the 2, cat 1, hat 1. The added dots and spaces are
        /// not word characters, so the padding adds no tokens, and an empty phrase gives an empty
        /// list.
        /// </summary>
        public List<WordEntry> GetUniqueWordEntries(string Phrase)
        {
            string returnValue = Phrase.ToLower();
            System.Collections.Specialized.StringDictionary sd = new System.Collections.Specialized.StringDictionary();
            System.Collections.Specialized.StringCollection sc = new System.Collections.Specialized.StringCollection();
            List<WordEntry> wordEntryList = new List<WordEntry>();
            returnValue = ". " + returnValue + " .";
            string startPattern = @"\w+";
            foreach (Match myMatch in Regex.Matches(returnValue, startPattern))
            {
                string key = myMatch.ToString().Trim().ToLower();
                if (sd.ContainsKey(key))
                {
                    int tempInt = System.Convert.ToInt32(sd[key], 10);
                    tempInt++;
                    sd[key] = tempInt.ToString();
                }
                else
                {
                    sd.Add(key, "1");
                    sc.Add(key);
                }
            }
            for (int i = 0; i < sc.Count; i++)
            {
                WordEntry wordEntry = new WordEntry();
                wordEntry.SortByCountFirst = true;
                wordEntry.word = sc[i].Trim();
                wordEntry.count = System.Convert.ToInt32(sd[sc[i]], 10);
                wordEntryList.Add(wordEntry);
            }
            wordEntryList.Sort();
            return wordEntryList;
        }
        /// <summary>
        /// Splits sourceText into instances of WordGroupBinaryPattern. For each instance, it sorts
        /// the candidates from MatchWordGroupInTextByHighestFrequency and keeps the first.
        /// Instances with no candidate are dropped, unlike in the single-word version.
        /// </summary>
        public List<TranslationMemoryUnit> MatchAllWordGroupsInTextByHighestFrequency(bool IncludeOld, string sourceText, string WordGroupBinaryPattern)
        {
            PatternSearch m_PatternSearch = new PatternSearch();
            PatternUnitCollection collection = m_PatternSearch.SearchForPatternsWithSpecificPattern(WordGroupBinaryPattern, sourceText);
            List<TranslationMemoryUnit> returnList = new List<TranslationMemoryUnit>();
            for (int i = 0; i < collection.m_List.Count; i++)
            {
                // ShowMessages is passed as false, so this path shows no message boxes.
                List<TranslationMemoryUnit> matchList = this.MatchWordGroupInTextByHighestFrequency(IncludeOld, WordGroupBinaryPattern, false, collection.m_List[i].PatternInstance);
                matchList.Sort();
                if (matchList.Count > 0)
                {
                    returnList.Add(matchList[0]);
                }
            }
            returnList.Sort();
            return returnList;
        }
        /// <summary>
        /// Scans units, leaving out those with Source "OLD Resource Translations" unless IncludeOld
        /// is set. For each unit whose English side has an instance equal to searchText, the
        /// English and Korean pattern collections are added to running lists. A unit is then built
        /// from the top entries counted over all collections so far. One unit is returned per
        /// matching unit, so the last one reflects every match; the caller sorts and takes the
        /// first.
        /// </summary>
        private List<TranslationMemoryUnit> MatchWordGroupInTextByHighestFrequency(bool IncludeOld, string WordGroupBinaryPattern, bool ShowMessages, string searchText)
        {
            List<TranslationMemoryUnit> returnList = new List<TranslationMemoryUnit>();
            searchText = searchText.ToLower().Trim();
            if (ShowMessages)
            {
                MessageBox.Show(searchText);
            }
            List<PatternUnitCollection> englishCollections = new List<PatternUnitCollection>();
            List<PatternUnitCollection> koreanCollections = new List<PatternUnitCollection>();
            for (int i = 0; i < this.MemoryList.Count; i++)
            {
                bool CheckThis = true;
                if (this.MemoryList[i].Source == "OLD Resource Translations")
                {
                    if (IncludeOld)
                    {
                        CheckThis = true;
                    }
                    else
                    {
                        CheckThis = false;
                    }
                }
                if (CheckThis)
                {
                    PatternSearch m_PatternSearch = new PatternSearch();
                    PatternUnitCollection englishCollection = m_PatternSearch.SearchForPatternsWithSpecificPattern(WordGroupBinaryPattern, this.MemoryList[i].English);
                    for (int j = 0; j < englishCollection.m_List.Count; j++)
                    {
                        string nextInstance = englishCollection.m_List[j].PatternInstance;
                        if (ShowMessages)
                        {
                            MessageBox.Show(nextInstance);
                        }
                        if (nextInstance.ToLower().Trim() == searchText)
                        {
                            if (ShowMessages)
                            {
                                MessageBox.Show(nextInstance);
                            }
                            PatternSearch m_KoreanPatternSearch = new PatternSearch();
                            PatternUnitCollection koreanCollection = m_PatternSearch.SearchForPatternsWithSpecificPattern(WordGroupBinaryPattern, this.MemoryList[i].Korean);
                            englishCollections.Add(englishCollection);
                            koreanCollections.Add(koreanCollection);
                            // Counts are recomputed over every collection gathered so far each
                            // time, so the work grows with the number of matching units.
                            List<WordEntry> englishEntries = this.GetUniqueWordGroupEntries(englishCollections);
                            List<WordEntry> koreanEntries = this.GetUniqueWordGroupEntries(koreanCollections);
                            if (englishEntries.Count > 0 && koreanEntries.Count > 0)
                            {
                                TranslationMemoryUnit unit = new TranslationMemoryUnit();
                                unit.English = englishEntries[0].word;
                                unit.Korean = koreanEntries[0].word;
                                unit.Frequency = koreanEntries[0].count;
                                returnList.Add(unit);
                            }
                            // Only the first equal instance in a unit is used, so each unit adds
                            // its collections once.
                            j = englishCollection.m_List.Count;
                        }
                    }
                }
            }
            return returnList;
        }
        /// <summary>
        /// Counts each pattern instance, lower-cased and trimmed, once per PatternUnit across all
        /// collections; a unit's FrequencyCount is not added. The entries come back sorted with
        /// SortByCountFirst set.
        /// </summary>
        public List<WordEntry> GetUniqueWordGroupEntries(List<PatternUnitCollection> Phrase)
        {
            StringDictionary sd = new StringDictionary();
            StringCollection sc = new StringCollection();
            List<WordEntry> wordEntryList = new List<WordEntry>();
            for (int i = 0; i < Phrase.Count; i++)
            {
                for (int j = 0; j < Phrase[i].m_List.Count; j++)
                {
                    string key = Phrase[i].m_List[j].PatternInstance;
                    key = key.ToLower().Trim();
                    if (sd.ContainsKey(key))
                    {
                        int tempInt = System.Convert.ToInt32(sd[key], 10);
                        tempInt++;
                        sd[key] = tempInt.ToString();
                    }
                    else
                    {
                        sd.Add(key, "1");
                        sc.Add(key);
                    }
                }
            }
            for (int k = 0; k < sc.Count; k++)
            {
                WordEntry wordEntry = new WordEntry();
                wordEntry.SortByCountFirst = true;
                wordEntry.word = sc[k].Trim();
                wordEntry.count = System.Convert.ToInt32(sd[sc[k]], 10);
                wordEntryList.Add(wordEntry);
            }
            wordEntryList.Sort();
            return wordEntryList;
        }
        #region Bucket Unit Search
        /// <summary>
        /// Gathers the instances of every pattern in BinaryPatterns from text into one list,
        /// tagging each entry's ExtraInfo with the pattern that found it. BuildMemoryDictionary
        /// uses that tag to pick the matching list from GetCombinedWordLists2, so it is set before
        /// each entry is cloned.
        /// </summary>
        public List<WordEntry> GetCombinedWordLists(bool English, string text, StringCollection BinaryPatterns)
        {
            List<WordEntry> list = new List<WordEntry>();
            for (int i=0; i<BinaryPatterns.Count; i++)
            {
                List<WordEntry> nextList = GetUniqueWordsFromBinaryPattern2(text, English, true, BinaryPatterns[i]);
                for (int j = 0; j < nextList.Count; j++)
                    {
                        nextList[j].ExtraInfo = BinaryPatterns[i];
                        list.Add(nextList[j].Clone());
                    }
            }
            
            return list;
        }
        /// <summary>
        /// Returns the instances per pattern, keyed by the pattern string. The lists are stored as
        /// returned, not cloned. Dictionary.Add throws if BinaryPatterns holds the same pattern
        /// twice.
        /// </summary>
        public Dictionary<string, List<WordEntry>> GetCombinedWordLists2( bool English, string text, StringCollection BinaryPatterns)
        {
            Dictionary<string, List<WordEntry>> returnDictionary = new Dictionary<string,List<WordEntry>>();
            for (int i=0; i<BinaryPatterns.Count; i++)
            {
                List<WordEntry> nextList = GetUniqueWordsFromBinaryPattern2(text, English, true, BinaryPatterns[i]);
                for (int j = 0; j < nextList.Count; j++)
                    {
                        nextList[j].ExtraInfo = BinaryPatterns[i];
                    }
                returnDictionary.Add(BinaryPatterns[i], nextList);
            }
            return returnDictionary;
                
                
        }

        /// <summary>
        /// Returns the stored list itself, not a copy, for the given unit index and pattern. The
        /// English flag chooses EWordListList, built from English text, or KWordListList, built
        /// from Korean text. An index outside the list throws, and a pattern absent for that unit
        /// gives a new empty list.
        /// </summary>
        public List<WordEntry> GetWordListList(bool English, int index, string BinaryPattern )
        {
            if (English)
            {
                if (this.EWordListList[index].ContainsKey(BinaryPattern))
                {
                    return this.EWordListList[index][BinaryPattern];
                }
            }
            else
            {
                if (this.KWordListList[index].ContainsKey(BinaryPattern))
                {
                    return this.KWordListList[index][BinaryPattern];
                }
            }
            return new List<WordEntry>();
        }
        /// <summary>
        /// Keeps the units that contain NegativeWord but are not in PositiveMemoryInformatin's
        /// index list. It then counts the words of BinaryPattern's list from the other language of
        /// each kept unit, adding one per entry in a kept unit's list. With NegativeWord in units
        /// 1, 4 and 7 and the other entry in unit 4, units 1 and 7 are counted. An unknown
        /// NegativeWord gives an empty list.
        /// </summary>
        public List<WordEntry> GetNegativeWordListFromWord(
            MemoryInformation PositiveMemoryInformatin, string BinaryPattern, bool NegativeWordIsEnglish, string NegativeWord)
        {
            if (this.MemoryDictionary.ContainsKey(NegativeWord.ToLower().Trim()))
            {
                MemoryInformation NegativeMemoryInformation = this.MemoryDictionary[NegativeWord.ToLower().Trim()];
                List<int> possibleMatchingIndexList = new List<int>();
                // Each index is checked by a linear search of the other index list, so the cost
                // grows with the product of the two list lengths.
                for (int i = 0; i < NegativeMemoryInformation.IndexList.Count; i++)
                {
                    bool addIndex = true;
                    for (int j = 0; j < PositiveMemoryInformatin.IndexList.Count; j++)
                    {
                        if (PositiveMemoryInformatin.IndexList[j] == NegativeMemoryInformation.IndexList[i])
                        {
                            addIndex = false;
                            j = PositiveMemoryInformatin.IndexList.Count;

                        }
                    }
                    if (addIndex)
                    {
                        possibleMatchingIndexList.Add(NegativeMemoryInformation.IndexList[i]);
                    }
                }
                Dictionary<string, int> countDictionary = new Dictionary<string, int>();
                StringCollection nextStringCollection = new StringCollection();
                for (int i = 0; i < possibleMatchingIndexList.Count; i++)
                {
                    // NegativeWordIsEnglish is inverted so that the list comes from the other
                    // language of the unit.
                    List<WordEntry> nextEntryList = this.GetWordListList(!NegativeWordIsEnglish, possibleMatchingIndexList[i], BinaryPattern);
                    for (int j = 0; j < nextEntryList.Count; j++)
                    {
                        string nextWord = nextEntryList[j].word;
                        if (countDictionary.ContainsKey(nextWord))
                        {
                            countDictionary[nextWord] += 1;
                        }
                        else
                        {
                            countDictionary.Add(nextWord, 1);
                            nextStringCollection.Add(nextWord);
                        }
                    }

                }
                List<WordEntry> returnList = new List<WordEntry>();
                for (int k = 0; k < nextStringCollection.Count; k++)
                {
                    WordEntry entry = new WordEntry();
                    entry.word = nextStringCollection[k];
                    entry.SortByCountFirst = true;
                    entry.count = countDictionary[nextStringCollection[k]];
                    returnList.Add(entry);
                }
                returnList.Sort();

                return returnList;
            }
            return new List<WordEntry>();
        }
        /// <summary>
        /// Rebuilds the three lookup structures from scratch for the current MemoryList. For each
        /// unit i, instances of the two fixed patterns in its English text are filed under their
        /// lower-cased keys with index i and the Korean-side list for the same pattern. Korean
        /// instances are filed the same way with the English-side list. KWordListList and
        /// EWordListList gain exactly one entry per unit, so their positions match MemoryList, and
        /// SetWordList then runs once for each key.
        /// </summary>
        public void BuildMemoryDictionary()
        {
            this.KWordListList = new List<Dictionary<string, List<WordEntry>>>();
            this.EWordListList = new List<Dictionary<string, List<WordEntry>>>();
            this.MemoryDictionary = new Dictionary<string, MemoryInformation>();
            StringCollection searchPatterns = new StringCollection();
            searchPatterns.Add("1");
            searchPatterns.Add("11");
            StringCollection uniqueWordList = new StringCollection();
            for (int i = 0; i < this.MemoryList.Count; i++)
            {
                string key = "";
                // These English words are linked to the Korean-side lists; the dictionary built
                // from the Korean text is stored in KWordListList at position i.
                List<WordEntry> englishWordList = this.GetCombinedWordLists(true, this.MemoryList[i].English, searchPatterns);
                Dictionary<string, List<WordEntry>> currentEnglishSearchList = this.GetCombinedWordLists2(true, this.MemoryList[i].Korean, searchPatterns);
                
                    this.KWordListList.Add(currentEnglishSearchList);
                
                for (int j = 0; j < englishWordList.Count; j++)
                {
                    key = englishWordList[j].word.ToLower().Trim();
                    // A key seen before, in either language or in an earlier unit, only gets
                    // another index. Its English flag keeps the value it had when the key was
                    // first created.
                    if (this.MemoryDictionary.ContainsKey(key))
                    {
                            this.MemoryDictionary[key].AddIndex(i, englishWordList[j].Clone(), currentEnglishSearchList[englishWordList[j].ExtraInfo]);
                        
                        
                    }
                    else
                    {
                        // uniqueWordList records each key once, in creation order, for the
                        // SetWordList pass below.
                        uniqueWordList.Add(key);
                        MemoryInformation nextMemoryInformation = new MemoryInformation();
                        nextMemoryInformation.English = true;
                            nextMemoryInformation.AddIndex(i, englishWordList[j].Clone(), currentEnglishSearchList[englishWordList[j].ExtraInfo]); 
                        
                        this.MemoryDictionary.Add(key,nextMemoryInformation);
                    }
                }
                List<WordEntry> korWordList = this.GetCombinedWordLists(false, this.MemoryList[i].Korean, searchPatterns);
                // Korean words are linked to the list built from the same unit's English text,
                // which is also stored in EWordListList at position i.
                Dictionary<string, List<WordEntry>> currentKoreanSearchList = this.GetCombinedWordLists2(true, this.MemoryList[i].English, searchPatterns);
                
                    this.EWordListList.Add(currentKoreanSearchList);
                
                for (int j = 0; j < korWordList.Count; j++)
                {
                    key = korWordList[j].word.ToLower().Trim();
                    if (this.MemoryDictionary.ContainsKey(key))
                    {
                            this.MemoryDictionary[key].AddIndex(i, korWordList[j].Clone(), currentKoreanSearchList[korWordList[j].ExtraInfo]);
                        
                    }
                    else
                    {
                        uniqueWordList.Add(key);
                        MemoryInformation nextMemoryInformation = new MemoryInformation();
                        nextMemoryInformation.English = false;
                            nextMemoryInformation.AddIndex(i, korWordList[j].Clone(), currentKoreanSearchList[korWordList[j].ExtraInfo]);
                        
                        this.MemoryDictionary.Add(key, nextMemoryInformation);
                    }
                }
            }
            // SetWordList is called only after every unit has been indexed, so it sees all the
            // indexes for a key.
            for (int j = 0; j < uniqueWordList.Count; j++)
            {
                this.MemoryDictionary[uniqueWordList[j].ToLower().Trim()].SetWordList();
            }
        }
        #endregion Bucket Unit Search
        #endregion SearchMatches
        /// <summary>
        /// Collects the stems of unique words in one language's joined text that end with ending,
        /// keeping each word's count. For example, "files" with ending "s" gives LastIndexOf 4,
        /// equal to 5 - 1, so "file" is added. A word equal to the ending gives an empty stem.
        /// </summary>
        public List<WordEntry> CollectAllWordsEndingIn(string ending, bool English)
        {
            List<WordEntry> returnList = new List<WordEntry>();
            ending = ending.ToLower().Trim();
            string sourceText = this.GetText(English);
            // Tokens here are \w+ runs from GetUniqueWordEntries rather than the language patterns
            // GetPattern returns, and their counts are totals over the whole text.
            List<WordEntry> wordsInText = this.GetUniqueWordEntries(sourceText);
            for (int i = 0; i < wordsInText.Count; i++)
            {
                string nextText = wordsInText[i].word.ToLower().Trim();
                int eInd = nextText.LastIndexOf(ending);
                if (eInd == nextText.Length - ending.Length)
                {
                    // This check matters when the word is shorter than the ending. For "a" and
                    // ending "ab", LastIndexOf gives -1, which equals 1 - 2, and the check rejects
                    // it.
                    if (eInd > -1)
                    {
                        string word = nextText.Substring(0, eInd);
                        WordEntry nextEntry = new WordEntry();
                        nextEntry.word = word.Trim();
                        nextEntry.count = wordsInText[i].count;
                        returnList.Add(nextEntry);
                    }
                }
            }
            return returnList;


        }
    }
}
