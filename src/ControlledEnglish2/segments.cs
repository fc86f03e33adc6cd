/*
 * Holds one TranslationData document and moves it to and from disk as XML, alongside a class that
 * carries a connection string taken from the environment. Save serializes Data into memory and
 * then overwrites the file. Open reads the whole file before deserializing it into Data.
 */
using System.Text;
using System.Xml.Serialization;
using System.IO;
using System.Windows.Forms;
using TranslationHelper;


namespace ControlledEnglish2
{
    public class DataBaseConnectionInformation
    {
        public string ConnStr;
        public DataBaseConnectionInformation()
        {
            // ConnStr stays empty when the variable is unset or set to an empty string.
            ConnStr = "";
            // A connection string configured in the environment replaces the empty default.
            string configured = System.Environment.GetEnvironmentVariable("TRANSLATION_SERVER_CONNECTION");
            if (!string.IsNullOrEmpty(configured))
            {
                ConnStr = configured;
            }
        }
    }

    

	public class SegmentGroup
	{
		public TranslationData Data;

		public SegmentGroup()
		{
			Data = new TranslationData();
		}

		public void Save(string filename)
		{
			System.Xml.Serialization.XmlSerializer xmlSerializer2 = new System.Xml.Serialization.XmlSerializer(typeof(TranslationData));
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			System.IO.StringWriter stringWriter = new System.IO.StringWriter(sb);
			xmlSerializer2.Serialize(stringWriter, Data);
			// XmlSerializer writes encoding="utf-16" into the declaration when given a
			// StringWriter, so writing with Encoding.Unicode keeps the bytes in line with that
			// declaration; append is false, so an existing file is replaced.
			System.IO.StreamWriter outfile5 = new System.IO.StreamWriter(filename, false, System.Text.Encoding.Unicode);
			outfile5.Write(sb.ToString());
			outfile5.Close();
			stringWriter.Close();
		}

		public void Open(string filename)
		{
			// Data is reset before reading, so if the file cannot be opened or deserialization
			// throws, Data is left as this empty object rather than the previous content.
			Data = new TranslationData();
			System.Xml.Serialization.XmlSerializer xmlSerializer2 = new System.Xml.Serialization.XmlSerializer(typeof(TranslationData));
			System.IO.StreamReader stringreader = new System.IO.StreamReader(filename);
			System.IO.StringReader sreader = new System.IO.StringReader(stringreader.ReadToEnd());
			stringreader.Close();
			Data = (TranslationData)xmlSerializer2.Deserialize(sreader);
			sreader.Close();
		}



	}
	
}
