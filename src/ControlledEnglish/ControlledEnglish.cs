/*
 * Builds aligned English and Korean text pairs from a SQL Server database and uses them to fill in
 * untranslated segments of a SegmentGroup file. GetLanguageIdMatches pairs the language rows of
 * each document. ExtractDataBaseTranslations then loads each pair's paragraph XML, aligns the
 * paragraphs by PIndex and saves the pairs as a SegmentGroup file. The two
 * ExtractTranslationsByPieces methods read such a file back as a lookup keyed by CleanKey, cut
 * each untranslated target segment into pieces with CutText, CutText2 and GetSentences, and write
 * the assembled translations back to the target file. Every database call goes through
 * DataBaseCommunicator, which reads DataBaseConnectionInformation.ConnStr again on each call.
 */
namespace ControlledEnglish
{
    using System;
    using System.Windows.Forms;

    using System.Data;
    using System.Collections.Generic;
    using System.Text;
    using System.Collections.Specialized;

    using DataBaseBuster;
    public class DatabaseExtractor
    {
        public DatabaseExtractor()
        {

            // m_group gets an empty SegmentGroup here. The extraction methods below build their
            // own SegmentGroup objects instead.
            m_group = new SegmentGroup();

       
        }

        public List<DataBaseLanguageRecordMatch> GetLanguageIdMatches()
        {
            string SQL = "Select [Id],[Id_LanguageName],[Id_Document],[IsOriginal],[LangCountry] from [dbo].[Languages]";

            DataBaseBuster.DataBaseCommunicator dbc = new DataBaseCommunicator();
            // The whole Languages table is read in one query. Grouping by document happens in
            // memory below.
            System.Data.DataSet ds = dbc.GetDataSet(SQL);

           

            // Every row of every returned table is flattened into one list, so rows from all
            // tables take part in the grouping.
            List<DataBaseLanguageRecord> allRecords = new List<DataBaseLanguageRecord>();

            foreach (System.Data.DataTable dt in ds.Tables)
            {
                foreach (System.Data.DataRow dr in dt.Rows)
                {
                    DataBaseLanguageRecord r = new DataBaseLanguageRecord();
                    r.LoadFromDataRow(dr);
                    allRecords.Add(r);

                }
            }


            List<DataBaseLanguageRecordMatch> matches =new List<DataBaseLanguageRecordMatch>();
            // dict holds one match per document Id. keys records, in the order their second row
            // was seen, the documents that have at least two rows; only those are returned.
            Dictionary<string, DataBaseLanguageRecordMatch> dict=new Dictionary<string, DataBaseLanguageRecordMatch>();
            StringCollection keys = new StringCollection();

            int i;
            for (i=0;i<allRecords.Count;i++)
            {
                // A document key goes into the result list only when a second row for it turns up.
                // A document with a single language row is never returned.
                string key = allRecords[i].Id_Document.ToString();
                if (dict.ContainsKey(key))
                {
                    // A row whose LangCountry is neither 1033 nor 1042 still counts toward the
                    // second-row test. The match then keeps its default record, whose Id is -1. A
                    // later row for the same slot overwrites an earlier one.
                    if (allRecords[i].LangCountry == 1033)
                    {
                        dict[key].EnglishRecord = allRecords[i];
                    }
                    else if (allRecords[i].LangCountry == 1042)
                    {
                        dict[key].KoreanRecord = allRecords[i];

                    }
                    // keys is checked before adding, so a document with three or more rows appears
                    // only once in the result.
                    if (!keys.Contains(key))
                    {
                        keys.Add(key);
                    }
                }
                else
                {
                    DataBaseLanguageRecordMatch m = new DataBaseLanguageRecordMatch();
                    if (allRecords[i].LangCountry == 1033)
                    {
                        m.EnglishRecord=allRecords[i];
                    }
                    else if (allRecords[i].LangCountry == 1042)
                    {
                        m.KoreanRecord = allRecords[i];

                    }

                    dict.Add(key, m);

                }


            }

            // The result is read through keys, not dict, so it keeps the order in which each
            // document's second row appeared.
            for (i=0;i<keys.Count;i++)
            {
                matches.Add(dict[keys[i]]);
            }

            return matches;
        }

