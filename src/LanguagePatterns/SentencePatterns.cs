/*
 * Patterns owns a SentencePatterns document of verbs, nouns, particles, misc entries and sentence
 * patterns, saved and loaded as one XML file. LoadList flattens the verb, noun, particle and misc
 * entries into m_List, a single list of MatchUnits sorted by English. For each entry it adds the
 * pair as stored plus a copy with Korean and English swapped, so either language can be searched
 * through the English field. GetListSelection reads m_List, so LoadList must run after Open or
 * after edits before searching.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;

namespace LanguagePatterns
{
    public class Patterns
    {
        public SentencePatterns m_Patterns;
        public System.Collections.Generic.List<MatchUnit> m_List; 

        public Patterns()
        {
            m_Patterns = new SentencePatterns();
            m_List = new System.Collections.Generic.List<MatchUnit>();
        }

        public void LoadList()
        {
            // The list is rebuilt from scratch, so calling LoadList again does not duplicate
            // entries.
            m_List = new List<MatchUnit>();

            for (int x = 0; x < m_Patterns.m_Misc.m_List.Count; x++)
            {
                MatchUnit unit = m_Patterns.m_Misc.m_List[x].m_MatchUnit.Clone();
                // The unswapped copy is added before the swap below changes unit in place.
                m_List.Add(unit.Clone());

                // Example: English "eat" and Korean "먹다" give two units, "eat : 먹다" and "먹다 :
                // eat".
                string tmp = unit.English;
                unit.English = unit.Korean;
                unit.Korean=tmp;

                // The swapped copy is skipped when both sides match ignoring case and whitespace,
                // since it would equal the first copy.
                if (unit.Korean.ToLower().Trim() != unit.English.ToLower().Trim())
                {
                    m_List.Add(unit.Clone());
                }

            }


            for (int x = 0; x < m_Patterns.m_Nouns.m_List.Count; x++)
            {
                MatchUnit unit = m_Patterns.m_Nouns.m_List[x].m_MatchUnit.Clone();
                m_List.Add(unit.Clone());

                string tmp = unit.English;
                unit.English = unit.Korean;
                unit.Korean = tmp;

                if (unit.Korean.ToLower().Trim() != unit.English.ToLower().Trim())
                {
                    m_List.Add(unit.Clone());
                }
            }
            for (int x = 0; x < m_Patterns.m_Particles.m_List.Count; x++)
            {
                MatchUnit unit = m_Patterns.m_Particles.m_List[x].m_MatchUnit.Clone();
                m_List.Add(unit.Clone());

                string tmp = unit.English;
                unit.English = unit.Korean;
                unit.Korean = tmp;

                if (unit.Korean.ToLower().Trim() != unit.English.ToLower().Trim())
                {
                    m_List.Add(unit.Clone());
                }
            }

            for (int x = 0; x < m_Patterns.m_Verbs.m_List.Count; x++)
            {
                MatchUnit unit = m_Patterns.m_Verbs.m_List[x].m_MatchUnit.Clone();
                m_List.Add(unit.Clone());

                string tmp = unit.English;
                unit.English = unit.Korean;
                unit.Korean = tmp;

                if (unit.Korean.ToLower().Trim() != unit.English.ToLower().Trim())
                {
                    m_List.Add(unit.Clone());
                }
            }

            // Sorting uses MatchUnit's CompareTo, which orders by English, the field holding both
            // languages after the swaps.
            m_List.Sort();
        }
        public System.Collections.Generic.List<MatchUnit> GetListSelection(string word)
        {
            System.Collections.Generic.List<MatchUnit> sublist = new System.Collections.Generic.List<MatchUnit>();

            int ItemIndex = 0;
            word = word.ToLower().Trim();

            // Finds the first entry whose English starts with word, case-insensitively. Setting x
            // to Count ends the loop. With no match ItemIndex stays 0, and an empty word matches
            // entry 0.
            for (int x = 0; x < this.m_List.Count; x++)
            {
                if (this.m_List[x].English.ToLower().Trim().IndexOf(word)==0)
                {
                    ItemIndex = x;
                    x = m_List.Count;
                }
            }
            // Returns up to 41 entries, 20 on each side of the match, clipped to the list.
            // Example: 100 entries with the match at 5 give min -15 clipped to 0 and max 25, so
            // entries 0 to 25. An empty m_List makes max -1, and an empty list is returned.
            int Center = 20;
            int min = ItemIndex - Center;
            int max = ItemIndex + Center;
            if (min < 0) { min = 0; }
            if (max > this.m_List.Count-1) { max = this.m_List.Count-1;}

            for (int x = min; x <= max; x++)
            {
                // Clones are returned, so marking Selected does not change m_List.
                sublist.Add(this.m_List[x].Clone());
                if (x == ItemIndex)
                {
                    sublist[sublist.Count - 1].Selected = true;
                }
            }

            return sublist;
        }
        public void Save(string filename)
        {
            // Only m_Patterns is written. m_List is not saved and must be rebuilt with LoadList
            // after Open.
            XmlSerializer SerializerObj = new XmlSerializer(typeof(SentencePatterns));

            StringBuilder sb1 = new StringBuilder();
            System.IO.StringWriter writer1 = new System.IO.StringWriter(sb1);
            SerializerObj.Serialize(writer1, this.m_Patterns);

            
            
            System.IO.StreamWriter  sr = new System.IO.StreamWriter(filename);
            sr.Write(sb1.ToString());
            sr.Close();
            writer1.Close();

        }

        public void Open(string filename)
        {
            // m_Patterns is replaced with an empty document first, so a failed read leaves all its
            // collections empty. m_List keeps its old contents until LoadList runs.
            this.m_Patterns = new SentencePatterns();

            XmlSerializer SerializerObj = new XmlSerializer(typeof(SentencePatterns));

            System.IO.StreamReader reader = new System.IO.StreamReader(filename);

            try
            {
                this.m_Patterns = (SentencePatterns)SerializerObj.Deserialize(reader);
            }
            finally
            {
                reader.Close();
            }
   
        }

   
        
    }
    /// <summary>
    /// Groups the collections saved together in one XML file. The constructor creates every
    /// collection empty, so a new document, or one read from XML that lacks a section, still has
    /// non-null lists.
    /// </summary>
    public class SentencePatterns
    {
        public KoreanVerbCollection m_Verbs;
        public KoreanNounCollection m_Nouns;
        public KoreanParticleCollection m_Particles;
        public SentencePatternCollection m_SentencePatterns;

        public KoreanMiscCollection m_Misc;


        public SentencePatterns()
        {
            m_Verbs=new KoreanVerbCollection ();
            m_Nouns = new KoreanNounCollection();
            m_Particles = new KoreanParticleCollection();
            m_SentencePatterns = new SentencePatternCollection();

            m_Misc = new KoreanMiscCollection();
        }


    }
}
