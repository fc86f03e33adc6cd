/*
 * Owns one EntryCollection and is the entry point for loading, saving and solving it. Open and
 * Save move m_data to and from an XML file through XmlSerializer. Each Solve method hands the
 * current m_data and a result file path to a solver object, so a collection must be opened or
 * filled before solving.
 */
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Xml.Serialization;

namespace ParallelTextCompare
{
    public class LanguageSolver
    {
        public EntryCollection m_data;
        public LanguageSolver()
        {
            m_data = new EntryCollection();
        }

        public void Save(string filename)
        {
            // The whole XML document is built in memory first and only then written, and
            // StreamWriter on filename replaces any existing file.
            XmlSerializer ds = new XmlSerializer(typeof(EntryCollection));
            StringBuilder sb = new StringBuilder();
            StringWriter sw = new StringWriter(sb);
            ds.Serialize(sw, m_data);
            System.IO.StreamWriter sr = new System.IO.StreamWriter(filename);
            sr.Write(sb.ToString());
            sr.Close();
            sw.Close();
        }

        public void Open(string filename)
        {
            // m_data is reset before reading, so if Deserialize throws, the object is left with an
            // empty collection rather than the previous one. The finally block still closes the
            // reader.
            m_data = new EntryCollection();
            XmlSerializer ds = new XmlSerializer(typeof(EntryCollection));
            System.IO.StreamReader sr = new System.IO.StreamReader(filename);
            try
            {
                m_data = (EntryCollection)ds.Deserialize(sr);
            }
            finally
            {
                sr.Close();
            }
        }

        public void SolveA(string resultFile)
        {
            // true makes SegmentA the source side; every Solve method here passes it.
            SolverA s = new SolverA();
            s.Solve(m_data, true, resultFile);
        }

        public void SolveB(string resultFile)
        {
            SolverA s = new SolverA();
            s.Solve(m_data, true, resultFile);
        }

        public void SolveC(string resultFile)
        {
            SolverC s = new SolverC();
            s.Solve(m_data, true, resultFile);
        }

        public void SolveD(string resultFile)
        {
            SolverD s = new SolverD();
            s.Solve(m_data, true, resultFile);
        }

        public void SolveE(string resultFile)
        {
            SolverE s = new SolverE();
            s.Solve(m_data, true, resultFile);
        }

        /// <summary>
        /// Unlike the Solve methods, this one lets the caller choose the source side.
        /// </summary>
        public List<MatchUnit> SolveEGetPostFix(bool UseLangaugeAasSourceLangauage, int MinNumberOfSamePosfixEndings)
        {
            SolverE s = new SolverE();
            return s.GetPostFixList(m_data, UseLangaugeAasSourceLangauage, MinNumberOfSamePosfixEndings);
        }
    }
}