        /// <summary>
        /// Fills a SegmentGroup with paragraph pairs from every matched document and saves it to
        /// filename. For each match it loads the paragraphs of the English language row and of the
        /// Korean language row, then pairs them by PIndex. Each English paragraph whose PIndex also
        /// appears among the Korean paragraphs becomes one segment.
        /// </summary>
        public void ExtractDataBaseTranslations(string filename)
        {
            SegmentGroup sg =new SegmentGroup();

            List<DataBaseLanguageRecordMatch> matches = this.GetLanguageIdMatches();

            for (int y = 0; y < matches.Count; y++)
            {
                DataBaseLanguageRecordMatch match = matches[y];

                // Both queries have the same text and differ only in the @Id_Language value. If a
                // match lacks one of the two records, that record's default Id of -1 is what gets
                // bound.
                string SQLEnglish = "select [XmlData] from [dbo].[Paragraphs] where XmlData IS NOT NULL and  [Id_Language]=@Id_Language";
                string SQLKorean = "select [XmlData] from [dbo].[Paragraphs] where XmlData IS NOT NULL  and [Id_Language]=@Id_Language";

                DataBaseBuster.DataBaseCommunicator dbc = new DataBaseCommunicator();
                System.Data.DataSet ds = dbc.GetDataSet(SQLEnglish, "@Id_Language", match.EnglishRecord.Id);


                List<DataBaseBuster.Atom> EnglishParagraphs = new List<Atom>();

                foreach (System.Data.DataTable dt in ds.Tables)
                {
                    foreach (System.Data.DataRow dr in dt.Rows)
                    {
                        // The query excludes NULL XmlData, so this cast gets a string for every
                        // returned row.
                        string data = (string)dr["XmlData"];
                        DataBaseBuster.Atom a = new Atom();
                        a.Load(data);
                        EnglishParagraphs.Add(a);
                    }
                }


                ds = dbc.GetDataSet(SQLKorean, "@Id_Language", match.KoreanRecord.Id);

                List<DataBaseBuster.Atom> KoreanParagraphs = new List<Atom>();

                foreach (System.Data.DataTable dt in ds.Tables)
                {
                    foreach (System.Data.DataRow dr in dt.Rows)
                    {
                        string data = (string)dr["XmlData"];
                        DataBaseBuster.Atom a = new Atom();
                        a.Load(data);
                        KoreanParagraphs.Add(a);
                    }
                }

                // If two Korean paragraphs share a PIndex, only the first one read is kept. For
                // example, Korean atoms with PIndex 5, 5 and 7 give a dictionary of 5 and 7,
                // holding the first atom with PIndex 5.
                Dictionary<int, Atom> KoreanDictionary = new Dictionary<int, Atom>();

                int i;
                for (i=0;i<KoreanParagraphs.Count;i++)
                {

                    int PIndex=KoreanParagraphs[i].PIndex;

                    if (KoreanDictionary.ContainsKey(PIndex) == false)
                    {
                        KoreanDictionary.Add(PIndex, KoreanParagraphs[i]);
                    }



                }


                // English paragraphs are not de-duplicated. Two English atoms with the same PIndex
                // both pair with the same Korean text and give two segments.
                for (i = 0; i < EnglishParagraphs.Count; i++)
                {

                    int PIndex = EnglishParagraphs[i].PIndex;

                    if (KoreanDictionary.ContainsKey(PIndex))
                    {
                        Segment sEnglish= new Segment();
                        sEnglish.Translation = KoreanDictionary[PIndex].Text;
                        sEnglish.SourceEnglish = EnglishParagraphs[i].Text;
                        // ControlledEnglish starts as an exact copy of the source text.
                        sEnglish.ControlledEnglish = sEnglish.SourceEnglish;
                        // Pairs whose Korean text is blank or whitespace are dropped, so every
                        // saved segment has a non-blank Translation. The lookup in
                        // ExtractTranslationsByPieces checks for this again.
                        if (sEnglish.Translation.Trim().Length > 0)
                        {
                            sg.Data.SegmentList.Add(sEnglish);
                        }
                 

                    }



                }


          



            }

            // All documents go into one file, in match order and then English paragraph order.
            sg.Save(filename);

        }

