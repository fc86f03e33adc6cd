/*
 * Keeps one RegistrationData in memory and stores it in a file named mdata in the executable's
 * directory. Save serializes the object to XML in a string, passes that text through
 * Encryption.Encrypt and writes the result. Open reads the whole file, passes it through Decrypt
 * and deserializes it. GetDataFile first writes the current object when the file is absent, so
 * OpenDataFile on a first run reads back the defaults of a fresh RegistrationData.
 */
using System.Text;
using System.Xml.Serialization;
using System.IO;
using System.Windows.Forms;
using WordListCreator;

namespace WordListCreator2.Classes
{
    [System.Security.Permissions.PermissionSet(System.Security.Permissions.SecurityAction.Demand, Name = "FullTrust")]
    public class Registration
    {
        public RegistrationData m_RegistrationData;
        public Registration()
        {
            m_RegistrationData = new RegistrationData();
        }

        /// <summary>
        /// Returns the data file path, creating the file from the current m_RegistrationData if it
        /// does not exist, so OpenDataFile and SaveDataFile always have a file to use.
        /// </summary>
        public string GetDataFile()
        {
            string apppath = Path.GetDirectoryName(Application.ExecutablePath);
            string filename = apppath + @"\mdata";
            if (!File.Exists(filename))
            {
                Save(filename); // make
            }
            return filename;

        }
        
        public void OpenDataFile()
        {
            Open(GetDataFile());
        }

        public void SaveDataFile()
        {
            Save(GetDataFile());
        }

        public void Save(string filename)
        {
            Encryption Base64 = new Encryption();
            XmlSerializer mySerializer = new XmlSerializer(typeof(RegistrationData));
            StringBuilder result = new StringBuilder();
            TextWriter myOutput = new StringWriter(result);
            mySerializer.Serialize(myOutput, m_RegistrationData);

            StreamWriter myStreamWriter = new StreamWriter(filename);
            myStreamWriter.Write(Base64.Encrypt(result.ToString()));
            myStreamWriter.Close();
            myOutput.Close();
        }

        public void Open(string filename)
        {
            Encryption Base64 = new Encryption();
            // Reset before reading; if the read or Deserialize throws, the field is left as a
            // fresh default rather than the earlier data.
            m_RegistrationData = new RegistrationData();
            XmlSerializer mySerializer = new XmlSerializer(typeof(RegistrationData));
            StreamReader myStreamReader = new StreamReader(filename);
            string line = Base64.Decrypt(myStreamReader.ReadToEnd());
            StringReader myReader = new StringReader(line);

            m_RegistrationData = (RegistrationData)mySerializer.Deserialize(myReader);
            myStreamReader.Close();
            myReader.Close();
        }


    } // end class
} // end namespace
