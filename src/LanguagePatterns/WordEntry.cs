/*
 * Holds a word with its occurrence count, a mark flag and free extra text, and is sorted by
 * WordParser. SortByCountFirst selects the order: count descending then word ascending, or word
 * ascending then count ascending.
 */
using System;

namespace LanguagePatterns
{
    public class WordEntry : System.IComparable
    {
        public string word;
        public int count;
        public bool SortByCountFirst;
        public bool IsMarked;
        public string ExtraInfo;
        public WordEntry()
        {
            word = "";
            count = 0;
            SortByCountFirst = true;
            IsMarked = false;
            ExtraInfo = "";
        }


        #region IComparable Members

        /// <summary>
        /// The flag of the instance doing the comparison decides the order. WordParser gives every
        /// entry in a list the same flag.
        /// </summary>
        int System.IComparable.CompareTo(object obj)
        {
            WordEntry entry = (WordEntry)obj;
            int bolstat = 0;
            if (SortByCountFirst == true)
            {
                // The arguments are reversed here, so higher counts sort first: counts 7 and 5 put
                // 7 first, and equal counts of "b" and "a" put "a" first.
                bolstat = entry.count.CompareTo(this.count);
                if (bolstat == 0) { bolstat = this.word.CompareTo(entry.word); }
            }
            else
            {
                // Alphabetical by word, with the lower count first for equal words.
                bolstat = this.word.CompareTo(entry.word);
                if (bolstat == 0) { bolstat = this.count.CompareTo(entry.count); }
            }
            return bolstat;
        }

        #endregion
        public WordEntry Clone()
        {
            WordEntry unit = new WordEntry();
            unit.count = this.count;
            unit.IsMarked = this.IsMarked;
            unit.SortByCountFirst = this.SortByCountFirst;
            unit.ExtraInfo = this.ExtraInfo;
            unit.word = this.word;
            return unit;
        }
     
    }
}