        /// <summary>
        /// Splits text into trimmed, non-blank pieces: one per sentence that GetSentences finds,
        /// and also at every colon. A tab is appended after each occurrence of each sentence and
        /// after each colon, and the text is split on tabs. For example, "Open the file. Save it:
        /// now" gives the sentence "Open the file.", then the text becomes "Open the file.\t Save
        /// it:\t now", and the pieces are "Open the file.", "Save it:" and "now".
        /// </summary>
        public StringCollection CutText(string mText)
        {
            StringCollection sc = new StringCollection();
            try
            {

                StringCollection sc2 = this.GetSentences(mText);


                int i;
                for (i = 0; i < sc2.Count; i++)
                {

                    // Replace marks every occurrence, not just the first one. A repeated sentence,
                    // or one found inside another, can gain extra tabs; the empty pieces these
                    // create are dropped below.
                    mText = mText.Replace(sc2[i], sc2[i] + "\t");
                }


                mText = mText.Replace(":", ":\t");

                // Any tab already in the input also acts as a split point.
                string[] pieces = mText.Split("\t".ToCharArray());

                for (int x = 0; x < pieces.Length; x++)
                {
                    string t = pieces[x].Trim();
                    if (t.Length > 0)
                    {
                        sc.Add(pieces[x].Trim());
                    }
                }




            }
            catch (Exception ex)
            {
                // An exception is reported in a modal message box and not rethrown. The caller
                // then gets whatever pieces were collected before the failure.
                MessageBox.Show(ex.ToString());

            }

            return sc;
        }
        /// <summary>
        /// Splits text after every hyphen into trimmed, non-blank pieces. The only other separator
        /// is the whole input itself, so it only adds a tab at the end, which produces no extra
        /// piece. For example, "one-step setup" becomes "one-\tstep setup\t" and splits into "one-"
        /// and "step setup". Text without a hyphen comes back as a single piece, which the callers
        /// take as "no split".
        /// </summary>
        public StringCollection CutText2(string mText)
        {
            StringCollection sc = new StringCollection();
            try
            {
                StringCollection seperators = new StringCollection();
                seperators.Add(mText);

                int i;
                for (i = 0; i < seperators.Count; i++)
                {
                    mText = mText.Replace(seperators[i], seperators[i] + "\t");
                }


                mText = mText.Replace("-", "-\t");

                string[] pieces = mText.Split("\t".ToCharArray());

                for (int x = 0; x < pieces.Length; x++)
                {
                    string t = pieces[x].Trim();
                    if (t.Length > 0)
                    {
                        sc.Add(pieces[x].Trim());
                    }
                }




            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());

            }

            return sc;
        }

        /// <summary>
        /// Returns the sentence-like runs that end in a period followed by whitespace or the end of
        /// the text, each trimmed. A match starts at a word boundary and extends lazily to the
        /// first such period. So "Click OK. Then exit. Done" gives "Click OK." and "Then exit.",
        /// and the trailing "Done" is not returned. Text with no period gives an empty collection.
        /// </summary>
        public StringCollection GetSentences(string mText)
        {


            StringCollection sc = new StringCollection();

            string r = mText;


            string mPattern=@"\b(?<sentence>.*?\.(?:\s|$))";


      
            

            System.Text.RegularExpressions.MatchCollection mc = System.Text.RegularExpressions.Regex.Matches(r, mPattern);
            for (int x = 0; x < mc.Count; x++)
            {
                sc.Add(mc[x].Value.Trim());
            }
            return sc;

        }

        /// <summary>
        /// Builds the lookup key: it keeps only letters and digits and lowercases the result. For
        /// example, "Save it: now" becomes "saveitnow". Texts that differ only in spacing,
        /// punctuation or case therefore share a key. Text with no letters or digits becomes an
        /// empty string, which is still a usable key.
        /// </summary>
        public string CleanKey(string oldKey)
        {
            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < oldKey.Length; i++)
            {

                if (Char.IsLetterOrDigit(oldKey[i]))
                {
                    sb.Append(oldKey[i]);
                }


            }

