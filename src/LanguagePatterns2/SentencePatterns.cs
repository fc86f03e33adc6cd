/*
 * Holds every word collection in one SentencePatterns object that is saved to and loaded from a
 * single XML file, and builds a sorted lookup list from it. LoadList flattens misc words, nouns,
 * particles and verbs into MatchUnits. It adds a swapped copy of each, so either language can be
 * searched through the English field. GetListSelection then finds the first entry that begins with
 * a typed prefix and returns a window of copies around it. LoadList must run after Open, or after
 * the collections change, for GetListSelection to see the entries.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

namespace LanguagePatterns2
{

    public class Patterns
    {
        public SentencePatterns m_Patterns;
        /// <summary>
        /// Flattened, sorted view rebuilt by LoadList; Save does not serialize it.
        /// </summary>
        public List<MatchUnit> m_List;
        public Patterns()
        {
            m_Patterns = new SentencePatterns();
            m_List = new List<MatchUnit>();
        }
        public void LoadList()
        {
            m_List = new List<MatchUnit>();
            MatchUnit tempMatchUnit;
            for (int i = 0; i < m_Patterns.m_Misc.m_List.Count; i++)
            {
                tempMatchUnit = m_Patterns.m_Misc.m_List[i].m_MatchUnit.Clone();
                // The original pair goes in as is; the working copy is then swapped so the Korean
                // text lands in the English field used for sorting and searching.
                m_List.Add(tempMatchUnit.Clone());
                string temp;
                temp = tempMatchUnit.English;
                tempMatchUnit.English = tempMatchUnit.Korean;
                tempMatchUnit.Korean = temp;
                // The swapped copy is skipped when both sides match after trimming and ignoring
                // case, which would otherwise add the same entry twice.
                if (tempMatchUnit.Korean.ToLower().Trim() != tempMatchUnit.English.ToLower().Trim())
                {
                    m_List.Add(tempMatchUnit.Clone());
                }
            }
            for (int i = 0; i < m_Patterns.m_Nouns.m_List.Count; i++)
            {
                tempMatchUnit = m_Patterns.m_Nouns.m_List[i].m_MatchUnit.Clone();
                m_List.Add(tempMatchUnit.Clone());
                string temp;
                temp = tempMatchUnit.English;
                tempMatchUnit.English = tempMatchUnit.Korean;
                tempMatchUnit.Korean = temp;
                if (tempMatchUnit.Korean.ToLower().Trim() != tempMatchUnit.English.ToLower().Trim())
                {
                    m_List.Add(tempMatchUnit.Clone());
                }
            }
            for (int i = 0; i < m_Patterns.m_Particles.m_List.Count; i++)
            {
                tempMatchUnit = m_Patterns.m_Particles.m_List[i].m_MatchUnit.Clone();
                m_List.Add(tempMatchUnit.Clone());
                string temp;
                temp = tempMatchUnit.English;
                tempMatchUnit.English = tempMatchUnit.Korean;
                tempMatchUnit.Korean = temp;
                if (tempMatchUnit.Korean.ToLower().Trim() != tempMatchUnit.English.ToLower().Trim())
                {
                    m_List.Add(tempMatchUnit.Clone());
                }
            }
            for (int i = 0; i < m_Patterns.m_Verbs.m_List.Count; i++)
            {
                tempMatchUnit = m_Patterns.m_Verbs.m_List[i].m_MatchUnit.Clone();
                m_List.Add(tempMatchUnit.Clone());
                string temp;
                temp = tempMatchUnit.English;
                tempMatchUnit.English = tempMatchUnit.Korean;
                tempMatchUnit.Korean = temp;
                if (tempMatchUnit.Korean.ToLower().Trim() != tempMatchUnit.English.ToLower().Trim())
                {
                    m_List.Add(tempMatchUnit.Clone());
                };
            }
            // Uses MatchUnit's comparison, so the list ends up ordered by lower-cased, trimmed
            // English text.
            m_List.Sort();
        }

        public List<MatchUnit> GetListSelection(string word)
        {
            List<MatchUnit> tempList = new List<MatchUnit>();
            int firstFound = 0;
            word = word.ToLower().Trim();
            // Setting i to the count ends the loop at the first entry whose English text starts
            // with word. When nothing matches, firstFound stays 0, so the window starts at the top
            // with the first entry marked; an empty word matches the first entry.
            for (int i = 0; i < m_List.Count; i++)
            {
                if (m_List[i].English.ToLower().Trim().IndexOf(word) == 0)
                {
                    firstFound = i;
                    i = m_List.Count;
                }
            }
            // With 100 entries and a match at 50, the window is 30 up to 70, both ends included.
            int amtAround = 20;
            int startPosition = firstFound - amtAround;
            int endPosition = firstFound + amtAround;
            // Clamping near the edges shrinks the window: a match at 5 in 100 entries gives 0 to
            // 25, and an empty list gives an end of -1, so nothing is returned.
            if (startPosition < 0)
            {
                startPosition = 0;
            }
            if (endPosition > (m_List.Count - 1))
            {
                endPosition = m_List.Count - 1;
            }

            for (int i = startPosition; i <= endPosition; i++)
            {
                // Entries are cloned, so marking Selected affects only the returned list, not
                // m_List.
                tempList.Add(m_List[i].Clone());
                if (i == firstFound)
                {
                    tempList[tempList.Count - 1].Selected = true;
                }
            }
            return tempList;
        }

        public void Save(string filename)
        {
            System.Xml.Serialization.XmlSerializer xs = new System.Xml.Serialization.XmlSerializer(typeof(SentencePatterns));
            StringBuilder sb = new StringBuilder();
            StringWriter sr = new StringWriter(sb);
            xs.Serialize(sr, m_Patterns);
            string foo = sb.ToString();
            StreamWriter w = new StreamWriter(filename);
            w.Write(foo);
            w.Close();
            sr.Close();
        }

        /// <summary>
        /// m_Patterns is reset before reading, so a failed open leaves all collections empty;
        /// m_List is untouched until LoadList runs again.
        /// </summary>
        public void Open(string filename)
        {
            m_Patterns = new SentencePatterns();
            System.Xml.Serialization.XmlSerializer xs = new System.Xml.Serialization.XmlSerializer(typeof(SentencePatterns));
            StreamReader sr = new StreamReader(filename);
            try
            {
                m_Patterns = (SentencePatterns)xs.Deserialize(sr);
            }
            finally
            {
                sr.Close();
            }
        }
    }


    public class SentencePatterns
    {
        public KoreanVerbCollection m_Verbs;
        public KoreanNounCollection m_Nouns;
        public KoreanParticleCollection m_Particles;
        public SentencePatternCollection m_SentencePatterns;
        public KoreanMiscCollection m_Misc;
        public SentencePatterns()
        {
            m_Verbs = new KoreanVerbCollection();
            m_Nouns = new KoreanNounCollection();
            m_Particles = new KoreanParticleCollection();
            m_SentencePatterns = new SentencePatternCollection();
            m_Misc = new KoreanMiscCollection();
        }
    }
}
