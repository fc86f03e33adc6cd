/*
 * Pairs a Korean text with its English text, plus example text and a Selected flag used when
 * showing a selection. Clone copies all four fields. Sorting compares only the English text,
 * ignoring case and surrounding whitespace.
 */
using System;

namespace LanguagePatterns
{
    public class MatchUnit : System.IComparable
    {
        public bool Selected;
        public string Korean;
        public string English;
        public string Examples;

        public MatchUnit()
        {
            Korean="";
            English="";
            Examples="";

            Selected = false;
        }
        public MatchUnit Clone()
        {
            MatchUnit unit = new MatchUnit();
            unit.English = this.English;
            unit.Korean = this.Korean;
            unit.Examples = this.Examples;
            unit.Selected = this.Selected;
            return unit;
        }
        public override string ToString()
        {
            return this.English + " : " + this.Korean;
        }




        #region IComparable Members

        /// <summary>
        /// Korean is ignored, so two units with equal English sort as ties. A non-MatchUnit
        /// argument throws InvalidCastException, and null throws when its English is read.
        /// </summary>
        int System.IComparable.CompareTo(object obj)
        {
            MatchUnit unit = (MatchUnit)obj;
              
            int bolstat = this.English.ToLower().Trim().CompareTo(unit.English.ToLower().Trim());
               
            return bolstat;
        }

        #endregion
    }
}
