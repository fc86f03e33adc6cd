/*
 * Checks the ParallelTextCompare solvers on a tiny English–French sample. Solver turns 'A|B'
 * strings into entries on a LanguageSolver, and each SolveX writes a tab-separated word-pair file
 * that the tests read back. Saving and reopening the entry list, counting word endings and sorting
 * word frequencies are covered too.
 */
using System.IO;
using System.Linq;
using ParallelTextCompare;
using Xunit;

namespace Tests
{
    public class ParallelTextCompareTests
    {
        /// <summary>
        /// Each argument is split on '|' into side A and side B. An argument without '|' makes
        /// index 1 throw IndexOutOfRangeException.
        /// </summary>
        static LanguageSolver Solver(params string[] pairs)
        {
            LanguageSolver solver = new LanguageSolver();
            foreach (string pair in pairs)
            {
                Entry entry = new Entry();
                entry.SegmentA.Text = pair.Split('|')[0];
                entry.SegmentB.Text = pair.Split('|')[1];
                solver.m_data.m_List.Add(entry);
            }
            return solver;
        }

        static LanguageSolver Sample()
        {
            return Solver("The cat sleeps.|Le chat dort.", "The dog sleeps.|Le chien dort.", "The cat eats.|Le chat mange.");
        }

        /// <summary>
        /// The pairs expected from Sample, one 'source tab target' line each, in alphabetical order
        /// of the source word. Each of these words appears in aligned sentences on both sides,
        /// while 'eats' has no line.
        /// </summary>
        static readonly string[] Pairs = { "cat\tchat", "dog\tchien", "sleeps\tdort", "the\tle" };

        [Fact]
        public void SolveAWritesWordPairs()
        {
            string result = Path.GetTempFileName();
            Sample().SolveA(result);
            Assert.Equal(Pairs, File.ReadAllLines(result));
            File.Delete(result);
        }

        [Fact]
        public void SolversCDAndEWriteTheSamePairs()
        {
            LanguageSolver solver = Sample();
            string result = Path.GetTempFileName();
            // Every solver overwrites the same temp file, so each assert sees only the latest
            // solver's output.
            solver.SolveC(result);
            Assert.Equal(Pairs, File.ReadAllLines(result));
            solver.SolveD(result);
            Assert.Equal(Pairs, File.ReadAllLines(result));
            solver.SolveE(result);
            Assert.Equal(Pairs, File.ReadAllLines(result));
            File.Delete(result);
        }

        [Fact]
        public void OneWordFindsItsPartner()
        {
            // For 'cat' alone, the partner found is 'chat', which occurs in every French sentence
            // whose English side has 'cat'.
            Entry entry = new SolverA().GetAllContainingSpecifiedText("cat", true, Sample().m_data, "[\\w']+");
            Assert.Equal("cat", entry.SegmentA.Text);
            Assert.Equal("chat", entry.SegmentB.Text);
        }

        [Fact]
        public void PairsFileSavesAndOpens()
        {
            string file = Path.GetTempFileName();
            Sample().Save(file);
            LanguageSolver opened = new LanguageSolver();
            opened.Open(file);
            File.Delete(file);
            Assert.Equal(new[] { "Le chat dort.", "Le chien dort.", "Le chat mange." }, opened.m_data.m_List.Select(e => e.SegmentB.Text).ToArray());
        }

        [Fact]
        public void EndingsAreCountedFromTheChosenSide()
        {
            LanguageSolver solver = Solver("walk walked walking talk talked talking|x");
            var endings = solver.SolveEGetPostFix(true, 2);
            // -ed and -ing each follow the two stems walk and talk. With 3, no ending qualifies,
            // and side B, which holds only 'x', gives nothing.
            Assert.Equal(new[] { "ed 2", "ing 2" }, endings.Select(m => m.word + " " + m.frequency).ToArray());
            Assert.Empty(solver.SolveEGetPostFix(true, 3));
            Assert.Empty(solver.SolveEGetPostFix(false, 1));
            var german = Solver("Haus Hauses Häuser Kind Kindes Kinder|x").SolveEGetPostFix(true, 2);
            // Hauses and Kindes give 'es' twice. 'er' follows only Kind, because Häuser does not
            // match the stem Haus.
            Assert.Equal(new[] { "es 2" }, german.Select(m => m.word + " " + m.frequency).ToArray());
        }

        [Fact]
        public void WordFrequencies()
        {
            var list = new WordSorter().SortFromText("Der Hund, der Hund und 42 Katzen", false);
            // Der and der are folded into one lowercase entry, and the number 42 is not listed.
            Assert.Equal(new[] { "der 2", "hund 2", "katzen 1", "und 1" }, list.Select(m => m.word + " " + m.frequency).ToArray());
            var starred = new WordSorter().SortFromTextWithPattern("cat dog cat", false, @"\w*");
            // \w* also matches the empty strings between words, yet the expected list holds no
            // empty entry.
            Assert.Equal(new[] { "cat 2", "dog 1" }, starred.Select(m => m.word + " " + m.frequency).ToArray());
        }
    }
}
