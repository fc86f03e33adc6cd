/*
 * Keeps a list of miscellaneous entries, each wrapping one MatchUnit, and stores it as XML through
 * XmlSerializer for List<KoreanMisc>. Save serializes the whole list into a StringBuilder first
 * and only then opens the file, overwriting what was there. Open throws the current list away and
 * takes the deserialized one. Patterns reads this list when it builds its two-way lookup list.
 */
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Xml.Serialization;

namespace LanguagePatternsdd
{
    public class KoreanMiscCollection
    {
        public List<KoreanMisc> m_List;

        public KoreanMiscCollection()
        {
            // Starts empty rather than null, so Save on a new collection writes an empty list.
            m_List = new List<KoreanMisc>();
        }

        public void Save(string filename)
        {
            XmlSerializer s = new XmlSerializer(typeof(List<KoreanMisc>));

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
            m_List = new List<KoreanMisc>();
            XmlSerializer s = new XmlSerializer(typeof(List<KoreanMisc>));
            TextReader r = new StreamReader(filename);
            try
            {
                m_List = (List<KoreanMisc>)s.Deserialize(r);
            }
            finally
            {
                r.Close();
            }
        }

    }

    public class KoreanMisc
    {
        public MatchUnit m_MatchUnit;

        public KoreanMisc()
        {
            m_MatchUnit = new MatchUnit();
        }

        /// <summary>
        /// Deep copy: the MatchUnit is cloned too, so edits to the copy never reach the original.
        /// </summary>
        public KoreanMisc Clone()
        {
            KoreanMisc newOne = new KoreanMisc();
            newOne.m_MatchUnit = this.m_MatchUnit.Clone();
            return newOne;
        }

        /// <summary>
        /// This will show up in the listbox.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return this.m_MatchUnit.ToString();
        }
    }
}
