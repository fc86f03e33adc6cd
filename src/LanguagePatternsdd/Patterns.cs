/*
 * Ties all word collections into one SentencePatterns object that is saved and loaded as a single
 * XML file, and builds a flat, sorted lookup list from it. LoadList copies every misc, noun,
 * particle and verb entry into m_List both ways round, then sorts by the English field.
 * GetListSelection finds the first entry whose English starts with the search text and returns
 * copies around it. LoadList has to run again after Open or edits, since nothing else refreshes
 * m_List.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace LanguagePatternsdd
{
    /// <summary>
    /// This is used to save and store them.
    /// </summary>
    public class Patterns
    {
        /// <summary>
        /// The persisted data; Open replaces this object, so references taken earlier keep pointing
        /// at the old one.
        /// </summary>
        public SentencePatterns m_Patterns;
        /// <summary>
        /// Derived view rebuilt by LoadList; Save writes m_Patterns only, so this list is not in
        /// the file.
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

            //MISC
            for (int i = 0; i < this.m_Patterns.m_Misc.m_List.Count; i++)
            {
                // The first add keeps the pair as entered; the swapped copy puts the Korean text
                // in English, so "water : 물" also yields "물 : water" and a search by English text
                // finds Korean words too.
                MatchUnit m_one = this.m_Patterns.m_Misc.m_List[i].m_MatchUnit.Clone();
                m_List.Add(m_one.Clone());
                string m_Temp = m_one.English;
                m_one.English = m_one.Korean;
                m_one.Korean = m_Temp;

                // A pair whose two sides match after trimming and lower-casing is added once, not
                // twice.
                if (m_one.Korean.ToLower().Trim() != m_one.English.ToLower().Trim())
                {
                    m_List.Add(m_one.Clone());
                }
            }

            //NOUN
            for (int i = 0; i < this.m_Patterns.m_Nouns.m_List.Count; i++)
            {
                // Same two-way copy for nouns.
                MatchUnit m_one = this.m_Patterns.m_Nouns.m_List[i].m_MatchUnit.Clone();
                m_List.Add(m_one.Clone());
                string m_Temp = m_one.English;
                m_one.English = m_one.Korean;
                m_one.Korean = m_Temp;

                if (m_one.Korean.ToLower().Trim() != m_one.English.ToLower().Trim())
                {
                    m_List.Add(m_one.Clone());
                }
            }

            //PARTICLE
            for (int i = 0; i < this.m_Patterns.m_Particles.m_List.Count; i++)
            {
                // Same two-way copy for particles.
                MatchUnit m_one = this.m_Patterns.m_Particles.m_List[i].m_MatchUnit.Clone();
                m_List.Add(m_one.Clone());
                string m_Temp = m_one.English;
                m_one.English = m_one.Korean;
                m_one.Korean = m_Temp;

                if (m_one.Korean.ToLower().Trim() != m_one.English.ToLower().Trim())
                {
                    m_List.Add(m_one.Clone());
                }
            }

            //VERB
            for (int i = 0; i < this.m_Patterns.m_Verbs.m_List.Count; i++)
            {
                // Same two-way copy for verbs; all four kinds end up mixed in one list before
                // sorting.
                MatchUnit m_one = this.m_Patterns.m_Verbs.m_List[i].m_MatchUnit.Clone();
                m_List.Add(m_one.Clone());
                string m_Temp = m_one.English;
                m_one.English = m_one.Korean;
                m_one.Korean = m_Temp;

                if (m_one.Korean.ToLower().Trim() != m_one.English.ToLower().Trim())
                {
                    m_List.Add(m_one.Clone());
                }
            }


            //no sentence patterns yet

            m_List.Sort();
        }

        /// <summary>
        /// This will get a list of words around the selected words. 
        /// </summary>
        /// <param name="word"></param>
        /// <returns></returns>
        public List<MatchUnit> GetListSelection(string word)
        {
            //new list
            List<MatchUnit> m_TempList = new List<MatchUnit>();

            //assume starting at 0, first item
            int m_nearest = 0;

            //get what we are searching for
            word = word.ToLower().Trim();

            //go through the list
            for (int i=0;i<this.m_List.Count;i++)
            {
                //get one
                if (this.m_List[i].English.ToLower().Trim().IndexOf(word) == 0)
                {
                    // Stops at the first prefix match. With no match m_nearest stays 0, and an
                    // empty search text matches entry 0 because IndexOf("") returns 0.
                    m_nearest = i;
                    i = this.m_List.Count;//last i exit out
                }
            }

            // Window of up to 20 entries each side, e.g. a match at 30 takes items 10 to 50.
            int offset = 20;
            // With 10 entries and a match at 3, left is -17 and is clamped to 0 and right is 23
            // and is clamped to 9, so all 10 entries are returned.
            int left = m_nearest - offset;
            int right = m_nearest + offset;

            if (left<0){left=0;}
            // On an empty list right becomes -1, so the loop below adds nothing and an empty list
            // comes back.
            if (right > this.m_List.Count - 1) { right = this.m_List.Count - 1; }

            //add range to the list
            for (int i = left; i <= right; i++)
            {
                // Copies are returned, so setting Selected on the matched row does not touch
                // m_List.
                m_TempList.Add(m_List[i].Clone());

                if (i == m_nearest)
                {
                    m_TempList[m_TempList.Count-1].Selected = true;
                }
            }

            return m_TempList;
        }


        /// <summary>
        /// Serializes the whole SentencePatterns graph, so all five collections go into one file
        /// through their public m_List fields.
        /// </summary>
        public void Save(string filename)
        {
            XmlSerializer s = new XmlSerializer(typeof(SentencePatterns));

            StringBuilder sb = new StringBuilder();
            StringWriter w = new StringWriter(sb);

            s.Serialize(w, m_Patterns);
            StreamWriter m_WriteFileToDisk = new StreamWriter(filename);
            try
            {
                m_WriteFileToDisk.Write(sb.ToString());
            }
            finally
            {
                m_WriteFileToDisk.Close();
            }

            w.Close();
        }

        /// <summary>
        /// Replaces m_Patterns but not m_List, so LoadList must follow; if reading throws,
        /// m_Patterns is left as a new empty set.
        /// </summary>
        public void Open(string filename)
        {
            
            this.m_Patterns = new SentencePatterns();
            XmlSerializer s = new XmlSerializer(typeof(SentencePatterns));
            TextReader r = new StreamReader(filename);
            try
            {
                this.m_Patterns = (SentencePatterns)s.Deserialize(r);
            }
            finally
            {
                r.Close();
            }
        }
    }

    /// <summary>
    /// Root object of the saved file; every collection starts empty, so a fresh set can be filled
    /// and saved straight away.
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
            m_Verbs = new KoreanVerbCollection();
            m_Nouns = new KoreanNounCollection();
            m_Particles = new KoreanParticleCollection();
            m_SentencePatterns = new SentencePatternCollection();
            m_Misc = new KoreanMiscCollection();
        }
    }

}
