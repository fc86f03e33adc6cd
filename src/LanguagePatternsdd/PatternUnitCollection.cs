/*
 * Keeps a list of PatternUnit values with a dictionary from each unit's key to its list position,
 * so Merge can find an existing unit without a search. Save and Open move the list to and from an
 * XML file, and Open rebuilds the key index afterwards. Merge combines another collection into
 * this one and extends the index as it appends. Clean groups units by frequency count and drops
 * some solid units within each group. It then rebuilds the list and the index. Any direct
 * reordering of m_List leaves the index stale until CreateSelfDictionary runs.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace LanguagePatternsdd
{
    public class PatternUnitCollection
    {
        public Dictionary<string, int> m_SelfDictionary;
 
        public List<PatternUnit> m_List;
       

        public PatternUnitCollection()
        {
            m_List = new List<PatternUnit>();
            m_SelfDictionary = new Dictionary<string, int>();
        }

        /// <summary>
        /// Rebuilds the index from scratch. For duplicate keys only the first position is kept.
        /// </summary>
        public void CreateSelfDictionary()
        {
            m_SelfDictionary = new Dictionary<string, int>();
            for (int i = 0; i < m_List.Count; i++)
            {
                string Key = m_List[i].GetKey();
                if (m_SelfDictionary.ContainsKey(Key) == false)
                {
                    m_SelfDictionary.Add(Key, i);
                }
            }

        }
        /// <summary>
        /// An incoming unit whose key is already indexed is merged into the existing unit.
        /// Otherwise its Clone is appended, and its position (m_List.Count before the add) is
        /// recorded. Duplicate keys within the incoming list therefore fold onto the first one
        /// added.
        /// </summary>
        public void Merge(PatternUnitCollection m_NewCollection)
        {
            for (int i = 0; i < m_NewCollection.m_List.Count; i++)
            {
                string key = m_NewCollection.m_List[i].GetKey();
                if (m_SelfDictionary.ContainsKey(key))
                {
                    int k = m_SelfDictionary[key];
                    m_List[k].Merge(m_NewCollection.m_List[i]);
                }
                else
                {
                    int index = m_List.Count;
                    m_SelfDictionary.Add(m_NewCollection.m_List[i].GetKey(), index);


                    m_List.Add(m_NewCollection.m_List[i].Clone());

                }
            }
        }
        public void Save(string filename)
        {
            // The StringWriter makes the XML declaration say utf-16 while StreamWriter writes the
            // file as UTF-8. Open still reads it, because it decodes through a StreamReader, and
            // an XmlReader over a TextReader ignores the declared encoding.
            XmlSerializer SerializerObj = new XmlSerializer(typeof(List<PatternUnit>));
	
            StringBuilder sb = new StringBuilder();

            StringWriter SW1 = new StringWriter(sb);

            SerializerObj.Serialize(SW1, m_List);
            StreamWriter w = new StreamWriter(filename);
            w.Write(sb.ToString());
            w.Close();
            SW1.Close();

        }
        public void Open(string filename)
        {
            // The list is reset first. If deserialization throws, the collection keeps an empty
            // list and the index is not rebuilt.
            m_List = new List<PatternUnit>();

            XmlSerializer SerializerObj = new XmlSerializer(typeof(List<PatternUnit>));
            StreamReader sr = new StreamReader(filename);
            XmlReaderSettings settings = new XmlReaderSettings();
            // DTDs are rejected and no resolver is set, so the reader neither processes a DOCTYPE
            // nor fetches external resources.
            settings.DtdProcessing = DtdProcessing.Prohibit;
            settings.XmlResolver = null;
            XmlReader reader = XmlReader.Create(sr, settings);
            try
            {
                m_List = (List<PatternUnit>)SerializerObj.Deserialize(reader);
            }
            finally
            {
                reader.Close();
                sr.Close();
            }
            CreateSelfDictionary();

        }
        public void Clean()
        {

            // Sorting by frequency, then shorter patterns first, keeps equal frequencies next to
            // each other, so each group holds one frequency count.
            this.m_List.Sort(delegate (PatternUnit a, PatternUnit b) { int c = a.FrequencyCount.CompareTo(b.FrequencyCount); return c != 0 ? c : ((IComparable)a).CompareTo(b); });
            // t holds the frequency of the current group. Starting it at 0 is harmless, because
            // the empty-Temp check prevents a flush before the first item.
            int t = 0;
            List<PatternUnitCollection> Dll = new List<PatternUnitCollection>();

            PatternUnitCollection Temp = new PatternUnitCollection();

            // Runs of equal FrequencyCount form groups. Example: counts 1,1,2,3,3 give the groups
            // [1,1], [2] and [3,3].
            for (int i = 0; i < m_List.Count; i++)
            {
                int count = m_List[i].FrequencyCount;

                if (count != t && Temp.m_List.Count > 0)
                {
                    Dll.Add(Temp);
                    Temp = new PatternUnitCollection();
                }
                t = count;
                Temp.m_List.Add(m_List[i].Clone());

            }

            if (Temp.m_List.Count > 0)
            {
                Dll.Add(Temp);
            }

            m_List = new List<PatternUnit>();

            for (int j = 0; j < Dll.Count; j++)
            {
                // IndexList[n] is the position within the group of the n-th solid unit in tumc, so
                // the two lists stay parallel.
                List<int> IndexList = new List<int>();
                PatternUnitCollection tumc = new PatternUnitCollection();
                int k = 0;
                for (k = 0; k < Dll[j].m_List.Count; k++)
                {
                    if (Dll[j].m_List[k].ContainsASolidPattern())
                    {
                        tumc.m_List.Add(Dll[j].m_List[k].Clone());
                        IndexList.Add(k);
                    }
                }
                List<int> itemtoberemoved = new List<int>();
                Dictionary<int, int> InListtemToBeCheck = new Dictionary<int, int>();
                // Each shorter index is marked once, by the first longer solid pattern that holds
                // it. Later ones skip it through InListtemToBeCheck.
                for (int x = 0; x < tumc.m_List.Count; x++)
                {
                    // Only solid units later in the group are compared, and unit x's own
                    // RemoveThisItem decides whether x is dropped. Units that are not solid are
                    // never removed.
                    for (int y = x + 1; y < IndexList.Count; y++)
                    {
                        int Index = IndexList[y];
                        if (InListtemToBeCheck.ContainsKey(IndexList[x]) == false)
                        {
                            if (tumc.m_List[x].RemoveThisItem(Dll[j].m_List[Index]))
                            {
                                InListtemToBeCheck.Add(IndexList[x], 1);
                                itemtoberemoved.Add(IndexList[x]);
                            }
                        }
                    }
                }
                // Removing from the highest position down keeps the lower positions valid, and
                // InListtemToBeCheck ensures that each position is listed only once.
                itemtoberemoved.Sort();
                for (int tempc = itemtoberemoved.Count - 1; tempc > -1; tempc--)
                {
                    Dll[j].m_List.RemoveAt(itemtoberemoved[tempc]);
                }
             
            }

                // The list is rebuilt from the surviving units of every group, with frequency
                // groups in ascending order.
                for (int j = 0; j < Dll.Count; j++)
                {
                    for (int k = 0; k < Dll[j].m_List.Count; k++)
                    { 
                        m_List.Add(Dll[j].m_List[k].Clone());
                    }
                }
            // The list has been rebuilt, so the old indexes are stale and the key index must be
            // rebuilt after the sort.
            m_List.Sort();
            CreateSelfDictionary();

        }
    }

}
