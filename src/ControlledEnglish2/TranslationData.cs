/*
 * Keeps the working list of translation segments and the operations on it. It loads paragraphs
 * from the SQL Server Paragraphs table into segments, marks repeated source text, scores word
 * overlap to suggest earlier work, merges two saved segment files, and moves three separate
 * cursors through the list. The fill methods are the entry point: they parse each paragraph's
 * XmlData through Atom, cut the text into pieces, and append Segment objects with Status -2,
 * linking repeats to their first occurrence through FirstMatchIndex. Assign, TranslateAll and the
 * NoDuplicate navigation then read those repeat flags. The caller shares CurrentIndex,
 * ControlledIndex and TagIndex with the navigation methods and reads the chosen index after each
 * call.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Collections.Specialized;
using ControlledEnglish;
using DataBaseBuster;
using WordListCreator2.Classes;

namespace ControlledEnglish2
{
    /// <summary>
    /// Owns SegmentList and the three cursors over it, and every method works on this one list.
    /// Links between repeated segments are stored as indexes into the list, so removing or
    /// reordering items would leave those indexes pointing at other segments.
    /// </summary>
    public class TranslationData
    {


        /// <summary>
        /// Cursor moved only by the NoDuplicate navigation methods. The constructor's -1 means no
        /// segment is chosen yet, so the first GoToNextSegmentNoDuplicate call starts searching at
        /// index 0.
        /// </summary>
        public int ControlledIndex;
        /// <summary>
        /// Cursor moved by GoToPrevious/NextSegment and the ...All methods. It is independent of
        /// the other two cursors, so moving one leaves the others where they were.
        /// </summary>
        public int CurrentIndex;
        /// <summary>
        /// Cursor over segments that carry XML tags, moved by the ...XML methods.
        /// GetAllMatchingPIndexes also starts its search one position before it.
        /// </summary>
        public int TagIndex;





        /// <summary>
        /// Segments in load order. The fill methods append to this list and never clear it, so a
        /// second fill keeps the earlier segments and adds a new set, with no repeat links to the
        /// old ones.
        /// </summary>
        public List<Segment> SegmentList;

     










        /// <summary>
        /// Set once from DataBaseConnectionInformation in the constructor. Both GetDataSet
        /// overloads read ConnStr from a new DataBaseConnectionInformation on each call instead of
        /// using this field.
        /// </summary>
        public string ConnectionString;



        /// <summary>
        /// Starts with an empty list and all cursors at -1, which the forward navigation methods
        /// treat as the position before the first segment.
        /// </summary>
        public TranslationData()
        {

             SegmentList = new List<Segment>();
             CurrentIndex = -1;
             ControlledIndex = -1;
             TagIndex = -1;
             DataBaseConnectionInformation Info = new DataBaseConnectionInformation();


             ConnectionString = Info.ConnStr; 
           
            

            



        }


        /// <summary>
        /// Gets the plain text of a paragraph by loading its XmlData into an Atom and returning
        /// Atom.Text. The fill methods call it once per database row.
        /// </summary>
        public string ParseSourceTextFromXmlData(string xmlData)
        {
            bool b = true;
            if (b)
            {
                Atom a = new Atom();
                a.Load(xmlData);
                return a.Text;
            }


            
            string data = xmlData;
            string pattern = "<text>.*</text>";
            MatchCollection mm = Regex.Matches(data, pattern);
            string sourceEnglishText="";

            for (int i = 0; i < mm.Count; i++)
            {
                sourceEnglishText = mm[i].Value.Trim();
            }
            
            sourceEnglishText = sourceEnglishText.Remove(0, 6);
            sourceEnglishText = sourceEnglishText.Remove(sourceEnglishText.Length-7, 7);
            
            //remove <text>    </text> from the data we just looked up.

            if (sourceEnglishText.Length == 0)
            {
                System.Windows.Forms.MessageBox.Show(xmlData);
            }

            return sourceEnglishText;

        }



        /// <summary>
        /// Loads one language's paragraphs as segments, one segment per paragraph, because CutText
        /// returns the whole text as one item. State-1 paragraphs for Id_Language are read in
        /// PIndex order. A paragraph is skipped when its PIndex already has a state above 1 under
        /// LanguageIdKorean. Returns the number of state-1 rows read, skipped rows included, not
        /// the number of segments added.
        /// </summary>
        public int FillLanguageSegmentsFromDatabase(string LanguageIdKorean, string Id_Language)
        {
            // Only state-1 paragraphs with XmlData present are candidates. The ORDER BY keeps
            // segments from one paragraph next to each other, which is the layout
            // GetAllMatchingPIndexes scans for.
            string sql ="SELECT XmlData , Id, PIndex \r\n  FROM [dbo].[Paragraphs]\r\nWhere  Id_Language=@Id_Language and XmlData IS NOT NULL and Id_ParagraphState=1 order by PIndex ASC";
            DataSet ds = GetDataSet(sql, new SqlParameter("@Id_Language", Id_Language));


            // The same table queried with LanguageIdKorean and states above 1. Only the PIndex
            // column of this result is used, to mark the paragraphs excluded below.
            string sql2 = "SELECT XmlData , Id, PIndex \r\n  FROM [dbo].[Paragraphs]\r\nWhere  Id_Language=@Id_Language and XmlData IS NOT NULL and Id_ParagraphState>1 order by PIndex ASC";
            DataSet ds2= GetDataSet(sql2, new SqlParameter("@Id_Language", LanguageIdKorean));

            List<int> curr = new List<int>();

           

            // Any failure while reading PIndex is swallowed, for example a DBNull that fails the
            // int cast. curr then keeps only the values gathered before that row, so fewer
            // paragraphs get skipped.
            try
            {
                foreach (DataRow row in ds2.Tables[0].Rows)     
                {
                  
                    int r = (int)row["PIndex"]; 

                    curr.Add(r);
                }
            }
            catch(Exception e)
            {
            }




           



            // rows counts every state-1 row and is the return value. kk counts only the paragraphs
            // actually turned into segments and is shown in a message box at the end.
            int rows = ds.Tables[0].Rows.Count;
            int kk = 0;

            // Maps lower-cased, trimmed segment text to the SegmentList index of its first
            // occurrence, stored as a string. It exists only for this call, so text matching a
            // segment from an earlier fill is not linked.
            StringDictionary hash = new StringDictionary();




            int rowss=0;



            foreach (DataRow row in ds.Tables[0].Rows)
            {
                rowss++;
                // The query excludes NULL XmlData, so this cast always receives a value.
                string data = (string)row["XmlData"]; 

                // Each of the first three rows shows its raw XmlData and its extracted text in
                // modal message boxes. The load therefore stops for six clicks whenever at least
                // three rows exist.
                if (rowss < 4)
                    System.Windows.Forms.MessageBox.Show(data);


                    string sourceEnglishText = ParseSourceTextFromXmlData(data); 

                if (rowss<4)
                    System.Windows.Forms.MessageBox.Show(sourceEnglishText);


               
                //sourceEnglishText is the text extracted from the XML.                

                StringCollection sc = new StringCollection();
                sc = CutText(sourceEnglishText); //this code cuts the sourceEnglishText into many strings in this StringCollection.



                // PIndex is cast straight to int outside any try. A column of another type would
                // throw InvalidCastException here and end the whole fill.
                int r = (int)row["PIndex"];

               

                bool b = true;

                // Linear search of curr, where setting u to curr.Count ends the loop at the first
                // hit. Example: with curr = {4, 7} and r = 7, b becomes false and the paragraph is
                // skipped.
                for (int u = 0; u < curr.Count; u++)
                {
                    if (curr[u] == r)
                    {
                        b = false;
                        u = curr.Count;
                    }
                }

                if (b)
                {
                    kk++;
                    // Id is read as int and widened to long for DataBase_Id.
                    long Id_p = Convert.ToInt64((int)row["Id"]);

                    // k numbers this paragraph's non-empty pieces from 0. With CutText's single
                    // piece it is 0 for every segment made here.
                    int k=0;
                    for (int w = 0; w < sc.Count; w++) 
                    {
                        try
                        {

                            string s = sc[w].Trim();
                            if (s.Length > 0)
                            {
                                Segment segmm = new Segment();

                                segmm.ControlledEnglish = s;
                               
                                // -2 is the starting status of a loaded segment. UpdateFile and
                                // UpdateFileOld do not carry segments in this status into the
                                // translated file.
                                segmm.Status =-2;
                                

                             

                                segmm.SourceEnglish = s;

                                segmm.PIndex_SubCount=k;
                                k++;
                                //this is the number to know which of the multiple segments came from the same sentence.


                                //this tells us where this text came from
                                segmm.DataBase_PIndex = r;
                                segmm.DataBase_Id = Id_p;

                                //project ID
                                segmm.ProjectID = Id_Language;
                                segmm.KoreanLanguageID = LanguageIdKorean;
                                segmm.xmlData = data;



                                // Example: 'Close the valve.' in paragraph 3 and 'close the
                                // VALVE.' in paragraph 9 share the key 'close the valve.'. The
                                // second segment gets FirstMatchIndex pointing at the first and
                                // copies its ControlledEnglish. Both are flagged ExactMatchSource,
                                // but only the first has FirstMatchSource true.
                                string key= s.ToLower().Trim();
                                if (hash.ContainsKey(key))
                                {
                                    
                                    int t=Convert.ToInt32(hash[key],10);

                                    SegmentList[t].FirstMatchSource = true;

                                    SegmentList[t].ExactMatchSource = true;

                                    segmm.ExactMatchSource = true;
                                    segmm.FirstMatchSource = false;
                                    segmm.FirstMatchIndex = t;

                                    segmm.ControlledEnglish = SegmentList[t].ControlledEnglish;
                                }
                                else
                                {
                                    // SegmentList.Count taken before the Add below is exactly the
                                    // index the new segment will get, so the Add must stay after
                                    // this step.
                                    hash.Add(key, SegmentList.Count.ToString());
                                }



                                SegmentList.Add(segmm);

                            }

                        }
                        catch (Exception e)
                        {
                            // A failure on one piece is shown to the user and the loop continues
                            // with the next piece of the same paragraph.
                            System.Windows.Forms.MessageBox.Show(e.ToString());
                        }
                    }//end of sc stuff.





                    }//end of if b





            } //end of foreach

            MessageBox.Show(kk.ToString());



            return rows;//end of fill

        }






        /// <summary>
        /// Same load as FillLanguageSegmentsFromDatabase, except each paragraph is cut with
        /// CutTextForReal. One paragraph can therefore yield several segments, numbered by
        /// PIndex_SubCount and sharing DataBase_PIndex, DataBase_Id and xmlData.
        /// </summary>
        public int FillLanguageSegmentsFromDatabaseSingleSentences(string LanguageIdKorean, string Id_Language)
        {
            string sql = "SELECT XmlData , Id, PIndex \r\n  FROM [dbo].[Paragraphs]\r\nWhere  Id_Language=@Id_Language and XmlData IS NOT NULL and Id_ParagraphState=1 order by PIndex ASC";
            DataSet ds = GetDataSet(sql, new SqlParameter("@Id_Language", Id_Language));


            string sql2 = "SELECT XmlData , Id, PIndex \r\n  FROM [dbo].[Paragraphs]\r\nWhere  Id_Language=@Id_Language and XmlData IS NOT NULL and Id_ParagraphState>1 order by PIndex ASC";
            DataSet ds2 = GetDataSet(sql2, new SqlParameter("@Id_Language", LanguageIdKorean));

            List<int> curr = new List<int>();



            try
            {
                foreach (DataRow row in ds2.Tables[0].Rows)
                {

                    int r = (int)row["PIndex"];

                    curr.Add(r);
                }
            }
            catch (Exception e)
            {
            }







            int rows = ds.Tables[0].Rows.Count;
            int kk = 0;

            StringDictionary hash = new StringDictionary();


            int rowss = 0;


            foreach (DataRow row in ds.Tables[0].Rows)
            {
                rowss++;
                string data = (string)row["XmlData"];

                if (rowss < 4)
                    System.Windows.Forms.MessageBox.Show(data);


                string sourceEnglishText = ParseSourceTextFromXmlData(data);

                if (rowss < 4)
                    System.Windows.Forms.MessageBox.Show(sourceEnglishText);



                //sourceEnglishText is the text extracted from the XML.                

                StringCollection sc = new StringCollection();
                // Splits at sentence ends and after colons; CutTextForReal has a worked example.
                sc = CutTextForReal(sourceEnglishText); //this code cuts the sourceEnglishText into many strings in this StringCollection.



                int r = (int)row["PIndex"];



                bool b = true;

                for (int u = 0; u < curr.Count; u++)
                {
                    if (curr[u] == r)
                    {
                        b = false;
                        u = curr.Count;
                    }
                }

                if (b)
                {
                    kk++;
                    long Id_p = Convert.ToInt64((int)row["Id"]);

                    int k = 0;
                    for (int w = 0; w < sc.Count; w++)
                    {
                        try
                        {

                            string s = sc[w].Trim();
                            if (s.Length > 0)
                            {
                                Segment segmm = new Segment();

                                segmm.ControlledEnglish = s;

                                segmm.Status = -2;




                                segmm.SourceEnglish = s;

                                // Example: 'Open the door. Check: valve A.' yields three pieces
                                // numbered 0, 1 and 2, all with the same DataBase_PIndex.
                                segmm.PIndex_SubCount = k;
                                k++;
                                //this is the number to know which of the multiple segments came from the same sentence.


                                //this tells us where this text came from
                                segmm.DataBase_PIndex = r;
                                segmm.DataBase_Id = Id_p;

                                //project ID
                                segmm.ProjectID = Id_Language;
                                segmm.KoreanLanguageID = LanguageIdKorean;
                                segmm.xmlData = data;
                               
                                


                                // Repeat detection works per piece here. A sentence repeated
                                // inside otherwise different paragraphs is still linked to its
                                // first occurrence.
                                string key = s.ToLower().Trim();
                                if (hash.ContainsKey(key))
                                {

                                    int t = Convert.ToInt32(hash[key], 10);

                                    SegmentList[t].FirstMatchSource = true;

                                    SegmentList[t].ExactMatchSource = true;

                                    segmm.ExactMatchSource = true;
                                    segmm.FirstMatchSource = false;
                                    segmm.FirstMatchIndex = t;

                                    segmm.ControlledEnglish = SegmentList[t].ControlledEnglish;


                                }
                                else
                                {
                                    hash.Add(key, SegmentList.Count.ToString());
                                }



                                SegmentList.Add(segmm);

                            }

                        }
                        catch (Exception e)
                        {
                            System.Windows.Forms.MessageBox.Show(e.ToString());
                        }
                    }//end of sc stuff.

                } //end of if b

        

            } //end of foreach

            MessageBox.Show(kk.ToString());


            

            return rows;//end of fill

        }











        /// <summary>
        /// Reads BinData for the paragraph with the given Id and decodes the whole byte array with
        /// UnicodeEncoding, which by default is UTF-16 little-endian. If several rows return, the
        /// last one wins. Any error is swallowed and the empty string is returned, including a
        /// DBNull failing the byte[] cast.
        /// </summary>
        public string ConvertBinaryUnicodeDataToString(string Id)
        {
            string sql = "SELECT BinData \r\n  FROM [dbo].[Paragraphs]\r\nWhere  Id=@Id";
            DataSet ds = GetDataSet(sql, new SqlParameter("@Id", Id));

            string returnData = "";
                     
            try
            {
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    byte[] data = (byte[])row["BinData"];
                    StringBuilder builder = new StringBuilder();

                    System.Text.UnicodeEncoding encoding = new UnicodeEncoding();

                    byte[] destinationBytes = new byte[data.Length / 2];
                    int count = 0;
                    for (int i = 0; i < data.Length; i++)
                    {
                       
                        if (i % 2 == 1)
                        {
                            destinationBytes[count] = data[i];
                            count++;
                        }
                    }
                   
                    returnData = encoding.GetString(data);                   
                    
                    
                }
            }
            catch (Exception e)
            {
            }

            return returnData;

        }



        /// <summary>
        /// Turns each pair of hex digits into one char, so '4142' becomes 'AB'. The loop bound
        /// ignores a trailing odd digit, so '414' also gives 'A'. A pair that is not hex makes
        /// int.Parse throw FormatException.
        /// </summary>
        private string HexString2Ascii(string hexString)
        {
            StringBuilder sb = new StringBuilder(); int bytesPerRound = 2;
            for (int i = 0; i <= hexString.Length - bytesPerRound; i += bytesPerRound)
            {
                string hex = hexString.Substring(i, bytesPerRound);
                sb.Append(Convert.ToString((char)int.Parse(hex, System.Globalization.NumberStyles.HexNumber)));
            }
            return sb.ToString();
        }




        /// <summary>
        /// Returns the contiguous run of segments whose Atom PIndex equals PIndex, searching
        /// forward from one position before TagIndex (clamped to 0) and re-parsing xmlData at each
        /// step. Example: TagIndex = 5, PIndex = 3, and indexes 3..8 hold 2,2,3,3,3,4. The first
        /// loop stops at 5 and the second at 8, so indexes 5, 6 and 7 are returned. Matches before
        /// TagIndex - 1 are not found, and no match gives an empty list.
        /// </summary>
        public List<Segment> GetAllMatchingPIndexes(int PIndex)
        {
            List<Segment> foundMatches = new List<Segment>();
            int mmm = Math.Max(TagIndex, 0);
            int xmm = 0;

            if (mmm > 0)
                mmm--;

            bool bb = false;
            while (!bb && mmm < SegmentList.Count)
            {
                Atom aa = new Atom();
                aa.Load(SegmentList[mmm].xmlData);


                if (aa.PIndex == PIndex)
                {
                    bb = true;

                }
                else
                {
                    mmm++;
                }
            }

            // The second scan starts at the first match and stops at the first segment with a
            // different PIndex, or at the end of the list.
            xmm = mmm;
            bb = false;
            while (!bb && xmm < SegmentList.Count)
            {
                Atom aa = new Atom();
                aa.Load(SegmentList[xmm].xmlData);


                if (aa.PIndex != PIndex)
                {
                    bb = true;
                   
                }
                else
                {
                    xmm++;
                }
            }



            for (int i = mmm; i < xmm; i++)
            {
                Atom aa = new Atom();
                aa.Load(SegmentList[i].xmlData);

                if (aa.PIndex == PIndex)
                {
                    foundMatches.Add(SegmentList[i]);
                }
            }
            return foundMatches;

        }




        /// <summary>
        /// Runs a query with no parameters on a fresh adapter. Fill opens and closes the connection
        /// itself, so no connection stays open after the call.
        /// </summary>
        public DataSet GetDataSet(string SQL)
        {
            DataBaseConnectionInformation Info = new DataBaseConnectionInformation();


            string Con = Info.ConnStr; 



            SqlDataAdapter a = new SqlDataAdapter(SQL, Con);

            DataSet ds = new DataSet();           

            a.Fill(ds);

            return ds;

        }


        /// <summary>
        /// Parameterised variant used by the fill methods and ConvertBinaryUnicodeDataToString.
        /// Values travel as SqlParameter objects instead of being pasted into the SQL text.
        /// </summary>
        private DataSet GetDataSet(string SQL, params SqlParameter[] Parameters)
        {
            DataBaseConnectionInformation Info = new DataBaseConnectionInformation();


            string Con = Info.ConnStr;



            SqlDataAdapter a = new SqlDataAdapter(SQL, Con);
            // A SqlParameter can belong to only one parameter collection, so each call needs newly
            // built parameters, as the callers here create them inline.
            a.SelectCommand.Parameters.AddRange(Parameters);

            DataSet ds = new DataSet();

            a.Fill(ds);

            return ds;

        }


        /// <summary>
        /// Suggests earlier segments whose source wording resembles the segment at
        /// SegmentListIndex. Only segments before it with non-empty ControlledEnglish are scored.
        /// Each score is written into the candidate's Tag, and candidates reaching smallestScore
        /// are returned after Sort, whose order comes from Segment's own comparison.
        /// </summary>
        public List<Segment> AutomaticallyLookUpPreviousControlledEnglish(decimal smallestScore, int SegmentListIndex)
        {
            List<Segment> returnables = new List<Segment>();


           
            string NamePattern = "";

            // A word is a run of letters, digits, underscores and apostrophes, so "don't" stays
            // one word for scoring.
            NamePattern = "[\\w']+";

            WordSorter WS = new WordSorter();

            // Both sides go through the same WordSorter call with the same pattern and flag, so
            // GetScore compares lists built the same way.
            List<MatchUnit> LMU_A = WS.SortFromTextWithPattern(NamePattern, SegmentList[SegmentListIndex].SourceEnglish, true);


            for (int i = 0; i < SegmentListIndex; i++)
            {
                // ControlledEnglish is read with .Length, so every earlier segment needs a
                // non-null value here or the call throws NullReferenceException.
                if (SegmentList[i].ControlledEnglish.Length > 0)
                {
                    List<MatchUnit> LMU_B = WS.SortFromTextWithPattern(NamePattern, SegmentList[i].SourceEnglish, true);

                    decimal tempScore = GetScore(LMU_A,LMU_B);
                    if (tempScore >= smallestScore)
                    {
                        // Tag is overwritten on the shared Segment object, so a later lookup
                        // replaces the score seen by anyone holding an earlier result list.
                        SegmentList[i].Tag = tempScore;
                        returnables.Add(SegmentList[i]);
                    
                    }

                }
            }

            returnables.Sort();


            
            
            
            return returnables;
        
        
        }



        /// <summary>
        /// Same scoring as AutomaticallyLookUpPreviousControlledEnglish, but on ControlledEnglish
        /// text and across the whole list, among segments that already have a Translation. The
        /// segment at SegmentListIndex is scored too when it has one.
        /// </summary>
        public List<Segment> AutomaticallyLookUpPreviousTranslations(decimal smallestScore, int SegmentListIndex)
        {
            List<Segment> returnables = new List<Segment>();



            string NamePattern = "";

            NamePattern = "[\\w']+";

            WordSorter WS = new WordSorter();

            List<MatchUnit> LMU_A = WS.SortFromTextWithPattern(NamePattern, SegmentList[SegmentListIndex].ControlledEnglish, true);


            for (int i = 0; i < SegmentList.Count; i++)
            {
                // Translation is read with .Length, so every segment needs a non-null Translation
                // or this throws NullReferenceException.
                if (SegmentList[i].Translation.Length > 0)
                {
                    List<MatchUnit> LMU_B = WS.SortFromTextWithPattern(NamePattern, SegmentList[i].ControlledEnglish, true);

                    decimal tempScore = GetScore(LMU_A, LMU_B);
                    if (tempScore >= smallestScore)
                    {
                        SegmentList[i].Tag = tempScore;
                        returnables.Add(SegmentList[i]);

                    }

                }
            }

            returnables.Sort();




            return returnables;


        }





        /// <summary>
        /// Counts every pair of equal words (trimmed, lower-cased) between the lists, so a repeated
        /// word counts once per pairing. It then subtracts half the length difference using integer
        /// division and scales by Original's length to a percentage. Example: Original [open,
        /// valve] and A [open, the, main, valve, now] give 2 matches, (5-2)/2 = 1, and (2-1)/2*100
        /// = 50. Results can go above 100 or below 0.
        /// </summary>
        public decimal GetScore(List<MatchUnit> Original, List<MatchUnit> A)
        {
            decimal score = 0;

            try
            {

                for (int i = 0; i < Original.Count; i++)
                {


                    for (int j = 0; j < A.Count; j++)
                    {
                        if (Original[i].word.Trim().ToLower() == A[j].word.Trim().ToLower())
                        {
                            score++;
                        }

                    }
                }
                // The difference is computed in int, so halving truncates toward zero before the
                // decimal subtraction. A difference of 3 removes 1, not 1.5. A shorter A adds to
                // the score: lengths 4 and 1 give (1-4)/2 = -1, which adds 1.
                score = score - ((A.Count - Original.Count) / 2);

                // An empty Original makes this decimal division throw DivideByZeroException. The
                // catch swallows it, so the method returns 0 minus A.Count/2 in integer division.
                score = score / Original.Count;
                score = score * 100;

            }
            catch (Exception e)
            {

            }
            
            return score;
        }





        /// <summary>
        /// Copies Translation and ControlledEnglish into each linked repeat from the segment its
        /// FirstMatchIndex points at, and sets its Status to 3. One forward pass is enough because
        /// the fill methods point each repeat at the first occurrence of its text.
        /// </summary>
        public void TranslateAll()
        {
          

            for (int i = 0; i < SegmentList.Count; i++)
            {
                int k = SegmentList[i].FirstMatchIndex;
                if (k > -1)
                {
                    SegmentList[i].Translation = SegmentList[k].Translation;
                    SegmentList[i].ControlledEnglish = SegmentList[k].ControlledEnglish;
                    SegmentList[i].Status = 3;
                    
                }

                
            }

           

        }




        /// <summary>
        /// Same copy as TranslateAll, but Status is left unchanged.
        /// </summary>
        public void TranslateAll2()
        {


            for (int i = 0; i < SegmentList.Count; i++)
            {
                int k = SegmentList[i].FirstMatchIndex;
                if (k > -1)
                {
                    SegmentList[i].Translation = SegmentList[k].Translation;
                    SegmentList[i].ControlledEnglish = SegmentList[k].ControlledEnglish;
                   
                }

            }



        }






        /// <summary>
        /// Compares two saved segment files by ID and returns one readable line per difference. It
        /// reports controlled IDs missing from the translated file and translated IDs missing from
        /// the controlled file. For IDs present in both, it reports a status mismatch and a
        /// SourceEnglish mismatch. Each check is a nested linear scan, so the cost grows with the
        /// product of the list sizes. Neither file is saved.
        /// </summary>
        public StringCollection CheckDifferences(string ControlledEnglishFile, string FileBeingTranslated)
        {


            StringCollection Changes = new StringCollection();



            SegmentGroup ControlledGroup = new SegmentGroup();
            ControlledGroup.Open(ControlledEnglishFile);


            SegmentGroup Translated = new SegmentGroup();
            Translated.Open(FileBeingTranslated);
            List<Segment> News = new List<Segment>();

            int differences=0;
            for (int i = 0; i < ControlledGroup.Data.SegmentList.Count; i++)
            {
                bool b = false;
                for (int j = 0; j < Translated.Data.SegmentList.Count; j++)
                {
                    // Setting j to the count ends the inner loop at the first match. With repeated
                    // IDs, only the first matching segment on the other side is compared in each
                    // check.
                    if (ControlledGroup.Data.SegmentList[i].ID == Translated.Data.SegmentList[j].ID)
                    {
                        b = true;
                        j = Translated.Data.SegmentList.Count;
                    }


                }
                if (!b)
                {
                    differences++;

                    Changes.Add("Controlled Not found : " + ControlledGroup.Data.SegmentList[i].ID);

                }
            }









            for (int i = 0; i < Translated.Data.SegmentList.Count; i++)
            {
                bool b = false;
                for (int j = 0; j < ControlledGroup.Data.SegmentList.Count; j++)
                {
                    if (ControlledGroup.Data.SegmentList[j].ID == Translated.Data.SegmentList[i].ID)
                    {
                        b = true;
                        j = ControlledGroup.Data.SegmentList.Count;
                    }


                }
                if (!b)
                {
                    differences++;

                    Changes.Add("Trans : " + Translated.Data.SegmentList[i].ID);

                }
            }






            for (int i = 0; i < Translated.Data.SegmentList.Count; i++)
            {
                for (int j = 0; j < ControlledGroup.Data.SegmentList.Count; j++)
                {
                    if (ControlledGroup.Data.SegmentList[j].ID == Translated.Data.SegmentList[i].ID)
                    {
                        if (ControlledGroup.Data.SegmentList[j].Status != Translated.Data.SegmentList[i].Status)
                        {
                          
                            Changes.Add("Status MissMatch : " + ControlledGroup.Data.SegmentList[j].ID + " & Trans : " + Translated.Data.SegmentList[i].ID);
                        }
                        j = ControlledGroup.Data.SegmentList.Count;


                    }


                }
            }






            for (int i = 0; i < Translated.Data.SegmentList.Count; i++)
            {
                for (int j = 0; j < ControlledGroup.Data.SegmentList.Count; j++)
                {
                    if (ControlledGroup.Data.SegmentList[j].ID == Translated.Data.SegmentList[i].ID)
                    {
                        if (ControlledGroup.Data.SegmentList[j].SourceEnglish != Translated.Data.SegmentList[i].SourceEnglish)
                        {

                            Changes.Add("Source English Controlled : " + ControlledGroup.Data.SegmentList[j].SourceEnglish + " Translated Source English : " + Translated.Data.SegmentList[i].SourceEnglish + " & Trans : " + Translated.Data.SegmentList[i].ID);
                        }
                        j = ControlledGroup.Data.SegmentList.Count;


                    }


                }
            }





           return Changes;
        
        
        }






        /// <summary>
        /// Merges the controlled file into the translated file by ID and saves both. For a matched
        /// pair the side with progress wins. A translated status above 0 copies status and
        /// translation back into the controlled segment; otherwise the controlled status,
        /// ControlledEnglish and Translation overwrite the translated segment. Unmatched controlled
        /// segments with status above -2 are appended. Returns the number appended.
        /// </summary>
        public int UpdateFile(string ControlledEnglishFile, string FileBeingTranslated)
        {


            SegmentGroup ControlledGroup = new SegmentGroup();
            ControlledGroup.Open(ControlledEnglishFile);


            SegmentGroup Translated = new SegmentGroup();
            Translated.Open(FileBeingTranslated);
            List<Segment> News = new List<Segment>();
            
            for(int i=0;i<ControlledGroup.Data.SegmentList.Count;i++)
            {
                bool b=false;
                for (int j = 0; j < Translated.Data.SegmentList.Count;j++)
                {
                    if(ControlledGroup.Data.SegmentList[i].ID==Translated.Data.SegmentList[j].ID)
                    {
                        // Example: a translated segment with status 3 overwrites the controlled
                        // side. One with status 0 or below takes everything from the controlled
                        // side, including an empty Translation if the controlled segment has none.
                        if (Translated.Data.SegmentList[j].Status > 0)
                        {
                            ControlledGroup.Data.SegmentList[i].Status = Translated.Data.SegmentList[j].Status;
                            ControlledGroup.Data.SegmentList[i].Translation = Translated.Data.SegmentList[j].Translation;
                        }
                        else
                        {
                            Translated.Data.SegmentList[j].Status = ControlledGroup.Data.SegmentList[i].Status;
                            Translated.Data.SegmentList[j].ControlledEnglish = ControlledGroup.Data.SegmentList[i].ControlledEnglish;
                            Translated.Data.SegmentList[j].Translation = ControlledGroup.Data.SegmentList[i].Translation; 
                        }


                        b = true;
                        j=Translated.Data.SegmentList.Count;
                    }
                    
                
                }
                // Status -2 is the status the fill methods give freshly loaded segments, so
                // segments never moved past it stay out of the translated file.
                if(!b && ControlledGroup.Data.SegmentList[i].Status > -2)
                {
                    News.Add(ControlledGroup.Data.SegmentList[i]);
                }
            }





            for (int i = 0; i < News.Count; i++)
            {
                // The controlled group's Segment objects themselves are appended, so both groups'
                // lists hold the same objects until saved.
                Translated.Data.SegmentList.Add(News[i]);

            }




            // The translated file is written first. If the second Save fails, the translated file
            // already holds the merged result while the controlled file does not.
            Translated.Save(FileBeingTranslated);
            ControlledGroup.Save(ControlledEnglishFile);


            return News.Count;
        
        
        }





        /// <summary>
        /// Older merge that only appends unmatched controlled segments with status above -2 and
        /// saves the translated file. Matched pairs are left untouched, and the controlled file is
        /// not written.
        /// </summary>
        public int UpdateFileOld(string ControlledEnglishFile, string FileBeingTranslated)
        {


            SegmentGroup ControlledGroup = new SegmentGroup();
            ControlledGroup.Open(ControlledEnglishFile);


            SegmentGroup Translated = new SegmentGroup();
            Translated.Open(FileBeingTranslated);
            List<Segment> News = new List<Segment>();
            
            for(int i=0;i<ControlledGroup.Data.SegmentList.Count;i++)
            {
                bool b=false;
                for (int j = 0; j < Translated.Data.SegmentList.Count;j++)
                {
                    if(ControlledGroup.Data.SegmentList[i].ID==Translated.Data.SegmentList[j].ID)
                    {
                        b=true;
                        j=Translated.Data.SegmentList.Count;
                    }
                    
                
                }
                if(!b && ControlledGroup.Data.SegmentList[i].Status > -2)
                {
                    News.Add(ControlledGroup.Data.SegmentList[i]);
                }
            }

            


            for (int i = 0; i < News.Count; i++)
            { 
                Translated.Data.SegmentList.Add(News[i]);
    
            }




            Translated.Save(FileBeingTranslated);
            return News.Count;
        
        
        }




















        /// <summary>
        /// Builds a new Segment for Source and links it to the first list segment that
        /// SourceIsTheSame accepts, marking that one as first and exact match. The returned segment
        /// is not added to SegmentList, and its own FirstMatchSource is not set.
        /// </summary>
        public Segment CheckSourceForMatches(string Source)
        {
            Segment NewSeg = new Segment();
            NewSeg.SourceEnglish = Source;



            for (int i = 0; i < SegmentList.Count; i++)
            {
                if (SegmentList[i].SourceIsTheSame(NewSeg.SourceEnglish))
                {
                    SegmentList[i].FirstMatchSource = true;
                    SegmentList[i].ExactMatchSource = true;
                    NewSeg.ExactMatchSource = true;
                    NewSeg.FirstMatchIndex = i;
                    i = SegmentList.Count;

                }
            
            
            }









            return NewSeg;
        
        
        
        }



        /// <summary>
        /// Promotes status-0 segments to status 1 when they are unique or the first of a repeated
        /// group. Later repeats (ExactMatchSource true, FirstMatchSource false) stay at 0, so each
        /// distinct text gets one working segment. Other statuses are untouched.
        /// </summary>
        public void Assign()
        {



            for (int i = 0; i < SegmentList.Count; i++)
            {
                if (SegmentList[i].Status == 0)
                {
                    if (SegmentList[i].FirstMatchSource == true)
                    {
                        SegmentList[i].Status = 1;
                    }
                    else if (SegmentList[i].ExactMatchSource == false)
                    {
                        SegmentList[i].Status = 1;
                    }
                }
                    
                

            }

        
        
        }








        /// <summary>
        /// Groups segments by the tagged text of their Atom. Each segment whose tagged text
        /// appeared earlier gets IndexOfFirstXmlDataMatch set to the first one's index, and the
        /// number of such repeats is returned. First occurrences are not written, so they keep
        /// whatever value they already had. The XML navigation methods skip segments whose value is
        /// 0 or more.
        /// </summary>
        public int SetXmlDataMatches()
        {

            StringDictionary hash = new StringDictionary();
            int count = 0;
            for (int i = 0; i < SegmentList.Count; i++)
            {

                Atom a = new Atom();
                a.Load(SegmentList[i].xmlData);


                // StringDictionary keys are case-insensitive, so tagged texts differing only in
                // letter case count as repeats here. A null key would throw ArgumentNullException.
                string x = a.GetTaggedText().ToString();
                if (hash.ContainsKey(x))
                {
                    int t = Convert.ToInt32(hash[x], 10);

                    SegmentList[i].IndexOfFirstXmlDataMatch = t;
                    count++;
                    
                }
                else
                {
                    hash.Add(x, i.ToString());
                }

                
            }

            return count;
        }









        /// <summary>
        /// Moves CurrentIndex back to the nearest earlier segment with exactly SearchStatus, and
        /// leaves it unchanged when there is none. CurrentIndex must not exceed SegmentList.Count,
        /// or the first list access throws.
        /// </summary>
        public void GoToPreviousSegment(int SearchStatus)
        {
            Segment nextSegm = new Segment();
            int UpperLimit;
            UpperLimit = CurrentIndex - 1;

            for (int i = UpperLimit; i >-1; i--)
            {


                if (SegmentList[i].Status == SearchStatus)
                {
                    nextSegm = SegmentList[i];
                    CurrentIndex = i;
                    i = -1;
                }
            }



        }





        /// <summary>
        /// Moves CurrentIndex forward to the next segment with exactly SearchStatus, starting at
        /// CurrentIndex + 1. From the initial -1 the search starts at 0, and with no match the
        /// index stays where it was.
        /// </summary>
        public void GoToNextSegment(int SearchStatus)
        {
            Segment nextSegm = new Segment();

            int BottomLimit;
            BottomLimit = CurrentIndex + 1;

            for (int i = BottomLimit; i < SegmentList.Count; i++)
            {

                if (SegmentList[i].Status == SearchStatus)
                {
                    nextSegm = SegmentList[i];
                    CurrentIndex = i;
                    i = SegmentList.Count;
                }
            }

        }




        /// <summary>
        /// Like GoToPreviousSegment, but it moves ControlledIndex and skips later repeats so each
        /// distinct source text is visited once. A segment qualifies when it is not an exact match
        /// at all or is the first of its group.
        /// </summary>
        public void GoToPreviousSegmentNoDuplicate(int SearchStatus)
        {

            
            int UpperLimit;
            UpperLimit = ControlledIndex - 1;

            for (int i = UpperLimit; i > -1; i--)
            {


                if (SegmentList[i].Status == SearchStatus)
                {
                    if (SegmentList[i].ExactMatchSource == false || SegmentList[i].FirstMatchSource == true)
                    {
                        ControlledIndex = i;
                        i = -1;
                    }
                }
            }



        }



        /// <summary>
        /// Forward counterpart of GoToPreviousSegmentNoDuplicate, starting at ControlledIndex + 1
        /// with the same repeat filter.
        /// </summary>
        public void GoToNextSegmentNoDuplicate(int SearchStatus)
        {
           
            int BottomLimit;
            BottomLimit = ControlledIndex + 1;

            for (int i = BottomLimit; i < SegmentList.Count; i++)
            {

                if (SegmentList[i].Status == SearchStatus)
                {
                    if (SegmentList[i].ExactMatchSource == false || SegmentList[i].FirstMatchSource == true)
                    {
                        ControlledIndex = i;
                        i = SegmentList.Count;
                    }
                }
            }

        }



















        /// <summary>
        /// Moves TagIndex back to the nearest earlier segment that is not an XML repeat
        /// (IndexOfFirstXmlDataMatch below 0) and whose Atom has at least one tag element. Each
        /// candidate's xmlData is parsed as the search passes it.
        /// </summary>
        public void GoToPreviousSegmentXML()
        {

            int UpperLimit;
            UpperLimit = TagIndex - 1;

            for (int i = UpperLimit; i > -1; i--)
            {
                if (i >= 0 && i <= SegmentList.Count - 1)
                {
                    if (SegmentList[i].IndexOfFirstXmlDataMatch < 0)
                    {
                        Atom a = new Atom();
                        a.Load(SegmentList[i].xmlData);
                        if (a.TagElementList.Count > 0)
                        {
                            TagIndex = i;
                            i = -1;
                        }
                    }
                }


            }



        }





        /// <summary>
        /// Forward counterpart of GoToPreviousSegmentXML, starting at TagIndex + 1. TagIndex is
        /// unchanged when nothing qualifies.
        /// </summary>
        public void GoToNextSegmentXML()
        {

            int BottomLimit;
            BottomLimit = TagIndex + 1;

            for (int i = BottomLimit; i < SegmentList.Count; i++)
            {
                if (i >= 0 && i <= SegmentList.Count - 1)
                {
                    if (SegmentList[i].IndexOfFirstXmlDataMatch < 0)
                    {
                        Atom a = new Atom();
                        a.Load(SegmentList[i].xmlData);
                        if (a.TagElementList.Count > 0)
                        {
                            TagIndex = i;
                            i = SegmentList.Count;
                        }
                    }
                }

               

            }

        }






        /// <summary>
        /// Sets TagIndex to the first segment meeting the XML filter. When none qualifies, TagIndex
        /// keeps its old value instead of returning to -1.
        /// </summary>
        public void GoToFirstSegmentXML()
        {

            for (int i = 0; i < SegmentList.Count; i++)
            {

                if (i >= 0 && i <= SegmentList.Count - 1)
                {
                    if (SegmentList[i].IndexOfFirstXmlDataMatch < 0)
                    {
                        Atom a = new Atom();
                        a.Load(SegmentList[i].xmlData);
                        if (a.TagElementList.Count > 0)
                        {
                            TagIndex = i;
                            i = SegmentList.Count;
                        }
                    }
                }

            }
        }





        /// <summary>
        /// Sets TagIndex to the last segment meeting the XML filter, scanning backward. It is
        /// unchanged when none qualifies.
        /// </summary>
        public void GoToLastSegmentXML()
        {

            for (int i = SegmentList.Count-1; i >-1; i--)
            {
                if (i >= 0 && i <= SegmentList.Count - 1)
                {
                    if (SegmentList[i].IndexOfFirstXmlDataMatch < 0)
                    {
                        Atom a = new Atom();
                        a.Load(SegmentList[i].xmlData);
                        if (a.TagElementList.Count > 0)
                        {
                            TagIndex = i;
                            i = -1;
                        }
                    }
                }

            }

        }



        /// <summary>
        /// Counts the segments the XML navigation methods can stop on, parsing the xmlData of every
        /// segment that is not a repeat. The backward loop order does not affect the total.
        /// </summary>
        public int GetXMLCount()
        {
             int count=0;
            for (int i = SegmentList.Count-1; i >-1; i--)
            {

                if (i >= 0 && i <= SegmentList.Count - 1)
                {
                    if (SegmentList[i].IndexOfFirstXmlDataMatch < 0)
                    {
                        Atom a = new Atom();
                        a.Load(SegmentList[i].xmlData);

                        if (a.TagElementList.Count > 0)
                        {
                            count++;
                        }
                    }
                }

            }

            return count;
        }










        /// <summary>
        /// Moves CurrentIndex to the nearest earlier segment with Status above 0. Status 0 and
        /// negative statuses, such as the -2 of freshly loaded segments, are skipped.
        /// </summary>
        public void GoToPreviousSegmentAll()
        {
            Segment nextSegm = new Segment();
            int UpperLimit;
            UpperLimit = CurrentIndex - 1;

            for (int i = UpperLimit; i > -1; i--)
            {
                if (SegmentList[i].Status > 0)
                {
                    nextSegm = SegmentList[i];
                    CurrentIndex = i;
                    i = -1;
                }
            }
        }

        /// <summary>
        /// Steps CurrentIndex forward by exactly one without checking status, unlike
        /// GoToPreviousSegmentAll. At the last segment it stays where it is.
        /// </summary>
        public void GoToNextSegmentAll()
        {


            Segment nextSegm = new Segment();
            int BottomLimit;
            BottomLimit = CurrentIndex + 1;

            for (int i = BottomLimit; i < SegmentList.Count; i++)
            {
                nextSegm = SegmentList[i];
                CurrentIndex = i;
                i = SegmentList.Count;

            }

        }

        /// <summary>
        /// Sets CurrentIndex to the first segment with Status above 0, and leaves it unchanged when
        /// there is none.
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
        /// Sets CurrentIndex to the last segment with Status above 0, and leaves it unchanged when
        /// there is none.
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
        /// Builds a text report of translated segments whose ControlledEnglish or Translation
        /// contains SearchText, ignoring case and any spaces around the search text. Each hit gets
        /// a running number, the matching field first, then the other field, then a star separator.
        /// A segment matching in both fields is listed twice with consecutive numbers, and an empty
        /// SearchText lists every translated segment twice.
        /// </summary>
        public string LookupSearchTextA(string SearchText)
        {
            string newline = "\r\n";
            SearchText = SearchText.ToLower().Trim();
            StringBuilder returnable = new StringBuilder();
            int tot=0;
            for (int i = 0; i < SegmentList.Count; i++)
            {

                if (SegmentList[i].Translation.Length > 0)
                {
                    if (SegmentList[i].ControlledEnglish.ToLower().Contains(SearchText))
                    {
                        tot++;

                        returnable.Append(tot.ToString() + newline);

                        
                        returnable.Append(SegmentList[i].ControlledEnglish + newline);
                        returnable.Append(newline);
                        returnable.Append(SegmentList[i].Translation + newline);
                        returnable.Append(newline);
                        returnable.Append("* * * * * * * * * * * *");
                        returnable.Append(newline);
                        returnable.Append(newline);
                    }

                    if (SegmentList[i].Translation.ToLower().Contains(SearchText))
                    {
                        tot++;

                        returnable.Append(tot.ToString() + newline);

                        returnable.Append(SegmentList[i].Translation + newline);
                        returnable.Append(newline);
                        returnable.Append(SegmentList[i].ControlledEnglish + newline);
                        returnable.Append(newline);
                        returnable.Append("* * * * * * * * * * * *");
                        returnable.Append(newline);
                        returnable.Append(newline);
                    }

                }





            }

            return returnable.ToString();
        }








        /// <summary>
        /// Splits text into sentences and colon-ended lead-ins by putting a tab after each split
        /// point and then splitting on tab. Example: 'Open the door. Check: valve A.' becomes 'Open
        /// the door.', 'Check:' and 'valve A.'. Text after the last period-plus-space stays one
        /// piece, so 'Go. Stop now' gives 'Go.' and 'Stop now'.
        /// </summary>
        public StringCollection CutTextForReal(string mText)
        {
            StringCollection SC = new StringCollection();
            bool chunk = false;

            if (chunk)
            {
                SC.Add(mText);
            }
            else
            {
              

                try
                {
                    StringCollection SS = GetSentences(mText);
                   

                    for (int i = 0; i < SS.Count; i++)
                    {
                        // Replace changes every occurrence, so a sentence that appears twice ends
                        // up with two tabs after each copy. The extra tabs only create empty
                        // pieces, and the length check below drops them.
                        mText = mText.Replace(SS[i], SS[i] + "\t");
                    }



                    // Tabs already in the input also act as split points, because the split is on
                    // tab alone.
                    mText = mText.Replace(":", ":\t");


                    string[] Segments;

                    Segments = mText.Split("\t".ToCharArray());

                    for (int i = 0; i < Segments.Length; i++)
                    {
                        string Ss = Segments[i].Trim();
                        if (Ss.Length > 0)
                        {
                            SC.Add(Segments[i].Trim());


                        }
                    }
                }

catch (Exception e)
                {
                    // On failure the user sees the exception, and the pieces collected so far are
                    // returned. SC is filled only in the final loop, so that is often an empty
                    // collection.
                    MessageBox.Show(e.ToString());
                }

            }

            return SC;



        }








        /// <summary>
        /// With b set to true, the text is returned whole as the single item, even when it is
        /// empty. This is why FillLanguageSegmentsFromDatabase creates one segment per paragraph.
        /// </summary>
        public StringCollection CutText(string mText)
        {
            StringCollection SC = new StringCollection();
            bool b = true;


            if (b)
            {
                SC.Add(mText);



            }
            else
            {
               

                try
                {
                    StringCollection SS = GetSentences(mText);
                   

                    for (int i = 0; i < SS.Count; i++)
                    {
                        mText = mText.Replace(SS[i], SS[i] + "\t");
                    }



                    mText = mText.Replace(":", ":\t");


                    string[] Segments;

                    Segments = mText.Split("\t".ToCharArray());

                    for (int i = 0; i < Segments.Length; i++)
                    {
                        string Ss = Segments[i].Trim();
                        if (Ss.Length > 0)
                        {
                            SC.Add(Segments[i].Trim());


                        }
                    }
                }

catch (Exception e)
                {
                    MessageBox.Show(e.ToString());
                }

            }

            return SC;



        }




        /// <summary>
        /// Each match runs lazily from a word boundary to the first period followed by whitespace
        /// or the end of the text. So '3.5 bar. Next.' gives '3.5 bar.' and 'Next.', because the
        /// period in 3.5 is followed by a digit. Text with no such period produces no sentences.
        /// </summary>
        public StringCollection GetSentences(string mText)
        {
            StringCollection SC = new StringCollection();

            string inputText = mText;

           
            MatchCollection m =
                Regex.Matches(inputText, @"\b(?<sentence>.*?\.(?:\s|$))");

            for (int i = 0; i < m.Count; i++)
            {
                SC.Add(m[i].Value.Trim());
            }
            return SC;


        }



        /// <summary>
        /// Counts runs of letters, digits and underscores, so "don't" counts as 2 words and "3.5"
        /// as 2. The scoring pattern keeps apostrophes inside words and does not split this way.
        /// </summary>
        public int GetWordCountFromText(string mText)
        {

            string inputText = mText;

          
            string word = @"\w+";
            MatchCollection m = Regex.Matches(inputText, word);

            return m.Count;
        }



        /// <summary>
        /// Sums the source word counts of segments with exactly this Status. Repeated texts are
        /// counted once per segment.
        /// </summary>
        public int GetWordCount(int Status)
        {
            int w = 0;
            for (int i = 0; i < SegmentList.Count; i++)
            {
                if (SegmentList[i].Status == Status)
                {
                    w += GetWordCountFromText(SegmentList[i].SourceEnglish);
                }
            }

            return w;
        }

        /// <summary>
        /// Counts each distinct source text once, comparing trimmed lower-case text. The words of
        /// the first occurrence are the ones added.
        /// </summary>
        public int GetTotalWordCount()
        {
            int w = 0;
            StringDictionary hash = new StringDictionary();
            for (int i = 0; i < SegmentList.Count; i++)
            {
                string key=SegmentList[i].SourceEnglish.Trim().ToLower();
                if (!hash.ContainsKey(key))
                {
                    w += GetWordCountFromText(SegmentList[i].SourceEnglish);
                    hash.Add(key,"");
                }

            }
            return w;
        }






    }
}
