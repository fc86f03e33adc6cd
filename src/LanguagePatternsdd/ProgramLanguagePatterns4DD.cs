using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Security.Cryptography;
using System.Drawing;
using System.Collections.Specialized;
using System.Text.RegularExpressions;

namespace LanguagePatternsdd
{
    /// <summary>
    /// These enums repeat, member for member, those in the LanguagePatterns and LanguagePatterns2
    /// namespaces, but each namespace makes its own distinct types. Converting between them takes a
    /// cast through the underlying int.
    /// </summary>
    public enum SuffixFirstSylableState { SingleConsonant, notApplicable };
    public enum ConnectionRule { CheckVowelinEntireLastSylable, CheckForVowelinFinalPositionOnly, notApplicable };
    /// <summary>
    /// Values follow declaration order, so Simple_Present is 0 and notApplicable is 6. Inserting a
    /// member shifts every later value.
    /// </summary>
    public enum VerbTense { Simple_Present, Simple_Past, Future_Definite, Future_Probable, Imparative, Propositive, notApplicable };
    public enum SpeechLevel { Formal_High, Formal, Standard_High, Standard, Casual, Low_Casual, notApplicable };
    public enum PartOfSpeech { verb, verbTense }
    public enum VowelType { BrightVowel, DarkVowel, NeutralVowel, Consonant, AllVowelTypes };
    public enum RegExPatterns { BasicWordPattern, WordPattern2 };

    /// <summary>
    /// Sorting a list of these orders them by Pattern length only. Units whose Pattern lengths are
    /// equal compare as equal.
    /// </summary>
    public class PatternUnit:IComparable
    {
        public string Pattern;
        public string PatternInstance;
        public int FrequencyCount;
        public PatternUnit()
        {
            Pattern = "";
            PatternInstance = "";
            FrequencyCount = 0;
        }

        public PatternUnit Clone()
        {
            PatternUnit x = new LanguagePatternsdd.PatternUnit();
            x.FrequencyCount = this.FrequencyCount;
            x.Pattern = this.Pattern;
            x.PatternInstance = this.PatternInstance;
            return x;
        }

        public string GetKey()
        {
            // Units with the same Pattern and PatternInstance share a key. For example, Pattern
            // "ab" with instance "cd" gives "ab : cd".
            return Pattern + " : " + PatternInstance;
        }

        /// <summary>
        /// Only the count changes: 3 merged with 2 gives 5. This unit's Pattern and PatternInstance
        /// stay as they are.
        /// </summary>
        public void Merge(PatternUnit m_unit)
        {
            PatternUnit work = m_unit.Clone();
            FrequencyCount = FrequencyCount + work.FrequencyCount;
        }

