/*
 * Holds a word with its occurrence count and orders such entries, through IComparable,
 * alphabetically, by descending frequency or by descending length.
 */
using System;

namespace WordListCreator2.Classes
{
    public class MatchUnit : IComparable
    {
        public bool SortAlphabeticallyFirst;
        public long frequency;
        public string word;
        public bool SortByLength;

        public MatchUnit()
        {
            word = "";
            frequency = 0;
            SortAlphabeticallyFirst = true;
            SortByLength = false;
        }

        public MatchUnit(long mFrequency, string mWord, bool mSortAlphabeticallyFirst)
        {
            word = mWord;
            frequency = mFrequency;
            SortAlphabeticallyFirst = mSortAlphabeticallyFirst;
            SortByLength = false;
        }

        /// <summary>
        /// The argument is cast to MatchUnit, so any other type throws; only this instance's flags
        /// choose the ordering, so mixed flags in one list give inconsistent sorts.
        /// </summary>
        public int CompareTo(Object o)
        {
            MatchUnit u = (MatchUnit)o;
            int v = 0;

            if (SortAlphabeticallyFirst)
            {
                //sort alphabetically
                v = word.CompareTo(u.word);
                if (v == 0)
                {
                    v = u.frequency.CompareTo(frequency);
                }
            }
            else
            {
                // Comparing the other count to this one puts higher counts first: counts 5 and 2
                // sort the 5 before the 2, with ties falling back to the word.
                v = u.frequency.CompareTo(frequency);
                if (v == 0)
                {
                    v = word.CompareTo(u.word);
                }

            }

            // When set, this replaces whatever the first branches computed, putting longer words
            // first and breaking length ties by word.
            if (SortByLength)
            {
                //sort by length
                v = u.word.Length.CompareTo(word.Length);
                if (v == 0)
                {
                    v = word.CompareTo(u.word);
                }
            }

            return v;
        }
      }
    }
