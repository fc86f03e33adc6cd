/*
 * Pairs a word with its occurrence count and orders such pairs for List.Sort. CompareTo reads the
 * flags of the instance doing the comparing, so every item in one list needs the same flags for
 * the order to be consistent.
 */
using System;

namespace WordListCreator
{
	public class MatchUnit  : IComparable
	{
		public bool SortAlphabeticallyFirst;
        public bool SortByLength;
		public long frequency;
		public string word;
		public MatchUnit()
		{
            word = "";
	        frequency = 0;
	        SortAlphabeticallyFirst = true;
	        SortByLength = false;
		} // end MatchUnit constructor

        public MatchUnit (long mFrequency , string mWord, bool mSortAlphabeticallyFirst)
        {
            word = mWord;
            frequency = mFrequency;
            SortAlphabeticallyFirst = mSortAlphabeticallyFirst;
            SortByLength = false;
        } // end MatchUnit constructor

        public int CompareTo(object o)
		{
            MatchUnit p=(MatchUnit)o;

			int result = 0;
			if( SortAlphabeticallyFirst )
			{
				result = word.CompareTo(p.word);
				if(result == 0)
				{
					result = p.frequency.CompareTo(frequency);
				}
			}
			else
			{
				// The frequency comparison runs p against this, which reverses it so higher counts
				// sort first; e.g. this at 9 and p at 2 gives 2.CompareTo(9) = -1, which places
				// this first.
				result = p.frequency.CompareTo(frequency);
				if(result==0)
				{
					result = word.CompareTo(p.word);
				}
			}
            // When set, this replaces the result above: the longest word comes first, and ties are
            // broken alphabetically.
            if(SortByLength)
            {
                result = p.word.Length.CompareTo(word.Length);
                if(result == 0)
                {
                    result = word.CompareTo(p.word);
                }
            }


            return result;
	    } // end CompareTo
	} // end class MatchUnit

} // end namespace WordListCreator
