/*
 * Calls the WordListCreator library classes directly, with no forms, for counting, sorting,
 * anagrams, word sequences and registration data. Tests that check percentage text set the
 * invariant culture first, so the decimal separator is a period on any machine.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;
using WordListCreator;

namespace Tests
{
    public class WordListCreatorTests
    {
        [Fact]
        public void WordCounterListsFrequenciesAndPercentages()
        {
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            WordCounter counter = new WordCounter();
            // "the" is 2 of 5 words, so it shows as 40.00% and comes first. There are 4 distinct
            // words, and only "the" repeats.
            counter.SortFromText("The cat and the hat", "\\w+");
            counter.ShowFrequencyNumbers = true;
            counter.ShowPercentageOfTotal = true;
            var lines = counter.GetBasicTextResults();
            Assert.Equal("40.00%\t2\tthe", lines[0]);
            Assert.Equal(4, lines.Count);
            Assert.Equal(1, counter.GetRepetitionsCount("\\w+"));
            Assert.Equal(5, counter.GetTotalCount("\\w+"));
        }

        [Fact]
        public void WordSorterKeepsWordsStartingWithALetter()
        {
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            WordSorter sorter = new WordSorter();
            // "42" is dropped because it does not start with a letter.
            var list = sorter.SortFromText("42 cats", false);
            Assert.Equal(new[] { "cats" }, list.Select(m => m.word).ToArray());
            // b is 2 of 3 words (66.67%) and a is 1 of 3 (33.33%). The expected text ends with
            // "\r\n ".
            string text = sorter.GetBasicTextResults2(sorter.SortFromText("b a b", false), true, false, false, true, 3);
            Assert.Equal("66.67%\t2\tb\r\n33.33%\t1\ta\r\n ", text);
        }

        [Fact]
        public void AnagramFindsWordsMadeOfTheLetters()
        {
            var list = new AnagramSolver().solve("tea", "eat ate tea tee");
            Assert.Equal(new[] { "ate", "eat", "tea" }, list.Select(m => m.word).ToArray());
        }

        [Fact]
        public void WordSequencesIncludeTheLastWindow()
        {
            WordListCreator.LanguagePatterns patterns = new WordListCreator.LanguagePatterns();
            // "wxw" takes three-word windows with the middle word blanked. Four words give two
            // windows, which are sorted so order does not matter.
            var list = patterns.SortFromText("the red fox jumps", "\\w+", "wxw");
            Assert.Equal(new[] { "red <blank> jumps", "the <blank> fox" }, list.Select(m => m.word).OrderBy(w => w).ToArray());
            // Three words with "www" give exactly one window, the one that ends the text.
            Assert.Single(patterns.SortFromText("the red fox", "\\w+", "www"));
        }

        [Fact]
        public void RegistrationDataRoundTripsAndKeysAreRefused()
        {
            Registration registration = new Registration();
            registration.m_RegistrationData.RegistrationKey = "stored";
            string file = Path.GetTempFileName();
            registration.Save(file);
            // The saved file must not hold the key as plain text, yet opening it must give back
            // the key and CurrentDate.
            Assert.DoesNotContain("stored", File.ReadAllText(file));

            Registration opened = new Registration();
            opened.Open(file);
            File.Delete(file);
            Assert.Equal("stored", opened.m_RegistrationData.RegistrationKey);
            Assert.Equal(registration.m_RegistrationData.CurrentDate, opened.m_RegistrationData.CurrentDate);
            Assert.False(new NumberClass().ValidateKey("0123456789012345"));
        }
    }
}
