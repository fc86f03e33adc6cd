/*
 * Holds a translation memory of English–Korean sentence pairs in MemoryList and derives word
 * counts, searches and candidate word translations from it. Pairs enter through ImportFromTMX,
 * which appends, or Open, which replaces, and leave through Save or SaveAsTMXFILE. The DataSet
 * builders turn the list or a word list into tables. Most searches rescan MemoryList on each call:
 * they pair the words or binary-pattern groups found on one side of matching units with those of
 * the translation side, then rank them by count. BuildMemoryDictionary precomputes
 * MemoryDictionary and the two per-unit list collections used by the "ex" lookups and
 * GetNegativeWordListFromWord, so it must run again after MemoryList changes.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Xml.Serialization;
using System.Text.RegularExpressions;
using System.Collections.Specialized;
using System.Windows.Forms;
using System.Data;

namespace LanguagePatterns2
{
    /// <summary>
    /// MemoryList is the data every method reads. KWordListList, EWordListList and MemoryDictionary
    /// are derived from it by BuildMemoryDictionary and refer to units by position, so entry i of
    /// the derived data describes MemoryList[i] as it stood when BuildMemoryDictionary last ran.
    /// </summary>
    public class TranslationMemoryCollection 
    {
        // *******************************************************************
        #region Attributes
        // *******************************************************************
        // List of already translated sentences
        public List<TranslationMemoryUnit> MemoryList;

        // list of jump lists {{such as k11, k3}, {etc..}}
        public List<Dictionary<string, List<WordEntry>>> KWordListList;

        // {{such as k11, k3}, {etc..}}
        public List<Dictionary<string, List<WordEntry>>> EWordListList;

        // Dictinary where there is a MemoryInformation for each English word in the memory.
        public Dictionary<string, MemoryInformation> MemoryDictionary;
        #endregion Attributes

        // *******************************************************************
        #region constructor
        // *******************************************************************

        public TranslationMemoryCollection()
        {
            // Starts empty. ImportFromTMX appends to this list, Open replaces it, and every search
            // and export walks it in index order.
            MemoryList = new List<TranslationMemoryUnit>();
            // The Ordinal comparer matches keys by exact characters. BuildMemoryDictionary
            // therefore lowercases and trims each word before using it as a key, and every lookup
            // normalizes its search word the same way. English and Korean words share this one
            // dictionary.
            MemoryDictionary = new Dictionary<string, MemoryInformation>(StringComparer.Ordinal);
            // Holds one dictionary per memory unit, in MemoryList order, mapping each binary
            // pattern string to that unit's Korean-side pattern instances. GetWordListList indexes
            // it by unit position, so it is empty and can't be indexed until BuildMemoryDictionary
            // runs.
            KWordListList = new List<Dictionary<string, List<WordEntry>>>();
            // Same layout for the English side of each unit. BuildMemoryDictionary fills it
            // alongside the Korean list, so both share the same indexes.
            EWordListList = new List<Dictionary<string, List<WordEntry>>>();
        }
        #endregion constructor

        // *******************************************************************
        #region Handlers/Events
        // *******************************************************************

        public int GetWordCount(string data)
        {
            // This is very slow.
            string pattern = @"\w+";
            // Counts each maximal run of word characters, so "don't stop" gives 3: "don", "t" and
            // "stop". Letters of any script count as word characters, so Hangul words are counted
            // too.
            int count = 0;
            foreach (Match match in Regex.Matches(data, pattern, RegexOptions.Singleline))
            {
                count++;
            }
            return count;
        }

        /// <summary>
        /// Reads the whole file and appends one unit per &lt;tu&gt; block that holds at least two
        /// &lt;seg&gt; elements. MemoryList is not cleared first, so importing the same file twice
        /// doubles its entries, and BuildMemoryDictionary must run again before the dictionary
        /// lookups see the new units.
        /// </summary>
        public void ImportFromTMX(string filename)
        {
            // The true argument lets the reader detect the encoding from a byte order mark, so the
            // UTF-16 files SaveAsTMXFILE writes are read back with the right encoding.
            StreamReader sr = new StreamReader(filename, true);
            string data = sr.ReadToEnd();
            sr.Close();

            // CutText uses both tags as regex text. "<tu[^>]*>" accepts any attributes on the
            // opening tag, and the lazy match ends each block at the first following "</tu>", so
            // blocks come back in file order with their tags included.
            string pattern = @"<tu[^>]*>";
            string endpattern = @"</tu>";
            StringCollection tuList = CutText(false, data, pattern, endpattern);

            StringCollection tuvList = new StringCollection();

            for (int i = 0; i < tuList.Count; i++)
            {
                pattern = @"<tuv xml:lang=""en-US""><seg>";
                endpattern = @"</tu>";
                StringCollection tuvInnerList = CutText(false, tuList[i], pattern, endpattern);
                for (int j = 0; j < tuvInnerList.Count; j++)
                {
                    tuvList.Add(tuvInnerList[j]);
                }
            }

            // The first <seg> in a block is taken as English and the second as Korean purely by
            // position; xml:lang is not checked. Blocks with a single <seg> are dropped, and any
            // segments after the second are ignored.
            for (int i = 0; i < tuList.Count; i++)
            {
                pattern = @"<seg>";
                endpattern = @"</seg>";
                StringCollection segList = CutText(false, tuList[i], pattern, endpattern);
                if (segList.Count > 1)
                {
                    string en = segList[0];
                    string korean = segList[1];

                    // Strips the literal "<seg>" and "</seg>" tags that CutText leaves on each
                    // match. Entities such as &#10; stay in the text; GetText and the searches
                    // remove them later through CleanText.
                    en = en.Replace(pattern, "");
                    en = en.Replace(endpattern, "");

                    korean = korean.Replace(pattern, "");
                    korean = korean.Replace(endpattern, "");

                    TranslationMemoryUnit mu = new TranslationMemoryUnit();
                    mu.English = en;
                    mu.Korean = korean;
                    // Every imported unit gets this fixed Source value, which the UseSource
                    // filters in the SearchForSingleWordMatch methods can select on.
                    mu.Source = "TranslationMemory8";

                    MemoryList.Add(mu);

                }
            }
        }

        // pospositions are the 'post-wored' parts of words.
        public List<WordEntry> GetPossiblePospositions(bool English, bool SortByFrequency, int MinimumAllowedFrequency)
        {
            // Pospositions in Korean language are parts of words that come after a word

            List<WordEntry> EnglishWordList = GetUniqueWordsMethodA(English, false);

            // Words come from GetUniqueWordsMethodA and are lowercased and trimmed here. For each
            // word s, the following words that start with s are scanned, and the part of each one
            // after s is counted as a candidate suffix. Example: the sorted words "go", "goes",
            // "going", "hat" give the suffixes "es" and "ing", each counted once from s = "go",
            // and the scan for "go" stops at "hat".
            StringCollection PostPosition = new StringCollection();
            // StringDictionary stores counts as strings and lowercases its keys. PostPosition
            // records each suffix once, in first-seen order, and the output list is built from it.
            StringDictionary PositionCount = new StringDictionary();

            string w;
            string s;
            string sub;
            int count;
            for (int i = 0; i < EnglishWordList.Count; i++)
            {
                s = EnglishWordList[i].word.ToLower().Trim();
                for (int j = i + 1; j < EnglishWordList.Count; j++)
                {
                    w = EnglishWordList[j].word.ToLower().Trim();

                    // Find big matches because W should always be greater than S in match count
                    if (w.IndexOf(s, 0) == 0)
                    {
                        // make sure the substring is getting smaller
                        if (w.Length > s.Length)
                        {
                            // The w.Length > s.Length test skips a w that equals s, so a repeated
                            // word never yields an empty suffix.
                            sub = w.Substring(s.Length);
                            if (PositionCount.ContainsKey(sub))
                            {
                                count = Convert.ToInt32(PositionCount[sub]);
                                count++;
                                PositionCount[sub] = count.ToString();
                            }
                            else
                            {
                                PositionCount.Add(sub, "1");
                                PostPosition.Add(sub);
                            }
                        }
                    }
                    else
                    {
                        // Ending the inner loop at the first word without the prefix assumes that
                        // every word starting with s comes directly after s in the sorted list, as
                        // in alphabetical order. A longer word sorted anywhere else is not
                        // counted.
                        j = EnglishWordList.Count;
                    }
                }
            }


            // transfer word counts
            List<WordEntry> list = new List<WordEntry>();
            for (int i = 0; i < PostPosition.Count; i++)
            {
                WordEntry word = new WordEntry();
                word.word = PostPosition[i];
                word.count = Convert.ToInt32(PositionCount[PostPosition[i]]);
                word.SortByCountFirst = SortByFrequency;
                // Suffixes seen fewer than MinimumAllowedFrequency times are dropped. With a value
                // of 0 or 1 every suffix is kept, since each has a count of at least 1.
                if (word.count >= MinimumAllowedFrequency)
                {
                    list.Add(word);
                }
            }

            // SortByFrequency, copied into every entry above, decides how WordEntry orders this
            // list.
            list.Sort();
            return list;

        }

        /// <summary>
        /// Reverses the word char by char; an empty word returns an empty string.
        /// GetPosssiblePrepositions uses it to turn suffix matching into prefix matching and back
        /// again.
        /// </summary>
        public string ReverseWordsLetterOrder(string word)
        {
            StringBuilder builder = new StringBuilder();

            for (int i = word.Length - 1; i > -1; i--)
            {
                builder.Append(word[i]);
            }
            return builder.ToString();
        }

        /// <summary>
        /// Finds the leading parts of words that end in a known postposition. The postpositions and
        /// the plain word list are both reversed, so an ending becomes a prefix and the same prefix
        /// scan as GetPossiblePospositions can run. Example: the ending "ing" becomes "gni" and the
        /// word "going" becomes "gniog"; the remainder "og" is counted and later reversed back to
        /// "go".
        /// </summary>
        public List<WordEntry> GetPosssiblePrepositions(bool English, bool sortByFrequency, int minimumPostPosistionFrequencyAllowed)
        {
            List<WordEntry> postpositionWords = GetPossiblePospositions(English, sortByFrequency, minimumPostPosistionFrequencyAllowed);
            List<WordEntry> normalWords = GetUniqueWordsMethodA(English, false);

            List<WordEntry> allWords = new List<WordEntry>();

            // Marked entries are the endings a scan starts from; unmarked entries are the words
            // being scanned. SortByCountFirst is cleared on both, so the sort below runs with it
            // off for every entry.
            for (int i = 0; i < postpositionWords.Count; i++)
            {
                postpositionWords[i].IsMarked = true;
                postpositionWords[i].SortByCountFirst = false;
                allWords.Add(postpositionWords[i]);
            }

            for (int i = 0; i < normalWords.Count; i++)
            {
                normalWords[i].IsMarked = false;
                normalWords[i].SortByCountFirst = false;
                allWords.Add(normalWords[i]);
            }

            // After reversal, the words that share an ending share a prefix. The scan below relies
            // on them following the reversed ending in the sorted list.
            for (int i = 0; i < allWords.Count; i++)
            {
                allWords[i].word = ReverseWordsLetterOrder(allWords[i].word);
            }

            allWords.Sort();

            StringCollection preposition = new StringCollection();
            StringDictionary PrepositionCount = new StringDictionary();

            string w;
            string s;
            string sub = "";
            int count = 0;
            for (int i = 0; i < allWords.Count; i++)
            {
                // Only a marked entry starts a scan. An unmarked entry reached by the outer loop
                // is counted as a whole word in the else branch.
                if (allWords[i].IsMarked)
                {
                    s = allWords[i].word.ToLower().Trim();
                    for (int j = i + 1; j < allWords.Count; j++)
                    {
                        w = allWords[j].word.ToLower().Trim();

                        // Find big matches because W should always be greater than S in match count
                        if (w.IndexOf(s, 0) == 0)
                        {
                            // make sure the substring is getting smaller
                            if (w.Length > s.Length)
                            {
                                sub = w.Substring(s.Length);
                                if (PrepositionCount.ContainsKey(sub))
                                {
                                    count = Convert.ToInt32(PrepositionCount[sub]);
                                    count++;
                                    PrepositionCount[sub] = count.ToString();
                                }
                                else
                                {
                                    PrepositionCount.Add(sub, "1");
                                    preposition.Add(sub);
                                }
                            }
                            else
                            {

                                // Here w starts with s and is no longer than s, so w equals s. A
                                // word that is itself the ending is counted whole.
                                sub = w;
                                if (PrepositionCount.ContainsKey(sub))
                                {
                                    count = Convert.ToInt32(PrepositionCount[sub]);
                                    count++;
                                    PrepositionCount[sub] = count.ToString();
                                }
                                else
                                {
                                    PrepositionCount.Add(sub, "1");
                                    preposition.Add(sub);
                                }
                            }
                        }
                        else
                        {
                            // At the first word without the prefix, i is set so that the outer
                            // loop's increment resumes at j, and the words inside the scanned run
                            // are not visited again. When a run reaches the end of the list
                            // without a mismatch, i is left alone and the outer loop steps through
                            // that run as well.
                            i = j - 1;
                            j = allWords.Count;
                        }
                    }
                }
                else
                {
                    // add stuff that doesn't match anything
                    sub = allWords[i].word.ToLower().Trim();
                    if (PrepositionCount.ContainsKey(sub))
                    {
                        count = Convert.ToInt32(PrepositionCount[sub]);
                        count++;
                        PrepositionCount[sub] = count.ToString();
                    }
                    else
                    {
                        PrepositionCount.Add(sub, "1");
                        preposition.Add(sub);
                    }
                }
            }


            List<WordEntry> list = new List<WordEntry>();
            for (int i = 0; i < preposition.Count; i++)
            {
                WordEntry word = new WordEntry();
                // Each counted part is reversed back to reading order. Its count is still keyed by
                // the reversed form.
                word.word = ReverseWordsLetterOrder(preposition[i]);
                word.count = Convert.ToInt32(PrepositionCount[preposition[i]]);
                word.SortByCountFirst = sortByFrequency;

                // For Korean output, any candidate containing an ASCII letter, a digit or a hyphen
                // is dropped. English output is kept whole.
                if (!English)
                {
                    bool isOK = true;
                    string pattern = @"[0-9a-zA-Z-]+";
                    foreach (Match match in Regex.Matches(word.word, pattern))
                    {
                        isOK = false;
                    }

                    if (isOK)
                    {
                        list.Add(word);
                    }
                }
                else
                {
                    list.Add(word);
                }
            }

            list.Sort();
            return list;
        }

        // find in what we've memorized
        private List<WordEntry> GetUniqueWordsMethodA(bool English, bool SortByFrequency)
        {
            // Joins one side of the memory through GetText, so entities are already blanked, and
            // picks that side's word pattern. WordParser then counts the unique words, and the
            // result is sorted by WordEntry's comparison as set by SortByFrequency.
            string memory = GetText(English);
            WordParser parser = new WordParser();
            string pattern = GetPattern(English);
            List<WordEntry> list = parser.GetUniqueWordEntries(memory, pattern, SortByFrequency);
            list.Sort();
            return list;
        }

        /// <summary>
        /// Counts instances of the binary pattern across one whole side of the memory. Each unit
        /// PatternSearch returns supplies the entry's word from PatternInstance and its count from
        /// FrequencyCount.
        /// </summary>
        public List<WordEntry> GetUniqueWordsFromBinaryPattern(bool English, bool SortByFrequency, string binaryPattern)
        {
            string memory = GetText(English);
            WordParser parser = new WordParser();
            string pattern = GetPattern(English);

            // Now search for a clue.
            PatternSearch psearch = new PatternSearch();
            PatternUnitCollection pList = psearch.SearchForPatternsWithSpecificPattern(binaryPattern, memory);

            List<WordEntry> list = new List<WordEntry>();
            for (int i = 0; i < pList.m_List.Count; i++)
            {
                WordEntry entry = new WordEntry();
                entry.count = pList.m_List[i].FrequencyCount;
                entry.SortByCountFirst = SortByFrequency;
                entry.word = pList.m_List[i].PatternInstance;
                list.Add(entry);
            }

            list.Sort();
            return list;
        }

        /// <summary>
        /// Does the same conversion as GetUniqueWordsFromBinaryPattern, but over the given text
        /// instead of the memory. The sentence lookups and BuildMemoryDictionary call it once per
        /// unit and again on their joined results.
        /// </summary>
        public List<WordEntry> GetUniqueWordsFromBinaryPattern2(string text, bool English, bool SortByFrequency, string binaryPattern)
        {
            // Pads the text with a period and a space on each side, so the text given to
            // PatternSearch has a non-word delimiter before its first word and after its last.
            text = @". " + text + " .";
            WordParser parser = new WordParser();
            string pattern = GetPattern(English);

            // Now search for a clue.
            PatternSearch psearch = new PatternSearch();
            PatternUnitCollection pList = psearch.SearchForPatternsWithSpecificPattern(binaryPattern, text);

            List<WordEntry> list = new List<WordEntry>();
            for (int i = 0; i < pList.m_List.Count; i++)
            {
                WordEntry entry = new WordEntry();
                entry.count = pList.m_List[i].FrequencyCount;
                entry.SortByCountFirst = SortByFrequency;
                entry.word = pList.m_List[i].PatternInstance;
                list.Add(entry);
            }

            list.Sort();
            return list;
        }

        /// <summary>
        /// Turns any word list into a single table, with rows in list order and string values in
        /// every column. Count is the 1-based row position, not the frequency: entries ("cat", 7)
        /// and ("dog", 3) give the rows 1/cat/7 and 2/dog/3.
        /// </summary>
        public System.Data.DataSet GetDataSetFromWordLists(List<WordEntry> m_list)
        {
            System.Data.DataSet ds = new System.Data.DataSet();

            System.Data.DataTable dt = new System.Data.DataTable();

            dt.Columns.Add("Count");
            dt.Columns.Add("Word");
            dt.Columns.Add("Frequency");

            for (int i = 0; i < m_list.Count; i++)
            {
                System.Data.DataRow dr = dt.NewRow();
                dr["Count"] = (i + 1).ToString();
                dr["Word"] = m_list[i].word;
                dr["Frequency"] = m_list[i].count.ToString();
                dt.Rows.Add(dr);
            }
            ds.Tables.Add(dt);
            return ds;
        }

        /// <summary>
        /// Builds one row per memory unit in list order, with Index starting at 1. SourceText and
        /// TranslationText take the English and Korean fields unchanged, entities included.
        /// </summary>
        public System.Data.DataSet CreateDataSet()
        {
            System.Data.DataSet ds = new System.Data.DataSet();

            System.Data.DataTable dt = new System.Data.DataTable();
            dt.Columns.Add("Index");
            dt.Columns.Add("Source");
            dt.Columns.Add("SourceText");
            dt.Columns.Add("TranslationText");

            for (int i = 0; i < MemoryList.Count; i++)
            {
                System.Data.DataRow dr = dt.NewRow();
                dr["Index"] = (i + 1).ToString();
                dr["Source"] = MemoryList[i].Source;
                dr["SourceText"] = MemoryList[i].English;
                dr["TranslationText"] = MemoryList[i].Korean;
                dt.Rows.Add(dr);
            }
            ds.Tables.Add(dt);
            return ds;
        }

        /// <summary>
        /// Picks the same patterns as GetPattern and sorts with SortByFrequency on, then lays the
        /// result out the same way as GetDataSetFromWordLists.
        /// </summary>
        public System.Data.DataSet GetUniqueWordsDataSet(bool English)
        {
            string memory = GetText(English);
            WordParser parser = new WordParser();

            string pattern = "";
            if (English)
            {
                pattern = parser.GetPattern(RegExPatterns.WordPattern2);
            }
            else
            {
                pattern = parser.GetPattern(RegExPatterns.BasicWordPattern);
            }


            List<WordEntry> list = parser.GetUniqueWordEntries(memory, pattern, true);
            list.Sort();

            System.Data.DataSet ds = new System.Data.DataSet();

            System.Data.DataTable dt = new System.Data.DataTable();

            dt.Columns.Add("Count");
            dt.Columns.Add("Word");
            dt.Columns.Add("Frequency");

            for (int i = 0; i < list.Count; i++)
            {
                System.Data.DataRow dr = dt.NewRow();
                dr["Count"] = (i + 1).ToString();
                dr["Word"] = list[i].word;
                dr["Frequency"] = list[i].count.ToString();
                dt.Rows.Add(dr);
            }
            ds.Tables.Add(dt);
            return ds;
        }

        /// <summary>
        /// English uses WordPattern2 and Korean uses BasicWordPattern. Each call resolves the
        /// choice through a new WordParser.
        /// </summary>
        public string GetPattern(bool English)
        {
            WordParser parser = new WordParser();
            string pattern = "";
            if (English)
            {
                pattern = parser.GetPattern(RegExPatterns.WordPattern2);
            }
            else
            {
                pattern = parser.GetPattern(RegExPatterns.BasicWordPattern);
            }

            return pattern;
        }

        /// <summary>
        /// For each unique word, adds the first memory sentence in MemoryList order whose own
        /// unique words include it. Each word rescans and reparses the whole memory, so the cost
        /// grows with the number of words times the number of sentences.
        /// </summary>
        public System.Data.DataSet GetUniqueWordsDataSetWithOrighinalSentences(bool English)
        {
            string memory = GetText(English);
            WordParser parser = new WordParser();
            string pattern = GetPattern(English);


            List<WordEntry> list = parser.GetUniqueWordEntries(memory, pattern, true);
            list.Sort();

            System.Data.DataSet ds = new System.Data.DataSet();

            System.Data.DataTable dt = new System.Data.DataTable();


            dt.Columns.Add("Count");
            dt.Columns.Add("Word");
            dt.Columns.Add("Frequency");
            dt.Columns.Add("First Original Sentences");

            for (int i = 0; i < list.Count; i++)
            {
                System.Data.DataRow dr = dt.NewRow();
                dr["Count"] = (i + 1).ToString();
                dr["Word"] = list[i].word;
                dr["Frequency"] = list[i].count.ToString();

                // ************************
                // now retrieve the match
                // ************************
                string match = "";
                // Sentences are parsed with the same pattern as the word list, and words are
                // compared lowercased and trimmed. If no sentence matches, the column stays empty.
                for (int j = 0; j < MemoryList.Count; j++)
                {
                    string entry = MemoryList[j].GetText(English);
                    WordParser tempParser = new WordParser();
                    List<WordEntry> localList = tempParser.GetUniqueWordEntries(entry, pattern, true);
                    for (int k = 0; k < localList.Count; k++)
                    {
                        if (localList[k].word.ToLower().Trim() == list[i].word.ToLower().Trim())
                        {
                            match = entry;
                            // Moving j past the end stops the sentence loop once the inner loop
                            // finishes, so only the first matching sentence is kept.
                            j = MemoryList.Count;
                        }
                    }
                }
                // ************************
                dr["First Original Sentences"] = match;
                dt.Rows.Add(dr);
            }
            ds.Tables.Add(dt);
            return ds;
        }

        /// <summary>
        /// Returns each stretch from a startTag match to the nearest following stopTag match, tags
        /// included and trimmed. Both tags are used as regex text, so characters such as '.' or '('
        /// in them act as pattern syntax. Singleline lets a stretch cross newlines.
        /// </summary>
        public StringCollection CutText(bool showMessageBox, string data, string startTag, string stopTag)
        {
            StringCollection values = new StringCollection();
            string pattern = startTag + @".*?" + stopTag;
            int count = 0;

            foreach (Match match in Regex.Matches(data, pattern, RegexOptions.Singleline))
            {
                string item = match.Value.Trim();
                values.Add(item);

                count++;
                // count is raised before the check, so with showMessageBox on, only the first four
                // matches (counts 1 to 4) are shown.
                if (showMessageBox && count < 5)
                {
                    MessageBox.Show(item);
                }

            }
            return values;
        }

        /// <summary>
        /// Joins one side of every unit with a space after each, then blanks entities with
        /// CleanText; an empty memory returns an empty string. Example: the units "Hi" and
        /// "A&amp;#10;B" give "Hi A B ".
        /// </summary>
        public string GetText(bool English)
        {
            StringBuilder data = new StringBuilder();
            for (int i = 0; i < MemoryList.Count; i++)
            {
                if (English)
                {
                    data.Append(MemoryList[i].English + " ");
                }
                else
                {
                    data.Append(MemoryList[i].Korean + " ");
                }
            }

            string newdata = CleanText(data.ToString());
            return newdata;
        }

        public string CleanText(string TextToClean)
        {
            // Lazy match from "&" to the nearest ";", so "a&#10;b" becomes "a b". A lone "&" with
            // a ";" later in the text removes everything between them.
            string pattern = @"\&.*?\;";
            // This removes things such as &#10;
            string newdata = Regex.Replace(TextToClean, pattern, " ");
            // Each entity becomes a single space rather than being decoded, so &amp; and &lt; are
            // not turned back into their characters.
            return newdata;
        }

        /// <summary>
        /// Writes the whole memory as a TMX document, overwriting the file. Each unit fills the
        /// body template with its English segment before its Korean one, which is the order
        /// ImportFromTMX reads them back in.
        /// </summary>
        public void SaveAsTMXFILE(string filename)
        {
            string header = "<?xml version='1.0' encoding='UTF-16'?>\r\n" +
                "<tmx version='1.4'>\r\n" +
                "<header creationtool='LanguagePatterns' creationtoolversion='1.00.0' segtype='sentence' o-tmf='LanguagePatterns TMX export 1.00.0' adminlang='EN-US' srclang='en-US' datatype='unknown' creationdate='20071229T123337Z'>\r\n" +
                "</header>\r\n" +
                "<body>";

            string body = "<tu creationdate='20071219T205148Z' changedate='20071219T205148Z' creationid='Language Patterns' changeid='Language Patterns' srclang='en-US'>\r\n" +
                "<prop type='user-defined'>quality:100</prop>\r\n" +
                "<prop type='user-defined'>storing mode:1</prop>\r\n" +
                "<prop type='user-defined'>topic:Technology</prop>\r\n" +
                "<prop type='user-defined'>project:v43 OLH</prop>\r\n" +
                "<prop type='user-defined'>uncontrolled:0</prop>\r\n" +
                "<prop type='user-defined'>customer:v43</prop>\r\n" +
                "<tuv xml:lang='en-US'><seg><%%ENGLISH%%></seg></tuv>\r\n" +
                "<tuv xml:lang='ko-KR'><seg><%%KOREAN%%></seg></tuv>\r\n" +
                "</tu>";

            string footer = "</body>\r\n" +
                "</tmx>";

            // Encoding.Unicode writes UTF-16 with a byte order mark, matching the encoding named
            // in the header.
            StreamWriter writer = new StreamWriter(filename, false, Encoding.Unicode);
            // AutoFlush sends each line to the file as soon as it is written.
            writer.AutoFlush = true;

            writer.WriteLine(header);
            for (int i = 0; i < MemoryList.Count; i++)
            {
                string temp = body;
                // Sentence text is inserted escaped for XML.
                temp = body.Replace("<%%ENGLISH%%>", System.Security.SecurityElement.Escape(MemoryList[i].English));
                temp = temp.Replace("<%%KOREAN%%>", System.Security.SecurityElement.Escape(MemoryList[i].Korean));
                writer.WriteLine(temp);
            }
            writer.WriteLine(footer);
            writer.Close();

        }

        /// <summary>
        /// Serializes only MemoryList; the derived dictionaries are not stored, so after Open they
        /// must be rebuilt with BuildMemoryDictionary. The XML is built in memory first and then
        /// written to the file, replacing any existing content.
        /// </summary>
        public void Save(string filename)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(List<TranslationMemoryUnit>));
            StringBuilder sb = new StringBuilder();
            StringWriter writer = new StringWriter(sb);
            serializer.Serialize(writer, MemoryList);

            StreamWriter sw = new StreamWriter(filename);
            sw.Write(sb.ToString());
            sw.Close();
            writer.Close();
        }

        /// <summary>
        /// Replaces MemoryList entirely once the file has been read; a failed Open keeps it. The
        /// derived dictionaries still describe the old list until BuildMemoryDictionary is called
        /// again.
        /// </summary>
        public void Open(string filename)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(List<TranslationMemoryUnit>));
            StreamReader reader = new StreamReader(filename);
            try
            {
                // Reads the format Save writes. If deserialization fails, the exception leaves the
                // try block and the finally still closes the reader.
                MemoryList = (List<TranslationMemoryUnit>)serializer.Deserialize(reader);
            }
            finally
            {
                reader.Close();
            }
        }

        /// <summary>
        /// Runs a case-insensitive substring search on the English side, with both sides trimmed
        /// but entities left as they are. An empty phrase matches every unit, because every string
        /// contains the empty string. The results are Clone() values rather than the stored units.
        /// </summary>
        public List<TranslationMemoryUnit> SearchMemoryA(string phrase)
        {
            List<TranslationMemoryUnit> list = new List<TranslationMemoryUnit>();

            phrase = phrase.ToLower().Trim();

            for (int i = 0; i < MemoryList.Count; i++)
            {
                string en = MemoryList[i].English.ToLower().Trim();
                if (en.Contains(phrase))
                {
                    list.Add(MemoryList[i].Clone());
                }
            }

            return list;

        }

        /// <summary>
        /// Korean counterpart of SearchMemoryA. CleanText blanks entities in both the phrase and
        /// each sentence before they are compared.
        /// </summary>
        public List<TranslationMemoryUnit> SearchMemoryB(string phrase)
        {
            List<TranslationMemoryUnit> list = new List<TranslationMemoryUnit>();

            phrase = CleanText(phrase);
            phrase = phrase.ToLower().Trim();

            for (int i = 0; i < MemoryList.Count; i++)
            {
                string ko = CleanText(MemoryList[i].Korean.ToLower().Trim());
                if (ko.Contains(phrase))
                {
                    list.Add(MemoryList[i].Clone());
                }
            }

            return list;
        }

        /// <summary>
        /// Searches either side: English selects the English text, otherwise the Korean text is
        /// used. Without exactphrase this is a substring test like SearchMemoryB; with it, the
        /// phrase must stand between non-word characters.
        /// </summary>
        public List<TranslationMemoryUnit> SearchMemoryC(bool exactphrase, bool English, string phrase)
        {
            List<TranslationMemoryUnit> list = new List<TranslationMemoryUnit>();

            phrase = CleanText(phrase);
            phrase = phrase.ToLower().Trim();

            for (int i = 0; i < MemoryList.Count; i++)
            {
                // The Korean text is cleaned first and then replaced by the cleaned English text
                // when English is set.
                string ko = CleanText(MemoryList[i].Korean.ToLower().Trim());
                if (English)
                {
                    ko = CleanText(MemoryList[i].English.ToLower().Trim());
                }

                // An exact phrase needs a non-word character on both sides. The sentence is padded
                // as in TextContainsPhrase, so a phrase at its very start or end is found, and the
                // phrase is escaped for the pattern.
                if (exactphrase)
                {
                    bool found = false;
                    // Example: the phrase "cat" in "the cat sat" is padded to ".the cat sat." and
                    // matches " cat ", while "cats" fails because 's' is a word character. Hangul
                    // letters are word characters too, so the same rule applies to Korean.
                    string pattern = @"\W" + Regex.Escape(phrase) + @"\W";

                    foreach (Match match in Regex.Matches("." + ko + ".", pattern, RegexOptions.Singleline))
                    {
                        found = true;
                    }

                    if (found)
                    {
                        list.Add(MemoryList[i].Clone());
                    }

                }
                else
                {
                    if (ko.Contains(phrase))
                    {
                        list.Add(MemoryList[i].Clone());
                    }
                }

            }

            return list;
        }

        /// <summary>
        /// Lowercases and trims both inputs. With ExactPhrase false this is a plain substring test,
        /// so "cat" is found in "concatenate"; with ExactPhrase true, the phrase needs a non-word
        /// character on both sides.
        /// </summary>
        public bool TextContainsPhrase(string Text, string Phrase, bool ExactPhrase)
        {
            Text = Text.ToLower().Trim();

            // Make sure there is a space before and after text so matching words on the edge of
            // a string is possible
            Text = @"." + Text + @".";

            Phrase = Phrase.ToLower().Trim();
            bool found = false;
            if (ExactPhrase)
            {
                // The phrase is escaped, so regex characters in it match themselves.
                string pattern = @"\W" + Regex.Escape(Phrase) + @"\W";

                // One match is enough; the loop only sets found for each match.
                foreach (Match match in Regex.Matches(Text, pattern, RegexOptions.Singleline))
                {
                    found = true;
                }
            }
            else
            {
                found = Text.Contains(Phrase);
            }

            return found;
        }

        /// <summary>
        /// Looks for the phrase touching a non-word character on one side only: before it by
        /// default, after it when CheckWordEndings is set; the other side is not checked. The text
        /// is not padded, so with CheckWordEnding false "do" at the start of "do it" is not found,
        /// while "re-do" matches through the hyphen. With CheckWordEnding true, "do it" matches
        /// through the space.
        /// </summary>
        public bool WordInTextContainsExactPhraseAtBeginningOrEnd(string Text, string Phrase, bool CheckWordEnding)
        {
            Text = Text.ToLower().Trim();
            Phrase = Phrase.ToLower().Trim();

            string p = @"\W" + Regex.Escape(Phrase);
            if (CheckWordEnding)
            {
                p = Regex.Escape(Phrase) + @"\W";
            }

            bool found = false;
            foreach (Match match in Regex.Matches(Text, p, RegexOptions.Singleline))
            {
                found = true;
            }

            return found;
        }

        /// <summary>
        /// Picks a candidate translation for one word. Every unit whose searched-side text holds
        /// Word as an exact phrase contributes the binary-pattern instances of its translation, and
        /// the first entry of their combined, sorted count is returned. The result is an empty
        /// string when no unit matches.
        /// </summary>
        public string SearchForSingleWordMatchA(string Word, bool English, string BinaryPattern)
        {
            // This function allows you to search for a single word and find
            // the just possible match.
            StringBuilder allEnglish = new StringBuilder();
            StringBuilder allKorean = new StringBuilder();



            // The English flag picks the side that is searched for Word, and match then holds the
            // other side of the same unit. allEnglish collects instances from the searched side
            // and allKorean from its translation, whatever the two languages are.
            for (int i = 0; i < MemoryList.Count; i++)
            {
                string text = MemoryList[i].Korean;
                if (English)
                {
                    text = MemoryList[i].English;
                }

                if (TextContainsPhrase(text, Word, true))
                {
                    string match = MemoryList[i].English;
                    if (English)
                    {
                        match = MemoryList[i].Korean;
                    }

                    List<WordEntry> eList = new List<WordEntry>();
                    List<WordEntry> kList = new List<WordEntry>();
                    if (English)
                    {
                        eList = GetUniqueWordsFromBinaryPattern2(text, true, true, BinaryPattern);
                        kList = GetUniqueWordsFromBinaryPattern2(match, false, true, BinaryPattern);
                    }
                    else
                    {
                        eList = GetUniqueWordsFromBinaryPattern2(text, false, true, BinaryPattern);
                        kList = GetUniqueWordsFromBinaryPattern2(match, true, true, BinaryPattern);
                    }

                    // Each returned entry is appended once, whatever its FrequencyCount. The final
                    // pass below then counts these entries across all matching units.
                    for (int j = 0; j < eList.Count; j++)
                    {
                        allEnglish.Append(eList[j].word + @" ");
                    }

                    for (int j = 0; j < kList.Count; j++)
                    {
                        allKorean.Append(kList[j].word + @" ");
                    }

                }

            }


            // Here I decided to Used these lists to take the best match.
            List<WordEntry> eWordEntries = new List<WordEntry>();
            List<WordEntry> kWordEntries = new List<WordEntry>();

            if (English)
            {
                // The joined instances are searched again with the same binary pattern to count
                // them; eWordEntries is built the same way for the searched side.
                eWordEntries = GetUniqueWordsFromBinaryPattern2(allEnglish.ToString(), true, true, BinaryPattern);
                kWordEntries = GetUniqueWordsFromBinaryPattern2(allKorean.ToString(), false, true, BinaryPattern);
            }
            else
            {
                eWordEntries = GetUniqueWordsFromBinaryPattern2(allEnglish.ToString(), false, true, BinaryPattern);
                kWordEntries = GetUniqueWordsFromBinaryPattern2(allKorean.ToString(), true, true, BinaryPattern);
            }

            // The first entry follows the order WordEntry gives with SortByCountFirst set by the
            // call above.
            kWordEntries.Sort();
            string matchWord = "";
            if (kWordEntries.Count > 0)
            {
                matchWord = kWordEntries[0].word;
            }


            return matchWord;
        }


        /// <summary>
        /// Does the same gathering as SearchForSingleWordMatchA, but returns every candidate in
        /// sorted order as a "word : count" line ending in CRLF. For example, two candidates with
        /// counts 3 and 1 give "x : 3\r\ny : 1\r\n"; no match gives an empty string.
        /// </summary>
        public string SearchForSingleWordMatchB(string Word, bool English, string BinaryPattern)
        {
            // This function allows you to search for a single word and find
            // the just possible match.
            StringBuilder allEnglish = new StringBuilder();
            StringBuilder allKorean = new StringBuilder();

            for (int i = 0; i < MemoryList.Count; i++)
            {
                string text = MemoryList[i].Korean;
                if (English)
                {
                    text = MemoryList[i].English;
                }

                if (TextContainsPhrase(text, Word, true))
                {
                    string match = MemoryList[i].English;
                    if (English)
                    {
                        match = MemoryList[i].Korean;
                    }

                    List<WordEntry> eList = new List<WordEntry>();
                    List<WordEntry> kList = new List<WordEntry>();
                    if (English)
                    {
                        eList = GetUniqueWordsFromBinaryPattern2(text, true, true, BinaryPattern);
                        kList = GetUniqueWordsFromBinaryPattern2(match, false, true, BinaryPattern);
                    }
                    else
                    {
                        eList = GetUniqueWordsFromBinaryPattern2(text, false, true, BinaryPattern);
                        kList = GetUniqueWordsFromBinaryPattern2(match, true, true, BinaryPattern);
                    }

                    for (int j = 0; j < eList.Count; j++)
                    {
                        allEnglish.Append(eList[j].word + @" ");
                    }

                    for (int j = 0; j < kList.Count; j++)
                    {
                        allKorean.Append(kList[j].word + @" ");
                    }

                }

            }


            // Here I decided to Used these lists to take the best match.
            List<WordEntry> eWordEntries = new List<WordEntry>();
            List<WordEntry> kWordEntries = new List<WordEntry>();

            if (English)
            {
                eWordEntries = GetUniqueWordsFromBinaryPattern2(allEnglish.ToString(), true, true, BinaryPattern);
                kWordEntries = GetUniqueWordsFromBinaryPattern2(allKorean.ToString(), false, true, BinaryPattern);
            }
            else
            {
                eWordEntries = GetUniqueWordsFromBinaryPattern2(allEnglish.ToString(), false, true, BinaryPattern);
                kWordEntries = GetUniqueWordsFromBinaryPattern2(allKorean.ToString(), true, true, BinaryPattern);
            }

            kWordEntries.Sort();
            string matchWord = "";
            for (int i = 0; i < kWordEntries.Count; i++)
            {
                string info = kWordEntries[i].word + " : " + kWordEntries[i].count.ToString() + "\r\n";
                matchWord = matchWord + info;
            }


            return matchWord;
        }

        /// <summary>
        /// Does the same gathering as SearchForSingleWordMatchA but returns the whole sorted
        /// candidate list. With UseSource set, only units whose Source equals Source, ignoring case
        /// and surrounding spaces, are searched.
        /// </summary>
        public List<WordEntry> SearchForSingleWordMatchC(bool UseSource, string Source, string Word, bool English, string BinaryPattern)
        {
            // Added 11/2/2008 to allow for search like source=som-words

            // This function allows you to search for a single word and find
            // the just possible match.
            StringBuilder allEnglish = new StringBuilder();
            StringBuilder allKorean = new StringBuilder();

            for (int i = 0; i < MemoryList.Count; i++)
            {
                bool CheckMemoryItem = true;
                if (UseSource)
                {
                    // With UseSource set, every unit must have a non-null Source, since ToLower is
                    // called on it.
                    if (MemoryList[i].Source.ToLower().Trim() != Source.ToLower().Trim())
                    {
                        CheckMemoryItem = false;
                    }
                }

                if (CheckMemoryItem)
                {
                    string text = MemoryList[i].Korean;
                    if (English)
                    {
                        text = MemoryList[i].English;
                    }

                    if (TextContainsPhrase(text, Word, true))
                    {
                        string match = MemoryList[i].English;
                        if (English)
                        {
                            match = MemoryList[i].Korean;
                        }

                        List<WordEntry> eList = new List<WordEntry>();
                        List<WordEntry> kList = new List<WordEntry>();
                        if (English)
                        {
                            eList = GetUniqueWordsFromBinaryPattern2(text, true, true, BinaryPattern);
                            kList = GetUniqueWordsFromBinaryPattern2(match, false, true, BinaryPattern);
                        }
                        else
                        {
                            eList = GetUniqueWordsFromBinaryPattern2(text, false, true, BinaryPattern);
                            kList = GetUniqueWordsFromBinaryPattern2(match, true, true, BinaryPattern);
                        }

                        for (int j = 0; j < eList.Count; j++)
                        {
                            allEnglish.Append(eList[j].word + @" ");
                        }

                        for (int j = 0; j < kList.Count; j++)
                        {
                            allKorean.Append(kList[j].word + @" ");
                        }

                    }

                }

            }


            // Here I decided to Used these lists to take the best match.
            List<WordEntry> eWordEntries = new List<WordEntry>();
            List<WordEntry> kWordEntries = new List<WordEntry>();

            if (English)
            {
                eWordEntries = GetUniqueWordsFromBinaryPattern2(allEnglish.ToString(), true, true, BinaryPattern);
                kWordEntries = GetUniqueWordsFromBinaryPattern2(allKorean.ToString(), false, true, BinaryPattern);
            }
            else
            {
                eWordEntries = GetUniqueWordsFromBinaryPattern2(allEnglish.ToString(), false, true, BinaryPattern);
                kWordEntries = GetUniqueWordsFromBinaryPattern2(allKorean.ToString(), true, true, BinaryPattern);
            }

            kWordEntries.Sort();

            return kWordEntries;
        }

        /// <summary>
        /// Works like SearchForSingleWordMatchC, but skips a unit when its searched side also holds
        /// DoNotIncludeWord as an exact phrase. Candidates therefore come only from units that
        /// contain Word without DoNotIncludeWord.
        /// </summary>
        public List<WordEntry> SearchForSingleWordMatchWithNegative(bool UseSource, string Source, string Word, string DoNotIncludeWord, bool English, string BinaryPattern)
        {
            // This function allows you to search for a single word and find
            // the just possible match.
            StringBuilder allEnglish = new StringBuilder();
            StringBuilder allKorean = new StringBuilder();

            for (int i = 0; i < MemoryList.Count; i++)
            {
                bool CheckMemoryItem = true;
                if (UseSource)
                {
                    if (MemoryList[i].Source.ToLower().Trim() != Source.ToLower().Trim())
                    {
                        CheckMemoryItem = false;
                    }
                }

                if (CheckMemoryItem)
                {
                    string text = MemoryList[i].Korean;
                    if (English)
                    {
                        text = MemoryList[i].English;
                    }

                    // Both tests use the same padded exact-phrase rule. DoNotIncludeWord excludes
                    // a unit only when it stands as a whole phrase, not when it is part of a
                    // longer word.
                    if (TextContainsPhrase(text, Word, true) && !TextContainsPhrase(text, DoNotIncludeWord, true))
                    {
                        string match = MemoryList[i].English;
                        if (English)
                        {
                            match = MemoryList[i].Korean;
                        }

                        List<WordEntry> eList = new List<WordEntry>();
                        List<WordEntry> kList = new List<WordEntry>();
                        if (English)
                        {
                            eList = GetUniqueWordsFromBinaryPattern2(text, true, true, BinaryPattern);
                            kList = GetUniqueWordsFromBinaryPattern2(match, false, true, BinaryPattern);
                        }
                        else
                        {
                            eList = GetUniqueWordsFromBinaryPattern2(text, false, true, BinaryPattern);
                            kList = GetUniqueWordsFromBinaryPattern2(match, true, true, BinaryPattern);
                        }

                        for (int j = 0; j < eList.Count; j++)
                        {
                            allEnglish.Append(eList[j].word + @" ");
                        }

                        for (int j = 0; j < kList.Count; j++)
                        {
                            allKorean.Append(kList[j].word + @" ");
                        }

                    }

                }

            }


            // Here I decided to Used these lists to take the best match.
            List<WordEntry> eWordEntries = new List<WordEntry>();
            List<WordEntry> kWordEntries = new List<WordEntry>();

            if (English)
            {
                eWordEntries = GetUniqueWordsFromBinaryPattern2(allEnglish.ToString(), true, true, BinaryPattern);
                kWordEntries = GetUniqueWordsFromBinaryPattern2(allKorean.ToString(), false, true, BinaryPattern);
            }
            else
            {
                eWordEntries = GetUniqueWordsFromBinaryPattern2(allEnglish.ToString(), false, true, BinaryPattern);
                kWordEntries = GetUniqueWordsFromBinaryPattern2(allKorean.ToString(), true, true, BinaryPattern);
            }

            kWordEntries.Sort();

            return kWordEntries;
        }

        /// <summary>
        /// Reads the precomputed entry for Word from MemoryDictionary instead of rescanning the
        /// memory, returning Clone() results of that entry's m_WordList. The list is empty when the
        /// word has no entry, as is the case for every word before BuildMemoryDictionary first
        /// runs.
        /// </summary>
        public List<WordEntry> SearchForSingleWordMatchCex(bool UseSource, string Source, string Word, bool English, string BinaryPattern)
        {
            // This function allows you to search for a single word and find
            // the just possible match.
            List<WordEntry> list = new List<WordEntry>();

            // Lowercased and trimmed to match how BuildMemoryDictionary wrote its keys.
            string word = Word.ToLower().Trim();
            if (MemoryDictionary.ContainsKey(word))
            {
                for (int i = 0; i < MemoryDictionary[word].m_WordList.Count; i++)
                {
                    list.Add(MemoryDictionary[word].m_WordList[i].Clone());
                }
            }

            return list;
        }

        /// <summary>
        /// Dictionary form of SearchForSingleWordMatchWithNegative. DoNotIncludeWord's entry is
        /// passed as the positive information and Word as the negative word, so
        /// GetNegativeWordListFromWord counts the other side's instances from units that contain
        /// Word but not DoNotIncludeWord. If DoNotIncludeWord has no entry, the result is empty
        /// even when Word has one.
        /// </summary>
        public List<WordEntry> SearchForSingleWordMatchWithNegativeex(bool UseSource, string Source, string Word, string DoNotIncludeWord, bool English, string BinaryPattern)
        {
            string dni = DoNotIncludeWord.ToLower().Trim();
            if (MemoryDictionary.ContainsKey(dni))
            {
                MemoryInformation negativeMemoryInformation = MemoryDictionary[dni];
                return GetNegativeWordListFromWord(negativeMemoryInformation, BinaryPattern, English, Word);
            }
            else
            {
                return new List<WordEntry>();
            }
        }

        /// <summary>
        /// Ranks candidates for Word, then lowers the counts of candidates that also appear without
        /// Word. For each of the first max candidates that differ from Word,
        /// SearchForSingleWordMatchWithNegative runs with that candidate as the search word and
        /// Word as the excluded one, and each resulting count is subtracted from the matching
        /// candidate. Example: a candidate at 5 whose word has count 2 in that result ends at 3;
        /// counts can fall below zero.
        /// </summary>
        public string SearchForSingleWordMatchWithNegativeLookup(int max, bool UseSource, string Source, string Word, bool English, string BinaryPattern)
        {
            List<WordEntry> list = new List<WordEntry>();
            List<WordEntry> listOut = SearchForSingleWordMatchC(UseSource, Source, Word, English, BinaryPattern);

            // list receives Clone() results and takes the subtractions; listOut is only read.
            for (int i = 0; i < listOut.Count; i++)
            {
                list.Add(listOut[i].Clone());
            }

            // max is clamped to the candidate count so the indexing stays in range. A max of zero
            // or less skips the adjustment and only formats the list.
            if (listOut.Count < max)
            {
                max = listOut.Count;
            }

            for (int i = 0; i < max; i++)
            {
                if (listOut[i].word.ToLower().Trim() != Word.ToLower().Trim())
                {
                    List<WordEntry> listNeg = SearchForSingleWordMatchWithNegative(UseSource, Source, listOut[i].word, Word, English, BinaryPattern);
                    for (int j = 0; j < listNeg.Count; j++)
                    {
                        for (int k = 0; k < list.Count; k++)
                        {
                            // Matching ignores case and surrounding spaces and stops at the first
                            // hit, so each result word subtracts at most once.
                            if (list[k].word.ToLower().Trim() == listNeg[j].word.ToLower().Trim())
                            {
                                list[k].count = list[k].count - listNeg[j].count;
                                k = list.Count;
                            }

                        }
                    }
                }
            }

            // Sorting again applies the lowered counts. The output uses the same "word : count"
            // CRLF lines as SearchForSingleWordMatchB.
            list.Sort();

            string matchWord = "";
            for (int i = 0; i < list.Count; i++)
            {
                string info = list[i].word + " : " + list[i].count.ToString() + "\r\n";
                matchWord = matchWord + info;
            }

            return matchWord;
        }

        /// <summary>
        /// Splits SourceText into unique \w+ words and finds a translation for each one. Words with
        /// no match still add a unit with unset fields, so the list holds one unit per unique word
        /// before TranslationMemoryUnit's sort orders it.
        /// </summary>
        public List<TranslationMemoryUnit> MatchAllWordsInTextByHighestFrequency(string SourceText, bool WordsAreEnglish)
        {
            List<TranslationMemoryUnit> onlyMatch = new List<TranslationMemoryUnit>();
            List<WordEntry> eWordList = GetUniqueWordEntries(SourceText);

            for (int i = 0; i < eWordList.Count; i++)
            {
                TranslationMemoryUnit match = MatchSingleWordByHighestFrequency(eWordList[i].word, WordsAreEnglish);
                onlyMatch.Add(match);
            }
            onlyMatch.Sort();
            return onlyMatch;
        }

        /// <summary>
        /// Collects the unique words of both sides from every unit whose word side contains word as
        /// a whole \w+ token, skipping units whose Source is exactly "OLD Resource Translations"
        /// (case-sensitive). Each unit contributes each of its unique words once, so the final
        /// counts are numbers of matching units: if "cat" is in 3 units and one Korean word appears
        /// in all 3, that word's count is 3.
        /// </summary>
        public TranslationMemoryUnit MatchSingleWordByHighestFrequency(string word, bool WordIsEnglish)
        {
            StringBuilder allEnglish = new StringBuilder();
            StringBuilder allKorean = new StringBuilder();


            for (int i = 0; i < MemoryList.Count; i++)
            {

                if (MemoryList[i].Source != "OLD Resource Translations")
                {
                    string english = MemoryList[i].English;
                    string korean = MemoryList[i].Korean;

                    // For a Korean word the sides are swapped here, so the rest of the loop always
                    // searches the word's own language. mu's fields are swapped back at the end.
                    if (!WordIsEnglish)
                    {
                        // switch things around
                        string temp = english;
                        english = korean;
                        korean = temp;
                    }

                    // Check to see if ths word is in the english sentence
                    List<WordEntry> eList = GetUniqueWordEntries(english);
                    bool isMatch = false;
                    for (int j = 0; j < eList.Count; j++)
                    {
                        // Tokens are compared lowercased and trimmed, so "cat" matches "Cat," but
                        // not "cats".
                        if (word.ToLower().Trim() == eList[j].word.ToLower().Trim())
                        {
                            isMatch = true;
                            j = eList.Count;
                        }
                    }

                    if (isMatch)
                    {
                        List<WordEntry> kList = GetUniqueWordEntries(korean);
                        for (int j = 0; j < eList.Count; j++)
                        {
                            allEnglish.Append(eList[j].word + @" ");
                        }

                        for (int j = 0; j < kList.Count; j++)
                        {
                            allKorean.Append(kList[j].word + @" ");
                        }

                    }

                }

            }

            List<WordEntry> eWordEntries = GetUniqueWordEntries(allEnglish.ToString());
            List<WordEntry> kWordEntries = GetUniqueWordEntries(allKorean.ToString());

            eWordEntries.Sort();
            kWordEntries.Sort();

            TranslationMemoryUnit mu = new TranslationMemoryUnit();
            // The unit stays empty when no sentence contains the word. Otherwise the translation
            // is the first entry of the other side, in WordEntry's order with SortByCountFirst
            // set. Frequency comes from the first entry of the searched side for an English word,
            // and from the first entry of the translation side for a Korean word.
            if (eWordEntries.Count > 0 && kWordEntries.Count > 0)
            {
                mu.English = word;
                mu.Korean = kWordEntries[0].word;
                mu.Frequency = eWordEntries[0].count;

                if (!WordIsEnglish)
                {
                    mu.English = kWordEntries[0].word;
                    mu.Korean = word;
                    mu.Frequency = kWordEntries[0].count;
                }


            }

            return mu;
        }

        /// <summary>
        /// Works like GetWordCount but keeps the tokens, lowercased, in text order with repeats.
        /// </summary>
        public StringCollection CutWords(string data)
        {
            // This is very slow.
            StringCollection words = new StringCollection();
            string pattern = @"\w+";

            foreach (Match match in Regex.Matches(data, pattern, RegexOptions.Singleline))
            {
                words.Add(match.Value.ToLower().Trim());
            }
            return words;
        }

        // Gets a unique word list of just the korean words.
        public List<WordEntry> GetUniqueKoreanWords()
        {
            // Joins the Korean side without CleanText, so an entity such as &#10; contributes the
            // token "10".
            StringBuilder text = new StringBuilder();

            for (int i = 0; i < MemoryList.Count; i++)
            {
                text.Append(MemoryList[i].Korean + @" ");
            }

            return GetUniqueWordEntries(text.ToString());
        }

        /// <summary>
        /// Counts \w+ tokens case-insensitively and returns one entry per distinct token, with
        /// SortByCountFirst set, in WordEntry's order. Example: "The cat saw the dog" gives the:2,
        /// cat:1, saw:1, dog:1. A null Phrase throws on ToLower; an empty one gives an empty list.
        /// </summary>
        public List<WordEntry> GetUniqueWordEntries(string Phrase)
        {
            string TempStatement = Phrase.ToLower();
            StringDictionary words = new StringDictionary();
            StringCollection uniqueWords = new StringCollection();
            List<WordEntry> WordEntryList = new List<WordEntry>();

            // The padding adds no word characters, so it does not change the counts.
            TempStatement = @". " + TempStatement + @" .";
            string pattern = @"\w+";

            string w;
            int count;
            foreach (Match match in Regex.Matches(TempStatement, pattern))
            {
                w = match.ToString().Trim().ToLower();
                if (words.ContainsKey(w))
                {
                    count = Convert.ToInt32(words[w]);
                    count++;
                    words[w] = count.ToString();
                }
                else
                {
                    words.Add(w, "1");
                    // uniqueWords keeps first-seen order, and the entries are built in that order
                    // before sorting.
                    uniqueWords.Add(w);
                }

            }

            // Build the list of structures
            WordEntry entry;
            for (int i = 0; i < uniqueWords.Count; i++)
            {
                entry = new WordEntry();
                entry.SortByCountFirst = true;
                entry.word = uniqueWords[i].Trim();

                entry.count = Convert.ToInt32(words[uniqueWords[i]]);
                WordEntryList.Add(entry);
            }

            WordEntryList.Sort();
            return WordEntryList;
        }

        /// <summary>
        /// Finds every binary-pattern group in sourceText and, for each one, the top-ranked
        /// translation from the memory. Groups with no match are left out, unlike
        /// MatchAllWordsInTextByHighestFrequency, which keeps empty units. Units marked as old
        /// resources are searched only when IncludeOld is set.
        /// </summary>
        public List<TranslationMemoryUnit> MatchAllWordGroupsInTextByHighestFrequency(bool IncludeOld, string sourceText, string WordGroupBinaryPattern)
        {
            // Search for all word groups
            PatternSearch psearch = new PatternSearch();
            PatternUnitCollection pList = psearch.SearchForPatternsWithSpecificPattern(WordGroupBinaryPattern, sourceText);

            // For each word group, find the matching in the 
            // Translation Memory List.
            List<TranslationMemoryUnit> listMatches = new List<TranslationMemoryUnit>();
            for (int i = 0; i < pList.m_List.Count; i++)
            {
                // ShowMessages is passed as false, so no message boxes appear during this search.
                List<TranslationMemoryUnit> list = MatchWordGroupInTextByHighestFrequency(IncludeOld, WordGroupBinaryPattern, false, pList.m_List[i].PatternInstance);
                list.Sort();

                if (list.Count > 0)
                {
                    listMatches.Add(list[0]);
                }
            }

            listMatches.Sort();
            return listMatches;
        }

        /// <summary>
        /// Walks the memory in order. For each unit whose English side contains searchText as a
        /// pattern instance, it adds that unit's English and Korean pattern collections to running
        /// lists and records one result built from all collections gathered so far. Three matching
        /// units therefore give three results, the third counting groups from all three units.
        /// </summary>
        private List<TranslationMemoryUnit> MatchWordGroupInTextByHighestFrequency(bool IncludeOld, string WordGroupBinaryPattern, bool ShowMessages, string searchText)
        {
            List<TranslationMemoryUnit> list = new List<TranslationMemoryUnit>();
            searchText = searchText.ToLower().Trim();

            if (ShowMessages)
            {
                MessageBox.Show(searchText);
            }


            List<PatternUnitCollection> eList = new List<PatternUnitCollection>();
            List<PatternUnitCollection> kList = new List<PatternUnitCollection>();

            for (int i = 0; i < MemoryList.Count; i++)
            {

                bool CheckPatternMatch = true;

                // Perform check to see if I've included old data.
                // I might be uneeded here since my 'search for word pattern match' currently includes this check
                // Keep in here to save time though.
                if (MemoryList[i].Source == "OLD Resource Translations")
                {
                    if (IncludeOld)
                    {
                        CheckPatternMatch = true;
                    }
                    else
                    {
                        CheckPatternMatch = false;
                    }
                }

                if (CheckPatternMatch)
                {

                    // Now see if either the EnglishText or KoreanText (depending on the filter)
                    // has the matching binary pattern.
                    PatternSearch psearch = new PatternSearch();
                    // Only the English side is searched for the group, whatever language
                    // searchText is in.
                    PatternUnitCollection pList = psearch.SearchForPatternsWithSpecificPattern(WordGroupBinaryPattern, MemoryList[i].English);

                    // Found it
                    for (int j = 0; j < pList.m_List.Count; j++)
                    {
                        string match = pList.m_List[j].PatternInstance;
                        if (ShowMessages)
                        {
                            MessageBox.Show(match);
                        }
                        // Instances are compared lowercased and trimmed against searchText, which
                        // was normalized the same way on entry.
                        if (match.ToLower().Trim() == searchText)
                        {
                            if (ShowMessages)
                            {
                                MessageBox.Show(match);
                            }


                            // Got a match!
                            PatternSearch psearch2 = new PatternSearch();
                            PatternUnitCollection pListTemp = psearch.SearchForPatternsWithSpecificPattern(WordGroupBinaryPattern, MemoryList[i].Korean);

                            eList.Add(pList);
                            kList.Add(pListTemp);

                            // Recounted over every collection gathered so far. The top English and
                            // Korean groups form the result, and its Frequency is the Korean
                            // group's count.
                            List<WordEntry> eFinalLIst = GetUniqueWordGroupEntries(eList);
                            List<WordEntry> kFinalLIst = GetUniqueWordGroupEntries(kList);

                            if (eFinalLIst.Count > 0 && kFinalLIst.Count > 0)
                            {
                                TranslationMemoryUnit mu = new TranslationMemoryUnit();
                                mu.English = eFinalLIst[0].word;
                                mu.Korean = kFinalLIst[0].word;
                                mu.Frequency = kFinalLIst[0].count;
                                list.Add(mu);
                            }

                            // Stops after the first matching instance, so each unit is added to
                            // the running lists once.
                            j = pList.m_List.Count;
                        }
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Counts PatternInstance strings, lowercased and trimmed, across all the given
        /// collections; each unit in m_List counts once, whatever its FrequencyCount. Example: the
        /// collections ["a b", "c d"] and ["A b"] give "a b":2 and "c d":1.
        /// </summary>
        public List<WordEntry> GetUniqueWordGroupEntries(List<PatternUnitCollection> Phrase)
        {

            // For each pattern unit collection found, add the words to the dictionary.
            StringDictionary words = new StringDictionary();
            StringCollection uniqueWords = new StringCollection();
            List<WordEntry> WordEntryList = new List<WordEntry>();


            // For each pUnitCollection, add words.
            for (int i = 0; i < Phrase.Count; i++)
            {
                for (int j = 0; j < Phrase[i].m_List.Count; j++)
                {

                    string w = Phrase[i].m_List[j].PatternInstance;
                    w = w.ToLower().Trim();
                    string wKey = w;
                    if (words.ContainsKey(wKey))
                    {
                        int count = Convert.ToInt32(words[wKey]);
                        count++;
                        words[wKey] = count.ToString();
                    }
                    else
                    {
                        words.Add(wKey, "1");
                        uniqueWords.Add(wKey);
                    }
                }
            }

            // Build the list of structures
            for (int i = 0; i < uniqueWords.Count; i++)
            {
                WordEntry entry = new WordEntry();
                entry.SortByCountFirst = true;
                entry.word = uniqueWords[i].Trim();
                entry.count = Convert.ToInt32(words[uniqueWords[i]]);
                WordEntryList.Add(entry);
            }

            WordEntryList.Sort();

            return WordEntryList;
        }

        /// <summary>
        /// Runs each binary pattern over the text and returns all their entries in one flat list,
        /// in pattern order. ExtraInfo is set to the pattern string before Clone is called;
        /// BuildMemoryDictionary reads it to find the matching per-pattern list of the other side.
        /// </summary>
        public List<WordEntry> GetCombinedWordLists(bool English, string text, StringCollection BinaryPatterns)
        {
            // Get a list of unique words from the memory
            List<WordEntry> list = new List<WordEntry>();

            for (int i = 0; i < BinaryPatterns.Count; i++)
            {
                List<WordEntry> list2 = GetUniqueWordsFromBinaryPattern2(text, English, true, BinaryPatterns[i]);
                for (int j = 0; j < list2.Count; j++)
                {
                    list2[j].ExtraInfo = BinaryPatterns[i];
                    list.Add(list2[j].Clone());
                }
            }
            return list;
        }

        /// <summary>
        /// Runs the same search as GetCombinedWordLists but keeps each pattern's list apart under
        /// its pattern string. Dictionary.Add throws ArgumentException if BinaryPatterns holds the
        /// same string twice.
        /// </summary>
        public Dictionary<string, List<WordEntry>> GetCombinedWordLists2(bool English, string text, StringCollection BinaryPatterns)
        {
            // Get a list of unique words from the memory
            Dictionary<string, List<WordEntry>> newDictionary = new Dictionary<string, List<WordEntry>>(StringComparer.Ordinal);

            for (int i = 0; i < BinaryPatterns.Count; i++)
            {
                List<WordEntry> list = GetUniqueWordsFromBinaryPattern2(text, English, true, BinaryPatterns[i]);
                for (int j = 0; j < list.Count; j++)
                {
                    list[j].ExtraInfo = BinaryPatterns[i];
                }

                newDictionary.Add(BinaryPatterns[i], list);
            }

            return newDictionary;
        }

        /// <summary>
        /// Returns the stored list for the unit index and pattern, or a new empty list when that
        /// pattern was not recorded. index must be below the number of units BuildMemoryDictionary
        /// processed, or the List indexer throws ArgumentOutOfRangeException. The stored list
        /// itself is returned, so changes to it show in EWordListList or KWordListList.
        /// </summary>
        public List<WordEntry> GetWordListList(bool English, int index, string BinaryPattern)
        {
            if (English)
            {
                if (EWordListList[index].ContainsKey(BinaryPattern))
                {
                    return EWordListList[index][BinaryPattern];
                }
                else
                {
                    return new List<WordEntry>();
                }
            }
            else
            {
                if (KWordListList[index].ContainsKey(BinaryPattern))
                {
                    return KWordListList[index][BinaryPattern];
                }
                else
                {
                    return new List<WordEntry>();
                }
            }
        }

        /// <summary>
        /// Builds a list of pattern instances from the units that contain NegativeWord but not the
        /// word described by PositiveMemoryInformatin. For each such unit, the list for
        /// BinaryPattern on the side opposite NegativeWord's language is read through
        /// GetWordListList, and every entry adds 1 to its word's count. An unknown NegativeWord
        /// gives an empty list.
        /// </summary>
        public List<WordEntry> GetNegativeWordListFromWord(MemoryInformation PositiveMemoryInformatin, string BinaryPattern, bool NegativeWordIsEnglish, string NegativeWord)
        {
            if (MemoryDictionary.ContainsKey(NegativeWord.ToLower().Trim()))
            {
                MemoryInformation NegativeInformaion = MemoryDictionary[NegativeWord.ToLower().Trim()];

                // construct an index list
                List<int> listIndex = new List<int>();

                // Takes a set difference by nested search: an index of NegativeWord is kept only
                // when the positive list does not hold it. Example: negative indexes 2, 5 and 9
                // with positive index 5 leave 2 and 9.
                for (int i = 0; i < NegativeInformaion.IndexList.Count; i++)
                {
                    bool found = true;

                    for (int j = 0; j < PositiveMemoryInformatin.IndexList.Count; j++)
                    {

                        if (PositiveMemoryInformatin.IndexList[j] == NegativeInformaion.IndexList[i])
                        {
                            found = false;
                            j = PositiveMemoryInformatin.IndexList.Count;
                        }
                    }

                    if (found)
                    {
                        listIndex.Add(NegativeInformaion.IndexList[i]);
                    }

                }

                // Keys here use the default case-sensitive comparer and are not lowercased.
                // NegativeCount keeps first-seen order for building the entries.
                Dictionary<string, int> NegativeCountDicationary = new Dictionary<string, int>();
                StringCollection NegativeCount = new StringCollection();
                for (int i = 0; i < listIndex.Count; i++)
                {
                    List<WordEntry> wordList = GetWordListList(!NegativeWordIsEnglish, listIndex[i], BinaryPattern);

                    for (int j = 0; j < wordList.Count; j++)
                    {
                        string word = wordList[j].word;
                        if (NegativeCountDicationary.ContainsKey(word))
                        {
                            NegativeCountDicationary[word] = NegativeCountDicationary[word] + 1;
                        }
                        else
                        {
                            NegativeCountDicationary.Add(word, 1);
                            NegativeCount.Add(word);
                        }

                    }
                }

                List<WordEntry> list = new List<WordEntry>();
                for (int i = 0; i < NegativeCount.Count; i++)
                {
                    WordEntry w = new WordEntry();
                    w.word = NegativeCount[i];
                    w.SortByCountFirst = true;
                    w.count = NegativeCountDicationary[NegativeCount[i]];
                    list.Add(w);
                }

                list.Sort();

                return list;
            }
            else
            {
                return new List<WordEntry>();
            }
        }

        /// <summary>
        /// Rebuilds the derived data from MemoryList from scratch. All three collections are
        /// replaced, not updated, so this must run after Open, ImportFromTMX or any other change to
        /// MemoryList before the dictionary lookups are used. Each unit's words are found with the
        /// binary patterns "1" and "11".
        /// </summary>
        public void BuildMemoryDictionary()
        {
            KWordListList = new List<Dictionary<string, List<WordEntry>>>();
            EWordListList = new List<Dictionary<string, List<WordEntry>>>();

            // English and Korean words go into one Ordinal dictionary. A word found in both
            // languages ends up in a single entry whose English flag is whatever its first
            // occurrence set.
            MemoryDictionary = new Dictionary<string, MemoryInformation>(StringComparer.Ordinal);
            StringCollection BinaryPatterns = new StringCollection();
            BinaryPatterns.Add("1");
            BinaryPatterns.Add("11");

            // Add all English word entries and get a diciotnary 
            // mapping the index of the memory list.
            StringCollection WordList = new StringCollection();
            for (int i = 0; i < MemoryList.Count; i++)
            {
                string word = "";
                // The English entries become keys. KWordDictionary holds the same unit's Korean
                // instances per pattern, and each entry's ExtraInfo selects the Korean list for
                // its own pattern.
                List<WordEntry> list = GetCombinedWordLists(true, MemoryList[i].English, BinaryPatterns);
                Dictionary<string, List<WordEntry>> KWordDictionary = GetCombinedWordLists2(true, MemoryList[i].Korean, BinaryPatterns);
                // One dictionary is added per unit before any lookups, so KWordListList[i] lines
                // up with MemoryList[i].
                KWordListList.Add(KWordDictionary);

                for (int j = 0; j < list.Count; j++)
                {
                    word = list[j].word.ToLower().Trim();
                    if (MemoryDictionary.ContainsKey(word))
                    {
                        // An existing word records another unit index, together with its entry and
                        // the matching list from the other side. The same word found in several
                        // units, or by several patterns, adds one call for each.
                        MemoryDictionary[word].AddIndex(i, list[j].Clone(), KWordDictionary[list[j].ExtraInfo]);
                    }
                    else
                    {
                        // WordList records each new key once, so SetWordList below runs exactly
                        // once for each dictionary entry.
                        WordList.Add(word);
                        MemoryInformation inform = new MemoryInformation();
                        inform.English = true;
                        inform.AddIndex(i, list[j].Clone(), KWordDictionary[list[j].ExtraInfo]);
                        MemoryDictionary.Add(word, inform);
                    }
                }


                // Second pass over the same unit with the sides swapped: Korean words become keys
                // and point at the unit's English lists.
                list = GetCombinedWordLists(false, MemoryList[i].Korean, BinaryPatterns);
                Dictionary<string, List<WordEntry>> EWordDictionary = GetCombinedWordLists2(true, MemoryList[i].English, BinaryPatterns);
                EWordListList.Add(EWordDictionary);

                for (int j = 0; j < list.Count; j++)
                {
                    word = list[j].word.ToLower().Trim();
                    if (MemoryDictionary.ContainsKey(word))
                    {
                        MemoryDictionary[word].AddIndex(i, list[j].Clone(), EWordDictionary[list[j].ExtraInfo]);
                    }
                    else
                    {
                        WordList.Add(word);
                        MemoryInformation inform = new MemoryInformation();
                        inform.English = false;
                        inform.AddIndex(i, list[j].Clone(), EWordDictionary[list[j].ExtraInfo]);
                        MemoryDictionary.Add(word, inform);
                    }
                }
            }



            // SetWordList runs only after every unit has been processed, so each entry's call
            // comes after all the AddIndex calls made for it.
            for (int i = 0; i < WordList.Count; i++)
            {
                MemoryDictionary[WordList[i].ToLower().Trim()].SetWordList();
            }

        }

        /// <summary>
        /// Finds unique words in the cleaned text of one side that end in ending, and returns the
        /// part before it with the word's count. Example: "walking" with ending "ing" gives idx 4 =
        /// 7 - 3, so "walk" is added. A word equal to ending gives an empty entry. The list keeps
        /// the order of GetUniqueWordEntries and is not sorted again.
        /// </summary>
        public List<WordEntry> CollectAllWordsEndingIn(string ending, bool English)
        {
            // For curiosity, gathers all the words which end with a specific word

            List<WordEntry> list = new List<WordEntry>();
            ending = ending.ToLower().Trim();

            // Get all text
            string data = GetText(English);
            List<WordEntry> wordList = GetUniqueWordEntries(data);

            for (int i = 0; i < wordList.Count; i++)
            {
                string word = wordList[i].word.ToLower().Trim();
                int idx = word.LastIndexOf(ending);
                // idx == word.Length - ending.Length holds only when the last occurrence sits at
                // the very end. idx > -1 rejects words that lack ending: for "ab" with ending
                // "abc", idx is -1 and so is 2 - 3, so without this test the word would pass.
                if ((idx == word.Length - ending.Length) && idx > -1)
                {
                    string w = word.Substring(0, idx);
                    WordEntry entry = new WordEntry();
                    entry.word = w.Trim();
                    entry.count = wordList[i].count;
                    list.Add(entry);
                }
            }

            return list;
        }
        #endregion Handlers/Events
    }
}
