/*
 * Keeps a list of SentencePattern items and saves or loads it as XML in the same way as the word
 * collections. SentencePattern has no fields, so each saved item is an empty element and Clone
 * only creates a new instance.
 */
using System.Collections.Generic;
using System.Text;

using System.Xml.Serialization;

namespace LanguagePatterns
{
    public class SentencePatternCollection
    {

        public System.Collections.Generic.List<SentencePattern> m_List;

        public SentencePatternCollection()
        {
            m_List = new List<SentencePattern>();
        }
        public void Save(string filename)
        {
            XmlSerializer SerializerObj = new XmlSerializer(typeof(System.Collections.Generic.List<SentencePattern>));

            StringBuilder sb1 = new StringBuilder();
            System.IO.StringWriter writer1 = new System.IO.StringWriter(sb1);

            // The list is serialized into the StringBuilder before the file is touched, so the
            // StreamWriter truncates the file only after this succeeds.
            SerializerObj.Serialize(writer1, this.m_List);


            System.IO.StreamWriter sr = new System.IO.StreamWriter(filename);
            sr.Write(sb1.ToString());
            sr.Close();

            writer1.Close();

        }
        public void Open(string filename)
        {
            // m_List is replaced before the read, so an unreadable file leaves the collection
            // empty.
            m_List = new List<SentencePattern>();
            XmlSerializer SerializerObj = new XmlSerializer(typeof(System.Collections.Generic.List<SentencePattern>));

            System.IO.StreamReader reader = new System.IO.StreamReader(filename);

            try
            {
                m_List = (System.Collections.Generic.List<SentencePattern>)SerializerObj.Deserialize(reader);
            }
            finally
            {
                // The finally block closes the reader even when Deserialize throws.
                reader.Close();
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
            // With no fields to copy, a clone is just a new empty pattern.
            SentencePattern sp = new SentencePattern();
            
            return sp;
        }
    }

}
