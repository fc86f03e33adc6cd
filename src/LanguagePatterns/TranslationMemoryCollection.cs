/*
 * Keeps English–Korean translation units in MemoryList and derives word statistics, lookups and
 * searches from them. Text comes in through ImportFromTMX or Open and goes out through
 * SaveAsTMXFILE, Save or DataSet tables. Most analyses either join unit text with GetText or scan
 * units one by one, count words with WordParser, GetUniqueWordEntries or PatternSearch, and return
 * sorted WordEntry lists. BuildMemoryDictionary fills MemoryDictionary, KWordListList and
 * EWordListList from the current MemoryList. SearchForSingleWordMatchCex,
 * SearchForSingleWordMatchWithNegativeex and GetNegativeWordListFromWord read only those tables,
 * so the build must run again whenever MemoryList changes; the other searches rescan MemoryList on
 * every call.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections.Specialized;
using System.Xml.Serialization;
using System.IO;
using System.Windows.Forms;
using System.Data;
using System.Web;


namespace LanguagePatterns
{
    public class TranslationMemoryCollection
    {
   
        /// <summary>
        /// The units every other member works from; a unit's position here is the index that
        /// MemoryDictionary and both word list tables refer to.
        /// </summary>
        public List<TranslationMemoryUnit> MemoryList;
        /// <summary>
        /// Maps a lowercased, trimmed pattern instance from either language to what
        /// BuildMemoryDictionary recorded about the units containing it; English and Korean
        /// instances share one key space, so an equal string from both sides lands in one entry.
        /// </summary>
        public Dictionary<string, MemoryInformation> MemoryDictionary;

        /// <summary>
        /// Entry i holds, per binary pattern, the instances found in the Korean text of
        /// MemoryList[i]; only BuildMemoryDictionary fills it, and GetWordListList reads it when
        /// English is false.
        /// </summary>
        public List<Dictionary<string, List<WordEntry>>> KWordListList;
        /// <summary>
        /// Built like KWordListList, but from the English text of each unit; GetWordListList reads
        /// it when English is true.
        /// </summary>
        public List<Dictionary<string, List<WordEntry>>> EWordListList;

        public TranslationMemoryCollection()
        {
            MemoryList = new List<TranslationMemoryUnit>();
            // Ordinal comparison is enough here because every key is lowercased and trimmed before
            // it is stored or looked up.
            MemoryDictionary = new Dictionary<string, MemoryInformation>(StringComparer.Ordinal);
            KWordListList = new List<Dictionary<string, List<WordEntry>>>();
            EWordListList = new List<Dictionary<string, List<WordEntry>>>();
        }
        /// <summary>
        /// Counts runs of word characters: "a b c." gives 3.
        /// </summary>
        public int GetWordCount(string data)
        {
            // Underscores and digits count as word characters, so "a_b 12" gives 2, and an empty
            // or punctuation-only string gives 0.
            string pat = @"\w+";
            int count = 0;
            foreach (Match m in Regex.Matches(data, pat, RegexOptions.Singleline))
            {
                count++;
            }

            return count;
        }

       

        /// <summary>
        /// Appends one unit per &lt;tu&gt; block that holds at least two &lt;seg&gt; elements and
        /// keeps the units already in the list. The first segment becomes English and the second
        /// Korean by position, whatever their xml:lang says; segments after the second are ignored,
        /// and blocks with fewer than two are dropped.
        /// </summary>
        public void ImportFromTMX(string filename)
        {
            // The second argument lets the reader choose the encoding from a byte order mark, so
            // the UTF-16 files written by SaveAsTMXFILE are decoded as UTF-16.
            StreamReader sr = new StreamReader(filename, true);
            string data = sr.ReadToEnd();
            sr.Close();

            // The tags are regular expressions, not literal text: <tu[^>]*> accepts a <tu> with
            // any attributes, and CutText's lazy match ends each block at the first </tu>, so the
            // <tuv> elements inside stay within their block.
            string startTag = @"<tu[^>]*>";
            string stopTag = @"</tu>";

            StringCollection tuList = CutText(false, data, startTag, stopTag);
            StringCollection segList = new StringCollection();

            for (int i = 0; i < tuList.Count; i++)
            {
   
                startTag = "<tuv xml:lang=\"en-US\"><seg>";
                stopTag = @"</tu>";
                StringCollection komo = CutText(false, tuList[i], startTag, stopTag);
                for (int j = 0; j < komo.Count; j++)
                {
                    segList.Add(komo[j]);
                }
            }
            
            for (int i = 0; i < tuList.Count; i++)
            {
                // Only a bare <seg> tag is matched, so a segment written with attributes is not
                // found. The tag strings are stripped from each match afterward, but entity
                // references such as &amp; are left in the text; GetText later turns them into
                // spaces through CleanText.
                startTag = @"<seg>";
                stopTag = @"</seg>";
                StringCollection sc = CutText(false, tuList[i], startTag, stopTag);
                if (sc.Count > 1)
                {
                    string eng = sc[0];
                    string kor = sc[1];
                    eng = eng.Replace(startTag, "");
                    eng = eng.Replace(stopTag, "");

                    kor = kor.Replace(startTag, "");
                    kor = kor.Replace(stopTag, "");


                    TranslationMemoryUnit tmu = new TranslationMemoryUnit();
                    tmu.English = eng;
                    tmu.Korean = kor;
                    // Every imported unit gets this fixed Source, which SearchForSingleWordMatchC
                    // and SearchForSingleWordMatchWithNegative can filter on when UseSource is
                    // set.
                    tmu.Source = @"TranslationMemory8";
                    MemoryList.Add(tmu);
                }
            }
        }

        /// <summary>
        /// Finds candidate word endings. Over the sorted unique words of one language, each word is
        /// paired with every later word that starts with it, and the remainder is counted: with
        /// "go", "goes" and "going", "es" and "ing" each get 1. Only endings counted at least
        /// MinimumAllowedFrequency times are returned, sorted with SortByCountFirst taken from
        /// SortByFrequency.
        /// </summary>
        public List<WordEntry> GetPossiblePospositions(bool English, bool SortByFrequency, int MinimumAllowedFrequency)
        {
            List<WordEntry> mapeople = new List<WordEntry>();

            mapeople = GetUniqueWordsMethodA(English, false);


            StringCollection PostPositions = new StringCollection();

            StringDictionary hashPostpostisions = new StringDictionary();

            // The inner scan relies on the sort placing every word that starts with s directly
            // after s, and it stops at the first later word that does not. A prefixed word
            // separated from s by another word is therefore not counted.
            for (int i = 0; i < mapeople.Count; i++)
            {
                string s = mapeople[i].word;
                s = s.ToLower().Trim();

                for (int j = i + 1; j < mapeople.Count; j++)
                {
                    string ss = mapeople[j].word;
                    ss = ss.ToLower().Trim();

                    if (ss.IndexOf(s, 0) == 0)
                    {
                        // A later word equal to s after lowercasing, such as a second spelling
                        // that differs only in case, adds no ending.
                        if (ss.Length > s.Length)
                        {
                            string postpostisionword = ss.Substring(s.Length);
                            if (hashPostpostisions.ContainsKey(postpostisionword))
                            {
                                // StringDictionary holds values as strings, so each count is
                                // parsed, incremented and written back; PostPositions keeps
                                // first-seen order for building the result.
                                int ac = Convert.ToInt32(hashPostpostisions[postpostisionword], 10);
                                ac++;
                                hashPostpostisions[postpostisionword] = ac.ToString();
                            }
                            else
                            {
                                hashPostpostisions.Add(postpostisionword, "1");
                                PostPositions.Add(postpostisionword);
                            }
                        }
                    }
                    else
                    {
                        // Setting j past the end ends the inner loop, as a break would.
                        j = mapeople.Count;
                    }
                }

            }

            List<WordEntry> LanguageList = new List<WordEntry>();
            for (int i = 0; i < PostPositions.Count; i++)
            {
                WordEntry we = new WordEntry();
                we.word = PostPositions[i];
                we.count = Convert.ToInt32(hashPostpostisions[PostPositions[i]], 10);
                we.SortByCountFirst = SortByFrequency;
                // A minimum of 1 or less keeps every ending, since each stored count is at least
                // 1.
                if (we.count >= MinimumAllowedFrequency)
                {
                    LanguageList.Add(we);
                }
            }
            LanguageList.Sort();

            return LanguageList;
        }
        /// <summary>
        /// Reverses character by character: "abc" gives "cba", and an empty string gives an empty
        /// string.
        /// </summary>
        public string ReverseWordsLetterOrder(string word)
        {
            StringBuilder sb = new StringBuilder();

            for(int i = word.Length-1; i > -1; i--)
            {
                sb.Append(word[i]);
            }

            return sb.ToString();
        }
        /// <summary>
        /// Uses the endings from GetPossiblePospositions to split words. Every ending and every
        /// unique word is reversed, so an ending becomes a prefix of the words that end with it,
        /// and after sorting each reversed ending is followed by those words. Each such word counts
        /// the part left in front of the ending, and words not taken by an ending count as
        /// themselves. With ending "ing" and word "going", "gni" prefixes "gniog", so "og" is
        /// counted and reversed back to "go" in the result.
        /// </summary>
        public List<WordEntry> GetPosssiblePrepositions(bool English, bool sortByFrequency, int minimumPostPosistionFrequencyAllowed)
        {
           

            List<WordEntry> pospositions = GetPossiblePospositions(English, sortByFrequency, minimumPostPosistionFrequencyAllowed);
            List<WordEntry> words = GetUniqueWordsMethodA(English, false);

            List<WordEntry> mapeople = new List<WordEntry>();

            
            for (int i = 0; i < pospositions.Count; i++)
            {
                // IsMarked tells the scan below which entries are endings. The scan only finds
                // words that the sort places right after an ending, and SortByCountFirst is
                // cleared on every entry for that sort.
                pospositions[i].IsMarked = true;
                pospositions[i].SortByCountFirst = false;
                mapeople.Add(pospositions[i]);
            }
            for (int i = 0; i < words.Count; i++)
            {
                words[i].IsMarked = false;
                words[i].SortByCountFirst = false;
                mapeople.Add(words[i]);
            }
            for (int i = 0; i < mapeople.Count; i++)
            {
                // Entries are changed in place, so from here on every word holds reversed text
                // until the result is built.
                mapeople[i].word = ReverseWordsLetterOrder(mapeople[i].word);
            }
            mapeople.Sort();

            StringCollection PostPositions = new StringCollection();

            StringDictionary hashPostpostisions = new StringDictionary();

            int count2 = 0;
            string target2 = "";
            for (int i = 0; i < mapeople.Count; i++)
            {
                if (mapeople[i].IsMarked)
                {
                    string s = mapeople[i].word;
                    s = s.ToLower().Trim();

                    for (int j = i + 1; j < mapeople.Count; j++)
                    {
                        string ss = mapeople[j].word;
                        ss = ss.ToLower().Trim();

                        if (ss.IndexOf(s, 0) == 0)
                        {
                            if (ss.Length > s.Length)
                            {
                                target2 = ss.Substring(s.Length);
                                if (hashPostpostisions.ContainsKey(target2))
                                {
                                    count2 = Convert.ToInt32(hashPostpostisions[target2], 10);
                                    count2++;
                                    hashPostpostisions[target2] = count2.ToString();
                                }
                                else
                                {
                                    hashPostpostisions.Add(target2, "1");
                                    PostPositions.Add(target2);
                                }
                            }
                            else
                            {
                                // When ss equals the ending, for example the word "ing" itself, no
                                // part is left in front of it, so the whole reversed word is
                                // counted.
                                target2 = ss;
                                if (hashPostpostisions.ContainsKey(target2))
                                {
                                    count2 = Convert.ToInt32(hashPostpostisions[target2], 10);
                                    count2++;
                                    hashPostpostisions[target2] = count2.ToString();
                                }
                                else
                                {
                                    hashPostpostisions.Add(target2, "1");
                                    PostPositions.Add(target2);
                                }
                            }
                            // A word that extends the ending is consumed, also when it is the
                            // last one of the list.
                            i = j;
                        }
                        else
                        {
                            // At the first entry that does not start with the ending, i is set so
                            // that the outer loop's increment lands on it, and that entry is then
                            // handled in its own right as an ending or a plain word.
                            i = j - 1;
                            j = mapeople.Count;
                        }
                    }
                }
                else
                {
                    // A word not taken by a preceding ending is counted as itself, lowercased and
                    // trimmed but still reversed.
                    target2 = mapeople[i].word;
                    target2 = target2.ToLower().Trim();
                    if (hashPostpostisions.ContainsKey(target2))
                    {
                        count2 = Convert.ToInt32(hashPostpostisions[target2], 10);
                        count2++;
                        hashPostpostisions[target2] = count2.ToString();
                    }
                    else
                    {
                        hashPostpostisions.Add(target2, "1");
                        PostPositions.Add(target2);
                    }
                }

            }

            List<WordEntry> RT = new List<WordEntry>();
            for (int i = 0; i < PostPositions.Count; i++)
            {
                WordEntry we = new WordEntry();
                // Reversing again restores normal letter order, so "og" becomes "go".
                we.word = ReverseWordsLetterOrder(PostPositions[i]);
                we.count = Convert.ToInt32(hashPostpostisions[PostPositions[i]], 10);
                we.SortByCountFirst = sortByFrequency;

                // For Korean text, any result containing an ASCII letter, a digit or a hyphen is
                // dropped; the loop only records whether the pattern matched anywhere in the word.
                if (!English)
                {
                    bool good = true;

                    string pat = @"[0-9a-zA-Z-]+";
                    foreach (Match mm in Regex.Matches(we.word, pat))
                    {
                        good = false;
                    }
                    if (good)
                    {
                        RT.Add(we);
                    }
                }
                else
                {
                    RT.Add(we);
                }

            }

            RT.Sort();
            return RT;
        }
        /// <summary>
        /// Counts the unique words of all units in one language, using the pattern from GetPattern
        /// and passing false to WordParser. The result is sorted before both ending scans use it.
        /// </summary>
        private List<WordEntry> GetUniqueWordsMethodA(bool English, bool SortByFrequency)
        {
            string text = GetText(English);

            WordParser wp = new WordParser();
            string pat = GetPattern(English);

            List<WordEntry> LanguageList = wp.GetUniqueWordEntries(text, pat, SortByFrequency);
            LanguageList.Sort();

            return LanguageList;
        }
        /// <summary>
        /// Runs PatternSearch with binaryPattern over the joined, cleaned text of all units and
        /// returns one entry per instance found, with FrequencyCount as its count.
        /// </summary>
        public List<WordEntry> GetUniqueWordsFromBinaryPattern(bool English, bool SortByFrequency, string binaryPattern)
        {
            string text = GetText(English);
            WordParser wp = new WordParser();
            string pat = GetPattern(English);
            PatternSearch ps = new PatternSearch();
            PatternUnitCollection puc = ps.SearchForPatternsWithSpecificPattern(binaryPattern, text);
            List<WordEntry> LanguageList = new List<WordEntry>();
            for (int i = 0; i < puc.m_List.Count; i++)
            {
                WordEntry we = new WordEntry();
                we.count = puc.m_List[i].FrequencyCount;
                we.SortByCountFirst = SortByFrequency;
                we.word = puc.m_List[i].PatternInstance;
                LanguageList.Add(we);
            }

            LanguageList.Sort();

            return LanguageList;
        }
        /// <summary>
        /// Works like GetUniqueWordsFromBinaryPattern, but on the given text instead of MemoryList.
        /// The word searches and BuildMemoryDictionary call it on single unit sides and again on
        /// joined results.
        /// </summary>
        public List<WordEntry> GetUniqueWordsFromBinaryPattern2(string text, bool English, bool SortByFrequency, string binaryPattern)
        {
            // The text is wrapped in a period and a space on each side before the search, the same
            // wrapping GetUniqueWordEntries uses.
            text = ". " + text + " .";

            WordParser wp = new WordParser();
            string pat = GetPattern(English);
            PatternSearch ps = new PatternSearch();
            PatternUnitCollection puc = ps.SearchForPatternsWithSpecificPattern(binaryPattern, text);
            List<WordEntry> LanguageList = new List<WordEntry>();
            for (int i = 0; i < puc.m_List.Count; i++)
            {
                WordEntry we = new WordEntry();
                we.count = puc.m_List[i].FrequencyCount;
                we.SortByCountFirst = SortByFrequency;
                we.word = puc.m_List[i].PatternInstance;
                LanguageList.Add(we);
            }

            LanguageList.Sort();

            return LanguageList;
        }
        /// <summary>
        /// Builds a single table with one row per entry, in list order. Count is the 1-based row
        /// number, not the entry's count, which goes into Frequency. The columns are added without
        /// a type, so every value is stored as a string.
        /// </summary>
        public DataSet GetDataSetFromWordLists(List<WordEntry> m_list)
        {
            DataSet ds = new DataSet();
            DataTable dataTable = new DataTable();
            dataTable.Columns.Add("Count");
            dataTable.Columns.Add("Word");
            dataTable.Columns.Add("Frequency");
            for(int i = 0; i < m_list.Count; i++)
            {
                DataRow dataRow = dataTable.NewRow();
                dataRow["Count"] = (i+1).ToString();
                dataRow["Word"] = m_list[i].word;
                dataRow["Frequency"] = (m_list[i].count).ToString();
                dataTable.Rows.Add(dataRow);
             }
            ds.Tables.Add(dataTable);
            return ds;

        }
  

        /// <summary>
        /// One row per unit in MemoryList order, with a 1-based Index; SourceText takes English and
        /// TranslationText takes Korean.
        /// </summary>
        public DataSet CreateDataSet()
        {
            DataSet ds = new DataSet();
            DataTable dataTable = new DataTable();
            dataTable.Columns.Add("Index");
            dataTable.Columns.Add("Source");
            dataTable.Columns.Add("SourceText");
            dataTable.Columns.Add("TranslationText");
            for (int i = 0; i < MemoryList.Count; i++)
            {
                DataRow dataRow = dataTable.NewRow();
                dataRow["Index"] = (i + 1).ToString();
                dataRow["Source"] = this.MemoryList[i].Source;
                dataRow["SourceText"] = this.MemoryList[i].English;
                dataRow["TranslationText"] = this.MemoryList[i].Korean;
                dataTable.Rows.Add(dataRow);
            }
            ds.Tables.Add(dataTable);
            return ds;
        }



        /// <summary>
        /// Counts unique words over all units with the same pattern choice as GetPattern, passing
        /// true to WordParser, and returns them in the table layout of GetDataSetFromWordLists.
        /// </summary>
        public DataSet GetUniqueWordsDataSet(bool English)
        {
            string text = GetText(English);

            WordParser wp = new WordParser();
            string pat = "";
            if (English)
            {
                pat = wp.GetPattern(RegExPatterns.WordPattern2);
            }
            else
            {
                pat = wp.GetPattern(RegExPatterns.BasicWordPattern);
            }
            List<WordEntry> mapeople = wp.GetUniqueWordEntries(text, pat, true);

            mapeople.Sort();

            DataSet ds = new DataSet();
            DataTable dataTable = new DataTable();
            dataTable.Columns.Add("Count");
            dataTable.Columns.Add("Word");
            dataTable.Columns.Add("Frequency");

            for (int i = 0; i < mapeople.Count; i++)
            {
                DataRow dataRow = dataTable.NewRow();
                dataRow["Count"] = (i + 1).ToString();
                dataRow["Word"] = mapeople[i].word;
                dataRow["Frequency"] = (mapeople[i].count).ToString();
                dataTable.Rows.Add(dataRow);
            }
            ds.Tables.Add(dataTable);
            return ds;
        }
        /// <summary>
        /// English text uses RegExPatterns.WordPattern2 and Korean text uses
        /// RegExPatterns.BasicWordPattern; WordParser supplies the pattern text itself.
        /// </summary>
        public string GetPattern(bool English)
        {
            WordParser wp = new WordParser();
            string pat = "";
            if (English)
            {
                pat = wp.GetPattern(RegExPatterns.WordPattern2);
            }
            else
            {
                pat = wp.GetPattern(RegExPatterns.BasicWordPattern);
            }

            return pat;
        }
        /// <summary>
        /// Like GetUniqueWordsDataSet, with a fourth column holding the text of the first unit, in
        /// MemoryList order, whose own word list contains the word, compared lowercased and
        /// trimmed. The column stays empty when no unit does. Each word may reparse every unit, so
        /// the work grows with words times units.
        /// </summary>
        public DataSet GetUniqueWordsDataSetWithOrighinalSentences(bool English)
        {
            string text = GetText(English);

            WordParser wp = new WordParser();
            string pat = GetPattern(English);

            List<WordEntry> mapeople = wp.GetUniqueWordEntries(text, pat, true);

            mapeople.Sort();

            DataSet ds = new DataSet();
            DataTable dataTable = new DataTable();
            dataTable.Columns.Add("Count");
            dataTable.Columns.Add("Word");
            dataTable.Columns.Add("Frequency");
            dataTable.Columns.Add("First Original Sentences");
            for (int i = 0; i < mapeople.Count; i++)
            {
                DataRow dataRow = dataTable.NewRow();
                dataRow["Count"] = (i + 1).ToString();
                dataRow["Word"] = mapeople[i].word;
                dataRow["Frequency"] = (mapeople[i].count).ToString();

                string originalSentence = "";
                for (int j = 0; j < MemoryList.Count; j++)
                {
                    string txt = MemoryList[j].GetText(English);
                    WordParser wp2 = new WordParser();
                    List<WordEntry> mapeople2 = wp2.GetUniqueWordEntries(txt, pat, true);
                    for (int k = 0; k < mapeople2.Count; k++)
                    {
                        if (mapeople2[k].word.ToLower().Trim() == mapeople[i].word.ToLower().Trim())
                        {
                            originalSentence = txt;
                            // Setting j past the end stops the unit scan at the first match; the k
                            // loop still finishes, but it can only assign the same txt again.
                            j = MemoryList.Count;
                        }
                    }

                }
                dataRow["First Original Sentences"] = originalSentence;

                dataTable.Rows.Add(dataRow);

            }
            ds.Tables.Add(dataTable);
            return ds;
        }



        /// <summary>
        /// Returns every non-overlapping match of startTag, then any text, then stopTag, with the
        /// tags included and each match trimmed. Both tags act as regular expressions, and the lazy
        /// .*? with Singleline makes each match end at the nearest stopTag, even across lines. With
        /// showMessageBox set, the first four matches are also shown in message boxes.
        /// </summary>
        public StringCollection CutText(bool showMessageBox, string data, string startTag, string stopTag)
        {
 
            StringCollection sc = new StringCollection();

            string pat = startTag + @".*?" + stopTag;

            int count = 0;
            foreach (Match m in Regex.Matches(data, pat, RegexOptions.Singleline))
            {
                string s = m.Value.Trim();
                sc.Add(s);
                count++;
                if (showMessageBox)
                {
                    if (count < 5)
                    {
                        MessageBox.Show(s);
                    }
                }
            }

            return sc;
        }
        /// <summary>
        /// Joins the chosen side of every unit, each followed by a space, then runs CleanText; an
        /// empty MemoryList gives an empty string.
        /// </summary>
        public string GetText(bool English)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < MemoryList.Count; i++)
            {
                if (English)
                {
                    sb.Append(MemoryList[i].English + " ");
                }
                else
                {
                    sb.Append(MemoryList[i].Korean + " ");
                }
            }

            string G = CleanText(sb.ToString());
            return G;
        }
        /// <summary>
        /// Each &amp; up to the nearest following ; on the same line becomes one space, so "a
        /// &amp;amp; b" becomes "a   b". Any text between them goes too, so "A &amp; B; C" becomes
        /// "A   C".
        /// </summary>
        public string CleanText(string TextToClean)
        {

            //Clean out all the HTML character equivalents           
            string pattern = @"\&.*?\;";
            string cleanString = Regex.Replace(TextToClean, pattern, " ");
            return cleanString;
        }
     
        /// <summary>
        /// Writes one &lt;tu&gt; per unit from the template. The placeholders are replaced by the
        /// segment text, escaped for XML.
        /// </summary>
        public void SaveAsTMXFILE(string filename)
        {
            // The header declares UTF-16, matching the Encoding.Unicode writer below. The
            // attribute values in the header and item templates are fixed text, written unchanged
            // into every file.
            String tmxHeader = @"<?xml version='1.0' encoding='UTF-16'?>
<tmx version='1.4'>
<header creationtool='LanguagePatterns' creationtoolversion='1.00.0' segtype='sentence' o-tmf='LanguagePatterns TMX export 1.00.0' adminlang='EN-US' srclang='en-US' datatype='unknown' creationdate='20071229T123337Z'>
</header>
<body>";
            String tmxItem = @"<tu creationdate='20071219T205148Z' changedate='20071219T205148Z' creationid='Language Patterns' changeid='Language Patterns' srclang='en-US'>
<prop type='user-defined'>quality:100</prop>
<prop type='user-defined'>storing mode:1</prop>
<prop type='user-defined'>topic:Technology</prop>
<prop type='user-defined'>project:v43 OLH</prop>
<prop type='user-defined'>uncontrolled:0</prop>
<prop type='user-defined'>customer:v43</prop>
<tuv xml:lang='en-US'><seg><%%ENGLISH%%></seg></tuv>
<tuv xml:lang='ko-KR'><seg><%%KOREAN%%></seg></tuv>
</tu>";
            String tmxFooter = @"</body>
</tmx>";


            // Passing false overwrites any existing file; AutoFlush pushes each WriteLine to the
            // file at once.
            StreamWriter sw = new StreamWriter(filename, false, Encoding.Unicode);

            sw.AutoFlush = true;
            sw.WriteLine(tmxHeader);
            for (int i = 0; i < MemoryList.Count; i++)
            {
                string tmx = tmxItem;

                // English always fills the first tuv and Korean the second, the order
                // ImportFromTMX relies on when it reads segments by position.
                tmx = tmxItem.Replace("<%%ENGLISH%%>", System.Security.SecurityElement.Escape(MemoryList[i].English));
                tmx = tmx.Replace("<%%KOREAN%%>", System.Security.SecurityElement.Escape(MemoryList[i].Korean));

                sw.WriteLine(tmx);
            }

            sw.WriteLine(tmxFooter);
            sw.Close();

        }
        /// <summary>
        /// Serializes MemoryList with XmlSerializer into memory first, then writes the whole string
        /// to the file with StreamWriter's default encoding, replacing any existing file; Open
        /// reads the same format.
        /// </summary>
        public void Save(string filename)
        {
            XmlSerializer xmls = new XmlSerializer(typeof(List<TranslationMemoryUnit>));
            StringBuilder sb = new StringBuilder();

            StringWriter sw = new StringWriter(sb);
            xmls.Serialize(sw, this.MemoryList);

            StreamWriter swriter = new StreamWriter(filename);
            swriter.Write(sb.ToString());
            swriter.Close();
            sw.Close();
        }
        /// <summary>
        /// Replaces MemoryList only, once the file has been read; a failed Open keeps it.
        /// MemoryDictionary and the word list tables still describe the previous contents until
        /// BuildMemoryDictionary runs again.
        /// </summary>
        public void Open(string filename)
        {
            XmlSerializer xmls = new XmlSerializer(typeof(List<TranslationMemoryUnit>));
            StreamReader sr = new StreamReader(filename);
            try
            {
                this.MemoryList = (List<TranslationMemoryUnit>)xmls.Deserialize(sr);
            }
            finally
            {
                sr.Close();
            }
        }
        /// <summary>
        /// Case-insensitive substring search on the English side only, without CleanText; an empty
        /// or blank phrase matches every unit. The results are Clone() of the matching units, in
        /// MemoryList order.
        /// </summary>
        public List<TranslationMemoryUnit> SearchMemoryA(string phrase)
        {
            List<TranslationMemoryUnit> templist = new List<TranslationMemoryUnit>();
            phrase = phrase.ToLower().Trim();
            for (int i = 0; i < MemoryList.Count; i++)
            {
                string s = MemoryList[i].English.ToLower().Trim();
                if (s.Contains(phrase))
                {
                    templist.Add(MemoryList[i].Clone());
                }
            }
            return templist;
        }
        /// <summary>
        /// The Korean-side counterpart of SearchMemoryA. Both the phrase and each unit's text go
        /// through CleanText, so entity references are treated as spaces on both sides.
        /// </summary>
        public List<TranslationMemoryUnit> SearchMemoryB(string phrase)
        {
            List<TranslationMemoryUnit> templist = new List<TranslationMemoryUnit>();
            phrase = CleanText(phrase);
            phrase = phrase.ToLower().Trim();
            for (int i = 0; i < MemoryList.Count; i++)
            {
                string s = CleanText(MemoryList[i].Korean.ToLower().Trim());
                if (s.Contains(phrase))
                {
                    templist.Add(MemoryList[i].Clone());
                }
            }
            return templist;
        }
        /// <summary>
        /// With exactphrase set, the phrase must have a non-word character on both sides, and it is
        /// escaped for the regular expression. The segment is padded as in TextContainsPhrase, so a
        /// phrase at the very start or end of a segment matches.
        /// </summary>
        public List<TranslationMemoryUnit> SearchMemoryC(bool exactphrase, bool English, string phrase)
        {
            List<TranslationMemoryUnit> templist = new List<TranslationMemoryUnit>();
            phrase = CleanText(phrase);
            phrase = phrase.ToLower().Trim();
            for (int i = 0; i < MemoryList.Count; i++)
            {
                // Korean text is taken first and replaced when English is set, so exactly one side
                // is searched per call.
                string s = CleanText(MemoryList[i].Korean.ToLower().Trim());
                if (English)
                {
                    s = CleanText(MemoryList[i].English.ToLower().Trim());
                }

                if (exactphrase)
                {
                    bool matchMade = false;
                    string pat = @"\W" + Regex.Escape(phrase) + @"\W";
                    // For the phrase "file", "save the file" becomes ".save the file.", and "
                    // file." matches; "save the files" fails because "s" is a word character.
                    foreach (Match mm in Regex.Matches("." + s + ".", pat, RegexOptions.Singleline))
                    {
                        matchMade = true;
                    }

                    if (matchMade)
                    {
                        templist.Add(MemoryList[i].Clone());
                    }
                }
                else
                {
                    if (s.Contains(phrase))
                    {
                        templist.Add(MemoryList[i].Clone());
                    }
                }

            }
            return templist;
        }
        /// <summary>
        /// Decides whether Phrase occurs in Text, ignoring case and outer whitespace. In exact mode
        /// the phrase is escaped and must have a non-word character on each side; the period
        /// padding supplies one at the very start and end, so "Save" contains "save" exactly while
        /// "saved" does not. Non-exact mode is a plain substring test, in which an empty phrase is
        /// always found.
        /// </summary>
        public bool TextContainsPhrase(string Text, string Phrase, bool ExactPhrase)
        {
            Text = Text.ToLower().Trim();
            Text = "." + Text + ".";
            Phrase = Phrase.ToLower().Trim();

            bool foundMatch = false;

            if (ExactPhrase)
            {
                string pat = @"\W" + Regex.Escape(Phrase) + @"\W";
                foreach (Match mm in Regex.Matches(Text, pat, RegexOptions.Singleline))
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
        /// Checks for Phrase with a non-word character just before it, or just after it when
        /// CheckWordEnding is set. Unlike TextContainsPhrase, the text is not padded. In "re-open"
        /// the phrase "open" is found in the default mode, but in "open" alone it is not, because
        /// nothing precedes it.
        /// </summary>
        public bool WordInTextContainsExactPhraseAtBeginningOrEnd(string Text, string Phrase, bool CheckWordEnding)
        {
            Text = Text.ToLower().Trim();
            Phrase = Phrase.ToLower().Trim();
            string pat = @"\W" + Regex.Escape(Phrase);
            if (CheckWordEnding)
            {
                pat = Regex.Escape(Phrase) + @"\W";
            }
            bool foundMatch = false;
            foreach (Match mm in Regex.Matches(Text, pat, RegexOptions.Singleline))
            {
                foundMatch = true;
            }
            return foundMatch;
        }

        /// <summary>
        /// For each unit whose English text (or Korean text, when English is false) contains Word
        /// as an exact phrase, collects the binary-pattern instances of both sides into two
        /// space-separated strings. The other side's string is then searched once more with the
        /// same pattern. The method returns the first word of the sorted result, or an empty string
        /// when no unit matched.
        /// </summary>
        public string SearchForSingleWordMatchA(string Word, bool English, string BinaryPattern)
        {
            StringBuilder sb1 = new StringBuilder();
            StringBuilder sb2 = new StringBuilder();

            for (int i = 0; i < MemoryList.Count; i++)
            {
                string A = MemoryList[i].Korean;
                if (English)
                {
                    A = MemoryList[i].English;
                }
                if (TextContainsPhrase(A, Word, true))
                {
                    string B = MemoryList[i].English;
                    if (English)
                    {
                        B = MemoryList[i].Korean;
                    }

                    // The language flag follows the side: the searched side gets English and the
                    // other side gets its opposite.
                    List<WordEntry> l1 = new List<WordEntry>();
                    List<WordEntry> l2 = new List<WordEntry>();
                    if (English)
                    {
                        l1 = GetUniqueWordsFromBinaryPattern2(A, true, true, BinaryPattern);
                        l2 = GetUniqueWordsFromBinaryPattern2(B, false, true, BinaryPattern);
                    }
                    else
                    {
                        l1 = GetUniqueWordsFromBinaryPattern2(A, false, true, BinaryPattern);
                        l2 = GetUniqueWordsFromBinaryPattern2(B, true, true, BinaryPattern);
                    }
                    for (int j = 0; j < l1.Count; j++)
                    {
                        sb1.Append(l1[j].word + " ");
                    }
                    for (int j = 0; j < l2.Count; j++)
                    {
                        sb2.Append(l2[j].word + " ");
                    }
                }

            }


            // Searching the joined strings again gathers counts over all matching units in one
            // pass.
            List<WordEntry> ll1 = new List<WordEntry>();
            List<WordEntry> ll2 = new List<WordEntry>();

            if (English)
            {
                ll1 = GetUniqueWordsFromBinaryPattern2(sb1.ToString(), true, true, BinaryPattern);
                ll2 = GetUniqueWordsFromBinaryPattern2(sb2.ToString(), false, true, BinaryPattern);
            }
            else
            {
                ll1 = GetUniqueWordsFromBinaryPattern2(sb1.ToString(), false, true, BinaryPattern);
                ll2 = GetUniqueWordsFromBinaryPattern2(sb2.ToString(), true, true, BinaryPattern);
            }
            ll2.Sort();
            string retstring = "";
            if (ll2.Count > 0)
            {
                retstring = ll2[0].word; ;
            }

            return retstring;

        }
        /// <summary>
        /// Runs the same search as SearchForSingleWordMatchA, but returns every entry of the sorted
        /// other-side list as a "word : count" line ending in CRLF, in sort order; no match gives
        /// an empty string.
        /// </summary>
        public string SearchForSingleWordMatchB(string Word, bool English, string BinaryPattern)

        {
            StringBuilder sb1 = new StringBuilder();
            StringBuilder sb2 = new StringBuilder();

            for (int i = 0; i < MemoryList.Count; i++)
            {
                string A = MemoryList[i].Korean;
                if (English)
                {
                    A = MemoryList[i].English;
                }
                if (TextContainsPhrase(A, Word, true))
                {
                    string B = MemoryList[i].English;
                    if (English)
                    {
                        B = MemoryList[i].Korean;
                    }

                    List<WordEntry> l1 = new List<WordEntry>();
                    List<WordEntry> l2 = new List<WordEntry>();
                    if (English)
                    {
                        l1 = GetUniqueWordsFromBinaryPattern2(A, true, true, BinaryPattern);
                        l2 = GetUniqueWordsFromBinaryPattern2(B, false, true, BinaryPattern);
                    }
                    else
                    {
                        l1 = GetUniqueWordsFromBinaryPattern2(A, false, true, BinaryPattern);
                        l2 = GetUniqueWordsFromBinaryPattern2(B, true, true, BinaryPattern);
                    }
                    for (int j = 0; j < l1.Count; j++)
                    {
                        sb1.Append(l1[j].word + " ");
                    }
                    for (int j = 0; j < l2.Count; j++)
                    {
                        sb2.Append(l2[j].word + " ");
                    }
                }

            }


            List<WordEntry> ll1 = new List<WordEntry>();
            List<WordEntry> ll2 = new List<WordEntry>();

            if (English)
            {
                ll1 = GetUniqueWordsFromBinaryPattern2(sb1.ToString(), true, true, BinaryPattern);
                ll2 = GetUniqueWordsFromBinaryPattern2(sb2.ToString(), false, true, BinaryPattern);
            }
            else
            {
                ll1 = GetUniqueWordsFromBinaryPattern2(sb1.ToString(), false, true, BinaryPattern);
                ll2 = GetUniqueWordsFromBinaryPattern2(sb2.ToString(), true, true, BinaryPattern);
            }
            ll2.Sort();
            string retstring = "";

            for (int i = 0; i < ll2.Count; i++)
            {
                {
                    retstring = retstring + ll2[i].word + " : " + ll2[i].count.ToString() + "\r\n";
                }
            }


            return retstring;

        }
        /// <summary>
        /// Runs the same search as SearchForSingleWordMatchA, optionally limited to units whose
        /// Source equals Source after lowercasing and trimming, and returns the sorted other-side
        /// entries themselves.
        /// </summary>
        public List<WordEntry> SearchForSingleWordMatchC(bool UseSource, string Source, string Word, bool English, string BinaryPattern)
        {
            
            StringBuilder sb1 = new StringBuilder();
            StringBuilder sb2 = new StringBuilder();

            for (int i = 0; i < MemoryList.Count; i++)
            {
                bool addOn = true;

                if(UseSource== true)
                {
                    if(MemoryList[i].Source.ToLower().Trim() != Source.ToLower().Trim())
                    {
                        addOn = false;
                    }
                }

                if(addOn == true)
                {
                    string A = MemoryList[i].Korean;
                    if (English)
                    {
                        A = MemoryList[i].English;
                    }
                    if (TextContainsPhrase(A, Word, true))
                    {
                        string B = MemoryList[i].English;
                        if (English)
                        {
                            B = MemoryList[i].Korean;
                        }

                        List<WordEntry> l1 = new List<WordEntry>();
                        List<WordEntry> l2 = new List<WordEntry>();
                        if (English)
                        {
                            l1 = GetUniqueWordsFromBinaryPattern2(A, true, true, BinaryPattern);
                            l2 = GetUniqueWordsFromBinaryPattern2(B, false, true, BinaryPattern);
                        }
                        else
                        {
                            l1 = GetUniqueWordsFromBinaryPattern2(A, false, true, BinaryPattern);
                            l2 = GetUniqueWordsFromBinaryPattern2(B, true, true, BinaryPattern);
                        }
                        for (int j = 0; j < l1.Count; j++)
                        {
                            sb1.Append(l1[j].word + " ");
                        }
                        for (int j = 0; j < l2.Count; j++)
                        {
                            sb2.Append(l2[j].word + " ");
                        }
                    }

                }

            }


            List<WordEntry> ll1 = new List<WordEntry>();
            List<WordEntry> ll2 = new List<WordEntry>();

            if (English)
            {
                ll1 = GetUniqueWordsFromBinaryPattern2(sb1.ToString(), true, true, BinaryPattern);
                ll2 = GetUniqueWordsFromBinaryPattern2(sb2.ToString(), false, true, BinaryPattern);
            }
            else
            {
                ll1 = GetUniqueWordsFromBinaryPattern2(sb1.ToString(), false, true, BinaryPattern);
                ll2 = GetUniqueWordsFromBinaryPattern2(sb2.ToString(), true, true, BinaryPattern);
            }

            ll2.Sort();
            return ll2;
        }
        /// <summary>
        /// Like SearchForSingleWordMatchC, but a unit is also skipped when its searched side
        /// contains DoNotIncludeWord as an exact phrase.
        /// </summary>
        public List<WordEntry> SearchForSingleWordMatchWithNegative(bool UseSource, string Source, string Word, string DoNotIncludeWord, bool English, string BinaryPattern)
        {
            StringBuilder sb1 = new StringBuilder();
            StringBuilder sb2 = new StringBuilder();

            for (int i = 0; i < MemoryList.Count; i++)
            {
                bool addOn = true;

                if (UseSource == true)
                {
                    if (MemoryList[i].Source.ToLower().Trim() != Source.ToLower().Trim())
                    {
                        addOn = false;
                    }
                }

                if (addOn == true)
                {
                    string A = MemoryList[i].Korean;
                    if (English)
                    {
                        A = MemoryList[i].English;
                    }
                    if (TextContainsPhrase(A, Word, true) && !TextContainsPhrase(A,DoNotIncludeWord, true))
                    {
                        string B = MemoryList[i].English;
                        if (English)
                        {
                            B = MemoryList[i].Korean;
                        }

                        List<WordEntry> l1 = new List<WordEntry>();
                        List<WordEntry> l2 = new List<WordEntry>();
                        if (English)
                        {
                            l1 = GetUniqueWordsFromBinaryPattern2(A, true, true, BinaryPattern);
                            l2 = GetUniqueWordsFromBinaryPattern2(B, false, true, BinaryPattern);
                        }
                        else
                        {
                            l1 = GetUniqueWordsFromBinaryPattern2(A, false, true, BinaryPattern);
                            l2 = GetUniqueWordsFromBinaryPattern2(B, true, true, BinaryPattern);
                        }
                        for (int j = 0; j < l1.Count; j++)
                        {
                            sb1.Append(l1[j].word + " ");
                        }
                        for (int j = 0; j < l2.Count; j++)
                        {
                            sb2.Append(l2[j].word + " ");
                        }
                    }

                }

            }


            List<WordEntry> ll1 = new List<WordEntry>();
            List<WordEntry> ll2 = new List<WordEntry>();

            if (English)
            {
                ll1 = GetUniqueWordsFromBinaryPattern2(sb1.ToString(), true, true, BinaryPattern);
                ll2 = GetUniqueWordsFromBinaryPattern2(sb2.ToString(), false, true, BinaryPattern);
            }
            else
            {
                ll1 = GetUniqueWordsFromBinaryPattern2(sb1.ToString(), false, true, BinaryPattern);
                ll2 = GetUniqueWordsFromBinaryPattern2(sb2.ToString(), true, true, BinaryPattern);
            }

            ll2.Sort();
            return ll2;
        }
        /// <summary>
        /// Reads the word list that BuildMemoryDictionary prepared under the lowercased, trimmed
        /// Word and returns Clone() of each entry. Before any build, or for a word with no key, the
        /// list is empty.
        /// </summary>
        public List<WordEntry> SearchForSingleWordMatchCex(bool UseSource, string Source, string Word, bool English, string BinaryPattern)
        {
            List<WordEntry> retList = new List<WordEntry>();

            string key = Word.ToLower().Trim();
            if (this.MemoryDictionary.ContainsKey(key))
            {
                for (int j = 0; j < MemoryDictionary[key].m_WordList.Count; j++)
                {
                    retList.Add(MemoryDictionary[key].m_WordList[j].Clone());
                }

            }
            return retList;
        }

        /// <summary>
        /// Looks up DoNotIncludeWord and passes its MemoryInformation, together with Word, to
        /// GetNegativeWordListFromWord. The result counts other-side instances from units indexed
        /// under Word but not under DoNotIncludeWord, and it is empty when either key is missing
        /// from MemoryDictionary.
        /// </summary>
        public List<WordEntry> SearchForSingleWordMatchWithNegativeex(bool UseSource, string Source, string Word, string DoNotIncludeWord, bool English, string BinaryPattern)
        {

        
            string key2 = DoNotIncludeWord.ToLower().Trim();

            if (this.MemoryDictionary.ContainsKey(key2))
            {
                MemoryInformation negativeMemoryInformation = MemoryDictionary[key2];

                return GetNegativeWordListFromWord(negativeMemoryInformation, BinaryPattern, English, Word);
            }

            return new List<WordEntry>();
        }

        /// <summary>
        /// Starts from SearchForSingleWordMatchC's list for Word. For each of its first max entries
        /// whose word differs from Word, it runs SearchForSingleWordMatchWithNegative with that
        /// entry as the search word, Word as the excluded phrase and the same English flag. Each
        /// returned count is subtracted from the working-copy entry with the same word, ignoring
        /// case. The adjusted list is sorted and returned as "word : count" lines.
        /// </summary>
        public string SearchForSingleWordMatchWithNegativeLookup(int max, bool UseSource, string Source, string Word, bool English, string BinaryPattern)
        {
            List<WordEntry> retList = new List<WordEntry>();
            List<WordEntry> firstList = SearchForSingleWordMatchC(UseSource, Source, Word, English, BinaryPattern);
            for (int i = 0; i < firstList.Count; i++)
            {
                retList.Add(firstList[i].Clone());
            }
            // max is clamped to the list length so the index stays in range; a max of zero or less
            // skips the subtraction entirely.
            if (firstList.Count < max)
            {
                max = firstList.Count;
            }
            for (int i = 0; i < max; i++)
            {
                if (firstList[i].word.ToLower().Trim() != Word.ToLower().Trim())
                {
                    List<WordEntry> l2 = SearchForSingleWordMatchWithNegative(UseSource, Source, firstList[i].word, Word, English, BinaryPattern);
                    for (int j = 0; j < l2.Count; j++)
                    {
                        for (int k = 0; k < retList.Count; k++)
                        {
                            if (retList[k].word.ToLower().Trim() == l2[j].word.ToLower().Trim())
                            {
                                retList[k].count = retList[k].count - l2[j].count;
                                // Only the first entry with that word is reduced; setting k past
                                // the end ends the search.
                                k = retList.Count;
                            }
                        }
                    }
                }
            }
            retList.Sort();
            string retstring = "";
            for (int i = 0; i < retList.Count; i++)
            {
                {
                    retstring = retstring + retList[i].word + " : " + retList[i].count.ToString() + "\r\n";
                }
            }


            return retstring;

        }

        /// <summary>
        /// Builds one unit per unique word of SourceText by calling
        /// MatchSingleWordByHighestFrequency, then sorts them. Each word costs a full pass over
        /// MemoryList, and a word with no match still adds a unit whose fields that method did not
        /// set.
        /// </summary>
        public List<TranslationMemoryUnit> MatchAllWordsInTextByHighestFrequency(string SourceText, bool WordsAreEnglish)
        {

            // get list of words in current text;
            List<TranslationMemoryUnit> tmulist = new List<TranslationMemoryUnit>();
            List<WordEntry> original = GetUniqueWordEntries(SourceText);

            

            for (int i = 0; i < original.Count; i++)
            {
                TranslationMemoryUnit tmu = MatchSingleWordByHighestFrequency(original[i].word, WordsAreEnglish);
                tmulist.Add(tmu);
            }

            tmulist.Sort();
            return tmulist;
        }

        /// <summary>
        /// From every unit not sourced "OLD Resource Translations" whose side in the word's
        /// language contains word, gathers the unique words of both sides. Each unit adds each of
        /// its words once, so recounting the joined strings gives every word the number of matching
        /// units that contain it: a word present on three matching units counts 3.
        /// </summary>
        public TranslationMemoryUnit MatchSingleWordByHighestFrequency(string word, bool WordIsEnglish)
        {
            StringBuilder sb1 = new StringBuilder();
            StringBuilder sb2 = new StringBuilder();
            for (int i = 0; i < MemoryList.Count; i++)
            {
                if (MemoryList[i].Source != @"OLD Resource Translations")
                {
                    string sen = MemoryList[i].English;
                    string kor = MemoryList[i].Korean;
                    // For a Korean word the sides are swapped, so sen always holds the side in the
                    // word's language.
                    if (!WordIsEnglish)
                    {
                        string s = sen;
                        sen = kor;
                        kor = s;
                    }
                    List<WordEntry> tempList2 = GetUniqueWordEntries(sen);
                    bool foundMatch = false;
                    for (int j = 0; j < tempList2.Count; j++)
                    {
                        if (word.ToLower().Trim() == tempList2[j].word.ToLower().Trim())
                        {
                            foundMatch = true;
                            j = tempList2.Count;
                        }
                    }
                    if (foundMatch)
                    {
                        List<WordEntry> tempList3 = GetUniqueWordEntries(kor);
                        for (int j = 0; j < tempList2.Count; j++)
                        {
                            sb1.Append(tempList2[j].word + " ");
                        }
                        for (int j = 0; j < tempList3.Count; j++)
                        {
                            sb2.Append(tempList3[j].word + " ");
                        }
                    }

                }
            }

            List<WordEntry> l1 = GetUniqueWordEntries(sb1.ToString());
            List<WordEntry> l2 = GetUniqueWordEntries(sb2.ToString());
            l1.Sort();
            l2.Sort();
            TranslationMemoryUnit tmu = new TranslationMemoryUnit();

           // Frequency takes the count of the entry Sort puts first in l1. The searched word's own
           // count equals the number of matching units, which no other entry can exceed. With no
           // matching unit both lists are empty, and the unit is returned as created.
           if (l1.Count > 0 && l2.Count > 0)
            {
                tmu.English = word;
                tmu.Korean = l2[0].word;
                tmu.Frequency = l1[0].count;
                // English holds English-side text either way, so for a Korean word the fields are
                // swapped.
                if (!WordIsEnglish)
                {
                    tmu.English = l2[0].word;
                    tmu.Korean = word;
                    tmu.Frequency = l1[0].count;
                }

            }

            return tmu;
        }
        /// <summary>
        /// Splits on \w+ runs and lowercases each. Unlike GetUniqueWordEntries, it keeps duplicates
        /// and text order, so "A a b" gives "a", "a", "b".
        /// </summary>
        public StringCollection CutWords(string data)
        {
            StringCollection sc = new StringCollection();
            string pat = @"\w+";
            foreach (Match m in Regex.Matches(data, pat, RegexOptions.Singleline))
            {
                sc.Add(m.Value.ToLower().Trim());
            }
            return sc;
        }

        /// <summary>
        /// Joins the Korean side of every unit and counts its words. Unlike GetText, the joined
        /// text is not passed through CleanText, so letters inside entity references such as "amp"
        /// count as words.
        /// </summary>
        public List<WordEntry> GetUniqueKoreanWords()
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < MemoryList.Count; i++)
            {
                sb.Append(MemoryList[i].Korean + " ");
            }
            return GetUniqueWordEntries(sb.ToString());
        }
        /// <summary>
        /// Counts each lowercased \w+ run in Phrase and returns one entry per distinct run, with
        /// SortByCountFirst set, sorted: "The file, the FILE." gives "the" 2 and "file" 2. Digits
        /// and underscores count as word characters, and an empty phrase gives an empty list.
        /// </summary>
        public List<WordEntry> GetUniqueWordEntries(string Phrase)
        {
            string p = Phrase.ToLower();
            // StringDictionary stores counts as strings, so each is parsed and rewritten; tempList
            // records first-seen order for building the entries.
            StringDictionary HashDictionary = new StringDictionary();
            StringCollection tempList = new StringCollection();
            List<WordEntry> temp = new List<WordEntry>();
            p = ". " + p + " .";
            string pat = @"\w+";
            foreach (Match m in Regex.Matches(p, pat))
            {
                string mystr = m.ToString().Trim().ToLower();
                if (HashDictionary.ContainsKey(mystr))
                {
                    int count = Convert.ToInt32(HashDictionary[mystr], 10);
                    count++;
                    HashDictionary[mystr] = count.ToString();
                }
                else
                {
                    HashDictionary.Add(mystr, "1");
                    tempList.Add(mystr);
                }
            }

            for (int i = 0; i < tempList.Count; i++)
            {
                WordEntry we = new WordEntry();
                we.SortByCountFirst = true;
                we.word = tempList[i].Trim();
                we.count = Convert.ToInt32(HashDictionary[tempList[i]], 10);
                temp.Add(we);
            }
            temp.Sort();
            return temp;
        }

        /// <summary>
        /// Finds the binary-pattern instances of sourceText and, for each, keeps the first entry of
        /// the sorted matches from MatchWordGroupInTextByHighestFrequency; an instance with no
        /// match adds nothing.
        /// </summary>
        public List<TranslationMemoryUnit> MatchAllWordGroupsInTextByHighestFrequency(bool IncludeOld, string sourceText, string WordGroupBinaryPattern)
        {
            PatternSearch ps = new PatternSearch();
            PatternUnitCollection puc = ps.SearchForPatternsWithSpecificPattern(WordGroupBinaryPattern, sourceText);
            List<TranslationMemoryUnit> retList = new List<TranslationMemoryUnit>();
            for (int i = 0; i < puc.m_List.Count; i++)
            {
                List<TranslationMemoryUnit> tempList = MatchWordGroupInTextByHighestFrequency(IncludeOld, WordGroupBinaryPattern, false, puc.m_List[i].PatternInstance);
                tempList.Sort();
                if (tempList.Count > 0)
                {
                    retList.Add(tempList[0]);
                }
            }
            retList.Sort();
            return retList;
        }


        /// <summary>
        /// Scans the English side of each unit for an instance equal to searchText. Each matching
        /// unit's English and Korean instance collections are added to running lists, and a new
        /// unit is appended from the top entries of both recounts so far, so the last unit appended
        /// reflects every match. Units from "OLD Resource Translations" take part only when
        /// IncludeOld is set.
        /// </summary>
        private List<TranslationMemoryUnit> MatchWordGroupInTextByHighestFrequency(bool IncludeOld, string WordGroupBinaryPattern, bool ShowMessages, string searchText)
        {
            List<TranslationMemoryUnit> tmulist = new List<TranslationMemoryUnit>();

            searchText = searchText.ToLower().Trim();
            if (ShowMessages)
            { 
                MessageBox.Show(searchText);
            }

            List<PatternUnitCollection> tempList1 = new List<PatternUnitCollection>();
            List<PatternUnitCollection> tempList2 = new List<PatternUnitCollection>();

            for (int i = 0; i < MemoryList.Count; i++)
            {
                bool doIt = true;
                if (MemoryList[i].Source == @"OLD Resource Translations")
                {
                    if (IncludeOld)
                    {
                        doIt = true;
                    }
                    else
                    {
                        doIt = false;
                    }
                }
                if (doIt)
                {
                    PatternSearch ps = new PatternSearch();
                    PatternUnitCollection puc1 = ps.SearchForPatternsWithSpecificPattern(WordGroupBinaryPattern, MemoryList[i].English);
                    for (int j = 0; j < puc1.m_List.Count; j++)
                    {
                        string A = puc1.m_List[j].PatternInstance;
                        if(ShowMessages)
                        { 
                            MessageBox.Show(A);
                        }
                        if (A.ToLower().Trim() == searchText)
                        {
                            if(ShowMessages)
                            {
                                MessageBox.Show(A);
                            }
                            PatternSearch ps2 = new PatternSearch();
                            PatternUnitCollection puc2 = ps.SearchForPatternsWithSpecificPattern(WordGroupBinaryPattern, MemoryList[i].Korean);
                            tempList1.Add(puc1);
                            tempList2.Add(puc2);

                            List<WordEntry> l1 = GetUniqueWordGroupEntries(tempList1);
                            List<WordEntry> l2 = GetUniqueWordGroupEntries(tempList2);

                            if (l1.Count > 0 && l2.Count > 0)
                            {
                                TranslationMemoryUnit tmu = new TranslationMemoryUnit();
                                tmu.English = l1[0].word;
                                tmu.Korean = l2[0].word;
                                // Frequency is the number of times that top Korean instance occurs
                                // in the Korean-side collections gathered so far.
                                tmu.Frequency = l2[0].count;
                                tmulist.Add(tmu);
                            }
                            // Setting j past the end stops at the first equal instance, so a unit
                            // is added once even when searchText occurs in it twice.
                            j = puc1.m_List.Count;
                        }
                    }
                }
            }

            return tmulist;
        }
        /// <summary>
        /// Counts lowercased, trimmed instance strings over all given collections, the same way
        /// GetUniqueWordEntries counts words, and returns them sorted with SortByCountFirst set.
        /// </summary>
        public List<WordEntry> GetUniqueWordGroupEntries(List<PatternUnitCollection> Phrase)
        {

            StringDictionary HashDictionary = new StringDictionary();
            StringCollection tempList = new StringCollection();
            List<WordEntry> temp = new List<WordEntry>();
            for (int i = 0; i < Phrase.Count; i++)
            {
                for (int j = 0; j < Phrase[i].m_List.Count; j++)
                {
                    string s = Phrase[i].m_List[j].PatternInstance;
                    s = s.ToLower().Trim();
                    string mystr = s;
                    if (HashDictionary.ContainsKey(mystr))
                    {
                        int count = Convert.ToInt32(HashDictionary[mystr], 10);
                        count++;
                        HashDictionary[mystr] = count.ToString();
                    }
                    else
                    {
                        HashDictionary.Add(mystr, "1");
                        tempList.Add(mystr);
                    }
                }

            }
            for (int i = 0; i < tempList.Count; i++)
            {
                WordEntry we = new WordEntry();
                we.SortByCountFirst = true;
                we.word = tempList[i].Trim();
                we.count = Convert.ToInt32(HashDictionary[tempList[i]], 10);
                temp.Add(we);
            }
            temp.Sort();
            return temp;
        }

        /// <summary>
        /// Runs GetUniqueWordsFromBinaryPattern2 once per binary pattern and concatenates the
        /// results, setting each entry's ExtraInfo to its pattern before Clone is called.
        /// BuildMemoryDictionary uses that ExtraInfo as the key into GetCombinedWordLists2's
        /// dictionary.
        /// </summary>
        public List<WordEntry> GetCombinedWordLists(bool English, string text, StringCollection BinaryPatterns)
        {

            List<WordEntry> am = new List<WordEntry>();

            for (int j = 0; j < BinaryPatterns.Count; j++)
            {
                List<WordEntry> tempList = GetUniqueWordsFromBinaryPattern2(text, English, true, BinaryPatterns[j]);

                for (int i = 0; i < tempList.Count; i++)
                {
                    tempList[i].ExtraInfo = BinaryPatterns[j];
                    am.Add(tempList[i].Clone());
                }
            }

            return am;
        }
        /// <summary>
        /// Returns the same per-pattern results keyed by pattern, without Clone; a pattern listed
        /// twice makes Dictionary.Add throw ArgumentException.
        /// </summary>
        public Dictionary<string, List<WordEntry>> GetCombinedWordLists2(bool English, string text, StringCollection BinaryPatterns)
        {

            Dictionary<string, List<WordEntry>> d = new Dictionary<string, List<WordEntry>>(StringComparer.Ordinal);

            for (int j = 0; j < BinaryPatterns.Count; j++)
            {
                List<WordEntry> tempList = GetUniqueWordsFromBinaryPattern2(text, English, true, BinaryPatterns[j]);
                for (int i = 0; i < tempList.Count; i++)
                {
                    tempList[i].ExtraInfo = BinaryPatterns[j];
                }
                d.Add(BinaryPatterns[j], tempList);
            }
            return d;
        }

        /// <summary>
        /// Returns the stored list for a unit index and pattern, the same list object the table
        /// holds, so changing it changes the table; a missing pattern gives a fresh empty list. An
        /// index outside the tables throws ArgumentOutOfRangeException, which happens when
        /// MemoryList has grown since the last build.
        /// </summary>
        public List<WordEntry> GetWordListList(bool English, int index, string BinaryPattern)
        {
            if (English)
            {
                if (this.EWordListList[index].ContainsKey(BinaryPattern))
                {
                    return this.EWordListList[index][BinaryPattern];
                }
                else
                {
                    return new List<WordEntry>();
                }
            }
            else
            {
                if (this.KWordListList[index].ContainsKey(BinaryPattern))
                {
                    return this.KWordListList[index][BinaryPattern];
                }
                else
                {
                    return new List<WordEntry>();
                }
            }

        }

        /// <summary>
        /// Takes the units indexed under NegativeWord, removes those also listed in the first
        /// argument's IndexList, and counts the BinaryPattern instances on the opposite side of
        /// each remaining unit. Each occurrence in a unit's list adds 1, so a word listed once in
        /// each of three remaining units gets count 3. An unknown NegativeWord gives an empty list.
        /// </summary>
        public List<WordEntry> GetNegativeWordListFromWord(MemoryInformation PositiveMemoryInformatin, string BinaryPattern, bool NegativeWordIsEnglish, string NegativeWord)
        {
            if (this.MemoryDictionary.ContainsKey(NegativeWord.ToLower().Trim()))
            {
                MemoryInformation mi = MemoryDictionary[NegativeWord.ToLower().Trim()];
                List<int> indexList = new List<int>();
                for (int i = 0; i < mi.IndexList.Count; i++)
                {
                    bool good = true;
                    // A linear membership test; setting j past the end stops it at the first equal
                    // index.
                    for (int j = 0; j < PositiveMemoryInformatin.IndexList.Count; j++)
                    {
                        if (PositiveMemoryInformatin.IndexList[j] == mi.IndexList[i])
                        {
                            good = false;
                            j = PositiveMemoryInformatin.IndexList.Count;
                        }
                    }
                    if (good)
                    {
                        indexList.Add(mi.IndexList[i]);
                    }

                }
                Dictionary<string, int> HashDitionary = new Dictionary<string, int>();
                StringCollection wordsFound = new StringCollection();
                for (int i = 0; i < indexList.Count; i++)
                {
                    List<WordEntry> nowWordList = GetWordListList(!NegativeWordIsEnglish, indexList[i], BinaryPattern);
                    for (int j = 0; j < nowWordList.Count; j++)
                    {
                        string word = nowWordList[j].word;
                        if (HashDitionary.ContainsKey(word))
                        {
                            HashDitionary[word] = HashDitionary[word] + 1;

                        }
                        else
                        {
                            HashDitionary.Add(word, 1);
                            wordsFound.Add(word);
                        }
                    }
                }
                {
                    List<WordEntry> retList = new List<WordEntry>();
                    for (int i = 0; i < wordsFound.Count; i++)
                    {
                        WordEntry we = new WordEntry();
                        we.word = wordsFound[i];
                        we.SortByCountFirst = true;
                        we.count = HashDitionary[wordsFound[i]];
                        retList.Add(we);
                    }
                    retList.Sort();
                    return retList;
                }

            }

            return new List<WordEntry>();
        }
        /// <summary>
        /// Rebuilds all three tables from scratch. For each unit i, the pattern instances of its
        /// English side become keys recorded with index i and the Korean-side lists, and
        /// KWordListList[i] gets those Korean lists. Its Korean instances are then recorded with
        /// the English-side lists, and EWordListList[i] gets those. One add per unit to each table
        /// keeps the table index equal to the MemoryList index.
        /// </summary>
        public void BuildMemoryDictionary()
        {

            this.KWordListList = new List<Dictionary<string, List<WordEntry>>>();
            this.EWordListList = new List<Dictionary<string, List<WordEntry>>>();

            this.MemoryDictionary = new Dictionary<string, MemoryInformation>(StringComparer.Ordinal);

            StringCollection BinaryPatterns = new StringCollection();


            // These two patterns are the only ones indexed, so GetWordListList finds nothing under
            // any other BinaryPattern and returns empty lists.
            BinaryPatterns.Add(@"1");
            BinaryPatterns.Add(@"11");

            StringCollection tempKeyList = new StringCollection();
            for (int i = 0; i < MemoryList.Count; i++)
            {

                string mystring = "";

                List<WordEntry> m1 = GetCombinedWordLists(true, MemoryList[i].English, BinaryPatterns);
                Dictionary<string, List<WordEntry>> wordLists = GetCombinedWordLists2(true, MemoryList[i].Korean, BinaryPatterns);
                this.KWordListList.Add(wordLists);

                for (int j = 0; j < m1.Count; j++)
                {
                    mystring = m1[j].word.ToLower().Trim();
                    if (MemoryDictionary.ContainsKey(mystring))
                    {
                        MemoryDictionary[mystring].AddIndex(i, m1[j].Clone(), wordLists[m1[j].ExtraInfo]);
                    }
                    else
                    {
                        // tempKeyList gets each key once, when the key is created, so SetWordList
                        // below runs once per key after all units have been added.
                        tempKeyList.Add(mystring);
                        MemoryInformation mi = new MemoryInformation();
                        // English records which side created the key; a later match from the other
                        // language reuses the entry without changing the flag.
                        mi.English = true;
                        mi.AddIndex(i, m1[j].Clone(),wordLists[m1[j].ExtraInfo]);
                        MemoryDictionary.Add(mystring, mi);
                    }
                }

                m1 = GetCombinedWordLists(false, MemoryList[i].Korean, BinaryPatterns);
                Dictionary<string, List<WordEntry>> wordLists2 = GetCombinedWordLists2(true, MemoryList[i].English, BinaryPatterns);
                this.EWordListList.Add(wordLists2);

                for (int j = 0; j < m1.Count; j++)
                {
                    mystring = m1[j].word.ToLower().Trim();
                    if (MemoryDictionary.ContainsKey(mystring))
                    {

                        MemoryDictionary[mystring].AddIndex(i, m1[j].Clone(), wordLists2[m1[j].ExtraInfo]);
                    }
                    else
                    {
                        tempKeyList.Add(mystring);
                        MemoryInformation mi = new MemoryInformation();
                        mi.English = false;
                        mi.AddIndex(i, m1[j].Clone(), wordLists2[m1[j].ExtraInfo]);
                        MemoryDictionary.Add(mystring, mi);
                    }
                }

            }

            for (int i = 0; i < tempKeyList.Count; i++)
            {
                MemoryDictionary[tempKeyList[i].ToLower().Trim()].SetWordList();
            }

        }
        /// <summary>
        /// For each unique word of one side that ends with ending, returns the part before it along
        /// with the word's count, so "loading" with ending "ing" gives "load", and a word equal to
        /// the ending gives an empty word. The result keeps GetUniqueWordEntries' order and is not
        /// sorted again.
        /// </summary>
        public List<WordEntry> CollectAllWordsEndingIn(string ending, bool English)
        {
            List<WordEntry> retlist = new List<WordEntry>();
            ending = ending.ToLower().Trim();
            string text = GetText(English);
            List<WordEntry> wl = GetUniqueWordEntries(text);
            for (int i = 0; i < wl.Count; i++)
            {
                string s = wl[i].word.ToLower().Trim();

                int f = s.LastIndexOf(ending);
                // Requiring the last occurrence to start at Length minus the ending length makes
                // this a suffix test. The f > -1 check rejects a miss when the word is one
                // character shorter than the ending: "ab" with "abc" gives -1 on both sides.
                if (f == s.Length - ending.Length && f > -1)
                {
                    string C = s.Substring(0, f);

                    WordEntry we = new WordEntry();
                    we.word = C.Trim();
                    we.count = wl[i].count;
                    retlist.Add(we);


                }
            }


            return retlist;

        }


    }
}
