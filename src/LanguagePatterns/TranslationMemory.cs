using System;
using System.Windows.Forms;
using System.Data.Odbc;
using System.Collections.Specialized;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace LanguagePatterns
{
    /// <summary>
    /// Every entry in a translation memory is represented by a single translation memory unit.
    /// </summary>
    public class TranslationMemoryUnit : IComparable
    {
        public string Source = "";
        public string English = "";
        public string Korean = "";
        public int Frequency = 0;
        public TranslationMemoryUnit()
        {
            English = "";
            Korean = "";
            Source = "";
            Frequency = 0;
        }
        /// <summary>
        /// Returns the English text when the flag is true and the Korean text otherwise. The other
        /// language is never consulted.
        /// </summary>
        public string GetText(bool GetEnglishText)
        {
            string resultText = "";
            if (GetEnglishText)
            {
                resultText = this.English;
            }
            else
            {
                resultText = this.Korean;
            }
            return resultText;
        }
        public override string ToString()
        {
            return this.English + " : " + this.Korean + " : "+this.Frequency.ToString();
        }
        /// <summary>
        /// Units are ordered by the length of their English text only. Two units of equal length
        /// compare as equal, and List.Sort does not promise to keep their relative order.
        /// </summary>
        int IComparable.CompareTo(object obj)
        {
            TranslationMemoryUnit m_transE = (TranslationMemoryUnit)obj;
            int m_result = this.English.Length.CompareTo(m_transE.English.Length);
            return m_result;
        }
        /// <summary>
        /// Copies field by field. All the fields are strings or an int, so changing the copy never
        /// changes this unit.
        /// </summary>
        public TranslationMemoryUnit Clone()
        {
            TranslationMemoryUnit a = new TranslationMemoryUnit();
            a.English = this.English;
            a.Korean = this.Korean;
            a.Source = this.Source;
            a.Frequency = this.Frequency;
            return a;
        }
    }

    /// <summary>
    /// Collects index numbers and word counts while a word list index is built. AddIndex fills it,
    /// and SetWordList then turns it into the sorted word list.
    /// </summary>
    public class MemoryInformation
    {
        public bool English = true;

        /// <summary>
        /// This dictionary records all the previously written index numbers.
        /// </summary>
        public Dictionary<int, int> m_dictionary = new Dictionary<int, int>();

        /// <summary>
        /// This list holds all the indexes that have been written to the index.
        /// </summary>
        public List<int> IndexList = new List<int>();

        /// <summary>
        /// This is the list that is written to the word.txt file.
        /// </summary>
        public List<WordEntry> m_WordList = new List<WordEntry>();

        /// <summary>
        /// This is the dictionary that keeps track of the number of times a word occurs.
        /// </summary>
        public Dictionary<string, int> m_WordListDictionary = new Dictionary<string, int>(StringComparer.Ordinal);

        /// <summary>
        /// This is the string collection that holds the list of all the words.
        /// </summary>
        public StringCollection sc = new StringCollection();

        /// <summary>
        /// This method is called when the file is written. 
        /// 
        /// To write a word list index file, first one must find all the terms,
        /// then find the instances that they occur in the translation memory, then
        /// write the corrisponding numbers to the file. 
        /// </summary>
        public void SetWordList()
        {
            // Every word in sc was put there by AddIndex at the same moment it became a key of
            // m_WordListDictionary, so this lookup finds it while both are only filled there.
            for (int i = 0; i < sc.Count; i++)
            {
                WordEntry m_en = new WordEntry();
                // Lowering and trimming again keeps this string identical to the dictionary key,
                // because AddIndex stored the word in that same form.
                string word = sc[i].ToLower().Trim();
                m_en.count = m_WordListDictionary[word];
                m_en.word = word;
                m_en.SortByCountFirst = true;
                m_WordList.Add(m_en);

            }
            // The order comes from WordEntry's own comparison. SortByCountFirst is set on every
            // entry just above so that all entries are compared the same way.
            m_WordList.Sort();
            IndexList.Sort();

        }
        /// <summary>
        /// This method is called after a new translation has been added to the index
        /// and is simply keeping track of what words have been indexed to the word
        /// list so a proper number can be given.
        /// </summary>
        /// <param name="NewIndex"></param>
        /// <param name="m_key"></param>
        /// <param name="WordEntries"></param>
        public void AddIndex(int NewIndex, WordEntry m_key, List<WordEntry> WordEntries)
        {
            // Each index number is recorded once. A repeated call with the same number returns
            // before anything is counted, so a word is counted at most once per index.
            if (this.m_dictionary.ContainsKey(NewIndex))
            {
                return;
            }
            this.IndexList.Add(NewIndex);
            this.m_dictionary.Add(NewIndex, 1);

            for (int i = 0; i < WordEntries.Count; i++)
            {
                // Only entries whose ExtraInfo matches the key's ExtraInfo, ignoring case and
                // outer spaces, are counted.
                if (WordEntries[i].ExtraInfo.ToLower().Trim() == m_key.ExtraInfo.ToLower().Trim())
                {
                    WordEntry m_en = WordEntries[i].Clone();
                    m_en.count = 1;
                    // The first sighting adds the word to both the dictionary and sc, which keeps
                    // the two in step. Later sightings only raise the count. For example, "Cat",
                    // "cat " and "cat" under three indexes give the key "cat" with a count of 3
                    // and a single entry in sc.
                    if (this.m_WordListDictionary.ContainsKey(m_en.word.ToLower().Trim()))
                    {
                        this.m_WordListDictionary[m_en.word.ToLower().Trim()] = this.m_WordListDictionary[m_en.word.ToLower().Trim()] + 1;
                    }
                    else
                    {
                        this.m_WordListDictionary.Add(m_en.word.ToLower().Trim(), 1);
                        sc.Add(m_en.word.ToLower().Trim());
                    }
                }
            }
        }
    }
}
