/*
 * Keeps a list of pattern units plus m_SelfDictionary, which maps each unit's key to its index in
 * m_List, so merging files adds counts to an existing unit instead of duplicating it. Open reads
 * an XML list and rebuilds the index, and Merge then folds further collections in. Clean groups
 * units by frequency, drops short all-ones units contained in a longer one with the same count,
 * and re-sorts by mask length. Save writes the list as XML.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Xml.Serialization;
using System.Windows.Forms;
namespace LanguagePatterns2
{
	public class PatternUnitCollection
	{

		/// <summary>
		/// Stays valid only while m_List is not reordered or edited directly; after a sort,
		/// CreateSelfDictionary must run again.
		/// </summary>
		public Dictionary< string,int> m_SelfDictionary;

		public List<PatternUnit> m_List;
		public PatternUnitCollection()
		{
			m_List = new List<PatternUnit>();
			m_SelfDictionary = new Dictionary<string, int>();
		}

        public void CreateSelfDictionary()
        {
            m_SelfDictionary = new Dictionary<string, int>();
            for (int i = 0; i < m_List.Count; i++)
            {
                string m_key =m_List[i].GetKey();
                // When two units share a key, the index keeps the first one's position.
                if (!m_SelfDictionary.ContainsKey(m_key))
                {
                    m_SelfDictionary.Add(m_key, i);
                }
            }
        }
		public void Merge(PatternUnitCollection m_NewCollection)
		{
            for (int i = 0; i < m_NewCollection.m_List.Count; i++)
            {
                string m_key = m_NewCollection.m_List[i].GetKey();

                if (m_SelfDictionary.ContainsKey(m_key))
                {
                    // Equal keys add the incoming count to the stored unit; for example, a stored
                    // count of 4 merged with 2 gives 6.
                    int pointerToOriginalItem = m_SelfDictionary[m_key];
                    m_List[pointerToOriginalItem].Merge(m_NewCollection.m_List[i]);
                }
                else
                {
                    int currentpointer = m_List.Count;
                    m_SelfDictionary.Add(m_NewCollection.m_List[i].GetKey(), currentpointer);
                    // A clone is stored, so later changes to the incoming collection do not touch
                    // this one.
                    m_List.Add(m_NewCollection.m_List[i].Clone());

                }
            }


		}

		public void Save(string filename)
		{
			XmlSerializer x = new XmlSerializer(typeof(List<PatternUnit>));
 
			StringBuilder sb = new StringBuilder();

			StringWriter ms = new StringWriter(  sb );

			 x.Serialize( ms, m_List );

			StreamWriter sw = new StreamWriter(filename);
			sw.Write(sb.ToString());

			sw.Close();
			ms.Close();

 

		}

		public void Open(string filename)
		{

			// m_List is emptied before reading, so if deserialization throws, the list stays empty
			// and the index is not rebuilt.
			m_List = new List<PatternUnit>();
			XmlSerializer m_xml = new XmlSerializer(typeof(List<PatternUnit>));

			StreamReader sr = new StreamReader(filename);

			try
			{
				m_List = (List<PatternUnit>)m_xml.Deserialize(sr);
			}
			finally
			{
				sr.Close();
			}
			CreateSelfDictionary();

		}


		public void Clean()//Backup Collection. Sort it. Go through all the words.  Remove any that appear in OTHER patterns that occur last time.  Not just pattern, it's occurence too.
		{
			// By frequency, then shorter patterns first, so each frequency is one group.
			this.m_List.Sort(delegate (PatternUnit a, PatternUnit b) { int c = a.FrequencyCount.CompareTo(b.FrequencyCount); return c != 0 ? c : ((IComparable)a).CompareTo(b); });

			int currentFrequency = 0;
			List<PatternUnitCollection> m_CollectionList = new List<LanguagePatterns2.PatternUnitCollection>();
			PatternUnitCollection currentCollection = new PatternUnitCollection();
			for(int i = 0 ; i < m_List.Count; i++)
			{
				int patternFrequency = m_List[i].FrequencyCount;

				// currentFrequency starts at 0; the count check keeps an empty group from being
				// stored before the first unit.
				if(patternFrequency != currentFrequency && currentCollection.m_List.Count > 0)
				{
					m_CollectionList.Add(currentCollection);
					currentCollection = new PatternUnitCollection();
				}
				currentFrequency = patternFrequency ;
				currentCollection.m_List.Add(m_List[i].Clone());


			}

			if(currentCollection.m_List.Count > 0)
			{
				m_CollectionList.Add(currentCollection);
			}

			m_List = new List<LanguagePatterns2.PatternUnit>();

			for(int i = 0; i < m_CollectionList.Count; i++)
			{
				List<int> loggedSolidPatterns = new List<int>();

				PatternUnitCollection SolidPatternCollection = new PatternUnitCollection();
				for(int p =0; p < m_CollectionList[i].m_List.Count ; p++)
				{
					// loggedSolidPatterns[p] records where each clone in SolidPatternCollection
					// sits in the group, so removals can target the group's own list.
					if(m_CollectionList[i].m_List[p].ContainsASolidPattern())
					{
						SolidPatternCollection.m_List.Add(m_CollectionList[i].m_List[p].Clone());
						loggedSolidPatterns.Add(p);

					}
				}


				List<int> solidPatternsToBeRemoved = new List<int>();
				Dictionary<int,int> AlreadyProcessed = new Dictionary<int, int>();

				for(int k=0; k < SolidPatternCollection.m_List.Count; k ++)
				{
					for(int l = k+1; l < loggedSolidPatterns.Count; l ++)
					{
						int pointerToPatternUnit = loggedSolidPatterns[l];
						// Each shorter unit is marked once, by the first longer unit that holds it.
						if(!AlreadyProcessed.ContainsKey(loggedSolidPatterns[k]))
						{
							// Within a group, later units have masks at least as long, so each
							// solid unit is tested against those after it. For example, at
							// frequency 3, "the cat " (mask 11) inside "the cat sat " (mask 111)
							// is marked.
							if(SolidPatternCollection.m_List[k].RemoveThisItem(m_CollectionList[i].m_List[pointerToPatternUnit]))
							{
								AlreadyProcessed.Add(loggedSolidPatterns[k],1);
								solidPatternsToBeRemoved.Add(loggedSolidPatterns[k]);
							}

						}
					}
				}

                solidPatternsToBeRemoved.Sort();

				// Removing from the highest index down keeps the lower indexes still to be removed
				// pointing at the same units.
				for(int r = solidPatternsToBeRemoved.Count-1; r > -1; r --)
				{
					m_CollectionList[i].m_List.RemoveAt(solidPatternsToBeRemoved[r]);
				}
		
			}
			for(int i = 0 ; i < m_CollectionList.Count ; i ++)
			{
				for(int l = 0; l < m_CollectionList[i].m_List.Count; l++)
				{
					m_List.Add(m_CollectionList[i].m_List[l].Clone());
				}
			}


			// The index is rebuilt after the final sort, so it maps keys to the sorted order.
			m_List.Sort();
			this.CreateSelfDictionary();

		}


	}
}
