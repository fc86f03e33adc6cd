/*
 * Keeps a TranslationData in memory and saves and loads it as XML with XmlSerializer. Save
 * serializes to a string first and then writes it to the file. Open reads the whole file into
 * memory, parses it with DTD processing prohibited and no resolver, and replaces Data with the
 * result.
 */
using System;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.IO;



namespace TranslationHelper
{
    public class TranslationControl
    {                
        public TranslationData Data;
        public TranslationControl()
        { 
            Data = new TranslationData();
        }
        public void Save(String filename)
        {
            System.Xml.Serialization.XmlSerializer serializer =
   new System.Xml.Serialization.XmlSerializer(typeof(TranslationData));
            StringBuilder kbld = new StringBuilder();
            StringWriter stringwriter = new StringWriter(kbld);
            serializer.Serialize(stringwriter, Data);

            // The file is overwritten if it already exists.
            StreamWriter sw = new StreamWriter(filename);
            sw.Write(kbld.ToString());
            sw.Close();
            stringwriter.Close();
        }
        public void Open(String filename)
        {
            // Data is reset before loading, so if reading or deserializing throws, Data is left as
            // an empty TranslationData instead of the earlier content.
            Data = new TranslationData();
            System.Xml.Serialization.XmlSerializer serializer =
  new System.Xml.Serialization.XmlSerializer(typeof(TranslationData));
            StreamReader sr = new StreamReader(filename);
            StringReader stringreader = new StringReader(sr.ReadToEnd());
            sr.Close();
            XmlReaderSettings settings = new XmlReaderSettings();
            // A DOCTYPE in the file makes parsing fail, and with no resolver no external resources
            // are fetched.
            settings.DtdProcessing = DtdProcessing.Prohibit;
            settings.XmlResolver = null;
            Data = (TranslationData)serializer.Deserialize(XmlReader.Create(stringreader, settings));
            stringreader.Close();
        }
        
        
    }
}
