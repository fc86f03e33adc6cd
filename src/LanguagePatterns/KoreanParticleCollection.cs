/*
 * Stores particle entries as a list and persists them to an XML file. Save serializes the list in
 * memory and then writes the text out, while Open rebuilds the list from a file. KoreanParticle
 * just wraps one MatchUnit for cloning and display.
 */
using System.Collections.Generic;
using System.Text;

using System.Xml.Serialization;

namespace LanguagePatterns
{
    public class KoreanParticleCollection
    {

        public System.Collections.Generic.List<KoreanParticle> m_List;

        public KoreanParticleCollection()
        {
            m_List = new List<KoreanParticle>();
        }
        public void Save(string filename)
        {
            XmlSerializer SerializerObj = new XmlSerializer(typeof(System.Collections.Generic.List<KoreanParticle>));

            StringBuilder sb1 = new StringBuilder();
            System.IO.StringWriter writer1 = new System.IO.StringWriter(sb1);

            // Serialize runs before the StreamWriter exists, so a failure here does not truncate
            // the existing file.
            SerializerObj.Serialize(writer1, this.m_List);


            System.IO.StreamWriter sr = new System.IO.StreamWriter(filename);
            sr.Write(sb1.ToString());
            sr.Close();

            writer1.Close();

        }
        public void Open(string filename)
        {
            // Because the list is replaced before reading, a failing Open leaves m_List empty, not
            // holding the particles loaded earlier.
            m_List = new List<KoreanParticle>();
            XmlSerializer SerializerObj = new XmlSerializer(typeof(System.Collections.Generic.List<KoreanParticle>));

            System.IO.StreamReader reader = new System.IO.StreamReader(filename);


            try
            {
                m_List = (System.Collections.Generic.List<KoreanParticle>)SerializerObj.Deserialize(reader);
            }
            finally
            {
                // Closing in finally releases the file even when the XML cannot be deserialized.
                reader.Close();
            }

        }
    }


    public class KoreanParticle
    {
        public MatchUnit m_MatchUnit;


        public KoreanParticle()
        {
            m_MatchUnit = new MatchUnit();
        }
        public KoreanParticle Clone()
        {
            KoreanParticle unit = new KoreanParticle();
            // Each clone gets its own MatchUnit copy, so changes to a clone's Korean or English
            // text stay local.
            unit.m_MatchUnit = this.m_MatchUnit.Clone();

            return unit;
        }
        public override string ToString()
        {
            return this.m_MatchUnit.ToString();
        }

    }
}
