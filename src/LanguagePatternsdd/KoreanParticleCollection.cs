/*
 * Stores particle entries and persists them as XML through XmlSerializer for List<KoreanParticle>.
 * Save renders the XML into memory, then writes it to the file in one go. Open replaces the list
 * with the deserialized one, or leaves it empty if reading throws.
 */
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Xml.Serialization;

namespace LanguagePatternsdd
{
    public class KoreanParticleCollection
    {
        public List<KoreanParticle> m_List;

        public KoreanParticleCollection()
        {
            m_List = new List<KoreanParticle>();
        }

        public void Save(string filename)
        {
            XmlSerializer s = new XmlSerializer(typeof(List<KoreanParticle>));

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
            m_List = new List<KoreanParticle>();
            XmlSerializer s = new XmlSerializer(typeof(List<KoreanParticle>));
            TextReader r = new StreamReader(filename);
            try
            {
                // A file written by Save reads back here because both methods use the same
                // List<KoreanParticle> serializer type.
                m_List = (List<KoreanParticle>)s.Deserialize(r);
            }
            finally
            {
                r.Close();
            }
        }

    }
}