        /// <summary>
        /// Any '0' character in Pattern makes it not solid. An empty Pattern counts as solid.
        /// </summary>
        public bool ContainsASolidPattern()
        {
            if (Pattern.IndexOf("0") > -1)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// The comparison is strict, so patterns of equal length return false.
        /// </summary>
        public bool IsTheSmallerPattern(PatternUnit m_unit)
        {
            if (Pattern.Length < m_unit.Pattern.Length)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Each run of word characters becomes one lowercased entry, and punctuation and whitespace
        /// are dropped. For example, "Hello, World" gives "hello" and "world". Empty input gives an
        /// empty collection.
        /// </summary>
        public StringCollection CutWords(string data)
        {
            StringCollection m_walk = new StringCollection();
            string SearchPattern = @"\w+";

            foreach (Match m in Regex.Matches(data, SearchPattern, RegexOptions.Singleline))
            {
                m_walk.Add(m.Value.ToLower().Trim());
            }
            return m_walk;
        }

        /// <summary>
        /// Returns true only when all hold: the other unit is solid, this Pattern is strictly
        /// shorter, the counts are equal, and the other instance contains this one from a word
        /// start. An empty PatternInstance is always found, so it always counts as contained.
        /// </summary>
        public bool RemoveThisItem(PatternUnit m_unit)
        {
            if (m_unit.ContainsASolidPattern() &&
               IsTheSmallerPattern(m_unit) &&
               FrequencyCount == m_unit.FrequencyCount)
            {
                if ((" " + m_unit.PatternInstance).IndexOf(" " + PatternInstance) > -1)
                {
                    return true;
                }
            }
            return false;
        }

        #region IComparable Members

        /// <summary>
        /// A non-PatternUnit argument throws InvalidCastException at the cast. A null argument
        /// throws at c.Pattern.
        /// </summary>
        int IComparable.CompareTo(object obj)
        {
            PatternUnit c = (PatternUnit)obj;
            int returnVal = Pattern.Length.CompareTo(c.Pattern.Length);
            return returnVal;
        }

        #endregion IComparable Members
    }

    public class SourceDocumentDataCollection
    {
        public List<SourceDocumentData> m_List;

        public SourceDocumentDataCollection()
        {
            m_List = new List<SourceDocumentData>();
        }

        /// <summary>
        /// The file is overwritten. Only bodyText is written, one WriteLine per document, so urls
        /// are lost. A body containing line breaks spans several lines.
        /// </summary>
        public void SaveTextOnly(string filename)
        {
            StreamWriter sw = new StreamWriter(filename, false);
            sw.AutoFlush = true;
            for (int x = 0; x < m_List.Count; x++)
            {
                sw.WriteLine(m_List[x].bodyText);
            }
            sw.Close();
        }

        /// <summary>
        /// The whole list is serialized into memory before the file is opened, and any existing
        /// file is overwritten.
        /// </summary>
        public void Save(string filename)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(List<SourceDocumentData>));
            System.Text.StringBuilder sb = new StringBuilder();
            StringWriter textWriter = new StringWriter(sb);

            serializer.Serialize(textWriter, m_List);
            StreamWriter sw = new StreamWriter(filename);
            sw.Write(sb.ToString());
            sw.Close();
            textWriter.Close();
        }

        /// <summary>
        /// If deserialization throws, m_List is left as the empty list created here rather than the
        /// previous contents.
        /// </summary>
        public void Open(string filename)
        {
            m_List = new List<SourceDocumentData>();
            XmlSerializer serializer = new XmlSerializer(typeof(List<SourceDocumentData>));

            StreamReader sr = new StreamReader(filename);
            XmlReaderSettings settings = new XmlReaderSettings();
            // DTDs are skipped, and with no resolver no external resources are fetched while
            // reading.
            settings.DtdProcessing = DtdProcessing.Ignore;
            settings.XmlResolver = null;
            XmlReader reader = XmlReader.Create(sr, settings);
            try
            {
                m_List = (List<SourceDocumentData>)serializer.Deserialize(reader);
            }
            finally
            {
                reader.Close();
                sr.Close();
            }
        }
    }

    public class SourceDocumentData
    {
        public string url;
        public string bodyText;
        /// <summary>
        /// XmlSerializer needs this parameterless constructor when Open rebuilds the list.
        /// </summary>
        public SourceDocumentData()
        {
            url = "";
            bodyText = "";
        }

        public SourceDocumentData(string CurrentURL, string CurrentBodyText)
        {
            url = CurrentURL;
            bodyText = CurrentBodyText;
        }
    }