            return sb.ToString().ToLower().Trim();

        }
        /// <summary>
        /// Fills untranslated segments of FileToBeTranslatedFilename from the pairs in
        /// DataBaseTranslationsFilename, working sentence by sentence, and overwrites the target
        /// file with the result. A segment is attempted only when its Translation is blank, its
        /// Status is below 2 and its FirstMatchIndex is negative. A segment is changed only when at
        /// least one piece matched.
        /// </summary>
        public void ExtractTranslationsByPieces(string DataBaseTranslationsFilename, string FileToBeTranslatedFilename)
        {
            SegmentGroup translations = new SegmentGroup();
            translations.Open(DataBaseTranslationsFilename);


            SegmentGroup stbt = new SegmentGroup();
            stbt.Open(FileToBeTranslatedFilename);


            // Maps CleanKey of each source text to the first segment with that key whose
            // Translation is not blank. Later duplicates are ignored.
            Dictionary<string, Segment> dictTranslations = new Dictionary<string, Segment>();

            int i;
            for (i = 0; i < translations.Data.SegmentList.Count; i++)
            {
                string key = translations.Data.SegmentList[i].SourceEnglish.Trim().ToLower();
                if (key.Length > 0)
                {

                    key = CleanKey(key);

                    if ((translations.Data.SegmentList[i].Translation.Trim().Length > 0) && 
                        (dictTranslations.ContainsKey(key) == false))
                    {
                        dictTranslations.Add(key, translations.Data.SegmentList[i]);
                    }
                }

            }


            for (i = 0; i < stbt.Data.SegmentList.Count; i++)
            {
                if (stbt.Data.SegmentList[i].Translation.Trim().Length == 0)
                {
                    if (stbt.Data.SegmentList[i].Status < 2)
                    {
                        if (stbt.Data.SegmentList[i].FirstMatchIndex < 0)
                        {
                            StringCollection sc = new StringCollection();
                          
                            string workString = "";

                            workString=stbt.Data.SegmentList[i].SourceEnglish.Trim();
                            // Pieces come from CutText, which cuts at sentence ends and colons.
                            sc = this.CutText(workString);


                            bool gotAnyMatches = false;
                            StringBuilder sb = new StringBuilder();
                            for (int y = 0; y < sc.Count; y++)
                            {
                                string key = sc[y].Trim().ToLower();

                                key = CleanKey(key);

                                bool appended = false;

                                // An exact match adds only the stored translation. The space after
                                // it comes from the appended check below.
                                if (dictTranslations.ContainsKey(key))
                                {
                                    gotAnyMatches = true;
                                    sb.Append(dictTranslations[key].Translation.Trim());
                                }
                                else
                                {
                                    // If the whole piece has no match, it is cut again at hyphens.
                                    // Each hyphen part is looked up on its own, and parts with no
                                    // match are kept as English text. For example, "Auto-scan
                                    // ends." splits into "Auto-" and "scan ends."; a stored "scan
                                    // ends." is translated and "Auto-" stays as is.
                                    StringCollection sc2 = this.CutText2(sc[y]);

                                    bool shouldAttemptACut2 = false;
                                    if (sc2.Count > 1)
                                    {
                                        shouldAttemptACut2 = true;
                                    }
                                    if (shouldAttemptACut2)
                                    {
                                        for (int z = 0; z < sc2.Count; z++)
                                        {

                                            string key2 = sc2[z].Trim().ToLower();

                                            key2 = CleanKey(key2);

                                            if (dictTranslations.ContainsKey(key2))
                                            {
                                                gotAnyMatches = true;
                                                sb.Append(dictTranslations[key2].Translation.Trim());
                                                sb.Append(" ");
                                                appended = true;
                                            }
                                            else
                                            {


                                                sb.Append(sc2[z].Trim());
                                                sb.Append(" ");
                                                appended = true;

                                            }

                                        }
                                    }
                                    else
                                    {
                                        // A piece that neither matched nor split is copied
                                        // unchanged, so the result can mix translated and
                                        // untranslated text.
                                        sb.Append(sc[y].Trim());
                                    }


                                }
                                // appended is set only in the hyphen branch, which already adds
                                // its own spaces. Every other outcome gets one separating space
                                // here.
                                if (appended == false)
                                {
                                    sb.Append(" ");
                                }

                            }

                            // For example, with pieces "Open the file." (stored) and "Save it:"
                            // (not stored, no hyphen), sb is "T " plus "Save it: ", which is saved
                            // as "T Save it:", where T is the stored translation. Status 2 then
                            // keeps later runs from touching the segment.
                            if (gotAnyMatches)
                            {

                                stbt.Data.SegmentList[i].Translation = sb.ToString().Trim();
                                stbt.Data.SegmentList[i].Status = 2;
                            }
                        }
                    }
                }
            }

            // The target file is saved even when no segment changed.
            stbt.Save(FileToBeTranslatedFilename);
            
        }
        /// <summary>
        /// Works like ExtractTranslationsByPieces but does not cut at sentences or colons. The
        /// whole trimmed source text is the single first-level piece, so a match needs the complete
        /// text, or else one of its hyphen-separated parts.
        /// </summary>
        public void ExtractTranslationsByPieces2(string DataBaseTranslationsFilename, string FileToBeTranslatedFilename)
        {
            SegmentGroup translations = new SegmentGroup();
            translations.Open(DataBaseTranslationsFilename);


            SegmentGroup stbt = new SegmentGroup();
            stbt.Open(FileToBeTranslatedFilename);


            Dictionary<string, Segment> dictTranslations = new Dictionary<string, Segment>();

            int i;
            for (i = 0; i < translations.Data.SegmentList.Count; i++)
            {
                string key = translations.Data.SegmentList[i].SourceEnglish.Trim().ToLower();
                if (key.Length > 0)
                {

                    key = CleanKey(key);

                    if ((translations.Data.SegmentList[i].Translation.Trim().Length > 0) &&
                        (dictTranslations.ContainsKey(key) == false))
                    {
                        dictTranslations.Add(key, translations.Data.SegmentList[i]);
                    }
                }

            }


            for (i = 0; i < stbt.Data.SegmentList.Count; i++)
            {
                if (stbt.Data.SegmentList[i].Translation.Trim().Length == 0)
                {
                    if (stbt.Data.SegmentList[i].Status < 2)
                    {
                        if (stbt.Data.SegmentList[i].FirstMatchIndex < 0)
                        {
                            StringCollection sc = new StringCollection();

                            string workString = "";

                            workString = stbt.Data.SegmentList[i].SourceEnglish.Trim();
                            // sc always holds exactly one entry here, so the loop below runs once
                            // per segment.
                            sc.Add(workString);


                            bool gotAnyMatches = false;
                            StringBuilder sb = new StringBuilder();
                            for (int y = 0; y < sc.Count; y++)
                            {
                                string key = sc[y].Trim().ToLower();

                                key = CleanKey(key);

                                bool appended = false;

                                if (dictTranslations.ContainsKey(key))
                                {
                                    gotAnyMatches = true;
                                    sb.Append(dictTranslations[key].Translation.Trim());
                                }
                                else
                                {
                                    // A full-text miss falls back to cutting the whole source at
                                    // hyphens. Without a hyphen the text is copied unchanged and
                                    // the segment stays untranslated unless something else
                                    // matched.
                                    StringCollection sc2 = this.CutText2(sc[y]);

                                    bool shouldAttemptACut2 = false;
                                    if (sc2.Count > 1)
                                    {
                                        shouldAttemptACut2 = true;
                                    }
                                    if (shouldAttemptACut2)
                                    {
                                        for (int z = 0; z < sc2.Count; z++)
                                        {

                                            string key2 = sc2[z].Trim().ToLower();

                                            key2 = CleanKey(key2);

                                            if (dictTranslations.ContainsKey(key2))
                                            {
                                                gotAnyMatches = true;
                                                sb.Append(dictTranslations[key2].Translation.Trim());
                                                sb.Append(" ");
                                                appended = true;
                                            }
                                            else
                                            {


                                                sb.Append(sc2[z].Trim());
                                                sb.Append(" ");
                                                appended = true;

                                            }

                                        }
                                    }
                                    else
                                    {
                                        sb.Append(sc[y].Trim());
                                    }


                                }
                                if (appended == false)
                                {
                                    sb.Append(" ");
                                }

                            }

                            if (gotAnyMatches)
                            {

                                stbt.Data.SegmentList[i].Translation = sb.ToString().Trim();
                                stbt.Data.SegmentList[i].Status = 2;
                            }
                        }
                    }
                }
            }

            // Overwrites the target file just as ExtractTranslationsByPieces does.
            stbt.Save(FileToBeTranslatedFilename);

        }
        public SegmentGroup m_group;
    }
    /// <summary>
    /// Holds one row of the Languages table. Every field starts at -1, so a record that was never
    /// loaded can be told apart by its Id.
    /// </summary>
    public class DataBaseLanguageRecord
    {
        public int Id;
        public int Id_LanguageName;
        public int IsOriginal;
        public int Id_Document;
        public int LangCountry;

        public DataBaseLanguageRecord()
        {
            Id = -1;
            Id_LanguageName = -1;
            IsOriginal = -1;
            Id_Document = -1;
            LangCountry = -1;


        }

        /// <summary>
        /// Each column is cast straight to int. A NULL or non-int value throws
        /// InvalidCastException, so one bad row stops GetLanguageIdMatches.
        /// </summary>
        public void LoadFromDataRow(System.Data.DataRow dr)
        {
            Id = (int)dr["Id"];
            Id_LanguageName = (int)dr["Id_LanguageName"];
            IsOriginal = (int)dr["IsOriginal"];
            Id_Document = (int)dr["Id_Document"];
            LangCountry = (int)dr["LangCountry"];
            
            
        }
    }

    /// <summary>
    /// Pairs the English and Korean language rows of one document. Both slots start as default
    /// records with Id -1, never null, so callers can read .Id even when a language is missing.
    /// </summary>
    public class DataBaseLanguageRecordMatch
    {
        public DataBaseLanguageRecord EnglishRecord;
        public DataBaseLanguageRecord KoreanRecord;


        public DataBaseLanguageRecordMatch()
        {
            EnglishRecord = new DataBaseLanguageRecord();
            KoreanRecord = new DataBaseLanguageRecord();
        }

    }
}

