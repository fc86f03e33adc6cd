/*
 * Keeps a list of sentence patterns that is written to and read from an XML file in the same way
 * as the word collections, with Open leaving the list empty if reading fails.
 */
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;
using System.IO;
using LanguagePatterns2;

namespace LanguagePatterns2
{
    public class SentencePatternCollection
    {
        public List<SentencePattern> m_List;
        public SentencePatternCollection()
        {
            m_List = new List<SentencePattern>();
        }


        /// <summary>
        /// Serializes to memory first, then overwrites the file at filename.
        /// </summary>
        public void Save(string filename)
        {
            XmlSerializer xs = new XmlSerializer(typeof(List<SentencePattern>));
            StringBuilder sb = new StringBuilder();
            StringWriter sr = new StringWriter(sb);
            xs.Serialize(sr, m_List);
            string foo = sb.ToString();
            StreamWriter w = new StreamWriter(filename);
            w.Write(foo);
            w.Close();
            sr.Close();
        }

        public void Open(string filename)
        {
            m_List = new List<SentencePattern>();
            XmlSerializer xs = new XmlSerializer(typeof(List<SentencePattern>));
            StreamReader sr = new StreamReader(filename);
            try
            {
                m_List = (List<SentencePattern>)xs.Deserialize(sr);
            }
            finally
            {
                sr.Close();
            }
        }
    }


    /// <summary>
    /// Declares no fields, so each serialized pattern carries no data and Clone simply returns a
    /// new empty instance.
    /// </summary>
    public class SentencePattern
    {
        public SentencePattern()
        {

        }
        public SentencePattern Clone()
        {
            SentencePattern newPattern = new SentencePattern();
            return newPattern;
        }
    }
}
