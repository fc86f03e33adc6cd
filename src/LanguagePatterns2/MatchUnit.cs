/*
 * A word pair of English and Korean text with an examples field and a selection flag; Clone copies
 * it, and entries are ordered by their English text.
 */
using System;

namespace LanguagePatterns2
{
    public class MatchUnit : IComparable
    {
        public bool Selected;
        public string Korean;
        public string English;
        public string Examples;

        public MatchUnit()
        {
            Korean = "";
            English = "";
            Examples = "";
            Selected = false;
        }

        public MatchUnit Clone()
        {
            MatchUnit newMatchUnit = new MatchUnit();
            newMatchUnit.English = this.English;
            newMatchUnit.Korean = this.Korean;
            newMatchUnit.Examples = this.Examples;
            newMatchUnit.Selected = this.Selected;
            return newMatchUnit;
        }

        public override string ToString()
        {
            return this.English + " : " + this.Korean;
        }

        #region IComparable Members

        /// <summary>
        /// Compares trimmed, lower-cased English text only, so entries that differ only in Korean
        /// text or in case sort as equal; obj must be a MatchUnit or the cast throws.
        /// </summary>
        int IComparable.CompareTo(object obj)
        {
            MatchUnit MatchUnit2 = (MatchUnit)obj;
            int Val = 0;
            Val = this.English.ToLower().Trim().CompareTo(MatchUnit2.English.ToLower().Trim());
            return Val;
        }

        #endregion
    }

}