namespace DataBaseBuster
{
    using System;
    using ControlledEnglish;

    /// <summary>
    /// Runs SQL against the database described by DataBaseConnectionInformation. Each call creates
    /// its own adapter or connection.
    /// </summary>
    public class DataBaseCommunicator
    {

        public System.Data.DataSet GetDataSet(string SQL)
        {

            DataBaseConnectionInformation dbi = new DataBaseConnectionInformation();
            string ConnectionString = dbi.ConnStr;


            System.Data.SqlClient.SqlDataAdapter da = new System.Data.SqlClient.SqlDataAdapter(SQL, ConnectionString);
            System.Data.DataSet ds = new System.Data.DataSet();
            // SqlDataAdapter.Fill opens the connection itself when it is closed and closes it
            // again afterwards, so no explicit open or close is needed here.
            da.Fill(ds);

            return ds;

        }

        public System.Data.DataSet GetDataSet(string SQL, string parameterName, object parameterValue)
        {

            DataBaseConnectionInformation dbi = new DataBaseConnectionInformation();
            string ConnectionString = dbi.ConnStr;


            System.Data.SqlClient.SqlDataAdapter da = new System.Data.SqlClient.SqlDataAdapter(SQL, ConnectionString);
            // AddWithValue takes the SQL type from the runtime type of parameterValue. An int Id
            // is sent as an int parameter.
            da.SelectCommand.Parameters.AddWithValue(parameterName, parameterValue);
            System.Data.DataSet ds = new System.Data.DataSet();
            da.Fill(ds);

            return ds;

        }

