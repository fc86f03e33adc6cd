/*
 * Models translation segments and renders them as rows of an HTML table. Segment holds the source,
 * edited source and translation with status flags, and ConvertToHtml picks a row colour from
 * ColorMap using ReadOnly and CurrentStatus. SimpleSegment collects matched ranges through
 * AddMatchIndex; SethtmlSegment then merges them, adds their lengths to SimilarCount and wraps the
 * matched text in red font tags. SimpleSegment.CompareTo reads SimilarCount, so SethtmlSegment (or
 * SetSimilarCount) must run before such lists are sorted. Every piece of text written out passes
 * through Segment.HtmlEncode.
 */
using System;
using System.Web;
using System.Collections.Generic;
using System.Text;
using TranslationHelper;


namespace TranslationHelper
{
    /// <summary>
    /// Sorting a list of segments orders them by ascending SequentialOrderID; the other fields play
    /// no part in the order.
    /// </summary>
    public class Segment : IComparable
    {
        public string UniqueID;
        public long SequentialOrderID;
        public Status CurrentStatus;
        public bool Locked;
        public bool ReadOnly;
        public string Source;
        public string EditedSource;
        public string Translation;
        public DuplicateObject m_DuplicateObject;
        public List<SimpleSegment> m_SimpleSegmentList;
        public Segment()
        {
            // Each new instance gets a fresh GUID string, but Clone overwrites it, so a clone
            // keeps the same UniqueID as its original.
            UniqueID = System.Guid.NewGuid().ToString();
            SequentialOrderID = 0;
            CurrentStatus = Status.NotSet;
            Locked = false;
            Source = "";
            EditedSource = "";
            Translation = "";
            ReadOnly = false;
            m_DuplicateObject = new DuplicateObject();
            m_SimpleSegmentList = new List<SimpleSegment>();
        }
        /// <summary>
        /// Keeps only letters and digits and lower-cases the result with the current culture, e.g.
        /// "Hello, World 2!" gives "helloworld2"; an empty EditedSource gives "".
        /// </summary>
        public string GetlowercaseEditedSourceWithOnlyLettersAndDigits()
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < EditedSource.Length; i++)
            {
                char c = EditedSource[i];
                if (Char.IsLetterOrDigit(c))
                {
                    sb.Append(c);
                }
            }
            return sb.ToString().ToLower();
        }
        public int CompareTo(object CurrentObject)
        {
            // The cast throws InvalidCastException if the argument is not a Segment.
            Segment m_Segment = (Segment)CurrentObject;
            int i = 0;
            i = this.SequentialOrderID.CompareTo(m_Segment.SequentialOrderID);
            return i;
        }
        /// <summary>
        /// Copies the scalar fields and UniqueID. m_DuplicateObject is the same reference, so a
        /// change made through the clone shows on the original. m_SimpleSegmentList is not carried
        /// over, and the clone keeps the empty list made by its constructor.
        /// </summary>
        public Segment Clone()
        {
            Segment m_Segment = new Segment();
            m_Segment.CurrentStatus = this.CurrentStatus;
            m_Segment.EditedSource = this.EditedSource;
            m_Segment.Locked = this.Locked;
            m_Segment.ReadOnly = this.ReadOnly;
            m_Segment.SequentialOrderID = this.SequentialOrderID;
            m_Segment.Source = this.Source;
            m_Segment.Translation = this.Translation;
            m_Segment.UniqueID = this.UniqueID;
            m_Segment.m_DuplicateObject = this.m_DuplicateObject;
            return m_Segment;
        }
        /// <summary>
        /// count goes into the row and cell ids and into the onclick call to
        /// window.external.OnRowClickSetRowNumber, which lets the hosting page's script host match
        /// a click to a row.
        /// </summary>
        public string ConvertToHtml(long count)
        {
            StringBuilder sb = new StringBuilder();
            
            ColorMap m_ColorMap = new ColorMap();
            Segment clonedSegment = this.Clone();
            // Passes false, so the row always gets the colour for an unselected segment, e.g. blue
            // for a Translated segment and gray-purple for a read-only one.
            string colorString = " BGCOLOR='" + m_ColorMap.GetColor(clonedSegment, false) + "' ";
            sb.Append("<tr " + colorString + " id='Row_" + count.ToString() + "'   onclick=\"window.external.OnRowClickSetRowNumber('" + count.ToString() + "')\";      >");
            sb.Append("<td  id='Source_" + count.ToString() + "';  valign='top' >");
            
            sb.Append(Segment.HtmlEncode(this.EditedSource));
            sb.Append("</font>");
            sb.Append("</td>");

            sb.Append("<td id='Translation_" + count.ToString() + "'; valign='top' > " + Segment.HtmlEncode( this.Translation));
            sb.Append("</td>");
            sb.Append("</tr>");
            return sb.ToString();
        }
        /// <summary>
        /// Encodes the markup characters first, then turns each char above 127 into a decimal
        /// entity, e.g. 'é' (233) becomes "&amp;#233;" while ASCII text passes through unchanged.
        /// text must not be null because text.Length is read. The builder is sized at the input
        /// length plus 10% as a first guess.
        /// </summary>
        public static string HtmlEncode(string text)
        {
            char[] chars = HttpUtility.HtmlEncode(text).ToCharArray();
            StringBuilder result = new System.Text.StringBuilder(text.Length + (int)(text.Length * 0.1));

            foreach (char c in chars)
            {
                int value = Convert.ToInt32(c);
                if (value > 127)
                    result.AppendFormat("&#{0};", value);
                else
                    result.Append(c);
            }

            return result.ToString();
        }

    }
    /// <summary>
    /// In a sort, higher SimilarCount comes first; ties go to the shorter Source after trimming.
    /// </summary>
    public class SimpleSegment : IComparable
    {
        public string Source;
        public string Translation;
        /// <summary>
        /// Only SetSimilarCount changes this value, and it starts at 0.
        /// </summary>
        int SimilarCount;
        public string htmlSegment;
        /// <summary>
        /// SethtmlSegment reads these as positions counted over the non-whitespace characters of
        /// Source, both ends inclusive.
        /// </summary>
        public List<FirstLastIndexes> m_indexes;

        public SimpleSegment()
        {
            Source = "";
            Translation = "";
            htmlSegment = "";
            m_indexes = new List<FirstLastIndexes>();
            SimilarCount = 0;
        }
        /// <summary>
        /// Appends the pair as given, without sorting or merging; CombineMatches does the merging
        /// later.
        /// </summary>
        public void AddMatchIndex(int FirstIndex, int LastIndex)
        {
            FirstLastIndexes m_FirstLastIndexes = new FirstLastIndexes();
            m_FirstLastIndexes.FirstIndex = FirstIndex;
            m_FirstLastIndexes.LastIndex = LastIndex;
            m_indexes.Add(m_FirstLastIndexes);
        }
        /// <summary>
        /// Works on m_indexes itself, not a copy, so the stored ranges are merged in place. Only
        /// neighbouring ranges are compared, so they must be in FirstIndex order. E.g.
        /// (0,4),(3,8),(10,12) gives (0,8),(10,12), and (0,8),(2,4) gives (0,8).
        /// </summary>
        public List<FirstLastIndexes> CombineMatches()
        {
            List<FirstLastIndexes> m_CombinedIndexes = m_indexes;

            //Do until no changes
            bool NoChanges = false;
            while (!NoChanges)
            {
                // With zero or one range b is at most 0, so the for body never runs and the list
                // is returned unchanged.
                Int32 b = m_CombinedIndexes.Count - 1;
                bool IsChanged = false;
                for (int i = 0; i < b; i++)
                {
                    // a and c are copies, so both old ends are read before the stored entry at i
                    // is overwritten.
                    FirstLastIndexes a = m_CombinedIndexes[i].Clone();
                    FirstLastIndexes c = m_CombinedIndexes[i + 1].Clone();


                    if (c.FirstIndex <= a.LastIndex)
                    {
                        m_CombinedIndexes[i].LastIndex = Math.Max(a.LastIndex, c.LastIndex);
                        m_CombinedIndexes.RemoveAt(i + 1);
                        IsChanged = true;
                        // Ends the for pass after one merge, because RemoveAt shortened the list
                        // and b is now one too large; the while loop then scans again from the
                        // start.
                        i = b;
                    }


                }
                if (!IsChanged)
                {
                    NoChanges = true;
                }

            }
            return m_CombinedIndexes;
        }

        /// <summary>
        /// Adds LastIndex - FirstIndex for each range without resetting first, so a second call
        /// counts the ranges again. For example, (0,8),(10,12) adds 8 + 2 = 10.
        /// </summary>
        public void SetSimilarCount(List<FirstLastIndexes> m_combinedIndexes)
        {
            for (int i = 0; i < m_combinedIndexes.Count; i++)
            {
                SimilarCount = SimilarCount + m_combinedIndexes[i].LastIndex - m_combinedIndexes[i].FirstIndex;
            }

        }
        /// <summary>
        /// Position counting skips whitespace, so a tag opens before the non-whitespace character
        /// whose position equals a range's FirstIndex and closes after the one at LastIndex. For
        /// example, Source "ab cd" with range (1,2) gives "a&lt;font color='red'&gt;b
        /// c&lt;/font&gt;d". The text "&lt;COLOR&gt;" is written as it stands; nothing in this
        /// method fills it in.
        /// </summary>
        public void SethtmlSegment()
        {
            List<FirstLastIndexes> m_CombinedIndexes = CombineMatches();
            SetSimilarCount(m_CombinedIndexes);
            StringBuilder sb = new System.Text.StringBuilder();
            sb.Append("<tr BGCOLOR=<COLOR>>");
            sb.Append("<td>");

            int SouceNonWhiteSpaceCharactersCounter = 0;
            for (int i = 0; i < Source.Length; i++)
            {
                bool IsFirstColoredContentItem = false;
                bool IsLastColoredContentItem = false;

                if (!Char.IsWhiteSpace(Source[i]))
                {
                    for (int j = 0; j < m_CombinedIndexes.Count; j++)
                    {
                        if (m_CombinedIndexes[j].FirstIndex == SouceNonWhiteSpaceCharactersCounter)
                        {
                            IsFirstColoredContentItem = true;
                        }
                        if (m_CombinedIndexes[j].LastIndex == SouceNonWhiteSpaceCharactersCounter)
                        {
                            IsLastColoredContentItem = true;
                        }
                    }
                    SouceNonWhiteSpaceCharactersCounter++;
                }

                if (IsFirstColoredContentItem)
                {
                    sb.Append("<font color='red'>");
                }
                sb.Append(Segment.HtmlEncode(Source[i].ToString()));
                if (IsLastColoredContentItem)
                {
                    sb.Append("</font>");
                }
            }

            sb.Append("<hr/>");
            // A null Translation is written as an empty string.
            sb.Append(Segment.HtmlEncode(Translation ?? ""));
            sb.Append("</tr>");
            sb.Append("</td>");
            htmlSegment = sb.ToString();
        }
        public int CompareTo(object o)
        {
            SimpleSegment m_Types = (SimpleSegment)o;
            Int32 i = 0;
            // The arguments are reversed here (other compared to this), which puts the larger
            // SimilarCount first, e.g. 10 sorts ahead of 4.
            i = m_Types.SimilarCount.CompareTo(this.SimilarCount);
            if (i == 0)
            {
                i = this.Source.Trim().Length.CompareTo(m_Types.Source.Trim().Length);
            }
            return i;
        }

    }
    /// <summary>
    /// Both ends start at -1 to mark a range that has not been set.
    /// </summary>
    public class FirstLastIndexes
    {
        public int FirstIndex;
        public int LastIndex;
        public FirstLastIndexes()
        {
            FirstIndex = -1;
            LastIndex = -1;
        }
        public FirstLastIndexes Clone()
        {
            FirstLastIndexes m_FirstLastIndexes = new FirstLastIndexes();
            m_FirstLastIndexes.FirstIndex = FirstIndex;
            m_FirstLastIndexes.LastIndex = LastIndex;
            return m_FirstLastIndexes;
        }
    }
    /// <summary>
    /// Clone shares this object between segments; IndexOfFirstInstance stays -1 until something
    /// sets it.
    /// </summary>
    public class DuplicateObject
    {
        public bool Duplicate;
        public int IndexOfFirstInstance;
        public DuplicateObject()
        {
            Duplicate = false;
            IndexOfFirstInstance = -1;
        }
    }
    /// <summary>
    /// Read-only and duplicate entries map to gray-purple, the other selected entries to white and
    /// the other unselected entries to blue. Lookups use the dictionary indexer, so a
    /// HighlightColors value with no entry throws KeyNotFoundException.
    /// </summary>
    public class ColorMap
    {
        public Dictionary<HighlightColors, string> m_map;

        public ColorMap()
        {
            m_map = new Dictionary<HighlightColors, string>();

            string white = "white";
            string grayPurple = "#D9D9F0";
            string blue = "#C2E0FF";

            m_map.Add(HighlightColors.SelectedReadOnly, grayPurple);
            m_map.Add(HighlightColors.UnSelectedReadOnly, grayPurple);
            m_map.Add(HighlightColors.SelectedDuplicate, grayPurple);
            m_map.Add(HighlightColors.UnSelectedDuplicate, grayPurple);

            m_map.Add(HighlightColors.SelectedNotSet, white);
            m_map.Add(HighlightColors.SelectedUntouched, white);
            m_map.Add(HighlightColors.SelectedTouched, white);
            m_map.Add(HighlightColors.SelectedTranslated, white);
            m_map.Add(HighlightColors.SelectedCorrected, white);
            m_map.Add(HighlightColors.SelectedReviewed, white);
            m_map.Add(HighlightColors.SelectedChecked, white);
            m_map.Add(HighlightColors.SelectedCorrectedAgain, white);
            m_map.Add(HighlightColors.SelectedReleased, white);

            m_map.Add(HighlightColors.UnSelectedNotSet, blue);
            m_map.Add(HighlightColors.UnSelectedUntouched, blue);
            m_map.Add(HighlightColors.UnSelectedTouched, blue);
            m_map.Add(HighlightColors.UnSelectedTranslated, blue);
            m_map.Add(HighlightColors.UnSelectedCorrected, blue);
            m_map.Add(HighlightColors.UnSelectedReviewed, blue);
            m_map.Add(HighlightColors.UnSelectedChecked, blue);
            m_map.Add(HighlightColors.UnSelectedCorrectedAgain, blue);
            m_map.Add(HighlightColors.UnSelectedReleased, blue);
        }

        public string GetColor(HighlightColors m_CurrentHighlightColor)
        {
            return m_map[m_CurrentHighlightColor];
        }

        /// <summary>
        /// ReadOnly is checked first and takes precedence over CurrentStatus. Only five statuses
        /// are matched; any other status keeps the SelectedNotSet default and gets white, even when
        /// Selected is false.
        /// </summary>
        public string GetColor(Segment m_Segment, Boolean Selected)
        {
            HighlightColors m_HighlightColor = HighlightColors.SelectedNotSet;
            if (m_Segment.ReadOnly)
            {
                if (Selected)
                {
                    m_HighlightColor = HighlightColors.SelectedReadOnly;
                }
                else
                {
                    m_HighlightColor = HighlightColors.UnSelectedReadOnly;
                }
            }
            else
            {
                if (Selected)
                {
                    if (m_Segment.CurrentStatus == Status.NotSet)
                    {
                        m_HighlightColor = HighlightColors.SelectedNotSet;
                    }
                    else if (m_Segment.CurrentStatus == Status.Untouched)
                    {
                        m_HighlightColor = HighlightColors.SelectedUntouched;
                    }
                    else if (m_Segment.CurrentStatus == Status.Touched)
                    {
                        m_HighlightColor = HighlightColors.SelectedTouched;
                    }
                    else if (m_Segment.CurrentStatus == Status.Translated)
                    {
                        m_HighlightColor = HighlightColors.SelectedTranslated;
                    }
                    else if (m_Segment.CurrentStatus == Status.Duplicate)
                    {
                        m_HighlightColor = HighlightColors.SelectedDuplicate;
                    }
                }
                else
                {
                    if (m_Segment.CurrentStatus == Status.NotSet)
                    {
                        m_HighlightColor = HighlightColors.UnSelectedNotSet;
                    }
                    else if (m_Segment.CurrentStatus == Status.Untouched)
                    {
                        m_HighlightColor = HighlightColors.UnSelectedUntouched;
                    }
                    else if (m_Segment.CurrentStatus == Status.Touched)
                    {
                        m_HighlightColor = HighlightColors.UnSelectedTouched;
                    }
                    else if (m_Segment.CurrentStatus == Status.Translated)
                    {
                        m_HighlightColor = HighlightColors.UnSelectedTranslated;
                    }
                    else if (m_Segment.CurrentStatus == Status.Duplicate)
                    {
                        m_HighlightColor = HighlightColors.UnSelectedDuplicate;
                    }
                }
            }

            return GetColor(m_HighlightColor);

        }
    }
}
