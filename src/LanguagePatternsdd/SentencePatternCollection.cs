/*
 * A list of sentence patterns persisted as XML the same way as the word collections: Save writes
 * the serialized list, and Open replaces it with the deserialized one. SentencePattern declares no
 * fields, so each item serializes as an empty element and Clone returns a blank instance.
 * Patterns.LoadList does not read this collection.
 */
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Xml.Serialization;

namespace LanguagePatternsdd
{
    public class SentencePatternCollection
    {
        public List<SentencePattern> m_List;

        public SentencePatternCollection()
        {
            m_List = new List<SentencePattern>();
        }

        public void Save(string filename)
        {
            XmlSerializer s = new XmlSerializer(typeof(List<SentencePattern>));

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
            // Reset to empty before reading, so a failed open leaves no old patterns behind.
            m_List = new List<SentencePattern>();
            XmlSerializer s = new XmlSerializer(typeof(List<SentencePattern>));
            TextReader r = new StreamReader(filename);
            try
            {
                m_List = (List<SentencePattern>)s.Deserialize(r);
            }
            finally
            {
                r.Close();
            }
        }

    }

    public class SentencePattern
    {
        public SentencePattern()
        {
            
        }

        public SentencePattern Clone()
        {
            SentencePattern newOne = new SentencePattern();
            return newOne;
        }
    }

}
