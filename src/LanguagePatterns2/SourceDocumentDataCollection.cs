/*
 * Holds a list of URL and body-text pairs and stores it either as XML, through Save and Open, or
 * as plain text with one body per line.
 */
using System.IO;
using System.Xml.Serialization;
using System.Text;
using System.Collections.Generic;
namespace LanguagePatterns2
{
	public class SourceDocumentDataCollection
	{
		public List<SourceDocumentData> m_List;
		public SourceDocumentDataCollection()
		{
			m_List = new List<SourceDocumentData>();
		}



		public void SaveTextOnly(string filename)
		{
			// The file is overwritten rather than appended to, and a body containing line breaks
			// spans several lines of output.
			StreamWriter sw = new StreamWriter(filename,false);
			sw.AutoFlush = true;

			for(int i =0; i < m_List.Count; i++)
			{
				sw.WriteLine(m_List[i].bodyText);
			}
			sw.Close();
		}

		public void Save(string filename)
		{
			XmlSerializer x = new XmlSerializer(typeof(List<SourceDocumentData>));
 
			StringBuilder sb = new StringBuilder();

			StringWriter ms = new StringWriter(  sb );

			// The XML is built in memory first, so the file is opened and written only after
			// serialization succeeds.
			x.Serialize( ms, m_List );

			StreamWriter sw = new StreamWriter(filename);
			sw.Write(sb.ToString());

			sw.Close();
			ms.Close();

 

		}

		public void Open(string filename)
		{

			// m_List is replaced only once the file has been read, so a failed Open keeps it.
			XmlSerializer m_xml = new XmlSerializer(typeof(List<SourceDocumentData>));

			StreamReader sr = new StreamReader(filename);

			try
			{
				m_List = (List<SourceDocumentData>)m_xml.Deserialize(sr);
			}
			finally
			{
				sr.Close();
			}

		}

	}
}
