/*
 * Holds the noun entries as a list and saves or loads them as one XML document of
 * List<KoreanNoun>. Each KoreanNoun carries a single MatchUnit, and its Clone and ToString hand
 * off to that unit.
 */
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;

namespace LanguagePatterns
{
    public class KoreanNounCollection
    {

        public System.Collections.Generic.List<KoreanNoun> m_List;

        public KoreanNounCollection()
        {
            m_List = new List<KoreanNoun>();
        }
        public void Save(string filename)
        {
            XmlSerializer SerializerObj = new XmlSerializer(typeof(System.Collections.Generic.List<KoreanNoun>));

            StringBuilder sb1 = new StringBuilder();
            System.IO.StringWriter writer1 = new System.IO.StringWriter(sb1);

            // The XML is built in memory first; the StreamWriter, which truncates the file, is
            // created only once Serialize has returned.
            SerializerObj.Serialize(writer1, this.m_List);


            System.IO.StreamWriter sr = new System.IO.StreamWriter(filename);
            sr.Write(sb1.ToString());
            sr.Close();

            writer1.Close();

        }
        public void Open(string filename)
        {
            // m_List is reset before reading, so a missing file or bad XML throws and leaves an
            // empty list rather than the previous nouns.
            m_List = new List<KoreanNoun>();
            XmlSerializer SerializerObj = new XmlSerializer(typeof(System.Collections.Generic.List<KoreanNoun>));

            System.IO.StreamReader reader = new System.IO.StreamReader(filename);


            try
            {
                // The finally block closes the reader whether or not Deserialize throws.
                m_List = (System.Collections.Generic.List<KoreanNoun>)SerializerObj.Deserialize(reader);
            }
            finally
            {
                reader.Close();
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
            KoreanNoun unit = new KoreanNoun();
            // Clone deep-copies the MatchUnit, so the clone and the original never share text
            // fields.
            unit.m_MatchUnit = this.m_MatchUnit.Clone();

            return unit;
        }
        public override string ToString()
        {
            return this.m_MatchUnit.ToString();
        }
    }

}
