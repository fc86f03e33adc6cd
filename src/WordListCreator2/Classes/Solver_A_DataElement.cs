/*
 * Pairs a word with a list of MatchUnit values, both held in public fields.
 */
using System.Collections.Generic;

namespace WordListCreator2.Classes {
    public class Solver_A_DataElement {
        public string              Word;
        public List<MatchUnit>     m_list;

        /// <summary>
        /// Starts both fields empty rather than null, so callers can add to the list directly.
        /// </summary>
        public Solver_A_DataElement() {
            Word = "";
            m_list = new List<MatchUnit>();
        }
    }
}
