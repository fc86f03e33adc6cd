/*
 * Exercises the LanguagePatterns library through late binding: verb conjugation, the verb table,
 * Hangul helpers, word and pattern counting, word-pair lists, translation memory files and
 * searches, source document files and hashing. Each test names a library type as a string, and the
 * abstract Find turns that name into a Type. Find is overridden at the end of the file once per
 * namespace, so the same test bodies run against LanguagePatterns, LanguagePatterns2 and
 * LanguagePatternsdd. Objects come from the inherited New and are driven as dynamic, so a renamed
 * member fails only at run time. Files are written under the inherited Folder.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The jobs of the LanguagePatterns library, run against each of its three copies
    /// (LanguagePatterns, LanguagePatterns2, LanguagePatternsdd), which hold the same classes in
    /// their own namespaces.
    /// </summary>
    public abstract class LanguagePatternsJobs : CopyJobs
    {
        /// <summary>
        /// Resolves an enum type by its simple name through Find and parses the member name, so
        /// tests can pass library enum values without naming the type at compile time. An unknown
        /// member name makes Enum.Parse throw ArgumentException.
        /// </summary>
        protected object Enum(string type, string value)
        {
            return System.Enum.Parse(Find(type), value);
        }

        /// <summary>
        /// The list is enumerated through the non-generic IEnumerable because its element type is
        /// only known at run time. The word field of each element is read dynamically.
        /// </summary>
        static string[] Words(dynamic list)
        {
            return ((IEnumerable)list).Cast<dynamic>().Select(e => (string)e.word).ToArray();
        }

        /// <summary>
        /// Builds the four-unit memory shared by the search, statistics, save and word-guess tests.
        /// Their expected results depend on these sentences and their order. For example, two
        /// English sentences contain cat, and MemoryList[2] is the dog and meat pair.
        /// </summary>
        dynamic Memory()
        {
            dynamic tm = New("TranslationMemoryCollection");
            string[,] pairs = { { "The cat sleeps.", "고양이가 잔다." }, { "The cat eats fish.", "고양이가 생선을 먹는다." },
                                { "The dog eats meat.", "개가 고기를 먹는다." }, { "A dog sleeps.", "개가 잔다." } };
            for (int i = 0; i < pairs.GetLength(0); i++)
            {
                dynamic unit = New("TranslationMemoryUnit");
                unit.English = pairs[i, 0];
                unit.Korean = pairs[i, 1];
                tm.MemoryList.Add(unit);
            }
            return tm;
        }

        /// <summary>
        /// Sets the dictionary form on the verb's match unit and then conjugates it, taking tense
        /// and level as enum member names.
        /// </summary>
        string Conjugate(string verb, string tense, string level)
        {
            dynamic v = New("KoreanVerb");
            v.m_MatchUnit.Korean = verb;
            // The dynamic casts make the runtime binder resolve the Conjugate call against the
            // real enum types returned by Enum.
            return v.Conjugate((dynamic)Enum("VerbTense", tense), (dynamic)Enum("SpeechLevel", level));
        }

        [Fact]
        public void ConjugatesVerbs()
        {
            // The expected strings mix merged forms such as 갑니다 and 공부했어요 with forms that keep a +
            // between stem and ending, such as 읽+어요 and 보내+어요. Both kinds are pinned exactly.
            Assert.Equal("갑니다", Conjugate("가다", "Simple_Present", "Formal"));
            Assert.Equal("공부했어요", Conjugate("공부하다", "Simple_Past", "Standard"));
            Assert.Equal("읽+어요", Conjugate("읽다", "Simple_Present", "Standard"));
            Assert.Equal("보내+어요", Conjugate("보내다", "Simple_Present", "Standard"));
            Assert.Equal("읽+을겁니다", Conjugate("읽다", "Future_Probable", "Formal"));
            Assert.Equal("읽+으십니다", Conjugate("읽다", "Simple_Present", "Formal_High"));
            Assert.Equal("가십니다", Conjugate("가다", "Simple_Present", "Formal_High"));
        }

        [Fact]
        public void RuleTableGivesTheRule()
        {
            // Level and tense are given here as plain strings, not enums.
            dynamic rule = New("KoreanVerbConjugator").GetKoreanVerbConjugation("Standard", "Simple_Present");
            // VisualRule is trimmed before the comparison, so whitespace around the table text
            // does not affect the test.
            Assert.Equal("-어(아,여)요", ((string)rule.VisualRule).Trim());
            // The (object) cast makes Assert.Equal compare the boxed enum values, matching the
            // object returned by Enum.
            Assert.Equal(Enum("ConnectionRule", "CheckVowelinEntireLastSylable"), (object)rule.m_ConnectionRule);
        }

        [Fact]
        public void VerbTableLooksUpBothWays()
        {
            dynamic list = New("PreConjugatedKoreanVerbList");
            // Lookup goes from an English meaning plus level and tense to the conjugated form.
            // ReveseLookup goes back from a conjugated form to the dictionary form, level and
            // tense.
            Assert.Equal("가요", (string)list.Lookup("to go", (dynamic)Enum("SpeechLevel", "Standard"), (dynamic)Enum("VerbTense", "Simple_Present")).ConjugatedKoreanVerb);
            dynamic found = list.ReveseLookup("갔어요");
            Assert.Equal("가다", (string)found.KoreanVerbDictionaryForm);
            Assert.Equal(Enum("SpeechLevel", "Standard"), (object)found.m_SpeechLevel);
            Assert.Equal(Enum("VerbTense", "Simple_Past"), (object)found.m_VerbTense);
            dynamic prefixed = list.ReveseLookup("공부해요");
            // A 하다 verb comes back with its noun part spelled apart, as '공부 + 하다'.
            Assert.Equal("공부 + 하다", (string)prefixed.KoreanVerbDictionaryForm);
            Assert.Equal(Enum("SpeechLevel", "Standard"), (object)prefixed.m_SpeechLevel);
        }

        [Fact]
        public void HangulHelpers()
        {
            dynamic parser = New("KoreanParser");
            // GetLastLetter gives the final consonant ㄱ of 먹, and GetVerbStemFromVerbBaseForm
            // drops the trailing 다 from 먹다.
            Assert.Equal("ㄱ", (string)parser.GetLastLetter("먹"));
            Assert.Equal("먹", (string)parser.GetVerbStemFromVerbBaseForm("먹다"));
        }

        [Fact]
        public void WordListCountsWords()
        {
            dynamic parser = New("WordParser");
            // With the true flag, 'The', 'the' and 'The' in the sentence count as one entry,
            // 'the', with count 3. The test expects that entry at index 0.
            dynamic list = parser.GetUniqueWordEntries("The cat and the dog. The end!", (string)parser.GetPattern((dynamic)Enum("RegExPatterns", "BasicWordPattern")), true);
            Assert.Equal("the", (string)list[0].word);
            Assert.Equal(3, (int)list[0].count);
        }

        [Fact]
        public void PatternsAreFoundMergedAndCleaned()
        {
            dynamic search = New("PatternSearch");
            // The pattern string's length matches the word count of the expected instances, so
            // "11" gives two-word runs. 'the big ' and 'big dog ' each occur twice, and every
            // instance keeps its trailing space.
            dynamic found = search.SearchForPatternsWithSpecificPattern("11", "the big dog saw the big dog");
            var twice = ((IEnumerable)found.m_List).Cast<dynamic>().Where(u => (int)u.FrequencyCount == 2).Select(u => (string)u.PatternInstance).OrderBy(s => s).ToArray();
            Assert.Equal(new[] { "big dog ", "the big " }, twice);

            string text = Path.Combine(Folder, "text.txt");
            File.WriteAllText(text, "the big dog saw the big dog");
            string masks = Path.Combine(Folder, "masks");
            Directory.CreateDirectory(masks);
            search.SearchForPatterns(true, text, masks, 1, 2);
            // With the arguments 1 and 2, SearchForPatterns is expected to leave exactly two files
            // in the masks folder.
            Assert.Equal(2, Directory.GetFiles(masks).Length);
            string merged = Path.Combine(Folder, "merged.xml");
            // The merged file keeps the three-word 'the big dog ' but not its two-word part 'the
            // big ', although both occur twice in the text.
            search.MergePatternFiles(masks, merged);
            dynamic collection = New("PatternUnitCollection");
            collection.Open(merged);
            var instances = ((IEnumerable)collection.m_List).Cast<dynamic>().Select(u => (string)u.PatternInstance).ToArray();
            Assert.Contains("the big dog ", instances);
            Assert.DoesNotContain("the big ", instances);

            dynamic clean = New("PatternUnitCollection");
            foreach (string[] unit in new[] { new[] { "1", "big " }, new[] { "11", "the big " }, new[] { "111", "the big cat " } })
            {
                dynamic pattern = New("PatternUnit");
                pattern.Pattern = unit[0];
                pattern.PatternInstance = unit[1];
                pattern.FrequencyCount = 2;
                clean.m_List.Add(pattern);
            }
            // All three units have count 2, and each shorter instance lies inside a longer one, so
            // Clean keeps only 'the big cat '.
            clean.Clean();
            Assert.Equal(new[] { "the big cat " }, ((IEnumerable)clean.m_List).Cast<dynamic>().Select(u => (string)u.PatternInstance).ToArray());

            // "he " is a word of its own, not a part of "the dog ", and Merge after Clean finds the unit it names.
            dynamic units = New("PatternUnitCollection");
            units.Merge(search.SearchForPatternsWithSpecificPattern("1", "the dog ran. he ran. the dog sat. he sat."));
            units.Merge(search.SearchForPatternsWithSpecificPattern("11", "the dog ran. he ran. the dog sat. he sat."));
            units.Clean();
            var kept = ((IEnumerable)units.m_List).Cast<dynamic>().ToDictionary(u => (string)u.PatternInstance, u => (int)u.FrequencyCount);
            // 'the ' only ever occurs inside the two 'the dog ' units with the same count, so
            // Clean drops it, while 'he ' keeps its count of 2.
            Assert.Equal(2, kept["he "]);
            Assert.False(kept.ContainsKey("the "));
            dynamic one = New("PatternUnitCollection");
            one.Merge(search.SearchForPatternsWithSpecificPattern("1", "he"));
            // Merging a collection whose 'he ' unit has count 1 adds to the existing unit, giving
            // 2 + 1 = 3. Single also shows that no second 'he ' entry is created.
            units.Merge(one);
            Assert.Equal(3, ((IEnumerable)units.m_List).Cast<dynamic>().Single(u => (string)u.PatternInstance == "he ").FrequencyCount);
        }

        /// <summary>
        /// Puts one noun, one particle and one verb into their typed lists, then saves and reopens
        /// the file. LoadList then fills the reopened object's flat m_List. The list tests
        /// therefore also cover the file round trip.
        /// </summary>
        protected dynamic WordPairs()
        {
            dynamic patterns = New("Patterns");
            foreach (string[] pair in new[] { new[] { "KoreanNoun", "apple", "사과" }, new[] { "KoreanParticle", "subject", "이/가" }, new[] { "KoreanVerb", "to eat", "먹다" } })
            {
                dynamic word = New(pair[0]);
                word.m_MatchUnit.English = pair[1];
                word.m_MatchUnit.Korean = pair[2];
                // The three checks are exclusive because the type names differ, so each word lands
                // in exactly one typed list.
                if (pair[0] == "KoreanNoun") patterns.m_Patterns.m_Nouns.m_List.Add(word);
                if (pair[0] == "KoreanParticle") patterns.m_Patterns.m_Particles.m_List.Add(word);
                if (pair[0] == "KoreanVerb") patterns.m_Patterns.m_Verbs.m_List.Add(word);
            }
            string file = Path.Combine(Folder, "patterns.xml");
            patterns.Save(file);
            dynamic opened = New("Patterns");
            opened.Open(file);
            opened.LoadList();
            return opened;
        }

        [Fact]
        public void WordPairListWorksBothWays()
        {
            dynamic patterns = WordPairs();
            var english = ((IEnumerable)patterns.m_List).Cast<dynamic>().Select(u => (string)u.English).ToArray();
            // Three pairs give six entries, and the English field holds both 'apple' and '사과'.
            // Each pair is therefore listed once in each direction.
            Assert.Equal(6, english.Length);
            Assert.Contains("사과", english);
            Assert.Contains("apple", english);
            dynamic selection = patterns.GetListSelection("to");
            var selected = ((IEnumerable)selection).Cast<dynamic>().Where(u => (bool)u.Selected).Select(u => (string)u.English).ToArray();
            // For the text 'to', only the 'to eat' entry is flagged Selected.
            Assert.Equal(new[] { "to eat" }, selected);
        }

        [Fact]
        public void MemoryFilesImportSaveAndExport()
        {
            string tmx = Path.Combine(Folder, "in.tmx");
            // A minimal TMX document holding one tu element with an en-US tuv and a ko-KR tuv,
            // each with its own seg.
            File.WriteAllText(tmx, "<tmx><body><tu><tuv xml:lang=\"en-US\"><seg>The cat sleeps.</seg></tuv><tuv xml:lang=\"ko-KR\"><seg>고양이가 잔다.</seg></tuv></tu></body></tmx>");
            dynamic imported = New("TranslationMemoryCollection");
            imported.ImportFromTMX(tmx);
            Assert.Equal(1, (int)imported.MemoryList.Count);
            Assert.Equal("고양이가 잔다.", (string)imported.MemoryList[0].Korean);

            string xml = Path.Combine(Folder, "tm.xml");
            Memory().Save(xml);
            dynamic opened = New("TranslationMemoryCollection");
            opened.Open(xml);
            // The saved units reopen in their original order, so index 2 is still the third
            // Memory() pair.
            Assert.Equal("The dog eats meat.", (string)opened.MemoryList[2].English);
            string broken = Path.Combine(Folder, "broken.xml");
            File.WriteAllText(broken, "<ArrayOfTranslationMemoryUnit>");
            // A truncated file makes Open throw InvalidOperationException or a subtype. The next
            // assert shows that the four units loaded before the failure are still there.
            Assert.ThrowsAny<InvalidOperationException>(() => { opened.Open(broken); });
            Assert.Equal(4, (int)opened.MemoryList.Count);

            string exported = Path.Combine(Folder, "out.tmx");
            // The ampersand and angle brackets test XML escaping on export: once the exported file
            // is loaded, the first seg must give back the raw text.
            opened.MemoryList[0].English = "Fish & chips <now>";
            opened.SaveAsTMXFILE(exported);
            XmlDocument document = new XmlDocument();
            document.Load(exported);
            // One tu element is written per unit, so four units give four. Importing the export
            // again returns the four units in their original order.
            Assert.Equal(4, document.GetElementsByTagName("tu").Count);
            Assert.Equal("Fish & chips <now>", document.GetElementsByTagName("seg")[0].InnerText);
            dynamic again = New("TranslationMemoryCollection");
            again.ImportFromTMX(exported);
            Assert.Equal(4, (int)again.MemoryList.Count);
            Assert.Equal("개가 잔다.", (string)again.MemoryList[3].Korean);
        }

        [Fact]
        public void MemorySearches()
        {
            dynamic tm = Memory();
            var a = ((IEnumerable)tm.SearchMemoryA("cat")).Cast<dynamic>().Select(u => (string)u.English).ToArray();
            // SearchMemoryA returns the two cat sentences in memory order.
            Assert.Equal(new[] { "The cat sleeps.", "The cat eats fish." }, a);
            var c = ((IEnumerable)tm.SearchMemoryC(true, false, "고양이가")).Cast<dynamic>().Select(u => (string)u.English).ToArray();
            // SearchMemoryC finds units by their Korean side and returns the same two sentences.
            Assert.Equal(new[] { "The cat sleeps.", "The cat eats fish." }, c);
            // With the true flag, the lowercase phrase 'c++' matches 'C++', so the regex-special
            // plus signs in the phrase must not break the match.
            Assert.True((bool)tm.TextContainsPhrase("I write C++ code.", "c++", true));
        }

        [Fact]
        public void WordTranslationGuesses()
        {
            dynamic tm = Memory();
            // 고양이가 is the Korean word shared by both cat sentences. SearchForSingleWordMatchA
            // returns it with a trailing space, and the frequency-based result is trimmed before
            // the comparison.
            Assert.Equal("고양이가 ", (string)tm.SearchForSingleWordMatchA("cat", true, "1"));
            Assert.Equal("고양이가", ((string)tm.MatchSingleWordByHighestFrequency("cat", true).Korean).Trim());
            // The negative variant keeps sentences with 'cat' but without 'fish', so only 'The cat
            // sleeps.' remains. Its words, such as 잔다, are candidates, while 생선을 from the fish
            // sentence is not.
            dynamic without = tm.SearchForSingleWordMatchWithNegative(false, "", "cat", "fish", true, "1");
            string[] words = Words(without);
            Assert.DoesNotContain("생선을", words.Select(w => w.Trim()));
            Assert.Contains("잔다", words.Select(w => w.Trim()));
        }

        [Fact]
        public void IndexedLookup()
        {
            dynamic tm = Memory();
            // The index is built before the Cex search runs.
            tm.BuildMemoryDictionary();
            dynamic found = tm.SearchForSingleWordMatchCex(false, "", "cat", true, "1");
            dynamic first = found[0];
            Assert.Equal("고양이가", ((string)first.word).Trim());
            // The top candidate for 'cat' is 고양이가 with count 2, one for each cat sentence.
            Assert.Equal(2, (int)first.count);
        }

        [Fact]
        public void EndingsAreCounted()
        {
            dynamic tm = New("TranslationMemoryCollection");
            dynamic unit = New("TranslationMemoryUnit");
            unit.English = "x";
            unit.Korean = "고양이 고양이가 고양이를 개 개가 개를";
            tm.MemoryList.Add(unit);
            // The expected endings are 가 and 를, each counted twice: 고양이가 and 개가, 고양이를 and 개를. The
            // bare 고양이 and 개 add no ending. The result is sorted, so the test does not depend on
            // the returned order.
            dynamic endings = tm.GetPossiblePospositions(false, true, 2);
            var counted = ((IEnumerable)endings).Cast<dynamic>().Select(e => (string)e.word + ":" + (int)e.count).OrderBy(s => s).ToArray();
            Assert.Equal(new[] { "가:2", "를:2" }, counted);
        }

        [Fact]
        public void Statistics()
        {
            dynamic tm = Memory();
            DataSet set = tm.GetUniqueWordsDataSet(true);
            // With case folded, the English sentences hold eight distinct words: the, cat, sleeps,
            // eats, fish, dog, meat and a.
            Assert.Equal(8, set.Tables[0].Rows.Count);
            Assert.Equal(2, (int)tm.GetWordCount("hello world"));
        }

        [Fact]
        public void SourceDocumentsSaveAndOpen()
        {
            dynamic documents = New("SourceDocumentDataCollection");
            // Built with Activator.CreateInstance from two constructor arguments, the url and the
            // body text.
            dynamic document = Activator.CreateInstance(Find("SourceDocumentData"), "http://example.org/", "Body text");
            documents.m_List.Add(document);
            string xml = Path.Combine(Folder, "docs.xml"), text = Path.Combine(Folder, "docs.txt");
            documents.Save(xml);
            documents.SaveTextOnly(text);
            dynamic opened = New("SourceDocumentDataCollection");
            opened.Open(xml);
            Assert.Equal("http://example.org/", (string)opened.m_List[0].url);
            // The text-only file holds just the body text plus a line break, with no url.
            Assert.Equal("Body text" + Environment.NewLine, File.ReadAllText(text));
        }

        [Fact]
        public void HashVerifies()
        {
            Type hash = Find("SimpleHash");
            // ComputeHash is static and is called with the text, the algorithm name and a null
            // third argument. VerifyHash accepts the value for the same text and rejects it for a
            // different text.
            string value = (string)hash.GetMethod("ComputeHash").Invoke(null, new object[] { "secret", "SHA256", null });
            Assert.True((bool)hash.GetMethod("VerifyHash").Invoke(null, new object[] { "secret", "SHA256", value }));
            Assert.False((bool)hash.GetMethod("VerifyHash").Invoke(null, new object[] { "other", "SHA256", value }));
        }
    }

    public class LanguagePatternsTests : LanguagePatternsJobs
    {
        protected override Type Find(string name)
        {
            // Assembly.GetType returns null for an unknown name, so a mistyped type name fails in
            // the caller rather than here.
            return typeof(LanguagePatterns.TranslationMemoryCollection).Assembly.GetType("LanguagePatterns." + name);
        }
    }
}

namespace Tests
{
    /// <summary>The copies whose GetListSelection window had an exclusive end.</summary>
    public abstract class LanguagePatternsCopyJobs : LanguagePatternsJobs
    {
        [Fact]
        public void ListSelectionReachesTheLastEntry()
        {
            // '이' occurs only in the particle '이/가'. The whole six-entry list comes back, with
            // that one entry flagged.
            dynamic selection = WordPairs().GetListSelection("이");
            var entries = ((System.Collections.IEnumerable)selection).Cast<dynamic>().ToArray();
            Assert.Equal(6, entries.Length);
            Assert.Equal(new[] { "이/가" }, entries.Where(u => (bool)u.Selected).Select(u => (string)u.English).ToArray());
        }
    }

    public class LanguagePatterns2Tests : LanguagePatternsCopyJobs
    {
        protected override Type Find(string name)
        {
            return typeof(LanguagePatterns2.TranslationMemoryCollection).Assembly.GetType("LanguagePatterns2." + name);
        }
    }
}

namespace Tests
{
    public class LanguagePatternsddTests : LanguagePatternsCopyJobs
    {
        protected override Type Find(string name)
        {
            return typeof(LanguagePatternsdd.TranslationMemoryCollection).Assembly.GetType("LanguagePatternsdd." + name);
        }
    }
}
