using System;

namespace ControlledEnglish
{
    /// <summary>
    /// One source paragraph or sentence with its controlled English and translation, stored by
    /// XmlSerializer in a SegmentGroup file. Files are merged and compared by ID. Sorting puts the
    /// highest Tag (the fuzzy lookup score) first.
    /// </summary>
    public class Segment : IComparable
    {
        public string ID;
        public int Status;
        public string SourceEnglish;
        public string ControlledEnglish;
        public string Translation;
        public string xmlData;
        public string ProjectID;
        public string KoreanLanguageID;
        public bool ExactMatchSource;
        public bool FirstMatchSource;
        public int FirstMatchIndex;
        public int IndexOfFirstXmlDataMatch;
        public decimal Tag;
        public int PIndex_SubCount;
        public int DataBase_PIndex;
        public long DataBase_Id;
        public int EngId_ParagraphState;
        public int EngLockState;
        public int EngTransFlags;
        public int KorId_ParagraphState;
        public int KorLockState;
        public int KorTransFlags;

        public Segment()
        {
            ID = Guid.NewGuid().ToString();
            Status = 0;
            SourceEnglish = "";
            ControlledEnglish = "";
            Translation = "";
            xmlData = "";
            ProjectID = "";
            KoreanLanguageID = "";
            ExactMatchSource = false;
            FirstMatchSource = false;
            FirstMatchIndex = -1;
            IndexOfFirstXmlDataMatch = -1;
            Tag = 0;
        }

        /// <summary>
        /// Compares as the loaders key segments: trimmed and lower-cased.
        /// </summary>
        public bool SourceIsTheSame(string Source)
        {
            return SourceEnglish.Trim().ToLower() == Source.Trim().ToLower();
        }

        public int CompareTo(object o)
        {
            Segment m_Segment = (Segment)o;
            // The argument is compared to this one, which gives descending order by Tag.
            return m_Segment.Tag.CompareTo(Tag);
        }
    }
}
