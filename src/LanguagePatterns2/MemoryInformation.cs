/*
 * Collects word counts for entries that share an ExtraInfo value and turns them into a sorted word
 * list. AddIndex is called once per index. It ignores an index already seen, and for every entry
 * whose ExtraInfo matches the key's ExtraInfo it raises that word's count in m_WordListDictionary,
 * recording each new word in sc. SetWordList then builds one WordEntry per word in sc with its
 * count and sorts the list.
 */
using System;
using System.Collections.Specialized;
using System.Collections.Generic;

namespace LanguagePatterns2
{
	public class MemoryInformation
	{
 

		public bool English;

		public List<int> IndexList;
		public Dictionary<int,int> m_dictionary;

		public Dictionary<string,int> m_WordListDictionary;
		public StringCollection sc;

		public List<WordEntry> m_WordList ;

		public MemoryInformation()
		{
			English = true;
			m_dictionary= new Dictionary<int,int>();
			IndexList = new List<int>();

			m_WordList = new List<WordEntry>();
			m_WordListDictionary = new Dictionary<string,int>(StringComparer.Ordinal);
			sc = new StringCollection();
		}




		public void SetWordList()
		{

			for(int i = 0 ;i < sc.Count ;i++)
			{
				WordEntry m_entry = new WordEntry();
			

				string a = sc[i].ToLower().Trim();

				m_entry.count = m_WordListDictionary[a];
				m_entry.word = a;
				m_entry.SortByCountFirst = true;

				m_WordList.Add(m_entry);
			}

			m_WordList.Sort();

			IndexList.Sort();
		}

		public void AddIndex(int NewIndex, WordEntry m_key, List<WordEntry> WordEntries)
		{
			// ExtraInfo is compared lowercased and trimmed, so "A " matches "a".
			if(m_dictionary.ContainsKey(NewIndex))
			{
				return;
			}
			IndexList.Add(NewIndex);
			m_dictionary.Add(NewIndex,1);


			for(int i =0;i < WordEntries.Count;i++)
			{
				if(WordEntries[i].ExtraInfo.ToLower().Trim() == m_key.ExtraInfo.ToLower().Trim())
				{

					WordEntry m_entry = WordEntries[i].Clone() ;

					m_entry.count =1;
					if(m_WordListDictionary.ContainsKey(m_entry.word.ToLower().Trim()))
					{
						m_WordListDictionary[m_entry.word.ToLower().Trim() ] =  m_WordListDictionary[m_entry.word.ToLower().Trim()] + 1;
					}
					else
					{
						m_WordListDictionary.Add(m_entry.word.ToLower().Trim(),1);
						sc.Add(m_entry.word.ToLower().Trim());
					}
				}
			}
		}



	}
}
