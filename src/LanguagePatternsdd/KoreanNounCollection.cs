/*
 * Stores noun entries, each a MatchUnit wrapper, and saves or loads them as one XML document built
 * by XmlSerializer for List<KoreanNoun>. Save produces the complete XML in memory before it
 * creates the file, then writes it in one call. Open resets the list and assigns whatever the file
 * deserializes to.
 */
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Xml.Serialization;

namespace LanguagePatternsdd
{
    public class KoreanNounCollection
    {
        public List<KoreanNoun> m_List;

        public KoreanNounCollection()
        {
            m_List = new List<KoreanNoun>();
        }
        
        public void Save(string filename)
        {
            XmlSerializer s = new XmlSerializer(typeof(List<KoreanNoun>));

            StringBuilder sb = new StringBuilder();
            StringWriter w = new StringWriter(sb);

            s.Serialize(w, m_List);
            StreamWriter m_WriteFileToDisk = new StreamWriter(filename);

            m_WriteFileToDisk.Write(sb.ToString());
            m_WriteFileToDisk.Close();
        
            
            w.Close();
        }

        public void Open(string filename)
        {
            // The empty list is assigned first, so a missing or unreadable file leaves the
            // collection empty rather than holding its earlier entries.
            m_List = new List<KoreanNoun>();
            XmlSerializer s = new XmlSerializer(typeof(List<KoreanNoun>));
            TextReader r = new StreamReader(filename);
            try
            {
                m_List = (List<KoreanNoun>)s.Deserialize(r);
            }
            finally
            {
                r.Close();
            }
        }

    }

    
    public class KoreanNoun
    {
        public MatchUnit m_MatchUnit;

        public KoreanNoun()
        {
            m_MatchUnit = new MatchUnit();
        }

        public KoreanNoun Clone()
        {
            KoreanNoun newOne = new KoreanNoun();
            newOne.m_MatchUnit = this.m_MatchUnit.Clone();
            return newOne;
        }

        /// <summary>
        /// This will show up in the listbox.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Listed as "English : Korean", taken from MatchUnit.ToString.
            return this.m_MatchUnit.ToString();
        }

    }
}
