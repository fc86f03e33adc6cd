using System;
using System.Collections.Generic;

namespace ParallelTextCompare
{
    // The same pairing as SolverA; it adds nothing.
    public class SolverC : SolverA
    {
    }

    // The same pairing as SolverA; it adds nothing.
    public class SolverD : SolverA
    {
    }

    /// <summary>
    /// The same pairing as SolverA, plus the word endings (postfixes) of the chosen side.
    /// </summary>
    public class SolverE : SolverA
    {
        /// <summary>
        /// The distinct words of the chosen side are sorted ordinally, so every word that
        /// starts with a word s follows it directly: each longer one adds one to the count of its
        /// ending, and the first word that does not start with s ends the search for s. Endings
        /// counted fewer than MinNumberOfSamePostfixEndings times are dropped; the rest come most
        /// frequent first.
        /// </summary>
        public List<MatchUnit> GetPostFixList(EntryCollection m_collection, bool UseLanguageAasSource, int MinNumberOfSamePostfixEndings)
        {
            List<MatchUnit> words = GetSingleWordList(m_collection, UseLanguageAasSource, "[\\w']+");
            words.Sort(delegate (MatchUnit a, MatchUnit b) { return string.CompareOrdinal(a.word, b.word); });
            Dictionary<string, int> counts = new Dictionary<string, int>();
            List<string> endings = new List<string>();
            for (int i = 0; i < words.Count; i++)
            {
                string s = words[i].word;
                for (int j = i + 1; j < words.Count && words[j].word.StartsWith(s, StringComparison.Ordinal); j++)
                {
                    if (words[j].word.Length > s.Length)
                    {
                        string ending = words[j].word.Substring(s.Length);
                        if (!counts.ContainsKey(ending))
                        {
                            counts.Add(ending, 0);
                            endings.Add(ending);
                        }
                        counts[ending]++;
                    }
                }
            }

            List<MatchUnit> m_list = new List<MatchUnit>();
            for (int i = 0; i < endings.Count; i++)
            {
                if (counts[endings[i]] >= MinNumberOfSamePostfixEndings)
                {
                    m_list.Add(new MatchUnit(counts[endings[i]], endings[i], false));
                }
            }
            m_list.Sort();
            return m_list;
        }
    }
}
