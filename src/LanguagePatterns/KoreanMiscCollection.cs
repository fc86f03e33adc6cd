/*
 * Keeps a list of KoreanMisc entries and stores it as XML through XmlSerializer. Save turns the
 * whole list into a string before it writes the file, and Open replaces the list with whatever is
 * read back. Each KoreanMisc only wraps one MatchUnit, which it clones and prints through
 * MatchUnit.
 */
using System.Collections.Generic;
using System.Text;

using System.Xml.Serialization;

namespace LanguagePatterns
{
    public class KoreanMiscCollection
    {
        public System.Collections.Generic.List<KoreanMisc> m_List;

        public KoreanMiscCollection()
        {
            m_List = new List<KoreanMisc>();
        }
        public void Save(string filename)
        {
            XmlSerializer SerializerObj = new XmlSerializer(typeof(System.Collections.Generic.List<KoreanMisc>));

            StringBuilder sb1 = new StringBuilder();
            System.IO.StringWriter writer1 = new System.IO.StringWriter(sb1);

            // Serializing into a StringBuilder first means the target file is opened and truncated
            // only after serialization has succeeded, so a throwing serializer leaves an existing
            // file as it was.
            SerializerObj.Serialize(writer1, this.m_List);


            System.IO.StreamWriter sr = new System.IO.StreamWriter(filename);
            sr.Write(sb1.ToString());
            sr.Close();

            writer1.Close();

        }
        public void Open(string filename)
        {
            // The list is emptied before the file is opened, so if the file cannot be opened or
            // parsed, m_List stays empty and does not keep its earlier contents.
            m_List = new List<KoreanMisc>();
            XmlSerializer SerializerObj = new XmlSerializer(typeof(System.Collections.Generic.List<KoreanMisc>));

            System.IO.StreamReader reader = new System.IO.StreamReader(filename);


            try
            {
                m_List = (System.Collections.Generic.List<KoreanMisc>)SerializerObj.Deserialize(reader);
            }
            finally
            {
                reader.Close();
            }
        }

    }

    public class KoreanMisc
    {
        public MatchUnit m_MatchUnit ;

        public KoreanMisc()
        {
            m_MatchUnit = new MatchUnit();
        }
        public KoreanMisc Clone()
        {
            KoreanMisc unit = new KoreanMisc();
            // Copying through MatchUnit.Clone gives the copy its own MatchUnit, so editing one
            // entry's text does not change the other.
            unit.m_MatchUnit = this.m_MatchUnit.Clone();

            return unit;
        }
        public override string ToString()
        {
            return this.m_MatchUnit.ToString();
        }
    }
}
