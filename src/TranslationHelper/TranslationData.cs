/*
 * Keeps an ordered list of source/translation segments plus a current position, and works on that
 * list for display, navigation, counting, searching and status changes. Display methods render the
 * list as a two-column DataTable or as an HTML table with a fixed style block. Navigation and
 * counting filter by a chosen Status and skip read-only segments. The fuzzy searches compare
 * fixed-length windows of lowercase, whitespace-free text. SetDuplicates stores list indices that
 * UpdateDuplicateTranslations later reads back, so the list must not be reordered or shortened
 * between those two calls.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Web;
using System.Collections.Specialized;
using WordListCreator;
using System.Data;
using PopupDictionary;

namespace TranslationHelper
{
	public class TranslationData
	{
		public int CurrentIndex;
		public List<Segment> SegmentList;

		public TranslationData()
		{
			SegmentList = new List<Segment>();
			// -1 marks that no segment is selected yet; the navigation methods take the index as a
			// parameter rather than reading this field.
			CurrentIndex = -1;
		}

		
		public DataTable GetDataTable()
		{
			DataTable dtChat = new DataTable();
			// Two unnamed columns, so DataTable assigns its default names; column 0 holds the
			// source and column 1 holds the translation.
			dtChat.Columns.Add();
			dtChat.Columns.Add();
            for (int i = 0; i < SegmentList.Count; i++)
            {
                DataRow r1 = dtChat.NewRow();
                string temp1 = SegmentList[i].Source;
                string temp2 = SegmentList[i].Translation;
                // An empty source or translation is stored as a single space, so no cell is ever
                // an empty string; a null source or translation would throw here.
                if (temp1.Length == 0)
                {
                    temp1 = " ";
                }
                if (temp2.Length == 0)
                {
                    temp2 = " ";
                }
                r1[0] = temp1;
                r1[1] = temp2;
                dtChat.Rows.Add(r1);
            }
            return dtChat;
		}


        /// <summary>
        /// Each cell is cast to string, so this expects a table like the one from GetDataTable; a
        /// DBNull or non-string cell would throw.
        /// </summary>
        public string GetHtmlFromDataTable(DataTable dt)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<html>");
            sb.Append(" \r\n" +
                "<style type='text/css'>\r\n" +
                "table.sample {\r\n" +
                "    width: 100% ;\r\n" +
                "\tborder-width: 1px;\r\n" +
                "\tborder-spacing: ;\r\n" +
                "\tborder-style: outset;\r\n" +
                "\tborder-color: gray;\r\n" +
                "\tborder-collapse: collapse;\r\n" +
                "\tbackground-color: white;\r\n" +

                "\r\n" +
                "    \r\n\r\n" +
                "\r\n" +
                "  \r\n" +
                "\r\n" +
                "}\r\n" +
                "table.sample th {\r\n" +
                "\tborder-width: 1px;\r\n" +
                "\tpadding: 1px;\r\n" +
                "\tborder-style: inset;\r\n" +
                "\tborder-color: gray;\r\n" +
                "\tbackground-color: white;\r\n" +
"    \r\n\r\n" +
                "\r\n" +

                "}\r\n" +
                "table.sample td {\r\n" +
                "\tborder-width: 1px;\r\n" +
                "\tpadding: 1px;\r\n" +
                "\tborder-style: inset;\r\n" +
                "\tborder-color: gray;\r\n" +
                 "     \r\n" +
                 "font-size: 18pt;\r\n" +
                 "\r\n" +
                 "word-wrap:break-word;\r\n" +
                 "\r\n" +
                 "width: 50%\r\n" +
                 "    \r\n" +
                 " \r\n" +
                 "\t \r\n" +
                 "}\r\n" +
                 "</style>\r\n" +
                 "\r\n" +
                "<table class='sample'>\r\n");

            int rCount = 0;
            int cCount = dt.Columns.Count;
            foreach (DataRow r1 in dt.Rows)
            {
                rCount++;
                string tcolor = "white";
                // Row numbering starts at 1, so the first, third, fifth rows are white and the
                // second, fourth rows are LightSteelBlue.
                if (rCount % 2 == 0)
                {
                    tcolor = "LightSteelBlue";
                }
                string rowcolor = " BGCOLOR='" + tcolor + "' ";
                sb.Append("<tr " + rowcolor + ">");
                for (int i = 0; i < cCount; i++)
                {
                    sb.Append("<td  valign='top' >");
                    // Cell text passes through Segment.HtmlEncode before it is placed in the
                    // markup.
                    sb.Append(Segment.HtmlEncode((string)r1[i]));
                    sb.Append("</td>");
                }
                sb.Append("</tr>");
            }

            sb.Append("</table>");
            sb.Append("</html>");
            return sb.ToString();
        }

		/// <summary>
		/// Uses the same style block as GetHtmlFromDataTable, but each segment writes its own row
		/// markup, given its list index.
		/// </summary>
		public string GetHtml()
		{

            StringBuilder sb = new StringBuilder();
            sb.Append("<html>");
            sb.Append(" \r\n" +
                "<style type='text/css'>\r\n" +
                "table.sample {\r\n" +
                "    width: 100% ;\r\n" +
                "\tborder-width: 1px;\r\n" +
                "\tborder-spacing: ;\r\n" +
                "\tborder-style: outset;\r\n" +
                "\tborder-color: gray;\r\n" +
                "\tborder-collapse: collapse;\r\n" +
                "\tbackground-color: white;\r\n" +

                "\r\n" +
                "    \r\n\r\n" +
                "\r\n" +
                "  \r\n" +
                "\r\n" +
                "}\r\n" +
                "table.sample th {\r\n" +
                "\tborder-width: 1px;\r\n" +
                "\tpadding: 1px;\r\n" +
                "\tborder-style: inset;\r\n" +
                "\tborder-color: gray;\r\n" +
                "\tbackground-color: white;\r\n" +
"    \r\n\r\n" +
                "\r\n" +

                "}\r\n" +
                "table.sample td {\r\n" +
                "\tborder-width: 1px;\r\n" +
                "\tpadding: 1px;\r\n" +
                "\tborder-style: inset;\r\n" +
                "\tborder-color: gray;\r\n" +
                 "     \r\n" +
                 "font-size: 18pt;\r\n" +
                 "\r\n" +
                 "word-wrap:break-word;\r\n" +
                 "\r\n" +
                 "width: 50%\r\n" +
                 "    \r\n" +
                 " \r\n" +
                 "\t \r\n" +
                 "}\r\n" +
                 "</style>\r\n" +
                 "\r\n" +
                "<table class='sample'>\r\n");

            for (int i = 0; i < SegmentList.Count; i++)
            {
                sb.Append(SegmentList[i].ConvertToHtml(i));
            }
            sb.Append("</table>");
            sb.Append("</html>");
            return sb.ToString();
		}
		/// <summary>
		/// Scans backwards from the position just before CurrentIndex and returns the nearest
		/// writable segment with the given status, or -1. For example, with CurrentIndex 3 and a
		/// match only at 1, it returns 1. A CurrentIndex of -1 or 0 gives no iterations and returns
		/// -1.
		/// </summary>
		public int GetPrevSegmentIndex(Status m_SelectedStatus, int CurrentIndex)
		{
			int ProposedCurrentIndex = -1;

            for (int i = CurrentIndex - 1; i > -1; i--)
            {
                if (SegmentList[i].ReadOnly == false)
                {
                    if (SegmentList[i].CurrentStatus == m_SelectedStatus)
                    {
                        ProposedCurrentIndex = i;
                        // Setting i to -1 ends the loop after the first hit, so the nearest match
                        // wins.
                        i = -1;
                    }
                }
            }


            return ProposedCurrentIndex;
        }
		/// <summary>
		/// Mirror of GetPrevSegmentIndex going forward. With CurrentIndex -1 the scan starts at 0,
		/// so it returns the first matching writable segment in the list; -1 means none was found
		/// after CurrentIndex.
		/// </summary>
		public int GetNextSegmentIndex(Status m_SelectedStatus, int CurrentIndex)
		{
			int ProposedCurrentIndex = -1;
            for (int i = CurrentIndex + 1; i < SegmentList.Count; i++)
            {
                if (SegmentList[i].ReadOnly == false)
                {
                    if (SegmentList[i].CurrentStatus == m_SelectedStatus)
                    {
                        ProposedCurrentIndex = i;
                        i = SegmentList.Count;
                    }
                }
            }
            return ProposedCurrentIndex;
		}
		/// <summary>
		/// Counts writable segments whose status equals the one given; read-only segments are never
		/// counted.
		/// </summary>
		public int GetCountInfo(Status m_SelectedStatus)
		{
			int CountUntouched = 0;
            for (int i = 0; i < SegmentList.Count; i++)
            {
                if (SegmentList[i].ReadOnly == false)
                {
                    if (SegmentList[i].CurrentStatus == m_SelectedStatus)
                    {
                        CountUntouched++;
                    }
                }
            }
            return CountUntouched;
		}
		public int GetWordCount(Status m_SelectedStatus, string pattern)
        {
            StringBuilder result = new StringBuilder();
            for (int i = 0; i < SegmentList.Count; i++)
            {
                if (SegmentList[i].ReadOnly == false)
                {
                    if (SegmentList[i].CurrentStatus == m_SelectedStatus)
                    {
                        // Each source is padded with spaces on both sides so the last word of one
                        // segment cannot run into the first word of the next.
                        result.Append(" " + SegmentList[i].Source + " ");
                    }
                }
            }
            WordCounter wc = new WordCounter();
            wc.SortFromText(result.ToString(), pattern);

           
            int wordsinselectedgroup = wc.GetTotalCount(pattern);
            return wordsinselectedgroup;
        }

        /// <summary>
        /// Lowercases with the current culture and drops every whitespace character, so "Hello
        /// World\t" becomes "helloworld". Both search methods apply this to the query and to every
        /// candidate, so their match indexes refer to this stripped text, not to the original
        /// source.
        /// </summary>
        public string RemoveAllWhiteSpacesAndMakeLower(string m_text)
        {

            StringBuilder sb = new StringBuilder();
            string text = m_text.ToLower().Trim();
            for (int i = 0; i < text.Length; i++)
            {
                if (char.IsWhiteSpace(text[i]) == false)
                {
                    sb.Append(text[i]);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Runs for every writable segment with a 14-character window. SimpleSearch reads only the
        /// text and window size, so the two 1 arguments do not affect the result.
        /// </summary>
        public void SetSegmentsWithSimpleSearchResults(string DataFile)
        {
            TranslationControl matches = new TranslationControl();
            matches.Open(DataFile);
            for (int i = 0; i < SegmentList.Count; i++)
            {
                if (SegmentList[i].ReadOnly == false)
                {
                    SegmentList[i].m_SimpleSegmentList = matches.Data.SimpleSearch(SegmentList[i].Source, 14, 1, 1);
                }
            }
        }

        public List<SimpleSegment> SimpleSearch(string Text, int NumberOfCharactersToSearchAtATime, int IncrementSize, int maxNumberOfMatches)
        {
            List<SimpleSegment> ssegments = new List<SimpleSegment>();

            StringCollection substrings = new StringCollection();
            string text = RemoveAllWhiteSpacesAndMakeLower(Text);
            // Builds every window of NumberOfCharactersToSearchAtATime characters, stepping one
            // character at a time, e.g. "ab cd" with size 3 gives "abc" and "bcd". If the stripped
            // text is shorter than the window, no windows are built and the method returns an
            // empty list.
            for (int i = 0; i < (text.Length + 1 - NumberOfCharactersToSearchAtATime); i++)
            {

                substrings.Add(text.Substring(i, NumberOfCharactersToSearchAtATime));
            }

            for (int i = 0; i < SegmentList.Count; i++)
            {
                string ltext = RemoveAllWhiteSpacesAndMakeLower(SegmentList[i].Source.Trim());
                SimpleSegment newsegment = new SimpleSegment();
                newsegment.Translation = SegmentList[i].Translation;
                newsegment.Source = SegmentList[i].Source;
                bool containsmatch = false;
                for (int j = 0; j < substrings.Count; j++)
                {
                    // Only the first occurrence of each window is recorded, as an inclusive range;
                    // a 14-character window found at 5 adds 5 to 18.
                    int ind = ltext.IndexOf(substrings[j]);
                    if (ind > -1)
                    {
                        int endindex = ind + substrings[j].Length - 1;
                        containsmatch = true;
                        newsegment.AddMatchIndex(ind, endindex);
                    }
                }

                if (containsmatch)
                {
                    ssegments.Add(newsegment);
                }

            }
            for (int i = 0; i < ssegments.Count; i++)
            {
                ssegments[i].SethtmlSegment();
            }
            
            
            return ssegments;
        }

        /// <summary>
        /// Replaces each Duplicate segment with whatever Clone returns for the segment at its
        /// IndexOfFirstInstance. This relies on SetDuplicates having set those indexes on the
        /// current list order.
        /// </summary>
        public void UpdateDuplicateTranslations()
        {
            for (int i = 0; i < SegmentList.Count; i++)
            {
                if (SegmentList[i].CurrentStatus == Status.Duplicate)
                {
                    int jindex = SegmentList[i].m_DuplicateObject.IndexOfFirstInstance;
                    SegmentList[i] = SegmentList[jindex].Clone();                    
                }
            }
        }

        /// <summary>
        /// Differs from SimpleSearch: windows advance by IncrementSize, candidates use
        /// EditedSource, and collection stops once maxNumberOfMatches distinct segments have
        /// matched. IncrementSize must be positive, or the outer loop never advances. With a step
        /// above 1, trailing characters can go uncovered. For example, "thecatsat" with size 4 and
        /// step 2 only tests "thec", "ecat" and "atsa".
        /// </summary>
        public List<SimpleSegment> SearchForNearMatches(string Text, int NumberOfCharactersToSearchAtATime, int IncrementSize, int maxNumberOfMatches)
        {
            List<SimpleSegment> ssegments = new List<SimpleSegment>();
            // Maps a SegmentList index to that segment's position in ssegments, so later windows
            // that hit the same segment add ranges to the existing result instead of creating a
            // second one.
            Dictionary<int, int> TranslationSegmentIndexes = new Dictionary<int, int>();
            int counter = 0;
            string text = RemoveAllWhiteSpacesAndMakeLower(Text);

            int count = text.Length + 1 - NumberOfCharactersToSearchAtATime;
            for (int i = 0; i < count; i += IncrementSize)
            {
                if (i + NumberOfCharactersToSearchAtATime <= text.Length)
                {
                    string stext = text.Substring(i, NumberOfCharactersToSearchAtATime);
                    int length = stext.Length;

                    for (int j = 0; j < SegmentList.Count; j++)
                    {
                        string ltext = RemoveAllWhiteSpacesAndMakeLower(SegmentList[j].EditedSource);
                        int ind = ltext.IndexOf(stext);
                        if (ind > -1)
                        {
                            if (TranslationSegmentIndexes.ContainsKey(j))
                            {
                                int index = TranslationSegmentIndexes[j];
                                int endindex = ind + length - 1;
                                ssegments[index].AddMatchIndex(ind, endindex);
                            }
                            else
                            {
                                int endindex = ind + length - 1;
                                SimpleSegment newsegment = new SimpleSegment();
                                newsegment.Source = SegmentList[j].EditedSource;
                                newsegment.Translation = SegmentList[j].Translation;
                                newsegment.AddMatchIndex(ind, endindex);
                                TranslationSegmentIndexes.Add(j, ssegments.Count);
                                ssegments.Add(newsegment);
                                counter++;
                                // The check runs only after a new segment is added, so at least
                                // one result is returned when anything matches, even if
                                // maxNumberOfMatches is 0 or less.
                                if (counter >= maxNumberOfMatches)
                                {
                                    j = SegmentList.Count;
                                    // Setting i to count and j past the end leaves both loops; i
                                    // += IncrementSize then pushes i beyond count.
                                    i = count;
                                }
                            }
                        }
                    }
                    }
            }
            for (int i = 0; i < ssegments.Count; i++)
            {
                ssegments[i].SethtmlSegment();
            }

            return ssegments;
        }

        /// <summary>
        /// Opens each file in turn and appends its segments unless the source and translation both
        /// already appear, compared after lowercasing and trimming. The first occurrence is kept,
        /// including repeats inside a single file, so file order decides which casing survives.
        /// Segment objects are added as they are, not copied. The merged set is then saved to
        /// outputfile.
        /// </summary>
        public void MergeDataFilesForSearch(string[] filesToMerge, string outputfile)
        {
            TranslationControl SourceTranslationData = new TranslationControl();
            for (int i = 0; i < filesToMerge.Length; i++)
            {

                TranslationControl tc = new TranslationControl();
                tc.Open(filesToMerge[i]);

                for (int j = 0; j < tc.Data.SegmentList.Count; j++)
                {
                    bool exists = false;
                    for (int k = 0; k < SourceTranslationData.Data.SegmentList.Count; k++)
                    {

                        if (SourceTranslationData.Data.SegmentList[k].Source.ToLower().Trim() == tc.Data.SegmentList[j].Source.ToLower().Trim()
                            && SourceTranslationData.Data.SegmentList[k].Translation.ToLower().Trim() == tc.Data.SegmentList[j].Translation.ToLower().Trim())
                        {
                            // Moving k to the end stops the scan at the first equal pair.
                            k = SourceTranslationData.Data.SegmentList.Count;
                            exists = true;
                        }
                    }
                    if (exists == false)
                    {
                        SourceTranslationData.Data.SegmentList.Add(tc.Data.SegmentList[j]);
                    }

                }


            }


            SourceTranslationData.Save(outputfile);
        }
		/// <summary>
		/// Only later segments that are still NotSet or Untouched are marked, and each points to the
		/// lowest earlier index with an identical EditedSource. Read-only segments never act as the
		/// first instance.
		/// </summary>
		public void SetDuplicates()
		{
            for (int i = 0; i < SegmentList.Count; i++)
            {
                if (SegmentList[i].ReadOnly == false)
                {
                    for (int k = i + 1; k < SegmentList.Count; k++)
                    {
                        if ((SegmentList[k].CurrentStatus == Status.NotSet) || (SegmentList[k].CurrentStatus == Status.Untouched))
                        {
                            if (SegmentList[k].EditedSource == SegmentList[i].EditedSource)
                            {
                                SegmentList[k].CurrentStatus = Status.Duplicate;
                                SegmentList[k].m_DuplicateObject.Duplicate = true;
                                SegmentList[k].m_DuplicateObject.IndexOfFirstInstance = i;
                            }



                        }
                    }


                }
            }

		}
		/// <summary>
		/// For each NotSet or Untouched segment, looks for other non-Duplicate segments whose
		/// letter-and-digit-only lowercase EditedSource is equal and whose translation is not
		/// blank. It adopts a candidate's translation only when its trimmed text is strictly
		/// longer, so the longest wins and ties keep the earlier one. For example, a blank segment
		/// whose equals hold "Hallo" and "Hallo Welt" ends with "Hallo Welt". Statuses are not
		/// changed. A translation copied into an earlier segment can in turn be offered to later
		/// segments.
		/// </summary>
		public void SetInternalMatches()
		{
            for (int i = 0; i < SegmentList.Count; i++)
            {
                if ((SegmentList[i].CurrentStatus == Status.NotSet) || (SegmentList[i].CurrentStatus == Status.Untouched))
                {
                    string stext = SegmentList[i].GetlowercaseEditedSourceWithOnlyLettersAndDigits();
                    for (int j = 0; j < SegmentList.Count; j++)
                    {
                        if ((SegmentList[j].Translation.Trim().Length > 0) && (SegmentList[j].CurrentStatus != Status.Duplicate) && (i != j))
                        {
                            string temp1 = SegmentList[j].GetlowercaseEditedSourceWithOnlyLettersAndDigits();
                            if (stext == temp1)
                            {
                                string tempstring = SegmentList[j].Translation;
                                if (tempstring.Trim().Length > SegmentList[i].Translation.Trim().Length)
                                {

                                    SegmentList[i].Translation = tempstring;
                                }
                            }
                        }
                    }
                }
            }
		}
        /// <summary>
        /// Same rule as SetInternalMatches, but candidates come from the external set. No
        /// index-equality check is needed, because the lists are distinct.
        /// </summary>
        public void SetExternalMatches(TranslationControl m_External)
        {
            for (int i = 0; i < SegmentList.Count; i++)
            {
                if ((SegmentList[i].CurrentStatus == Status.NotSet) || (SegmentList[i].CurrentStatus == Status.Untouched))
                {
                    string stext = SegmentList[i].GetlowercaseEditedSourceWithOnlyLettersAndDigits();
                    for (int j = 0; j < m_External.Data.SegmentList.Count; j++)
                    {
                        if ((m_External.Data.SegmentList[j].Translation.Trim().Length > 0) && (m_External.Data.SegmentList[j].CurrentStatus != Status.Duplicate))
                        {
                            string temp1 = m_External.Data.SegmentList[j].GetlowercaseEditedSourceWithOnlyLettersAndDigits();
                            if (stext == temp1)
                            {
                                string tempstring = m_External.Data.SegmentList[j].Translation;
                                if (tempstring.Trim().Length > SegmentList[i].Translation.Trim().Length)
                                {

                                    SegmentList[i].Translation = tempstring;
                                }
                            }
                        }
                    }
                }
            }
        }

		/// <summary>
		/// Moves every NotSet segment to Untouched, whatever its ReadOnly flag.
		/// </summary>
		public void MarkNotSetAsUntouched()
		{
            for (int i = 0; i < SegmentList.Count; i++)
            {
                if (SegmentList[i].CurrentStatus == Status.NotSet)
                {
                    SegmentList[i].CurrentStatus = Status.Untouched;
                }
            }
		}

        /// <summary>
        /// Only Untouched segments with a non-blank trimmed translation become Touched;
        /// whitespace-only translations leave the status as it is.
        /// </summary>
        public void MarkUntouchedWithTranslationsAsTouched()
		{
            for (int i = 0; i < SegmentList.Count; i++)
            {
                if (SegmentList[i].CurrentStatus == Status.Untouched)
                {
                    if (SegmentList[i].Translation.Trim().Length > 0)
                    {
                        SegmentList[i].CurrentStatus = Status.Touched;
                    }
                }
            }

                

		}
	
	}
}
