/*
 * Loads paragraphs from the SQL Server Paragraphs table into an in-memory list of Segment objects,
 * then matches, navigates, searches and counts words over that list. The Fill methods query
 * source-language rows, and target-language rows where needed. They take each row's text from its
 * XmlData through DataBaseBuster.Atom, cut it with CutText or CutTextForReal, and append one
 * Segment per non-empty piece, linking repeated texts to their first occurrence through
 * FirstMatchIndex. SegmentList is shared by every other method, and three independent cursors,
 * CurrentIndex, ControlledIndex and TagIndex, are moved by the GoTo methods. CheckDifferences and
 * UpdateFile instead work on two saved SegmentGroup files matched by segment ID, so a Fill call or
 * an assignment to SegmentList must come before the list-based lookups.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Windows;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Collections.Specialized;
using System.Text.RegularExpressions;
using System.Text;
using DataBaseBuster;
using TranslationHelper;
using WordListCreator2.Classes;
namespace ControlledEnglish
{
    /// <summary>
    /// Owns one working list of segments plus three cursors into it; all lookups return references
    /// into SegmentList, so changes made through a returned Segment are visible in the list.
    /// </summary>
    public class TranslationData
    {
  
        /// <summary>
        /// Cursor moved only by the NoDuplicate navigation methods; -1 means no segment chosen yet.
        /// </summary>
        public int ControlledIndex;
        /// <summary>
        /// Cursor moved by GoToNextSegment, GoToPreviousSegment and the All variants; -1 means no
        /// segment chosen yet.
        /// </summary>
        public int CurrentIndex;
        /// <summary>
        /// Cursor moved by the XML navigation methods and used as the search start in
        /// GetAllMatchingPIndexes; -1 means no segment chosen yet.
        /// </summary>
        public int TagIndex;
        /// <summary>
        /// Segments refer to each other by position in this list (FirstMatchIndex,
        /// IndexOfFirstXmlDataMatch), so removing or reordering entries leaves those stored indexes
        /// pointing at the wrong segments.
        /// </summary>
        public List<Segment> SegmentList;
        /// <summary>
        /// Filled once by the constructor; GetDataSet builds its own DataBaseConnectionInformation
        /// and does not read this field.
        /// </summary>
        public string ConnectionString;
        public TranslationData()
        {
            SegmentList = new List<Segment>();
            // Starting the cursors at -1 makes the first forward move scan from index 0, e.g.
            // GoToNextSegment begins at CurrentIndex + 1 = 0.
            CurrentIndex = -1 ;
            ControlledIndex = -1;
            TagIndex = -1;
            DataBaseConnectionInformation d = new DataBaseConnectionInformation();
            ConnectionString = d.ConnStr;
        }
        /// <summary>
        /// Returns the Text of a DataBaseBuster.Atom loaded from the given XmlData; the Fill
        /// methods call this once per source row before cutting the text into segments.
        /// </summary>
        public string ParseSourceTextFromXmlData(string xmlData)
        {
            bool USEDATABUSTER = true;
            if (USEDATABUSTER)
            {
                DataBaseBuster.Atom xmlatom = new DataBaseBuster.Atom();
                xmlatom.Load(xmlData);
                return xmlatom.Text;

            }
            if (!USEDATABUSTER)
            {

                string input = xmlData;
                string pattern = @"<text>.*</text>";
                MatchCollection collection = Regex.Matches(input, pattern);
                string returnvalue = "";
                for (int i = 0; i < collection.Count; i++)
                {
                    returnvalue = collection[i].Value.Trim();
                }
                returnvalue = returnvalue.Remove(0, 6);
                returnvalue = returnvalue.Remove(returnvalue.Length - 7);

                // Since the XmlData is Unicode encoded anyway , it is a simple matter of just taking the values between Text tags.
                if (returnvalue.Length == 0)
                {
                    MessageBox.Show(xmlData);
                }
                return returnvalue;
            }
            return "";
        }

        /// <summary>
        /// Appends to SegmentList, without clearing it, one segment per paragraph of the source
        /// language that has Id_ParagraphState 1, skipping any paragraph whose PIndex already has a
        /// target-language row with state above 1. Returns the number of source rows fetched, not
        /// the number of segments added, so the two differ when paragraphs are skipped or yield
        /// empty text.
        /// </summary>
        public int FillLanguageSegmentsFromDatabase( string LanguageIdKorean , string Id_Language)
        {
            // Get all English Data
            string SQL = "SELECT XmlData , Id, PIndex " +
                         "\r\n  FROM [dbo].[Paragraphs]" +
                         "\r\nWhere  Id_Language=@IdLanguage and XmlData IS NOT NULL and Id_ParagraphState=1 order by PIndex ASC";
            // Source rows arrive ordered by PIndex, so segments are appended in document order.
            DataSet d = GetDataSet(SQL, "@IdLanguage", Id_Language);

            // Now get all Paragraphs for the Korean Language that have already been semi or Completelt translated
            SQL = "SELECT XmlData , Id, PIndex " +
                         "\r\n  FROM [dbo].[Paragraphs]" +
                         "\r\nWhere  Id_Language=@IdLanguage and XmlData IS NOT NULL and Id_ParagraphState>1 order by PIndex ASC";
            DataSet dt = GetDataSet(SQL, "@IdLanguage", LanguageIdKorean);
            // Holds the PIndex of every target-language paragraph past state 1; source paragraphs
            // with the same PIndex produce no segments.
            List<int> PIndexextsToIgnor = new List<int>();
            // If reading the target rows fails part way, the exception is swallowed and the list
            // keeps only the PIndex values read so far, so fewer paragraphs are excluded.
            try
            {
                foreach (DataRow row in dt.Tables[0].Rows)
                {
                    int pindex = (int)row["PIndex"];
                    PIndexextsToIgnor.Add(pindex);
                }
            }
            catch(Exception )
            {

            }
            int ParagraphCount = 0;
            int ChosenCount = 0;
            // Maps each lowercased, trimmed segment text to the SegmentList index (held as a
            // string) of its first occurrence in this call; StringDictionary also lowercases keys
            // itself, so lookups ignore case.
            StringDictionary d1 = new StringDictionary();
            foreach (DataRow row in d.Tables[0].Rows)
            {
                ParagraphCount++;
                string xmlData = (string)row["XmlData"];
                if (ParagraphCount< 4)
                {
                    MessageBox.Show(xmlData);
                }
                string sourceText = ParseSourceTextFromXmlData(xmlData);
                if (ParagraphCount < 4)
                {
                    MessageBox.Show(sourceText);
                }
                StringCollection collection = new StringCollection();
                // CutText returns the whole text as a single piece, so each paragraph becomes at
                // most one segment here.
                collection = CutText(sourceText);
                int PIndex = (int)row["PIndex"];
                bool GoAhead = true;
                // Linear search of the excluded PIndex list; setting j to Count ends the loop at
                // the first hit.
                for (int j = 0; j < PIndexextsToIgnor.Count; j++)
                {
                    if (PIndexextsToIgnor[j] == PIndex)
                    {
                        GoAhead = false;
                        j = PIndexextsToIgnor.Count;
                    }
                }
                if (GoAhead)
                {
                    ChosenCount++;
                   
                    // The Id column is read as Int32 and widened to long; this line sits outside
                    // the per-segment try, so an Id of any other type throws out of the whole
                    // method.
                    long Id = Convert.ToInt64(((int)row["Id"]));
                // Numbers only the non-empty pieces of this paragraph, starting at 0, so SubCount
                // together with PIndex locates a segment within its paragraph.
                int SubCount = 0;
                for (int i = 0; i < collection.Count; i++)
                {
                        

                        try
                    {
                        string strippedText = collection[i].Trim();
                        if (strippedText.Length > 0)
                        {
                            Segment segment = new Segment();
                            segment.ControlledEnglish = strippedText;
                            // Every segment starts at status -2; UpdateFile copies only segments
                            // with a status above -2 into the translated file.
                            segment.Status = -2;
                            segment.SourceEnglish = strippedText;
                            segment.PIndex_SubCount = SubCount;
                            SubCount++;
                            segment.DataBase_PIndex = PIndex;
                            segment.DataBase_Id = Id;
                            segment.ProjectID = Id_Language;
                            segment.KoreanLanguageID = LanguageIdKorean;
                            segment.xmlData = xmlData;
                                 
                            string HashCodeKey = strippedText.ToLower().Trim();
                            // A repeated text becomes a dependent copy. For example, if "Press
                            // OK." went to index 5 and "press ok." arrives later, the key "press
                            // ok." maps to "5", so index 5 is flagged as first and exact match,
                            // the new segment is flagged exact but not first, gets FirstMatchIndex
                            // 5 and takes index 5's ControlledEnglish.
                            if (d1.ContainsKey(HashCodeKey))
                            {
                                // Indexes are stored as strings and read back as Int32.
                                int ValueIsInt16 = Convert.ToInt32(d1[HashCodeKey], 10);
                                SegmentList[ValueIsInt16].FirstMatchSource = true;
                                SegmentList[ValueIsInt16].ExactMatchSource = true;
                                segment.ExactMatchSource = true;
                                segment.FirstMatchSource = false;
                                segment.FirstMatchIndex = ValueIsInt16;
                                segment.ControlledEnglish = SegmentList[ValueIsInt16].ControlledEnglish;
                            }
                            else
                            {
                                // SegmentList.Count is the index this segment is about to receive,
                                // so the Add below must follow for the stored index to be correct.
                                d1.Add(HashCodeKey, SegmentList.Count.ToString());
                            }


                            SegmentList.Add(segment);
                            
                        }
                        }
                        catch (Exception ex)
                        {
                            // An error in one piece is reported and the loop goes on with the next
                            // piece; the failed piece adds no segment.
                            System.Windows.Forms.MessageBox.Show(ex.ToString());
                        }

                    }

                }
            }
            System.Windows.Forms.MessageBox.Show(ChosenCount.ToString());
            return d.Tables[0].Rows.Count;
        }

        /// <summary>
        /// Like FillLanguageSegmentsFromDatabase but with no state filter and no exclusion, so
        /// every source paragraph with XmlData yields segments. It also copies state columns from
        /// both languages and fills Translation from the target-language row with the same PIndex.
        /// Returns the number of source rows fetched.
        /// </summary>
        public int FillLanguageSegmentsFromDatabaseGetAll(string LanguageIdKorean, string Id_Language)
        {
            // Get all English Data
            string SQL = "SELECT XmlData , Id, PIndex ,Id_ParagraphState,LockState,TransFlags" +
                  "\r\n  FROM [dbo].[Paragraphs]" +
                         "\r\nWhere  Id_Language=@IdLanguage and XmlData IS NOT NULL  order by PIndex ASC";
            DataSet d = GetDataSet(SQL, "@IdLanguage", Id_Language);

            // Now get all Paragraphs for the Korean Language
            string KorSQL = "SELECT XmlData , Id, PIndex ,Id_ParagraphState,LockState,TransFlags"+
                         "\r\n  FROM [dbo].[Paragraphs]" +
                         "\r\nWhere  Id_Language=@IdLanguage and XmlData IS NOT NULL  order by PIndex ASC";
            // All target-language rows are held in memory and scanned once per segment, so the
            // cost grows with source segments times target rows.
            DataSet Kordt = GetDataSet(KorSQL, "@IdLanguage", LanguageIdKorean);
            List<int> PIndexextsToIgnor = new List<int>(); // Not used currently
            int ParagraphCount = 0;
            int ChosenCount = 0;
            StringDictionary d1 = new StringDictionary();
            foreach (DataRow row in d.Tables[0].Rows)
            {
                ParagraphCount++;
                string xmlData = (string)row["XmlData"];
                if (ParagraphCount < 4)
                {
                    MessageBox.Show(xmlData);
                }
                string sourceText = ParseSourceTextFromXmlData(xmlData);
                if (ParagraphCount < 4)
                {
                    MessageBox.Show(sourceText);
                }
                StringCollection collection = new StringCollection();
                collection = CutText(sourceText);
                int PIndex = (int)row["PIndex"];
                bool GoAhead = true;
                    if (GoAhead)
                {
                    ChosenCount++;
                    
                    long Id = Convert.ToInt64(((int)row["Id"]));
                    int SubCount = 0;
                    for (int i = 0; i < collection.Count; i++)
                    {


                        try
                        {
                            string strippedText = collection[i].Trim();
                            if (strippedText.Length > 0)
                            {
                                Segment segment = new Segment();
                                // Some extra state infrmation in case we need it.
                                segment.EngId_ParagraphState = (int)row["Id_ParagraphState"];
                                segment.EngLockState = (int)row["LockState"];
                                segment.EngTransFlags = (int)row["TransFlags"];
                                // Now see if there is anything in the korean language for this PIndex
                                
                                foreach(DataRow rowKor in Kordt.Tables[0].Rows)
                                {
                                    int KorPIndex = (int)rowKor["PIndex"];
                                    if (KorPIndex == PIndex)
                                    {
                                        string kordata = (string)rowKor["XmlData"];
                                        DataBaseBuster.Atom xmlatom = new DataBaseBuster.Atom();
                                        xmlatom.Load(kordata);
                                        segment.KorId_ParagraphState = (int)rowKor["Id_ParagraphState"];
                                        segment.KorLockState = (int)rowKor["LockState"];
                                        segment.KorTransFlags = (int)rowKor["TransFlags"];
                                        segment.Translation = xmlatom.Text;
                                    }
                                }

                                // The source text starts out as its own ControlledEnglish; a
                                // duplicate below replaces it with the first occurrence's value.
                                segment.ControlledEnglish = strippedText;
                                segment.Status = -2;
                                segment.SourceEnglish = strippedText;
                                segment.PIndex_SubCount = SubCount;
                                SubCount++;
                                segment.DataBase_PIndex = PIndex;
                                segment.DataBase_Id = Id;
                                segment.ProjectID = Id_Language;
                                segment.KoreanLanguageID = LanguageIdKorean;
                                segment.xmlData = xmlData;

                                // Duplicate detection works as in
                                // FillLanguageSegmentsFromDatabase, with the key taken from the
                                // trimmed, lowercased piece text.
                                string HashCodeKey = strippedText.ToLower().Trim();
                                if (d1.ContainsKey(HashCodeKey))
                                {
                                    int ValueIsInt16 = Convert.ToInt32(d1[HashCodeKey], 10);
                                    SegmentList[ValueIsInt16].FirstMatchSource = true;
                                    SegmentList[ValueIsInt16].ExactMatchSource = true;
                                    segment.ExactMatchSource = true;
                                    segment.FirstMatchSource = false;
                                    segment.FirstMatchIndex = ValueIsInt16;
                                    segment.ControlledEnglish = SegmentList[ValueIsInt16].ControlledEnglish;
                                }
                                else
                                {
                                    d1.Add(HashCodeKey, SegmentList.Count.ToString());
                                }


                                SegmentList.Add(segment);

                            }
                        }
                        catch (Exception ex)
                        {
                            System.Windows.Forms.MessageBox.Show(ex.ToString());
                        }

                    }

                }
            }
            System.Windows.Forms.MessageBox.Show(ChosenCount.ToString());
            return d.Tables[0].Rows.Count;
        }


        /// <summary>
        /// Same filtering, exclusion and duplicate linking as FillLanguageSegmentsFromDatabase, but
        /// each paragraph is split into sentences by CutTextForReal. For example, "Open the file.
        /// Save it." gives two segments with the same PIndex and Id and SubCount 0 and 1. Returns
        /// the number of source rows fetched.
        /// </summary>
        public int FillLanguageSegmentsFromDatabaseSingleSentences(string LanguageIdKorean, string Id_Language)
        {
            // Get all English Data
            string SQL = "SELECT XmlData , Id, PIndex " +
                         "\r\n  FROM [dbo].[Paragraphs]" +
                         "\r\nWhere  Id_Language=@IdLanguage and XmlData IS NOT NULL and Id_ParagraphState=1 order by PIndex ASC";
            DataSet d = GetDataSet(SQL, "@IdLanguage", Id_Language);

            // Now get all Paragraphs for the Korean Language that have already been semi or Completelt translated
            SQL = "SELECT XmlData , Id, PIndex " +
                         "\r\n  FROM [dbo].[Paragraphs]" +
                         "\r\nWhere  Id_Language=@IdLanguage and XmlData IS NOT NULL and Id_ParagraphState>1 order by PIndex ASC";
            DataSet dt = GetDataSet(SQL, "@IdLanguage", LanguageIdKorean);
            List<int> PIndexextsToIgnor = new List<int>();
            try
            {
                foreach (DataRow row in dt.Tables[0].Rows)
                {
                    int pindex = (int)row["PIndex"];
                    PIndexextsToIgnor.Add(pindex);
                }
            }
            catch (Exception)
            {

            }
            int ParagraphCount = 0;
            int ChosenCount = 0;
            StringDictionary d1 = new StringDictionary();
            foreach (DataRow row in d.Tables[0].Rows)
            {
                ParagraphCount++;
                string xmlData = (string)row["XmlData"];
                if (ParagraphCount < 4)
                {
                    MessageBox.Show(xmlData);
                }
                string sourceText = ParseSourceTextFromXmlData(xmlData);
                if (ParagraphCount < 4)
                {
                    MessageBox.Show(sourceText);
                }
                StringCollection collection = new StringCollection();
                // Sentence splitting is the only difference from FillLanguageSegmentsFromDatabase,
                // so duplicate detection here compares single sentences rather than whole
                // paragraphs.
                collection = CutTextForReal(sourceText);
                int PIndex = (int)row["PIndex"];
                bool GoAhead = true;
                for (int j = 0; j < PIndexextsToIgnor.Count; j++)
                {
                    if (PIndexextsToIgnor[j] == PIndex)
                    {
                        GoAhead = false;
                        j = PIndexextsToIgnor.Count;
                    }
                }
                if (GoAhead)
                {
                    ChosenCount++;

                    long Id = Convert.ToInt64(((int)row["Id"]));
                    int SubCount = 0;
                    for (int i = 0; i < collection.Count; i++)
                    {


                        try
                        {
                            string strippedText = collection[i].Trim();
                            if (strippedText.Length > 0)
                            {
                                Segment segment = new Segment();
                                segment.ControlledEnglish = strippedText;
                                segment.Status = -2;
                                segment.SourceEnglish = strippedText;
                                segment.PIndex_SubCount = SubCount;
                                SubCount++;
                                segment.DataBase_PIndex = PIndex;
                                segment.DataBase_Id = Id;
                                segment.ProjectID = Id_Language;
                                segment.KoreanLanguageID = LanguageIdKorean;
                                segment.xmlData = xmlData;

                                string HashCodeKey = strippedText.ToLower().Trim();
                                if (d1.ContainsKey(HashCodeKey))
                                {
                                    int ValueIsInt16 = Convert.ToInt32(d1[HashCodeKey], 10);
                                    SegmentList[ValueIsInt16].FirstMatchSource = true;
                                    SegmentList[ValueIsInt16].ExactMatchSource = true;
                                    segment.ExactMatchSource = true;
                                    segment.FirstMatchSource = false;
                                    segment.FirstMatchIndex = ValueIsInt16;
                                    segment.ControlledEnglish = SegmentList[ValueIsInt16].ControlledEnglish;
                                }
                                else
                                {
                                    d1.Add(HashCodeKey, SegmentList.Count.ToString());
                                }


                                SegmentList.Add(segment);

                            }
                        }
                        catch (Exception ex)
                        {
                            System.Windows.Forms.MessageBox.Show(ex.ToString());
                        }

                    }

                }
            }
            System.Windows.Forms.MessageBox.Show(ChosenCount.ToString());
            return d.Tables[0].Rows.Count;
        }


        /// <summary>
        /// Reads the BinData column of the paragraph with the given Id and decodes it as UTF-16
        /// text; with no row, a NULL value or a failure while decoding, the result is an empty
        /// string.
        /// </summary>
        public string ConvertBinaryUnicodeDataToString(string Id)
        {
            string SQL = "SELECT BinData " +
                                     "\r\n  FROM [dbo].[Paragraphs]" +
                                     "\r\nWhere  Id=@Id";
            // The query runs outside the try, so database errors reach the caller instead of
            // yielding an empty string.
            DataSet d = GetDataSet(SQL, "@Id", Id);
            string Binconverted = "";
            try
            {
                foreach (DataRow row in d.Tables[0].Rows)
                {
                    
                    Byte[] value = (Byte[])row["BinData"];
                    StringBuilder sb = new StringBuilder();
                   
                    System.Text.UnicodeEncoding unicodeEncoding = new System.Text.UnicodeEncoding();
                    Byte[] buffer = new Byte[value.Length / 2];
                    int i1 = 0;
                    for (int i = 0; i < value.Length; i++)
                    {
                        if (i % 2 == 1)
                        {
                            buffer[i1] = value[i];
                            i1++;
                        }
                    }
                    // UnicodeEncoding created without arguments reads little-endian UTF-16 and is
                    // applied to the whole BinData array; when several rows share the Id, the last
                    // row's text is returned.
                    Binconverted = unicodeEncoding.GetString(value);

                }
            }
            catch (Exception)
            {

            }
            return Binconverted;
        }

        /// <summary>
        /// Turns each pair of hex digits into one character; the loop stops when fewer than two
        /// digits remain, so a 5-digit input yields 2 characters and drops the last digit, and a
        /// non-hex pair throws FormatException.
        /// </summary>
        private string HexString2Ascii(string hexString)
        {
            StringBuilder sb = new StringBuilder();
            int sublength = 2;
            for (int i = 0; i <= hexString.Length - sublength; i += sublength)
            {
                sb.Append(Convert.ToString(Convert.ToChar(int.Parse(hexString.Substring(i, sublength), System.Globalization.NumberStyles.HexNumber))));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Returns the consecutive segments whose XmlData carries the given PIndex, searching from
        /// one before TagIndex. With no matching segment at or after the start point the list is
        /// empty.
        /// </summary>
        public List<Segment> GetAllMatchingPIndexes(int PIndex)
        {
            List<Segment> n = new List<Segment>();
            // A TagIndex of -1 is clamped to 0, and any positive TagIndex is stepped back by one,
            // e.g. TagIndex 7 starts the search at 6.
            int BeginIndex = Math.Max(TagIndex, 0);
            int EndIndex = 0;
            if (BeginIndex > 0)
            {
                BeginIndex--;
            }
            // Get Begin Index
            bool Finished = false;
            // Walks forward, loading each segment's XmlData into an Atom, until one carries the
            // PIndex; if none does, BeginIndex ends at Count and both later loops do nothing.
            while (!Finished && BeginIndex < SegmentList.Count)
            {
                {
                    DataBaseBuster.Atom atom = new Atom();
                    atom.Load(SegmentList[BeginIndex].xmlData);
                    if (atom.PIndex == PIndex)
                    {
                        Finished = true;
                    }
                    else
                    {
                        BeginIndex++;
                    }

                }
            }
    
            // Get End Index
            EndIndex = BeginIndex;
            Finished = false;
            // EndIndex stops at the first segment past the run whose PIndex differs, so it is
            // exclusive; segments with the PIndex after that gap are not included.
            while (!Finished && EndIndex < SegmentList.Count)
            {
                {
                    DataBaseBuster.Atom atom = new Atom();
                    atom.Load(SegmentList[EndIndex].xmlData);
                    if (atom.PIndex != PIndex)
                    {
                        Finished = true;
                    }
                    else
                    {
                        EndIndex++;
                    }
                }
            }

            for (int i = BeginIndex; i < EndIndex; i++)
            {
                DataBaseBuster.Atom atom = new Atom();
                atom.Load(SegmentList[i].xmlData);
                if (atom.PIndex == PIndex)
                {
                    n.Add(SegmentList[i]);
                }
            }
            return n;
        }
        /// <summary>
        /// Runs the given SQL text as is through SqlDataAdapter.Fill, which opens and closes the
        /// connection itself; the caller supplies the full statement.
        /// </summary>
        public DataSet GetDataSet(string SQL)
        { 
            DataBaseConnectionInformation d = new DataBaseConnectionInformation();
            string conn = d.ConnStr;

            SqlDataAdapter sda = new SqlDataAdapter(SQL, conn);
            DataSet ds = new DataSet();
            sda.Fill(ds);
            return ds;

        }
        /// <summary>
        /// Every query in this class goes through here with one named parameter; a null value is
        /// sent as DBNull.Value because AddWithValue does not accept a plain null.
        /// </summary>
        private DataSet GetDataSet(string SQL, string ParameterName, string ParameterValue)
        {
            DataBaseConnectionInformation d = new DataBaseConnectionInformation();
            string conn = d.ConnStr;

            SqlDataAdapter sda = new SqlDataAdapter(SQL, conn);
            sda.SelectCommand.Parameters.AddWithValue(ParameterName, (object)ParameterValue ?? DBNull.Value);
            DataSet ds = new DataSet();
            sda.Fill(ds);
            return ds;

        }
        /// <summary>
        /// Scores the source English of the segment at SegmentListIndex against the source English
        /// of every earlier segment that already has ControlledEnglish, keeping those scoring at
        /// least smallestScore. Each kept segment's score is written into its Tag, overwriting any
        /// earlier value, and the list is ordered by Segment's own comparison.
        /// </summary>
        public List<Segment> AutomaticallyLookUpPreviousControlledEnglish(decimal smallestScore, int SegmentListIndex)
        {
            List<Segment> Matches = new List<Segment>();
            string PatternJustLetters = "";
            // Tokens are runs of word characters and apostrophes, so "don't" stays one token while
            // "2.5" becomes two.
            PatternJustLetters = "[\\w']+";
            WordSorter wordSorter = new WordSorter();
            List<MatchUnit> OriginalSourceMatcNnits = wordSorter.SortFromTextWithPattern(PatternJustLetters, SegmentList[SegmentListIndex].SourceEnglish, true);
            // Only indexes below SegmentListIndex are compared, so the segment itself and
            // everything after it never appear in the result.
            for (int i = 0; i < SegmentListIndex; i++)
            {
                if (SegmentList[i].ControlledEnglish.Length > 0)
                {

                    List<MatchUnit> MatchingSourceMatcNnits = wordSorter.SortFromTextWithPattern(PatternJustLetters, SegmentList[i].SourceEnglish, true);
                    decimal fScore = GetScore(OriginalSourceMatcNnits, MatchingSourceMatcNnits);
                    if (fScore >= smallestScore)
                    {
                        SegmentList[i].Tag = fScore;
                        Matches.Add(SegmentList[i]);
                    }
                }
            }
            Matches.Sort();
            return Matches;
        }
        /// <summary>
        /// Scores the ControlledEnglish of the segment at SegmentListIndex against the
        /// ControlledEnglish of every segment with a non-empty Translation. The loop covers the
        /// whole list, including SegmentListIndex itself, so a translated segment is compared with
        /// its own text. Kept segments get their score in Tag.
        /// </summary>
        public List<Segment> AutomaticallyLookUpPreviousTranslations( decimal smallestScore,int SegmentListIndex)
        {
            List<Segment> Matches = new List<Segment>();

            string PatternJustLetters = "";
            PatternJustLetters = "[\\w']+";
            WordSorter wordSorter = new WordSorter();
            List<MatchUnit> OriginalSourceMatcNnits = wordSorter.SortFromTextWithPattern(PatternJustLetters, SegmentList[SegmentListIndex].ControlledEnglish, true);
            for (int i = 0; i < SegmentList.Count; i++)
            {
                if (SegmentList[i].Translation.Length > 0)
                {

                    List<MatchUnit> MatchingSourceMatcNnits = wordSorter.SortFromTextWithPattern(PatternJustLetters, SegmentList[i].ControlledEnglish, true);
                    decimal fScore = GetScore(OriginalSourceMatcNnits, MatchingSourceMatcNnits);
                    if (fScore >= smallestScore)
                    {
                        SegmentList[i].Tag = fScore;
                        Matches.Add(SegmentList[i]);
                    }
                }
            }
            Matches.Sort();
            return Matches;
        }
        /// <summary>
        /// Same scoring as AutomaticallyLookUpPreviousTranslations, but the query text comes from a
        /// Segment that need not be in SegmentList, and no index is excluded.
        /// </summary>
        public List<Segment> AutomaticallyLookUpPreviousTranslations2(decimal smallestScore, Segment TempSegment)
        {
            List<Segment> Matches = new List<Segment>();

            string PatternJustLetters = "";
            PatternJustLetters = "[\\w']+";
            WordSorter wordSorter = new WordSorter();
            List<MatchUnit> OriginalSourceMatcNnits = wordSorter.SortFromTextWithPattern(PatternJustLetters, TempSegment.ControlledEnglish, true);
            for (int i = 0; i < SegmentList.Count; i++)
            {
                if (SegmentList[i].Translation.Length > 0)
                {

                    List<MatchUnit> MatchingSourceMatcNnits = wordSorter.SortFromTextWithPattern(PatternJustLetters, SegmentList[i].ControlledEnglish, true);
                    decimal fScore = GetScore(OriginalSourceMatcNnits, MatchingSourceMatcNnits);
                    if (fScore >= smallestScore)
                    {
                        SegmentList[i].Tag = fScore;
                        Matches.Add(SegmentList[i]);
                    }
                }
            }
            Matches.Sort();
            return Matches;
        }
        /// <summary>
        /// Same scoring as AutomaticallyLookUpPreviousTranslations with plain English text as the
        /// query, so a lookup needs no Segment.
        /// </summary>
        public List<Segment> AutomaticallyLookUpPreviousTranslations3(decimal smallestScore, string EnglishText)
        {
            List<Segment> Matches = new List<Segment>();

            string PatternJustLetters = "";
            PatternJustLetters = "[\\w']+";
            WordSorter wordSorter = new WordSorter();
            List<MatchUnit> OriginalSourceMatcNnits = wordSorter.SortFromTextWithPattern(PatternJustLetters, EnglishText, true);
            for (int i = 0; i < SegmentList.Count; i++)
            {
                if (SegmentList[i].Translation.Length > 0)
                {

                    List<MatchUnit> MatchingSourceMatcNnits = wordSorter.SortFromTextWithPattern(PatternJustLetters, SegmentList[i].ControlledEnglish, true);
                    decimal fScore = GetScore(OriginalSourceMatcNnits, MatchingSourceMatcNnits);
                    if (fScore >= smallestScore)
                    {
                        SegmentList[i].Tag = fScore;
                        Matches.Add(SegmentList[i]);
                    }
                }
            }
            Matches.Sort();
            return Matches;
        }

        /// <summary>
        /// Counts every pair of equal words between the two lists, compared trimmed and lowercased,
        /// then adjusts for length and scales to a percentage of Original's size. A word that
        /// occurs twice in both lists adds four pairs, so scores can exceed 100.
        /// </summary>
        public decimal GetScore (List<MatchUnit> Original , List<MatchUnit> A)
        {
            decimal fScore = 0;
            try
            {
                for (int i = 0; i < Original.Count; i++)
                {
                    for (int j = 0; j < A.Count; j++)
                    {
                        if (Original[i].word.Trim().ToLower() == A[j].word.Trim().ToLower())
                        {
                            fScore++;
                        }
                    }
                }
                // The length difference is halved with integer division before the subtraction.
                // With Original 4 words, A 6 words and 3 shared words, 3 - (2 / 2) = 2, then 2 / 4
                // * 100 = 50. With A 5 words the penalty is 1 / 2 = 0, and a shorter A adds
                // points: Original 4, A 2 and both shared gives 2 - (-1) = 3, so 75.
                fScore -= ((A.Count - Original.Count) / 2);
                fScore /= Original.Count;
                fScore *= 100;
            }
            catch (Exception)
            {

            }
            return fScore;


        }




        /// <summary>
        /// Gives each segment linked by FirstMatchIndex the Translation and ControlledEnglish of
        /// the segment it points at and sets its Status to 3. A single pass in index order copies
        /// only what the target held at that moment, and every FirstMatchIndex above -1 must be a
        /// valid index in SegmentList.
        /// </summary>
        public void TranslateAll()
        {
            for (int i = 0; i < SegmentList.Count; i++)
            {
                int SpecialID = SegmentList[i].FirstMatchIndex;
                if (SpecialID > -1)
                {
                    SegmentList[i].Translation = SegmentList[SpecialID].Translation;
                    SegmentList[i].ControlledEnglish = SegmentList[SpecialID].ControlledEnglish;
                    SegmentList[i].Status = 3;
                }
            }
        }

        /// <summary>
        /// Same copying as TranslateAll but Status is left unchanged.
        /// </summary>
        public void TranslateAll2()
        {
            for (int i = 0; i < SegmentList.Count; i++)
            {
                int SpecialID = SegmentList[i].FirstMatchIndex;
                if (SpecialID > -1)
                {
                    SegmentList[i].Translation = SegmentList[SpecialID].Translation;
                    SegmentList[i].ControlledEnglish = SegmentList[SpecialID].ControlledEnglish;
                }
            }
        }

        /// <summary>
        /// Opens both files as SegmentGroups and returns one report line per finding: controlled
        /// IDs absent from the translated file, translated IDs absent from the controlled file,
        /// then, for IDs in both, status mismatches and SourceEnglish mismatches. Each nested
        /// search costs controlled count times translated count.
        /// </summary>
        public StringCollection CheckDifferences(string ControlledEnglishFile, string FileBeingTranslated)
        {
            StringCollection lineAppendList = new StringCollection();
            SegmentGroup ControlledEnglishSegmentGroup = new SegmentGroup();
            ControlledEnglishSegmentGroup.Open(ControlledEnglishFile);
            SegmentGroup TranslatedSegmentGroup = new SegmentGroup();
            TranslatedSegmentGroup.Open(FileBeingTranslated);
            List<Segment> NewSegmentList = new List<Segment>();


            int errorcount = 0;
            for (int i = 0; i < ControlledEnglishSegmentGroup.Data.SegmentList.Count; i++)
            {
                bool Match = false;
                for (int j = 0; j < TranslatedSegmentGroup.Data.SegmentList.Count; j++)
                {
                    // Setting j to Count stops at the first translated segment with the same ID,
                    // so repeated IDs in the translated file are not checked here.
                    if (ControlledEnglishSegmentGroup.Data.SegmentList[i].ID == TranslatedSegmentGroup.Data.SegmentList[j].ID)
                    {
                        Match = true;
                        j = TranslatedSegmentGroup.Data.SegmentList.Count;
                    }
                }
                if (!Match)
                {
                    errorcount++;
                    lineAppendList.Add("Controlled Not found : " + ControlledEnglishSegmentGroup.Data.SegmentList[i].ID);
                }
            }
            for (int i = 0; i < TranslatedSegmentGroup.Data.SegmentList.Count; i++)
            {
                bool Match = false;
                for (int j = 0; j < ControlledEnglishSegmentGroup.Data.SegmentList.Count; j++)
                {
                    if (ControlledEnglishSegmentGroup.Data.SegmentList[j].ID == TranslatedSegmentGroup.Data.SegmentList[i].ID)
                    {
                        Match = true;
                        j = ControlledEnglishSegmentGroup.Data.SegmentList.Count;
                    }
                }
                if (!Match)
                {
                    errorcount++;
                    lineAppendList.Add("Trans : " + TranslatedSegmentGroup.Data.SegmentList[i].ID);
                }
            }
            // C Status does not Match
            for (int i = 0; i < TranslatedSegmentGroup.Data.SegmentList.Count; i++)
            {


                // Only the first controlled segment with a matching ID is compared with each
                // translated segment, because j is pushed to Count once a match is found.
                for (int j = 0; j < ControlledEnglishSegmentGroup.Data.SegmentList.Count; j++)
                {
                    if (ControlledEnglishSegmentGroup.Data.SegmentList[j].ID == TranslatedSegmentGroup.Data.SegmentList[i].ID)
                    {
                        if (ControlledEnglishSegmentGroup.Data.SegmentList[j].Status != TranslatedSegmentGroup.Data.SegmentList[i].Status)
                        {
                            lineAppendList.Add("Status MissMatch : " + ControlledEnglishSegmentGroup.Data.SegmentList[j].ID + " & Trans : " + TranslatedSegmentGroup.Data.SegmentList[i].ID);
                        }
                        j = ControlledEnglishSegmentGroup.Data.SegmentList.Count;
                    }
                }

            }

            // C and T source text does not match
            for (int i = 0; i < TranslatedSegmentGroup.Data.SegmentList.Count; i++)
            {
                
                                for (int j = 0; j < ControlledEnglishSegmentGroup.Data.SegmentList.Count; j++)
                {
                    if (ControlledEnglishSegmentGroup.Data.SegmentList[j].ID == TranslatedSegmentGroup.Data.SegmentList[i].ID)
                    {
                        if (ControlledEnglishSegmentGroup.Data.SegmentList[j].SourceEnglish != TranslatedSegmentGroup.Data.SegmentList[i].SourceEnglish)
                        {
                            lineAppendList.Add("Source English Controlled : " + ControlledEnglishSegmentGroup.Data.SegmentList[j].SourceEnglish + " Translated Source English : " + TranslatedSegmentGroup.Data.SegmentList[i].SourceEnglish + " & Trans : " + TranslatedSegmentGroup.Data.SegmentList[i].ID);
                        }
                        j = ControlledEnglishSegmentGroup.Data.SegmentList.Count;
                    }
                }
                
            }

            return lineAppendList;
        }


        /// <summary>
        /// Reconciles two saved files by segment ID, moving work in whichever direction is more
        /// advanced. When the translated copy has a status above 0, its Status and Translation go
        /// into the controlled segment; otherwise the controlled Status, ControlledEnglish and
        /// Translation go into the translated one. Both files are written back, and the return
        /// value is how many controlled segments were appended to the translated file.
        /// </summary>
        public int UpdateFile(string ControlledEnglishFile, string FileBeingTranslated)
        {
            SegmentGroup ControlledEnglishSegmentGroup = new SegmentGroup();
            ControlledEnglishSegmentGroup.Open(ControlledEnglishFile);
            SegmentGroup TranslatedSegmentGroup = new SegmentGroup();
            TranslatedSegmentGroup.Open(FileBeingTranslated);
            List<Segment> NewSegmentList = new List<Segment>();

            {
                for (int i = 0; i < ControlledEnglishSegmentGroup.Data.SegmentList.Count; i++)
                {
                    bool Match = false;
                    for (int j = 0; j < TranslatedSegmentGroup.Data.SegmentList.Count; j++)
                    {
                        if (ControlledEnglishSegmentGroup.Data.SegmentList[i].ID == TranslatedSegmentGroup.Data.SegmentList[j].ID)
                        {
                            // Example: the controlled file holds A (status 1), B (status -2) and C
                            // (status 0); the translated file holds A (status 2). A takes status 2
                            // and the translation, B is unmatched but not above -2 so it is left
                            // out, C is appended, and the method returns 1.
                            if (TranslatedSegmentGroup.Data.SegmentList[j].Status > 0)
                            {
                                ControlledEnglishSegmentGroup.Data.SegmentList[i].Status = TranslatedSegmentGroup.Data.SegmentList[j].Status;
                                ControlledEnglishSegmentGroup.Data.SegmentList[i].Translation = TranslatedSegmentGroup.Data.SegmentList[j].Translation;
                            }
                            else
                            {
                                TranslatedSegmentGroup.Data.SegmentList[j].Status = ControlledEnglishSegmentGroup.Data.SegmentList[i].Status;
                                TranslatedSegmentGroup.Data.SegmentList[j].ControlledEnglish = ControlledEnglishSegmentGroup.Data.SegmentList[i].ControlledEnglish;
                                TranslatedSegmentGroup.Data.SegmentList[j].Translation = ControlledEnglishSegmentGroup.Data.SegmentList[i].Translation;
                            }
                            Match = true;
                            j = TranslatedSegmentGroup.Data.SegmentList.Count;
                        }
                    }
                    // Only the first translated segment with the same ID is updated; an unmatched
                    // controlled segment is appended unless its status is -2 or lower.
                    if (!Match && ControlledEnglishSegmentGroup.Data.SegmentList[i].Status > -2)
                    {
                        NewSegmentList.Add(ControlledEnglishSegmentGroup.Data.SegmentList[i]);
                    }
                }

                for (int i = 0; i < NewSegmentList.Count; i++)
                {
                    // The appended entries are the same Segment objects as in the controlled
                    // group, added at the end of the translated list rather than in ID order.
                    TranslatedSegmentGroup.Data.SegmentList.Add(NewSegmentList[i]);
                }

                // The translated file is saved before the controlled one, so a failure in the
                // second save leaves only the translated file updated.
                TranslatedSegmentGroup.Save(FileBeingTranslated);
                
                ControlledEnglishSegmentGroup.Save(ControlledEnglishFile);
            }
            return NewSegmentList.Count;
        }
        /// <summary>
        /// Appends controlled segments whose ID is absent from the translated file and whose status
        /// is above -2, then saves only the translated file; matched segments are not changed in
        /// either file. Returns the number appended.
        /// </summary>
        public int UpdateFileOld(string ControlledEnglishFile, string FileBeingTranslated)
        {
            SegmentGroup ControlledEnglishSegmentGroup = new SegmentGroup();
            ControlledEnglishSegmentGroup.Open(ControlledEnglishFile);
            SegmentGroup TranslatedSegmentGroup = new SegmentGroup();
            TranslatedSegmentGroup.Open(FileBeingTranslated);
            List<Segment> NewSegmentList = new List<Segment>();

            if (true)
            {
                for (int i = 0; i < ControlledEnglishSegmentGroup.Data.SegmentList.Count; i++)
                {
                    bool Match = false;
                    for (int j = 0; j < TranslatedSegmentGroup.Data.SegmentList.Count; j++)
                    {
                        if (ControlledEnglishSegmentGroup.Data.SegmentList[i].ID == TranslatedSegmentGroup.Data.SegmentList[j].ID)
                        {
                            Match = true;
                            j = TranslatedSegmentGroup.Data.SegmentList.Count;
                        }
                    }
                    if (!Match && ControlledEnglishSegmentGroup.Data.SegmentList[i].Status > -2)
                    {
                        NewSegmentList.Add(ControlledEnglishSegmentGroup.Data.SegmentList[i]);
                    }
                }

                for (int i = 0; i < NewSegmentList.Count; i++)
                {
                    TranslatedSegmentGroup.Data.SegmentList.Add(NewSegmentList[i]);
                }

                TranslatedSegmentGroup.Save(FileBeingTranslated);
            }
            return NewSegmentList.Count;
        }
        /// <summary>
        /// Builds a Segment holding Source and links it to the first SegmentList entry that
        /// SourceIsTheSame accepts. That entry is flagged as first and exact match, and the new
        /// segment as exact match with FirstMatchIndex pointing at it. The returned segment is not
        /// added to SegmentList; with no match it carries only SourceEnglish on top of Segment's
        /// defaults.
        /// </summary>
        public Segment CheckSourceForMatches(string Source)
        {
            Segment segment = new Segment();
            segment.SourceEnglish = Source;
            for (int j = 0; j < SegmentList.Count; j++)
            {
                if (SegmentList[j].SourceIsTheSame(segment.SourceEnglish))
                {
                    SegmentList[j].FirstMatchSource = true;
                    SegmentList[j].ExactMatchSource = true;
                    segment.ExactMatchSource = true;
                    segment.FirstMatchIndex = j;
                    j = SegmentList.Count;
                }
            }
            return segment;
        }
        /// <summary>
        /// Raises status 0 to 1 for every segment that is a first occurrence or not a duplicate; a
        /// segment flagged as exact match but not first, such as the later copies from the Fill
        /// methods, stays at 0.
        /// </summary>
        public void Assign()
        {
            for (int i = 0; i < SegmentList.Count; i++)
            {
                if (SegmentList[i].Status == 0)
                {
                    if (SegmentList[i].FirstMatchSource)
                    {
                        SegmentList[i].Status = 1;
                        
                    }
                    else if (!SegmentList[i].ExactMatchSource)
                    {
                        SegmentList[i].Status = 1;
                        

                    }
                }
            }
        }
        /// <summary>
        /// Marks each segment whose tagged XmlData text equals that of an earlier segment, storing
        /// the earlier index in IndexOfFirstXmlDataMatch. Returns how many repeats were found.
        /// </summary>
        public int SetXmlDataMatches()
        {
            // The key is the Atom's tagged text; StringDictionary lowercases keys, so tagged texts
            // differing only in case count as repeats. For example, if segments 2 and 8 share a
            // key, segment 8 gets IndexOfFirstXmlDataMatch 2 and the count is 1, while unmatched
            // segments keep the value they already had.
            StringDictionary d = new StringDictionary();
            int SecondMatchCount = 0;
            for (int i = 0; i < SegmentList.Count; i++)
            {
                Atom XmlAtom = new Atom();
                XmlAtom.Load(SegmentList[i].xmlData);
                string key = XmlAtom.GetTaggedText().ToString();
                if (d.ContainsKey(key))
                {
                    
                    int ValueIsInt16 = Convert.ToInt32(d[key], 10);
                    SegmentList[i].IndexOfFirstXmlDataMatch = ValueIsInt16;
                    SecondMatchCount++;
                }
                else
                {
                    d.Add(key, i.ToString());
                }

            }
            return SecondMatchCount;
        }
        /// <summary>
        /// Moves CurrentIndex to the nearest earlier segment with the given status and leaves it
        /// unchanged if there is none; from CurrentIndex 0 or -1 the loop never runs.
        /// </summary>
        public void GoToPreviousSegment ( int SearchStatus)
        {
            Segment newSegment = new Segment();
            int SegmentListStartIndex = CurrentIndex-1;
            for (int i = SegmentListStartIndex; i > -1; i--)
            {
                if (SegmentList[i].Status == SearchStatus)
                {
                    newSegment = SegmentList[i];
                    CurrentIndex = i;
                    i = -1;
                }
            }
        }

        /// <summary>
        /// Moves CurrentIndex to the nearest later segment with the given status, leaving it
        /// unchanged if none follows.
        /// </summary>
        public void GoToNextSegment(int SearchStatus)
        {
            Segment newSegment = new Segment();
            int SegmentListStartIndex = CurrentIndex +1;
            for (int i = SegmentListStartIndex; i < SegmentList.Count; i++)
            {
                if (SegmentList[i].Status == SearchStatus)
                {
                    newSegment = SegmentList[i];
                    CurrentIndex = i;
                    i=SegmentList.Count;
                }
            }
        }

        /// <summary>
        /// Like GoToPreviousSegment but on ControlledIndex, and it also skips segments that are
        /// exact matches without being the first occurrence, so only one copy of repeated text is
        /// visited.
        /// </summary>
        public void GoToPreviousSegmentNoDuplicate(int SearchStatus)
        {
            int SegmentListStartIndex = ControlledIndex - 1;
            for (int i = SegmentListStartIndex; i > -1; i--)
            {
                if (SegmentList[i].Status == SearchStatus)
                {
                    if (!SegmentList[i].ExactMatchSource || SegmentList[i].FirstMatchSource)
                    {
                        ControlledIndex = i;
                        i = -1;
                    }
                }
            }
        }

        /// <summary>
        /// Forward counterpart of GoToPreviousSegmentNoDuplicate; ControlledIndex stays put when no
        /// later segment qualifies.
        /// </summary>
        public void GoToNextSegmentNoDuplicate(int SearchStatus)
        {
            int SegmentListStartIndex = ControlledIndex + 1;
            for (int i = SegmentListStartIndex; i < SegmentList.Count; i++)
            {
                if (SegmentList[i].Status == SearchStatus)
                {
                    
                    if (!SegmentList[i].ExactMatchSource || SegmentList[i].FirstMatchSource)
                    {
                        ControlledIndex = i;
                        i = SegmentList.Count;
                    }
                }
            }
        }
        /// <summary>
        /// Moves TagIndex back to the nearest segment that SetXmlDataMatches did not mark as a
        /// repeat (IndexOfFirstXmlDataMatch below 0) and whose XmlData has at least one tag
        /// element. The range check lets a TagIndex past the end start safely: with 10 segments and
        /// TagIndex 50, indexes 49 down to 10 are skipped.
        /// </summary>
        public void GoToPreviousSegmentXML()
        {
            int SegmentListStartIndex = TagIndex - 1;
            for (int i = SegmentListStartIndex; i > -1; i--)
            {
                if (i >= 0 && i <= SegmentList.Count - 1 && SegmentList[i].IndexOfFirstXmlDataMatch < 0)
                {
                    Atom xmlAtom = new Atom();
                    xmlAtom.Load(SegmentList[i].xmlData);
                    if (xmlAtom.TagElementList.Count > 0)
                    {
                        TagIndex = i;
                        {
                            i = -1;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Forward counterpart of GoToPreviousSegmentXML using the same repeat and tag-element
        /// test; TagIndex is unchanged when no later segment passes.
        /// </summary>
        public void GoToNextSegmentXML()
        {
            int SegmentListStartIndex = TagIndex + 1;
            for (int i = SegmentListStartIndex; i < SegmentList.Count; i++)
            {
                if (i >= 0 && i <= SegmentList.Count - 1 && SegmentList[i].IndexOfFirstXmlDataMatch < 0)
                {
                    Atom xmlAtom = new Atom();
                    xmlAtom.Load(SegmentList[i].xmlData);
                    if (xmlAtom.TagElementList.Count > 0)
                    {
                        TagIndex = i;
                        {
                            i = SegmentList.Count;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Puts TagIndex on the first segment that passes the repeat and tag-element test, leaving
        /// it unchanged if none does.
        /// </summary>
        public void GoToFirstSegmentXML()
        {
            for (int i = 0; i < SegmentList.Count; i++)
            {
                if (i >= 0 && i <= SegmentList.Count - 1 && SegmentList[i].IndexOfFirstXmlDataMatch < 0)
                {
                    Atom xmlAtom = new Atom();
                    xmlAtom.Load(SegmentList[i].xmlData);
                    if (xmlAtom.TagElementList.Count > 0)
                    {
                        TagIndex = i;
                        {
                            i = SegmentList.Count;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Puts TagIndex on the last segment that passes the repeat and tag-element test, leaving
        /// it unchanged if none does.
        /// </summary>
        public void GoToLastSegmentXML()
        {
            for (int i = SegmentList.Count - 1; i > -1; i--)
            {
                if (i >= 0 && i <= SegmentList.Count - 1 && SegmentList[i].IndexOfFirstXmlDataMatch < 0)
                {
                    Atom xmlAtom = new Atom();
                    xmlAtom.Load(SegmentList[i].xmlData);
                    if (xmlAtom.TagElementList.Count > 0)
                    {
                        TagIndex = i;
                        {
                            i = -1;

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Counts the segments the XML navigation can land on, using the same test; each segment's
        /// XmlData is parsed once per call.
        /// </summary>
        public int GetXMLCount()
        {
            int fcount = 0;
            for (int i = SegmentList.Count - 1; i > -1; i--)
            {
                if (i >= 0 && i <= SegmentList.Count - 1 && SegmentList[i].IndexOfFirstXmlDataMatch < 0)
                {
                    Atom xmlAtom = new Atom();
                    xmlAtom.Load(SegmentList[i].xmlData);
                    if (xmlAtom.TagElementList.Count > 0)
                    {
                        fcount++;
                    }
                }

            }
            return fcount;
        }
        /// <summary>
        /// Moves CurrentIndex back to the nearest segment with a status above 0, leaving it
        /// unchanged if none precedes it.
        /// </summary>
        public void GoToPreviousSegmentAll ()
        {
            Segment newSegment = new Segment();
            int SegmentListStartIndex = CurrentIndex-1;
            for (int i = SegmentListStartIndex; i > -1; i--)
            {
                if (SegmentList[i].Status > 0)
                {
                    newSegment = SegmentList[i];
                    CurrentIndex = i;
                    i = -1;
                }
            }
        }

        /// <summary>
        /// Steps CurrentIndex forward by exactly one whatever the status, and leaves it unchanged
        /// at the last segment, e.g. CurrentIndex equal to Count - 1 makes the loop start at Count
        /// and not run.
        /// </summary>
        public void GoToNextSegmentAll()
        {
            Segment newSegment = new Segment();
            int SegmentListStartIndex = CurrentIndex +1;
            for (int i = SegmentListStartIndex; i < SegmentList.Count; i++)
            {
                newSegment = SegmentList[i];
                CurrentIndex = i;
                i = SegmentList.Count;
            }
        }

        /// <summary>
        /// Puts CurrentIndex on the first segment with a status above 0; it is unchanged when no
        /// segment qualifies.
        /// </summary>
        public void GoToFirstSegmentAll()
        {
            for (int i = 0; i < SegmentList.Count; i++)
            {
                if (SegmentList[i].Status > 0)
                {
                    CurrentIndex = i;
                    i = SegmentList.Count;
                }
            }
        }

        /// <summary>
        /// Puts CurrentIndex on the last segment with a status above 0; it is unchanged when no
        /// segment qualifies.
        /// </summary>
        public void GoToLastSegmentAll()
        {
            for (int i = SegmentList.Count-1; i > -1; i--)
            {
                if (SegmentList[i].Status > 0)
                {
                    CurrentIndex = i;
                    i = -1;
                    
                }
            }
        }
        /// <summary>
        /// Keeps only letters and digits and lowercases the result, so "Don't press F1!" becomes
        /// "dontpressf1"; this lets searches ignore spaces, punctuation and case.
        /// </summary>
        public string GetlowercaseEditedSourceWithOnlyLettersAndDigits(String OriginalString)
        {  
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < OriginalString.Length; i++)
            {
                char c = OriginalString[i];
                if (char.IsLetterOrDigit(c))
                {
                    sb.Append(c);
                }
            }

            return sb.ToString().ToLower();
        }
        /// <summary>
        /// Finds translated segments whose normalized ControlledEnglish or Translation contains the
        /// normalized search text, so "Save-As" also finds "save as". A segment that matches on
        /// both sides is added twice, and the result is ordered by SimpleSegment's own comparison.
        /// </summary>
        public List<SimpleSegment> LookupSearchTextSmallestFirst(string SearchText )
        {
            SearchText = GetlowercaseEditedSourceWithOnlyLettersAndDigits(SearchText);
           List<SimpleSegment> Segements = new List<SimpleSegment>();
            for (int i = 0; i < SegmentList.Count; i++)
            {
                if (SegmentList[i].Translation.Length > 0)
                {
                    if (GetlowercaseEditedSourceWithOnlyLettersAndDigits(SegmentList[i].ControlledEnglish).Contains(SearchText))
                    {
                        SimpleSegment newsegment = new SimpleSegment();
                        newsegment.Source = SegmentList[i].ControlledEnglish;
                        newsegment.Translation = SegmentList[i].Translation;
                        Segements.Add(newsegment);
                    }
                    if (GetlowercaseEditedSourceWithOnlyLettersAndDigits(SegmentList[i].Translation.ToLower()).Contains(SearchText))
                    {
                        SimpleSegment newsegment = new SimpleSegment();
                        newsegment.Source = SegmentList[i].ControlledEnglish;
                        newsegment.Translation = SegmentList[i].Translation;
                        Segements.Add(newsegment);
                    }
                }
            }
            Segements.Sort();
            return Segements;
        }
        /// <summary>
        /// Builds a plain-text report of translated segments whose ControlledEnglish or Translation
        /// contains the trimmed search text, ignoring case. Each hit is numbered and followed by a
        /// star separator; English hits list English first, translation hits list the translation
        /// first, and a segment matching on both sides appears twice.
        /// </summary>
        public string LookupSearchTextA(string SearchText)
        {
            string Rt = "\r\n";
            SearchText = SearchText.ToLower().Trim();
            StringBuilder sb = new StringBuilder();
            int RecordCount = 0;
            for (int i = 0; i < SegmentList.Count; i++)
            {
                if (SegmentList[i].Translation.Length > 0)
                {
                    if (SegmentList[i].ControlledEnglish.ToLower().Contains(SearchText))
                    {
                        RecordCount++;
                        sb.Append(RecordCount.ToString() + Rt);
                        sb.Append(SegmentList[i].ControlledEnglish + Rt);
                        sb.Append(Rt);
                        sb.Append(SegmentList[i].Translation + Rt);
                        sb.Append(Rt);
                        sb.Append("* * * * * * * * * * * *");
                        sb.Append(Rt);
                        sb.Append(Rt);
                    }
                    if (SegmentList[i].Translation.ToLower().Contains(SearchText))
                    {
                        RecordCount++;
                        sb.Append(RecordCount.ToString() + Rt);
                        sb.Append(SegmentList[i].Translation + Rt);
                        sb.Append(Rt);
                        sb.Append(SegmentList[i].ControlledEnglish + Rt);
                        sb.Append(Rt);
                        sb.Append("* * * * * * * * * * * *");
                        sb.Append(Rt);
                        sb.Append(Rt);
                    }
                }
            }
            return sb.ToString();
        }
       
        /// <summary>
        /// Splits text into sentences and also after every colon. A tab is placed after each
        /// sentence found by GetSentences and after each colon, then the text is split on tabs and
        /// empty pieces are dropped. For example, "Note: Open it. Close it." yields "Note:", "Open
        /// it." and "Close it."; text with no sentence-ending period and no colon comes back as one
        /// piece.
        /// </summary>
        public StringCollection CutTextForReal(string mText)
        {
            StringCollection strCol = new StringCollection();
            bool DontDoSegmentation = false;
            if (DontDoSegmentation)
            {
                strCol.Add(mText);
            }
            else
            {
                    try
                {
                    StringCollection sentences = GetSentences(mText);
                    int HoldZero = 0;
                    for (HoldZero = 0; HoldZero < sentences.Count; HoldZero++)
                    {
                        // Replace inserts the tab after every occurrence of the sentence, so a
                        // sentence repeated in the text is cut at each place it appears.
                        mText = mText.Replace(sentences[HoldZero], sentences[HoldZero] + "\t");
                    }
                    mText = mText.Replace(":", ":\t");
                    string[] SomeTokens = mText.Split("\t".ToCharArray());
                    for (int i = 0; i < SomeTokens.Length; i++)
                    {
                        string StrippedToken = SomeTokens[i].Trim();
                        if (StrippedToken.Length > 0)
                        {
                            strCol.Add(SomeTokens[i].Trim());
                        }
                    }
                }
                catch (Exception e)
                {

                    MessageBox.Show(e.ToString());
                }
                

            }
            return strCol;
            
        }
        /// <summary>
        /// Returns a one-element collection holding mText exactly as given, untrimmed and even when
        /// empty; the Fill methods trim each piece and skip empty ones afterwards.
        /// </summary>
        public StringCollection CutText(string mText)
        {
            StringCollection strCol = new StringCollection();
            bool DontDoSegmentation = true;
            if (DontDoSegmentation)
            {
                strCol.Add(mText);
            }
            else
            {

                try
                { 
                    StringCollection sentences = GetSentences(mText);
                    int HoldZero = 0;
                    for (HoldZero = 0; HoldZero < sentences.Count; HoldZero++)
                    {
                        mText = mText.Replace(sentences[HoldZero], sentences[HoldZero] + "\t");
                    }
                        mText = mText.Replace(":", ":\t");
                    string[] SomeTokens = mText.Split("\t".ToCharArray());
                    for (int i = 0; i < SomeTokens.Length; i++)
                    {
                        string StrippedToken = SomeTokens[i].Trim();
                        if (StrippedToken.Length > 0)
                        {
                            strCol.Add(SomeTokens[i].Trim());
                        }
                    }
                }
                catch (Exception e)
                {

                    MessageBox.Show(e.ToString());
                }

            }
            return strCol;
        }

        /// <summary>
        /// Returns the trimmed sentences found from a word boundary up to the first period followed
        /// by whitespace or the end of the text. Text after the last such period is not returned:
        /// "Version 2.5 ships. Done" gives only "Version 2.5 ships.", since the period in 2.5 is
        /// followed by a digit.
        /// </summary>
        public StringCollection GetSentences(string mText)
        {
            StringCollection strCol = new StringCollection();
            string cc = "Entry Type: Whole Number specifying TRUE (1) or FALSE (0). Default value is 0.";
            cc = mText;
            string word_pattern = "\\w+";
            word_pattern = "[^.]+";
            word_pattern = "\\b(?<sentence>.*?\\.(?:\\s|$))";

            // Select all the sentences 
            MatchCollection mc = Regex.Matches(cc, word_pattern);
            for (int i = 0; i < mc.Count; i++)
            {
                
                strCol.Add(mc[i].Value.Trim());
                  
              }
             return strCol;
        }
        /// <summary>
        /// Counts runs of word characters, so "don't" counts as 2 words and "2.5" as 2.
        /// </summary>
        public int GetWordCountFromText(string mText)
        {
            string cc = mText;
            string word_pattern = "\\w+";

            // Select all the words 
            MatchCollection mc = Regex.Matches(cc, word_pattern);
            return mc.Count;
        }
        /// <summary>
        /// Sums source-English word counts over the segments with exactly the given status;
        /// repeated texts are counted each time they occur.
        /// </summary>
        public int GetWordCount( int Status)
        {
            int fWordCount = 0;
            for (int i = 0; i < SegmentList.Count; i++)
            {
                if (SegmentList[i].Status == Status)
                {
                    fWordCount += GetWordCountFromText(SegmentList[i].SourceEnglish);
                }
            }
            return fWordCount;
        }
        /// <summary>
        /// Counts each distinct source text once, comparing trimmed and lowercased text, so "Save."
        /// and "save. " together add 1 word rather than 2.
        /// </summary>
        public int GetTotalWordCount()
        {
            int fWordCount = 0;
            StringDictionary d1 = new StringDictionary();
            for (int i = 0; i < SegmentList.Count; i++)
            {
                string Text = SegmentList[i].SourceEnglish.Trim().ToLower();
                if (!d1.ContainsKey(Text))
                {
                    fWordCount += GetWordCountFromText(SegmentList[i].SourceEnglish);
                    d1.Add(Text, "");
                }
                
            }
            return fWordCount;
        }
    }
}
