/*
 * Runs one set of romanizer tests against both PureTranliteration and PureTranliteration2 through
 * late binding. Each subclass overrides Find to map a type name to its own assembly and namespace,
 * and New builds that type through its parameterless constructor. The tests cover whole-word
 * romanization, text with numbers and its letter proofs, letter breakdowns, chart lookups, word
 * and number runs, and the glossary files. Two tests change the process's current directory and
 * restore it in a finally block.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The romanizer's jobs, run against each copy of the library (PureTranliteration and
    /// PureTranliteration2 hold the same public classes in their own namespaces).
    /// </summary>
    public abstract class RomanizerTests
    {
        protected abstract Type Find(string name);

        /// <summary>
        /// Activator.CreateInstance needs a public parameterless constructor, and throws
        /// ArgumentNullException if Find returned null.
        /// </summary>
        dynamic New(string name)
        {
            return Activator.CreateInstance(Find(name));
        }

        [Fact]
        public void TransliterateRomanizesWords()
        {
            dynamic t = New("Transliterator");
            // The expected outputs capitalize the first letter and keep apostrophes inside words,
            // as in Inch'o'n.
            Assert.Equal("Hanguk", t.Transliterate("한국"));
            Assert.Equal("Inch'o'n", t.Transliterate("인천"));
            Assert.Equal("Ppang", t.Transliterate("빵"));
            Assert.Equal("Papppang", t.Transliterate("밥빵")); // ㅂ+ㅃ => PPP, as ㅍ+ㅃ
            Assert.Equal("Seoul", t.Transliterate("서울"));
        }

        [Fact]
        public void TextWithNumbersAndItsProof()
        {
            // Digits after a syllable come out after a space, following the romanized word.
            // proofs[0] lists each letter of 강 as a 'letter => sound' line.
            dynamic result = New("PureTransliterationClass").PureTransliteration("강12");
            Assert.Equal("Kang 12", (string)result.FinalTransliteration);
            string proof = result.proofs[0];
            Assert.Contains("ㄱ => K", proof);
            Assert.Contains("ㅏ => A", proof);
            Assert.Contains("ㅇ => NG", proof);
        }

        [Fact]
        public void LetterBreakdown()
        {
            dynamic proof = New("Proof");
            proof.SetFromWord("닭");
            // The proof is the word, a CRLF, its letters joined by ' + ', and a closing CRLF. 닭
            // gives four letters because its final ㄹㄱ counts as two.
            Assert.Equal("닭\r\nㄷ + ㅏ + ㄹ + ㄱ\r\n", (string)proof.GetProof());

            dynamic finder = New("CharFinder");
            finder.Set((long)'강');
            Assert.Equal(new[] { 1, 1, 12 }, ((System.Collections.Generic.List<int>)finder.charList).ToArray());

            dynamic t = New("Transliterator");
            dynamic letters = t.GetLetterList(t.GetInitialWordList("닭"));
            // GetLetterList turns the word list into the same four letters as objects. The first
            // letter is flagged as initial, and its LetterNumber maps back to ㄷ through
            // Proof.GetHangukLetter.
            Assert.Equal(4, (int)letters.Count);
            Assert.True((bool)letters[0].IsInitial);
            Assert.Equal("ㄷ", (string)New("Proof").GetHangukLetter((int)letters[0].LetterNumber, false));
        }

        [Fact]
        public void ChartLookUps()
        {
            Assert.Equal("NG", (string)New("Transliterator").GetSound(1, 3));
            Assert.Equal("O'", (string)New("SoundTwo").GetSound(5));
        }

        [Fact]
        public void WordAndNumberRuns()
        {
            dynamic runs = New("Transliterator").GetWordCollections("12-3길");
            // '12-3길' splits into a number run that keeps its hyphen and a word run, told apart by
            // IsWord.
            Assert.Equal(2, (int)runs.Count);
            Assert.Equal("12-3", (string)runs[0].word);
            Assert.False((bool)runs[0].IsWord);
            Assert.Equal("길", (string)runs[1].word);
            Assert.True((bool)runs[1].IsWord);
        }

        [Fact]
        public void SpecialRespellingsAndRecordedCases()
        {
            // specialcases.txt is read from the current directory, so the test moves into a new
            // temp folder. The finally block restores the directory and deletes the folder even
            // when an assert fails.
            string previous = Environment.CurrentDirectory;
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            Environment.CurrentDirectory = folder;
            try
            {
                dynamic t = New("Transliterator");
                Assert.Equal("Tak", t.Transliterate("닭"));
                // CheckSpecialCaseWord respells 칡골 as 칙골. Transliterating 값 records it in
                // specialcases.txt.
                Assert.Equal("칙골", t.CheckSpecialCaseWord("칡골"));
                t.Transliterate("값");
                Assert.Contains("값", File.ReadAllText("specialcases.txt"));
            }
            finally
            {
                Environment.CurrentDirectory = previous;
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void GlossariesLoadTheShippedFiles()
        {
            string previous = Environment.CurrentDirectory;
            // The glossary loaders run with the current directory set to the test binaries folder,
            // where the test expects the shipped files.
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            try
            {
                dynamic t = New("Transliterator");
                dynamic admin = t.LoadAdministrativeUnitsWithTranslations();
                Assert.Equal("도", (string)admin[0].Entry);
                Assert.Equal("Province", (string)admin[0].EnglishDefinition);
                Assert.True((bool)admin[0].PlaceTranslationAtEndOfTransliteration);
                dynamic nouns = t.LoadOrdinaryNouns();
                Assert.Equal("Mountain", (string)nouns[0].EnglishDefinition);
                Assert.True((bool)nouns[0].AddTransliterationOfEntry);
                dynamic names = t.LoadNamesofPeopleandOrganizations();
                Assert.Equal("Republic of Korea", (string)names[0].EnglishDefinition);
                // These counts pin the shipped files: three administrative units, three ordinary
                // nouns and two names.
                Assert.Equal(3, (int)admin.Count);
                Assert.Equal(3, (int)nouns.Count);
                Assert.Equal(2, (int)names.Count);
            }
            finally
            {
                Environment.CurrentDirectory = previous;
            }
        }
    }

    public class PureTranliterationTests : RomanizerTests
    {
        protected override Type Find(string name)
        {
            // Assembly.GetType returns null for an unknown name, and the failure then surfaces
            // inside New.
            return typeof(PureTranliteration.Transliterator).Assembly.GetType("PureTranliteration." + name);
        }
    }

    public class PureTranliteration2Tests : RomanizerTests
    {
        protected override Type Find(string name)
        {
            return typeof(PureTranliteration2.Transliterator).Assembly.GetType("PureTranliteration2." + name);
        }
    }
}
