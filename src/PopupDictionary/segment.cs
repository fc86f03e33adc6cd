/*
 * Stores a list of key/entry pairs and saves or loads it as XML by serializing to memory and then
 * writing the file. SegmentGroup owns one LanguageData. Open replaces that object wholesale, so
 * references kept to the old Data or its SegmentList do not see the loaded content.
 */
using System.Collections.Generic;
using System.Text;


namespace PopupDictionary
{
	public class SegmentGroup
		{
			public LanguageData Data;

			public SegmentGroup()
			{
				Data = new LanguageData();
			}

			public void Save(string filename)
			{
				System.Xml.Serialization.XmlSerializer xmlSerializer2 = new System.Xml.Serialization.XmlSerializer(typeof(LanguageData));
				System.Text.StringBuilder sb = new System.Text.StringBuilder();
				System.IO.StringWriter stringWriter = new System.IO.StringWriter(sb);
				xmlSerializer2.Serialize(stringWriter, Data);
				System.IO.StreamWriter outfile5 = new System.IO.StreamWriter(filename);
				outfile5.Write(sb.ToString());
				outfile5.Close();
				stringWriter.Close();
			}

			public void Open(string filename)
			{
				// Data is reset before reading, so if the file is missing or the XML cannot be
				// deserialized, the caller is left with this empty object, not the previous one.
				Data = new LanguageData();
				System.Xml.Serialization.XmlSerializer xmlSerializer2 = new System.Xml.Serialization.XmlSerializer(typeof(LanguageData));
				System.IO.StreamReader stringreader = new System.IO.StreamReader(filename);
				System.IO.StringReader sreader = new System.IO.StringReader(stringreader.ReadToEnd());
				stringreader.Close();
				// The file text is already fully read and its reader closed, so deserialization
				// works from the in-memory string only.
				Data = (LanguageData)xmlSerializer2.Deserialize(sreader);
				sreader.Close();
			}



		}



	

        public class LanguageData
        {
            public List<Segment> SegmentList;
            public LanguageData()
            {
                SegmentList = new List<Segment>();
            }
        }


        public class Segment
        {
            /// <summary>
            /// Both fields start as empty strings, so a freshly constructed segment prints as a
            /// single tab.
            /// </summary>
            public Segment()
            {
                Key = "";
                Entry = "";
            }
            public string Key;
            public string Entry;

            public override string ToString()
            {
                // Key and Entry are joined by one tab, e.g. Key "dog" and Entry "Hund" give
                // "dog\tHund".
                return Key + "\t" + Entry;
            }
        }


}