        /// <summary>
        /// The connection is closed even if ExecuteNonQuery throws.
        /// </summary>
        public void Execute(string SQL)
        {

            DataBaseConnectionInformation dbi = new DataBaseConnectionInformation();
            string ConnectionString = dbi.ConnStr;

            System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection(ConnectionString);
            System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand(SQL, conn);
            try
            {
                cmd.Connection.Open();

                cmd.ExecuteNonQuery();
            }
            finally
            {
                conn.Close();
            }

        }

        /// <summary>
        /// Reads all Paragraphs rows for one fixed PIndex, pairs a row of one language with a row
        /// of the other by PIndex, and writes binary data built from fixed Korean text into one
        /// fixed Paragraphs row. Message boxes along the way show XML and PIndex values and block
        /// until dismissed. It returns "done x" followed by the last update statement and
        /// "completed" when an update ran, or just "done x" when none did.
        /// </summary>
        public string Test11()
        {
            string q = "SELECT [Id]\r\n      ,[IDV]\r\n      ,[PIndex]\r\n      ,[TransFlags]\r\n      ,[LockState]\r\n      ,[BinData]\r\n      ,[Id_Language]\r\n      ,[Id_CheckList]\r\n      ,[Id_CommentHistory]\r\n      ,[Id_ParagraphState]\r\n      ,[TransStateChangerId]\r\n      ,[CheckOutInfo]\r\n      ,[ForeignCheckOutInfo]\r\n      ,[XmlData]\r\n      ,[ProgressWeight]\r\n  FROM [dbo].[Paragraphs]\r\nwhere PIndex=2082 and   XmlData IS NOT NULL";

            System.Data.DataSet ds = this.GetDataSet(q);

            System.Collections.Generic.List<ParagraphRecord> allRecords = new System.Collections.Generic.List<ParagraphRecord>();

            ParagraphRecord pr;
            // Only the first table of the result is read. LoadFromDataRow2 needs the Id,
            // Id_ParagraphState and LockState columns, which this query selects.
            foreach (System.Data.DataRow dr in ds.Tables[0].Rows)
            {
                pr = new ParagraphRecord();
                pr.LoadFromDataRow2(dr);
                allRecords.Add(pr);
            }

            int id1 = 8190;//korean
            int id2 = 8276;

            string ssssss = "";
            System.Collections.Generic.Dictionary<int, ParagraphRecord> mydict = new System.Collections.Generic.Dictionary<int, ParagraphRecord>();
            int i;
            for (i = 0; i < allRecords.Count; i++)
            {
                if (allRecords[i].Id_Language == id1)
                {
                    int whatPIndex = allRecords[i].PIndex;
                    System.Windows.Forms.MessageBox.Show(allRecords[i].XmlData);
                    // Add throws if two rows of this language share a PIndex. Since every row here
                    // has the same PIndex, a second such row stops the method.
                    mydict.Add(whatPIndex, allRecords[i]);
                }
            }




            int x;
            for (x = 0; x < allRecords.Count; x++)
            {
                if (allRecords[x].Id_Language == id2)
                {
                    int whatPIndex = allRecords[x].PIndex;
                    System.Windows.Forms.MessageBox.Show(whatPIndex.ToString());
                    if (mydict.ContainsKey(whatPIndex))
                    {
                        System.Windows.Forms.MessageBox.Show(allRecords[x].XmlData);
                        ParagraphRecord ppp = mydict[whatPIndex];

                        DataBaseBuster.Atom aTarget = new Atom();
                        aTarget.Load(ppp.XmlData);

                        DataBaseBuster.Atom aSource;
                        aSource = new Atom();
                        aSource.Load(allRecords[x].XmlData);


                        string whatText = "이것은 샘플 접촉이 수행될 가장자리로부터 상부 표면에서 들여쓰기를 지정할 수 있게 한다. 이 옵션은 EDGE 가 \"ScanDialogHitType\" 옵션으로부터 선택되었을때만 사용가능하다.";








                        // The new bytes are built from the fixed text plus the BinData of both
                        // matched rows. The target Atom is loaded from XML first, before this
                        // call.
                        byte[] mynewbuffer = aTarget.CreateHackTranslationBinData(whatText, ppp.BinData, allRecords[x].BinData);

                        // The update always targets the same fixed row Id, whichever pair matched,
                        // and also sets Id_ParagraphState to 2.
                        q = "update [dbo].[Paragraphs] set [BinData]=@temp , [Id_ParagraphState]=2 where Id=33364837";

                        // ssssss is replaced by the statement text on each pass, so the return
                        // value reflects only the last update.
                        ssssss = q;

                        ControlledEnglish.DataBaseConnectionInformation dbi = new ControlledEnglish.DataBaseConnectionInformation();
                        string ConnectionString = dbi.ConnStr;


                        System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection(ConnectionString);
                        System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand(q, conn);

                        // The buffer is bound as an Image parameter sized to its exact length, so
                        // the bytes go to BinData without being turned into text.
                        cmd.Parameters.Add("@temp", System.Data.SqlDbType.Image, mynewbuffer.Length).Value = mynewbuffer;

                        try
                        {
                            cmd.Connection.Open();
                            cmd.ExecuteNonQuery();
                        }
                        finally
                        {
                            conn.Close();
                        }


                        ssssss += "completed";
                    }
                }

              

            }
            return "done x" + ssssss;
        }


    }