    public class SimpleHash
    {
        /// <summary>
        /// The result is the Base64 of the hash bytes followed by the salt bytes. For SHA256 with a
        /// 4-byte salt, that is 32 + 4 = 36 bytes, giving 48 characters. A non-null empty salt
        /// array appends nothing.
        /// </summary>
        public static string ComputeHash(string plainText,
                                         string hashAlgorithm,
                                         byte[] saltBytes)
        {
            // If salt is not specified, generate it on the fly.
            if (saltBytes == null)
            {
                // Define min and max salt sizes.
                int minSaltSize = 4;
                int maxSaltSize = 8;

                // Generate a random number for the size of the salt.
                Random random = new Random();
                // The upper bound is exclusive, so the salt is 4 to 7 bytes long.
                int saltSize = random.Next(minSaltSize, maxSaltSize);

                // Allocate a byte array, which will hold the salt.
                saltBytes = new byte[saltSize];

                // Initialize a random number generator.
                RNGCryptoServiceProvider rng =
                    new RNGCryptoServiceProvider();

                // Fill the salt with cryptographically strong byte values.
                rng.GetNonZeroBytes(saltBytes);
            }

            // Convert plain text into a byte array.
            byte[] plainTextBytes = Encoding.UTF8.GetBytes(plainText);

            // Allocate array, which will hold plain text and salt.
            byte[] plainTextWithSaltBytes =
                new byte[plainTextBytes.Length + saltBytes.Length];

            // Copy plain text bytes into resulting array.
            int i;
            for (i = 0; i < plainTextBytes.Length; i++)
                plainTextWithSaltBytes[i] = plainTextBytes[i];

            // Append salt bytes to the resulting array.
            for (i = 0; i < saltBytes.Length; i++)
                plainTextWithSaltBytes[plainTextBytes.Length + i] = saltBytes[i];

            // Because we support multiple hashing algorithms, we must define
            // hash object as a common (abstract) base class. We will specify the
            // actual hashing algorithm class later during object creation.
            HashAlgorithm hash;

            // Initialize appropriate hashing algorithm class.
            if (hashAlgorithm == null)
            {
                hashAlgorithm = "";
            }

            // Names are matched without regard to case. Null, empty or unrecognized names fall to
            // the default branch.
            switch (hashAlgorithm.ToUpper())
            {
                case "SHA1":
                    hash = new SHA1Managed();
                    break;

                case "SHA256":
                    hash = new SHA256Managed();
                    break;

                case "SHA384":
                    hash = new SHA384Managed();
                    break;

                case "SHA512":
                    hash = new SHA512Managed();
                    break;

                default:
                    hash = new MD5CryptoServiceProvider();
                    break;
            }

            // Compute hash value of our plain text with appended salt.
            byte[] hashBytes = hash.ComputeHash(plainTextWithSaltBytes);

            // Create array which will hold hash and original salt bytes.
            byte[] hashWithSaltBytes = new byte[hashBytes.Length +
                                                saltBytes.Length];

            // Copy hash bytes into resulting array.
            for (i = 0; i < hashBytes.Length; i++)
                hashWithSaltBytes[i] = hashBytes[i];

            // Append salt bytes to the result.
            for (i = 0; i < saltBytes.Length; i++)
                hashWithSaltBytes[hashBytes.Length + i] = saltBytes[i];

            // Convert result into a base64-encoded string.
            string hashValue = Convert.ToBase64String(hashWithSaltBytes);

            // Return the result.
            return hashValue;
        }

        /// <summary>
        /// The algorithm name must select the same branch as at hashing time. Everything after the
        /// hash bytes is taken as the salt and passed back non-null, so ComputeHash reuses it
        /// instead of generating a new one. Invalid Base64 throws FormatException.
        /// </summary>
        public static bool VerifyHash(string plainText,
                                      string hashAlgorithm,
                                      string hashValue)
        {
            // Convert base64-encoded hash value into a byte array.
            byte[] hashWithSaltBytes = Convert.FromBase64String(hashValue);

            // We must know size of hash (without salt).
            int hashSizeInBits;

            if (hashAlgorithm == null)
            {
                hashAlgorithm = "";
            }

            // Size of hash is based on the specified algorithm.
            switch (hashAlgorithm.ToUpper())
            {
                case "SHA1":
                    hashSizeInBits = 160;
                    break;

                case "SHA256":
                    hashSizeInBits = 256;
                    break;

                case "SHA384":
                    hashSizeInBits = 384;
                    break;

                case "SHA512":
                    hashSizeInBits = 512;
                    break;

                // These sizes must match the algorithms chosen in ComputeHash, or the salt is
                // split at the wrong offset.
                default: // Must be MD5
                    hashSizeInBits = 128;
                    break;
            }

            // Convert size of hash from bits to bytes.
            int hashSizeInBytes = hashSizeInBits / 8;

            // Make sure that the specified hash value is long enough.
            if (hashWithSaltBytes.Length < hashSizeInBytes)
                return false;

            // Allocate array to hold original salt bytes retrieved from hash.
            byte[] saltBytes = new byte[hashWithSaltBytes.Length -
                                        hashSizeInBytes];

            // Copy salt from the end of the hash to the new array.
            for (int i = 0; i < saltBytes.Length; i++)
                saltBytes[i] = hashWithSaltBytes[hashSizeInBytes + i];

            // Compute a new hash string.
            string expectedHashString =
                        ComputeHash(plainText, hashAlgorithm, saltBytes);

            // If the computed hash matches the specified hash,
            // the plain text value must be correct.
            return (hashValue == expectedHashString);
        }
    }
}
