/*
 * Holds aligned pairs of text segments and gets each segment's word counts through WordSorter. An
 * EntryCollection wraps a list of Entry objects, and each Entry pairs a SegmentA text with a
 * SegmentB text. SolverA walks this list, and LanguageSolver saves and loads it as XML. The
 * d-suffixed classes follow the same shape with extra per-segment containers, and Entryd orders
 * entries by their combined sc counts.
 */
using System;
using System.Collections.Generic;

namespace ParallelTextCompare
{
    public class EntryCollection
    {
        public List<Entry> m_List;
       public EntryCollection()
        {
            m_List = new List<Entry>();
        }
    }
    public class Entry
    {
        public Segment SegmentA;
        public Segment SegmentB;
        public Entry()
        {
            SegmentA = new Segment();
            SegmentB = new Segment();
        }
    }
    public class Segment
    {
        // A full text segment
        public string Text;
        public Segment()
        {
            Text = "";
        }

        /// <summary>
        /// Returns the tokens of Text that Pattern matches, lowercased and counted. Because false
        /// is passed for alphabetical-first, the most frequent come first and ties are
        /// alphabetical.
        /// </summary>
        public List<MatchUnit> GetPatternList(string Pattern)
        {
            WordSorter s = new WordSorter();
            return s.SortFromTextWithPattern(Text, false, Pattern);

        }
    }


    public class EntryCollectiond
    {
        public List<Entryd> m_List;
        public EntryCollectiond()
        {
            m_List = new List<Entryd>();
        }
    }
    public class Entryd:IComparable
    {
        public Segmentd SegmentA;
        public Segmentd SegmentB;
        public Entryd()
        {
            SegmentA = new Segmentd();
            SegmentB = new Segmentd();
        }

        /// <summary>
        /// Larger combined sc counts sort first. If this entry totals 3 and o totals 5,
        /// 5.CompareTo(3) is 1, so this entry sorts after o.
        /// </summary>
        public int CompareTo(object o)
        {
            Entryd p = (Entryd)o;
            int result = 0;

            int i = p.SegmentA.sc.Count + p.SegmentB.sc.Count;
            int j = (SegmentA.sc.Count + SegmentB.sc.Count);

            result = i.CompareTo(j);

            return result;
        }
    }
    public class Segmentd
    {
        // A full text segment
        public string Text;
        public List<MatchUnit> MatchUnitList;
        public System.Collections.Specialized.StringDictionary sd;
        public List<string> sc;

        public Segmentd()
        {
            Text = "";
            MatchUnitList = new List<MatchUnit>();
            sd = new System.Collections.Specialized.StringDictionary();
            sc = new List<string>();
        }

        public List<MatchUnit> GetPatternList(string Pattern)
        {
            WordSorter s = new WordSorter();
            return s.SortFromTextWithPattern(Text, false, Pattern);

        }
    }
}
