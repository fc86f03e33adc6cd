using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Xml.Serialization;

namespace LanguagePatterns
{
    /// <summary>
    /// This represents a collection of source document data.
    /// </summary>
    public class SourceDocumentDataCollection
    {
        public List<SourceDocumentData> m_List = new List<SourceDocumentData>();
        public SourceDocumentDataCollection()
        {
        }
        /// <summary>
        /// Writes each body text as a line, in list order, and overwrites any existing file. A body
        /// that contains its own line breaks spans several lines.
        /// </summary>
        public void SaveTextOnly(string filename)
        {
            StreamWriter m_writer = new StreamWriter(filename, false);
            // AutoFlush sends each line to the file as soon as it is written.
            m_writer.AutoFlush = true;
            for (int i = 0; i < this.m_List.Count; i++)
            {
                m_writer.WriteLine(this.m_List[i].bodyText);
            }
            m_writer.Close();
        }

        /// <summary>
        /// This method saves the data as an XML file.
        /// </summary>
        /// <param name="filename"></param>
        public void Save(string filename)
        {
            
            // Serializes the whole list as XML in memory first, then writes it out, replacing any
            // existing file.
            XmlSerializer xser = new XmlSerializer(typeof(List<SourceDocumentData>));
            StringBuilder sb_XML = new StringBuilder();
            StringWriter sw = new StringWriter(sb_XML);
            xser.Serialize(sw, this.m_List);
            StreamWriter m_sw = new StreamWriter(filename);
            m_sw.Write(sb_XML.ToString());
            m_sw.Close();
            sw.Close();
        }
        /// <summary>
        /// This method opens an XML file. Can't be used with XML files that this program didn't create.
        /// </summary>
        /// <param name="filename"></param>
        public void Open(string filename)
        {
            
            // The current list is discarded and replaced by the loaded list. No other state is
            // rebuilt.
            this.m_List = new List<SourceDocumentData>();
            XmlSerializer xser = new XmlSerializer(typeof(List<SourceDocumentData>));
            StreamReader sr = new StreamReader(filename);
            try
            {
                this.m_List = (List<SourceDocumentData>)xser.Deserialize(sr);
            }
            finally
            {
                sr.Close();
            }
            
        }
    }
    /// <summary>
    /// This represents a single document.
    /// </summary>
    public class SourceDocumentData
    {
        /// <summary>
        /// The url of this source document data.
        /// </summary>
        public string url;
        /// <summary>
        /// The body text of said document.
        /// </summary>
        public string bodyText;
        public SourceDocumentData() 
        {
            url = "";
            bodyText = "";
        }
        /// <summary>
        /// Stores both values as given, without trimming or checking them.
        /// </summary>
        public SourceDocumentData(string CurrentURL, string CurrentBodyText)
        {
            url = CurrentURL;
            bodyText = CurrentBodyText;
        }
    }
}
