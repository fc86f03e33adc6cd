/*
 * A Korean–English word pair with examples and a selection flag. Clone copies all four fields,
 * ToString shows "English : Korean", and sorting compares the English text only, ignoring case and
 * surrounding spaces.
 */
using System;

namespace LanguagePatternsdd
{
    /// <summary>
    /// Purpose is to hold the matches, just a rudimentary dictionary here.
    /// </summary>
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
            MatchUnit m_new = new MatchUnit();
            m_new.English = this.English;
            m_new.Korean = this.Korean;
            m_new.Examples = this.Examples;
            m_new.Selected = this.Selected;
            return m_new;
        }

        public override string ToString()
        {
            return this.English+" : "+this.Korean;
        }

        /// <summary>
        /// The cast throws if obj is not a MatchUnit; "Apple" and " apple" compare as equal, so
        /// this method leaves their relative order undefined.
        /// </summary>
        int IComparable.CompareTo(Object obj)
        {
            MatchUnit u = (MatchUnit)obj;
            int result = this.English.ToLower().Trim().CompareTo(u.English.ToLower().Trim());
            return result;
        }        

    }
}