    /// <summary>
    /// Holds one row of the Paragraphs table. Defaults are -1, an empty byte array and empty
    /// strings, so unloaded fields are never null.
    /// </summary>
    public class ParagraphRecord
    {
        public int Id;
        public int Id_CommentHistory;
        public int Id_ParagraphState;
        public int LockState;
        public byte[] BinData;
        public string BinDataHex;
        public string XmlData;

        public int Id_Language;
        public int PIndex;

        public ParagraphRecord()
        {
            Id = -1;
            Id_CommentHistory = -1;

            Id_ParagraphState = -1;
            LockState = -1;


            BinData = new byte[0];
            BinDataHex = "";
            XmlData = "";

            Id_Language = -1;
            PIndex = -1;
        }

        /// <summary>
        /// Loads only PIndex, XmlData, Id_Language and BinData, and leaves the other fields at
        /// their defaults. NULL in any of these columns throws on the cast.
        /// </summary>
        public void LoadFromDataRow(System.Data.DataRow dr)
        {
            PIndex = (int)dr["PIndex"];
            XmlData = (string)dr["XmlData"];
            Id_Language = (int)dr["Id_Language"];
            BinData = (byte[])dr["BinData"];

            // BitConverter writes bytes as dash-separated pairs. Removing the dashes leaves plain
            // hex, so {0x0A, 0xFF} gives "0AFF".
            BinDataHex = BitConverter.ToString(BinData);
            BinDataHex = BinDataHex.Replace("-", "");
        }

        /// <summary>
        /// Loads the full set of fields that Test11 uses. Only Id_CommentHistory tolerates NULL: it
        /// is read inside a try block, and any failure, including a missing column, leaves it at
        /// -1.
        /// </summary>
        public void LoadFromDataRow2(System.Data.DataRow dr)
        {
            try
            {

                if (dr["Id_CommentHistory"] != System.DBNull.Value)
                {
                    this.Id_CommentHistory = (int)dr["Id_CommentHistory"];
                }
            }
            catch (Exception)
            {
            }

            // These casts are not guarded, so NULL in any of these columns throws
            // InvalidCastException.
            this.Id = (int)dr["Id"];                  
            this.Id_ParagraphState=(int)dr["Id_ParagraphState"];
            this.LockState = (int)dr["LockState"];
            this.PIndex = (int)dr["PIndex"];
            this.XmlData =   (string)dr["XmlData"] ;
            this.Id_Language =(int) dr["Id_Language"] ;
            this.BinData =  (byte[] )dr["BinData"];
            this.BinDataHex = BitConverter.ToString(this.BinData);
            this.BinDataHex=this.BinDataHex.Replace("-", "");
        }


    }



}
