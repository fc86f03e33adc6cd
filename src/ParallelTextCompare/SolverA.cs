/*
 * Builds a word-to-word list from aligned segment pairs by co-occurrence frequency. Solve first
 * gathers every distinct source-side word in alphabetical order through GetSingleWordList. For
 * each word, GetAllContainingSpecifiedText pools every pair whose source segment contains that
 * word as a whole token and takes the most frequent token on each side. A pair is written to the
 * result file, tab-separated, only when the source side's top token is the word itself, so the
 * target side's top token serves as its counterpart. WordSorter does all tokenizing and counting.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

namespace ParallelTextCompare
{
    public class SolverA
    {
       /// <summary>
       /// Shared sorter, reused by ContainsWord, which runs once per entry for every word Solve
       /// checks.
       /// </summary>
       public WordSorter m_Sorter;

       public SolverA()
       {
            m_Sorter = new WordSorter();
       }

        /// <summary>
        /// Joins every source-side text with spaces so words at segment edges stay apart, then
        /// counts tokens over the whole corpus. Passing true makes the list alphabetical, and that
        /// order becomes the order of the lines Solve writes.
        /// </summary>
        public List<MatchUnit> GetSingleWordList(EntryCollection m_collection, bool UseLanguageAasSource, string Pattern)
        {
            StringBuilder sb = new StringBuilder();

            if (UseLanguageAasSource)
            {
                for (int i = 0; i < m_collection.m_List.Count; i++)
                {
                    sb.Append(m_collection.m_List[i].SegmentA.Text);
                    sb.Append(" ");
                }
            }
            else
            {
                for (int i = 0; i < m_collection.m_List.Count; i++)
                {
                    sb.Append(m_collection.m_List[i].SegmentB.Text);
                    sb.Append(" ");
                }
            }

            WordSorter s = new WordSorter();

            return s.SortFromTextWithPattern(sb.ToString(), true, Pattern);
        }

        /// <summary>
        /// Substring variant: a pair qualifies when its lowercased source text contains text
        /// anywhere, so "cat" also pulls in "category". The result is kept when text equals the top
        /// token of either side, not only the source side.
        /// </summary>
        public Entry GetAllContainingSpecifiedTextx(string text, bool UseLanguageAasSource, EntryCollection m_collection, string Pattern)
        {
            Entry e = new Entry();

            StringBuilder sbA = new StringBuilder();
            StringBuilder sbB = new StringBuilder();

            if (UseLanguageAasSource)
            {
                for (int i = 0; i < m_collection.m_List.Count; i++)
                {
                    if (m_collection.m_List[i].SegmentA.Text.ToLower().Contains(text))
                    {
                        sbA.Append(m_collection.m_List[i].SegmentA.Text);
                        sbA.Append(" ");
                        sbB.Append(m_collection.m_List[i].SegmentB.Text);
                        sbB.Append(" ");
                    }
                }

                WordSorter s = new WordSorter();
                List<MatchUnit> MatchA = s.SortFromTextWithPattern(sbA.ToString(), false, Pattern);
                List<MatchUnit> MatchB = s.SortFromTextWithPattern(sbB.ToString(), false, Pattern);

                if (MatchA.Count > 0 && MatchB.Count > 0)
                {
                    e.SegmentA.Text = MatchA[0].word;
                    e.SegmentB.Text = MatchB[0].word;
                }
            }
            else
            {
                for (int i = 0; i < m_collection.m_List.Count; i++)
                {
                    if (m_collection.m_List[i].SegmentB.Text.ToLower().Contains(text))
                    {
                        sbA.Append(m_collection.m_List[i].SegmentA.Text);
                        sbA.Append(" ");
                        sbB.Append(m_collection.m_List[i].SegmentB.Text);
                        sbB.Append(" ");
                    }
                }

                WordSorter s = new WordSorter();
                List<MatchUnit> MatchA = s.SortFromTextWithPattern(sbA.ToString(), false, Pattern);
                List<MatchUnit> MatchB = s.SortFromTextWithPattern(sbB.ToString(), false, Pattern);

                if (MatchA.Count > 0 && MatchB.Count > 0)
                {
                    // Each side keeps its own top word, as in the first branch.
                    e.SegmentB.Text = MatchB[0].word;
                    e.SegmentA.Text = MatchA[0].word;
                }
            }

            if (text.ToLower().Trim() != e.SegmentA.Text.ToLower().Trim() && text.ToLower().Trim() != e.SegmentB.Text.ToLower().Trim())
            {
                e = new Entry();
            }

            return e;
        }

        /// <summary>
        /// Whole-token test: the sentence is tokenized with the same pattern, so "cat" matches in
        /// "The cat." but not in "category". Both sides are lowercased and trimmed before
        /// comparing.
        /// </summary>
        public bool ContainsWord(string text, string sentence, string Pattern)
        {
            List<MatchUnit> MatchA = m_Sorter.SortFromTextWithPattern(sentence.ToLower(), false, Pattern);
            for (int i = 0; i < MatchA.Count; i++)
                if (MatchA[i].word.ToLower().Trim() == text.ToLower().Trim())
                    return true;

            return false;
        }

        /// <summary>
        /// Worked example with pairs "the cat sleeps"/"le chat dort" and "the cat eats"/"le chat
        /// mange". For text "cat" both pairs qualify, and the source counts are the 2 and cat 2.
        /// The frequency-first order breaks that tie alphabetically, so cat is on top; the target
        /// side likewise gives chat, and the result is cat/chat. For text "the" the same pairs
        /// again give cat, which differs from "the", so an empty Entry is returned.
        /// </summary>
        public Entry GetAllContainingSpecifiedText(string text, bool UseLanguageAasSource, EntryCollection m_collection, string Pattern)
        {
            // Normalizing here makes every comparison below case-insensitive, whatever casing the
            // caller passes.
            text = text.ToLower().Trim();
            Entry e = new Entry();

            StringBuilder sbA = new StringBuilder();
            StringBuilder sbB = new StringBuilder();

            // search match
            if (UseLanguageAasSource)
            {
                for (int i = 0; i < m_collection.m_List.Count; i++)
                {
                    if (ContainsWord(text, m_collection.m_List[i].SegmentA.Text, Pattern))
                    {
                        sbA.Append(m_collection.m_List[i].SegmentA.Text);
                        sbA.Append(" ");
                        sbB.Append(m_collection.m_List[i].SegmentB.Text);
                        sbB.Append(" ");
                    }
                }

                WordSorter s = new WordSorter();
                List<MatchUnit> MatchA = s.SortFromTextWithPattern(sbA.ToString(), false, Pattern);
                List<MatchUnit> MatchB = s.SortFromTextWithPattern(sbB.ToString(), false, Pattern);

                // If nothing qualified, both lists are empty and e keeps its empty texts, which
                // Solve treats as no result.
                if (MatchA.Count > 0 && MatchB.Count > 0)
                {
                    e.SegmentA.Text = MatchA[0].word;
                    e.SegmentB.Text = MatchB[0].word;
                }
            }
            else
            {
                for (int i = 0; i < m_collection.m_List.Count; i++)
                {
                    if (ContainsWord(text, m_collection.m_List[i].SegmentB.Text, Pattern))
                    {
                        sbA.Append(m_collection.m_List[i].SegmentA.Text);
                        sbA.Append(" ");
                        sbB.Append(m_collection.m_List[i].SegmentB.Text);
                        sbB.Append(" ");
                    }
                }

                List<MatchUnit> MatchA = m_Sorter.SortFromTextWithPattern(sbA.ToString(), false, Pattern);
                List<MatchUnit> MatchB = m_Sorter.SortFromTextWithPattern(sbB.ToString(), false, Pattern);

                if (MatchA.Count > 0 && MatchB.Count > 0)
                {
                    e.SegmentB.Text = MatchB[0].word;
                    e.SegmentA.Text = MatchA[0].word;
                }
            }

            // Net effect of this nest: e survives only when text equals the source side's top
            // token (A when UseLanguageAasSource, otherwise B). A match on the other side alone
            // still resets it.
            if (text.ToLower().Trim() == e.SegmentA.Text.ToLower().Trim() || text.ToLower().Trim() == e.SegmentB.Text.ToLower().Trim())
            {
                if (UseLanguageAasSource)
                {
                    if (text.ToLower().Trim() != e.SegmentA.Text.ToLower().Trim())
                    {
                        e = new Entry();
                    }
                }
                else
                {
                    if (text.ToLower().Trim() != e.SegmentB.Text.ToLower().Trim())
                    {
                        e = new Entry();
                    }
                }
            }
            else
            {
                e = new Entry();
            }
            return e;
        }

        public void Solve(EntryCollection m_collection, bool UseLanguageAasSource, string resultfile)
        {
            // Tokens are runs of word characters and apostrophes, so "don't" stays one token. The
            // same pattern is used for listing, matching and counting, so all three agree.
            string Pattern = "[\\w']+";
            List<MatchUnit> m_list = GetSingleWordList(m_collection, UseLanguageAasSource, Pattern);

            StreamWriter sw;
            sw = new StreamWriter(resultfile);
            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < m_list.Count; i++)
            {
                Entry e = GetAllContainingSpecifiedText(m_list[i].word.Trim().ToLower(), UseLanguageAasSource,
                    m_collection, Pattern);

                // Empty texts mark a word with no accepted counterpart, and those are skipped.
                // Lines are always written A then B, whichever side was the source.
                if (e.SegmentA.Text.Trim().Length > 0 && e.SegmentB.Text.Trim().Length > 0)
                {
                    sw.WriteLine(e.SegmentA.Text + "\t" + e.SegmentB.Text);
                }

            }

            // Close and clean up the StreamWriter
            sw.Close();

        }

        /// <summary>
        /// Same loop as Solve but with a token pattern chosen by the caller. GetSingleWordList
        /// still drops any token that does not start with a letter.
        /// </summary>
        public void SolveWithPattern(string Pattern, 
            EntryCollection m_collection, bool UseLanguageAasSource,
            string resultfile)
        {
            List<MatchUnit> m_list = GetSingleWordList(m_collection, UseLanguageAasSource, Pattern);

            StreamWriter sw;
            sw = new StreamWriter(resultfile);
            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < m_list.Count; i++)
            {
                Entry e = GetAllContainingSpecifiedText(m_list[i].word.Trim().ToLower(), UseLanguageAasSource,
                    m_collection, Pattern);

                if (e.SegmentA.Text.Trim().Length > 0 && e.SegmentB.Text.Trim().Length > 0)
                {
                    sw.WriteLine(e.SegmentA.Text + "\t" + e.SegmentB.Text);
                }

            }

            // Close and clean up the StreamWriter
            sw.Close();
        }
    }
}
