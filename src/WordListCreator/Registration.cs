/*
 * Keeps registration state in an encrypted file beside the executable and creates or checks
 * numeric registration keys. Registration serializes its RegistrationData to XML, passes the XML
 * through Encryption, and writes the Base64 result to the file; opening reverses those steps and
 * replaces the held data. GetDataFile writes the current data first when the file is missing, so
 * OpenDataFile on a first run reads the defaults back. NumberClass builds keys from digit triples
 * whose third digit is the sum of the first two modulo 10, masks every digit with a digit salt,
 * and validates a key by unmasking it and checking each triple.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Runtime;
using System.Security;
using System.Security.Cryptography;
using System.Security.Permissions;
using System.Xml.Serialization;
using System.Text;

namespace WordListCreator
{
    [PermissionSetAttribute(SecurityAction.Demand, Name = "FullTrust")]
    public class Registration
    {
        /// <summary>
        /// Open assigns a new object here, so references taken before an Open still point at the
        /// old data.
        /// </summary>
        public RegistrationData m_RegistrationData; 

        public Registration()
        {
            m_RegistrationData = new RegistrationData();
        } // end Registration constructor

        public string GetDataFile()
        {
            // The data file is named mdata and sits in the executable's directory; the path is
            // joined with a backslash.
            string appPath = Path.GetDirectoryName (Application.ExecutablePath );
            string dataPath = appPath + @"\mdata";
            if(!File.Exists(dataPath))
            {
                Save(dataPath);
            }
            return dataPath;
        } // end GetDataFile

        public void OpenDataFile()
        {
            Open(  GetDataFile() );
        } // end OpenDataFile

        public void SaveDataFile()
        {
            Save(  GetDataFile() );
        } // end SaveDataFile

        public void Save(string filename)
        {
            Encryption m_Encryption = new Encryption();    
            XmlSerializer s = new XmlSerializer(typeof(RegistrationData));
            StringBuilder m_StringBuilder = new StringBuilder();
            StringWriter m_StringWriter= new StringWriter(m_StringBuilder);
            s.Serialize(m_StringWriter,m_RegistrationData);
            // Opening a StreamWriter on a path creates or overwrites the file, which then holds
            // only the Base64 ciphertext.
            StreamWriter m_StreamWriter = new StreamWriter( filename);
            m_StreamWriter.Write(m_Encryption.Encrypt(m_StringBuilder.ToString()));
            m_StreamWriter.Close();
            m_StringWriter.Close();
        } // end Save

        public void Open(string filename)
        {
            Encryption m_Encryption = new Encryption(); 
            m_RegistrationData = new RegistrationData();   
            XmlSerializer s = new XmlSerializer(typeof(RegistrationData)); 
            StreamReader m_StreamReader = new StreamReader(filename); 
            // If decryption fails, Decrypt returns the raw file text, so a file holding plain XML
            // still loads; text that is neither encrypted nor XML fails in Deserialize.
            string tData = m_Encryption.Decrypt( m_StreamReader.ReadToEnd ());            
            StringReader m_StringReader = new StringReader(tData);             
            m_RegistrationData=(RegistrationData)s.Deserialize(m_StringReader);            
            m_StreamReader.Close();
            m_StringReader.Close();
        } // end Open
      
    } // end class Registration 


    public class RegistrationData
    {
        public DateTime CurrentDate;
        public string RegistrationKey;
        public bool ValildKey;        
        public RegistrationData()
        {
            // This is the construction time; after Open it holds whatever date was serialized in
            // the file.
            CurrentDate = DateTime.Now;
            RegistrationKey = "";
            ValildKey = false;
        } // end RegistrationData constructor
    } // end class RegistrationData

    public class Encryption
    {
        /// <summary>
        /// Encrypt and Decrypt both derive their key material from this value, so data can only be
        /// read back under the same value it was written with.
        /// </summary>
        public string Password;        
        public Encryption ()
        {
            Password = "ENCRYPTION_PASSWORD_PLACEHOLDER";
        } // end Encryption constructor

        public string Decrypt(string TextToBeDecrypted)
        {
        
            RijndaelManaged RijndaelCipher = new RijndaelManaged();
            string DecryptedData;
            try
            {
                byte[] EncryptedData = Convert.FromBase64String( TextToBeDecrypted );
                // The salt is the ASCII text of the password's length (a 12-character password
                // gives the bytes of "12"). The key and IV are the first 32 and the next 16 bytes
                // of one PasswordDeriveBytes stream, so Encrypt must request them in the same
                // order.
                byte[] Salt = Encoding.ASCII.GetBytes( Password.Length.ToString () );
                PasswordDeriveBytes SecretKey = new PasswordDeriveBytes(Password, Salt);
                ICryptoTransform Decryptor = RijndaelCipher.CreateDecryptor(SecretKey.GetBytes(32), SecretKey.GetBytes(16));
                MemoryStream memoryStream = new MemoryStream( EncryptedData );
                CryptoStream cryptoStream = new CryptoStream(memoryStream, Decryptor, CryptoStreamMode.Read);
                // With RijndaelManaged's default PKCS7 padding the plaintext is never longer than
                // the ciphertext, so this buffer is large enough; only DecryptedCount bytes are
                // decoded, as UTF-16 to match Encrypt.
                byte[] PlainText = new byte[EncryptedData.Length];
                int DecryptedCount = cryptoStream.Read(PlainText, 0, PlainText.Length);
                memoryStream.Close();
                cryptoStream.Close();
                DecryptedData = Encoding.Unicode.GetString(PlainText, 0, DecryptedCount);
                
            }
            catch
            {
                // Any failure here, such as bad Base64, a wrong key or bad padding, returns the
                // input unchanged instead of throwing.
                DecryptedData = TextToBeDecrypted;
            }
            return DecryptedData;
        } // end Decrypt

        public string Encrypt(string TextToBeEncrypted)
        {
            RijndaelManaged RijndaelCipher = new RijndaelManaged();
            byte[] PlainText = System.Text.Encoding.Unicode.GetBytes(TextToBeEncrypted);
            byte[] Salt = Encoding.ASCII.GetBytes(Password.Length.ToString());
            PasswordDeriveBytes SecretKey = new PasswordDeriveBytes(Password, Salt);
            ICryptoTransform Encryptor = RijndaelCipher.CreateEncryptor(SecretKey.GetBytes(32), SecretKey.GetBytes(16));
            MemoryStream memoryStream = new MemoryStream();
            CryptoStream cryptoStream = new CryptoStream(memoryStream, Encryptor, CryptoStreamMode.Write);
            cryptoStream.Write(PlainText, 0, PlainText.Length);
            // FlushFinalBlock writes the padded last block; without it memoryStream would lack the
            // final block and Decrypt would fail.
            cryptoStream.FlushFinalBlock();
            byte[] CipherBytes = memoryStream.ToArray();
            memoryStream.Close();
            cryptoStream.Close();
            string EncryptedData = Convert.ToBase64String(CipherBytes);
            return EncryptedData;
        } // end Encrypt

    } // end class Encryption 

    public class NumberClass
    {
        public Random m_rand;
        /// <summary>
        /// This digit string is added to the key data position by position. Every position used
        /// must be a decimal digit, and the salt must be at least as long as the data, or AddSalt
        /// and RemoveSalt throw.
        /// </summary>
        public string salt;

        public NumberClass()
        {
            m_rand = new Random();
            salt = "KEY_SALT_PLACEHOLDER";
        } // end NumberClass constructor

        /// <summary>
        /// The digit sum is taken modulo 10, so for inputs 0 to 9 the result stays a single digit.
        /// </summary>
        int add(int a, int b)
        {
            int ret = (a + b) % 10;
            return ret;
        } // end add

        int subract(int a, int b)
        {
            int ret = (a - b) % 10;
            // C# % keeps the sign of the dividend, so (2 - 5) % 10 is -3; adding 10 gives 7, which
            // undoes add(5, 7).
            if (ret < 0)
            {
                ret += 10;
            }
            return ret;
        } // end subtract

        /// <summary>
        /// Produces 3 * mlength + 4 digits: two random digits, mlength check triples, then two more
        /// random digits, all masked with the salt. For mlength 2, with triples 381 and 640 and
        /// random x, z, y, w of 1, 9, 4, 0, the unmasked data is 1938164040.
        /// </summary>
        public string CreateKey(int mlength)
        {
            StringBuilder st = new StringBuilder();
            for (int i = 0; i < mlength; i++)
            {
                int a = m_rand.Next(0, 10);
                int b = m_rand.Next(0, 10);
                st.Append(CreateThree(a, b));
            } // end for loop

            int x = m_rand.Next(0, 10);
            int y = m_rand.Next(0, 10);
            int z = m_rand.Next(0, 10);
            int w = m_rand.Next(0, 10);
            string data = x.ToString() + z.ToString() + st.ToString() + y.ToString() + w.ToString();
            return AddSalt(data);
        } // end CreateKey

        public string AddSalt(string data)
        {
            StringBuilder st = new StringBuilder();
            for (int i = 0; i < data.Length; i++)
            {
                string SaltPart = "", DataPart = "";
                SaltPart += salt[i];
                DataPart += data[i];
                // Each output digit is (salt digit + data digit) mod 10 at the same position; e.g.
                // salt 5 and data 7 give 2.
                int num = add(Convert.ToInt32(SaltPart, 10), Convert.ToInt32(DataPart, 10));
                st.Append(num.ToString());
            } // end for loop
            return st.ToString( ) ;
        } // end AddSalt

        public string RemoveSalt(string data)
        {
            StringBuilder st = new StringBuilder();
            for (int i = 0; i < data.Length; i++)
            {
                string SaltPart = "", DataPart = "";
                SaltPart += salt[i];
                DataPart += data[i];
                // The operands are data minus salt, the inverse of AddSalt.
                int num = subract(Convert.ToInt32(DataPart, 10), Convert.ToInt32(SaltPart, 10));
                st.Append(num.ToString());
            }
            return st.ToString();
        } // end RemoveSalt

        public bool ValidateKey(string key)
        {
            bool IsOK = true;
            try
            {
                key = RemoveSalt(key);
                // Drops the two leading and two trailing random digits; a key shorter than four
                // digits makes Substring throw, and the catch turns that into false.
                string mKey = key.Substring(2, key.Length - 4);
                // Integer division ignores a trailing group of one or two digits.
                int blocks = mKey.Length / 3;
                for (int i = 0; i < blocks; i++)
                {
                    string Three = mKey.Substring(i * 3, 3);
                    if (!ValidateThree(Three))
                    {
                        IsOK = false;
                        // Setting i to blocks ends the loop at the first bad triple.
                        i = blocks;
                    }
                } // end i for loop
            }
            catch (Exception)
            {
                // Non-digit characters (FormatException) and keys longer than the salt
                // (IndexOutOfRangeException) also end up here and return false.
                return false;
            }
            return IsOK;
        } // end ValidateKey

        public string CreateThree(int a, int b)
        {
            int c = add(a, b);
            string three = a.ToString() + b.ToString() + c.ToString();
            return three;
        } // end CreateThree

        /// <summary>
        /// Passes when the third digit equals add of the first two: 381 passes (3 + 8 = 11, giving
        /// 1) and 382 fails. The string needs at least three characters, all digits.
        /// </summary>
        public bool ValidateThree(string Three)
        {
            string a = "", b = "", c = "";
            a += Three[0];
            b += Three[1];
            c += Three[2];
            int d = Convert.ToInt32(a, 10);
            int e = Convert.ToInt32(b, 10);
            int f = Convert.ToInt32(c, 10);
            int l = add(d, e);
            if (l == f)
            {
                return true;
            }
            return false;
        } // end ValidateThree

    } // end class NumberClass
} // end namespace WordListCreator
