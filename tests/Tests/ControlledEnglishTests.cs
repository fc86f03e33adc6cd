/*
 * Defines dynamic tests that each subclass runs against its own library copy, plus direct tests of
 * the first ControlledEnglish library. Helpers build Segment objects and paragraph XML, create
 * TranslationData or SegmentGroup through New, and save or reopen group files in the per-test temp
 * Folder. Database tests run inside a StandIn using block given SQL rows from LoaderData and
 * LoaderParagraphs, and wrap loaders in FormDriver.AnsweringMessageBoxes so their message boxes
 * close and their texts come back. Assertions pin exact indexes, statuses and strings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using ControlledEnglish;
using DataBaseBuster;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The segment-file jobs that ControlledEnglish and ControlledEnglish2 both offer through their
    /// own TranslationData and SegmentGroup (both hold ControlledEnglish.Segment).
    /// </summary>
    public abstract class SegmentFileJobs : CopyJobs
    {
        /// <summary>
        /// Any field not given stays at "" or status 0, which later asserts rely on, such as the
        /// empty Translation checked after TranslateAll.
        /// </summary>
        public static Segment Seg(string source, string controlled = "", string translation = "", int status = 0, string xmlData = "")
        {
            Segment segment = new Segment();
            segment.SourceEnglish = source;
            segment.ControlledEnglish = controlled;
            segment.Translation = translation;
            segment.Status = status;
            segment.xmlData = xmlData;
            return segment;
        }

        /// <summary>
        /// Content goes in unescaped, so callers pass tag elements and entities such as &amp;amp;
        /// already in XML form.
        /// </summary>
        public static string Paragraph(int pIndex, string content)
        {
            return "<paragraph PIndex=\"" + pIndex + "\"><text>" + content + "</text></paragraph>";
        }

        /// <summary>
        /// The data attribute is Base64 of the UTF-16 bytes, which Atom's dataDecoded turns back
        /// into the same text, as "&lt;b&gt;" in AtomReadsParagraphsAndRestoresTags.
        /// </summary>
        public static string Tag(string id, string data)
        {
            return "<tag id=\"" + id + "\" data=\"" + Convert.ToBase64String(Encoding.Unicode.GetBytes(data)) + "\"/>";
        }

        /// <summary>
        /// Segments are appended in argument order, so list indexes in the asserts match the order
        /// of the arguments.
        /// </summary>
        protected dynamic Data(params Segment[] segments)
        {
            dynamic data = New("TranslationData");
            foreach (Segment segment in segments)
            {
                data.SegmentList.Add(segment);
            }
            return data;
        }

        /// <summary>
        /// The path sits inside Folder, so Dispose removes the file with the folder.
        /// </summary>
        protected string SaveGroup(string name, params Segment[] segments)
        {
            dynamic group = New("SegmentGroup");
            foreach (Segment segment in segments)
            {
                group.Data.SegmentList.Add(segment);
            }
            string file = Path.Combine(Folder, name);
            group.Save(file);
            return file;
        }

        /// <summary>
        /// SegmentList comes back as dynamic and is cast so LINQ can run on it.
        /// </summary>
        protected List<Segment> OpenGroup(string file)
        {
            dynamic group = New("SegmentGroup");
            group.Open(file);
            return (List<Segment>)group.Data.SegmentList;
        }

        protected const string LoaderData = StandIn.Languages;

        /// <summary>
        /// From the asserts: the first argument is the row Id (DataBase_Id 102), the second the
        /// PIndex, the third the language Id (10 English, 11 Korean) and the fourth the paragraph
        /// state (state 2 selects 103 and 201). Row 102 also carries binary data that reads back as
        /// "Hi".
        /// </summary>
        protected static string LoaderParagraphs()
        {
            return StandIn.Paragraph(101, 1, 10, 1, "Open the file. Then save it.")
                + StandIn.Paragraph(102, 2, 10, 1, "Print: now.", "X'48006900'")
                + StandIn.Paragraph(103, 3, 10, 2, "Done already.")
                + StandIn.Paragraph(201, 1, 11, 2, "파일을 여세요.")
                + StandIn.Paragraph(202, 2, 11, 1, "");
        }

        [Fact]
        public void LoadsAProjectFromTheDatabase()
        {
            // Korean is language 11 and English 10, the argument order every loader call below
            // uses.
            using (new StandIn(LoaderData + LoaderParagraphs()))
            {
                dynamic data = New("TranslationData");
                int rows = 0;
                // The lambda captures the return value while the message boxes are closed and
                // their texts collected; the last box reads "1".
                var boxes = FormDriver.AnsweringMessageBoxes(() => rows = data.FillLanguageSegmentsFromDatabase("11", "10"));
                Assert.Equal(2, rows);
                Assert.Equal("1", boxes.Last());
                Assert.Contains("Print: now.", boxes);
                List<Segment> segments = data.SegmentList;
                // Of the three English paragraphs only row 102 becomes a segment, keeping its
                // PIndex 2 and Id 102 and taking Status -2.
                Assert.Equal(new[] { "Print: now." }, segments.Select(s => s.SourceEnglish).ToArray());
                Assert.Equal(2, segments[0].DataBase_PIndex);
                Assert.Equal(102, segments[0].DataBase_Id);
                Assert.Equal(-2, segments[0].Status);

                dynamic sentences = New("TranslationData");
                // The single-sentence loader splits "Print: now." after the colon, and
                // PIndex_SubCount numbers the pieces 0 and 1 within that paragraph.
                FormDriver.AnsweringMessageBoxes(() => sentences.FillLanguageSegmentsFromDatabaseSingleSentences("11", "10"));
                List<Segment> pieces = sentences.SegmentList;
                Assert.Equal(new[] { "Print:", "now." }, pieces.Select(s => s.SourceEnglish).ToArray());
                Assert.Equal(new[] { 0, 1 }, pieces.Select(s => s.PIndex_SubCount).ToArray());
            }
        }

        [Fact]
        public void ReadsBinaryTextAndRows()
        {
            using (new StandIn(LoaderData + LoaderParagraphs()))
            {
                dynamic data = New("TranslationData");
                // Row 101 has no binary data and gives an empty string rather than failing.
                Assert.Equal("Hi", (string)data.ConvertBinaryUnicodeDataToString("102"));
                Assert.Equal("", (string)data.ConvertBinaryUnicodeDataToString("101"));
                // ORDER BY Id puts language 10, with LangCountry 1033, in the first of the three
                // rows.
                System.Data.DataSet set = data.GetDataSet("SELECT Id, LangCountry FROM [dbo].[Languages] ORDER BY Id");
                Assert.Equal(new object[] { 10, 1033 }, set.Tables[0].Rows[0].ItemArray);
                Assert.Equal(3, set.Tables[0].Rows.Count);
            }
        }

        [Fact]
        public void DuplicatesTakeTheMastersTranslation()
        {
            dynamic data = Data(Seg("Open the file."), Seg("Close it."));
            // The probe matches index 0 even though its case and surrounding spaces differ, and
            // segment 0 is marked as the first match.
            Segment probe = data.CheckSourceForMatches(" open the FILE. ");
            Assert.Equal(0, probe.FirstMatchIndex);
            Assert.True(data.SegmentList[0].FirstMatchSource);
            probe.ExactMatchSource = true;
            data.SegmentList.Add(probe);

            // Assign leaves the appended exact-match probe at status 0 while both ordinary
            // segments go to 1.
            data.Assign();
            Assert.Equal(new[] { 1, 1, 0 }, ((List<Segment>)data.SegmentList).Select(s => s.Status).ToArray());

            data.SegmentList[0].Translation = "파일을 여세요.";
            data.SegmentList[0].ControlledEnglish = "Open the file.";
            // TranslateAll copies the master's translation to the duplicate at index 2 and sets it
            // to 3; "Close it." has no match, so it keeps FirstMatchIndex -1 and an empty
            // translation.
            data.TranslateAll();
            Assert.Equal("파일을 여세요.", (string)data.SegmentList[2].Translation);
            Assert.Equal(3, (int)data.SegmentList[2].Status);
            Assert.Equal(-1, (int)data.SegmentList[1].FirstMatchIndex);
            Assert.Equal("", (string)data.SegmentList[1].Translation);

            string tagged = Paragraph(1, "Click " + Tag("1", "<b>") + " here");
            // Segments a and c differ only in PIndex, 1 against 5, so the single match counted
            // shows PIndex does not block an XML match; b has different content and stays at -1.
            dynamic xml = Data(Seg("a", xmlData: tagged), Seg("b", xmlData: Paragraph(2, "Other")), Seg("c", xmlData: tagged.Replace("PIndex=\"1\"", "PIndex=\"5\"")));
            Assert.Equal(1, (int)xml.SetXmlDataMatches());
            Assert.Equal(0, (int)xml.SegmentList[2].IndexOfFirstXmlDataMatch);
            Assert.Equal(-1, (int)xml.SegmentList[1].IndexOfFirstXmlDataMatch);
        }

        [Fact]
        public void FuzzyLookupRanksTheCloserSegmentFirst()
        {
            dynamic data = Data(Seg("a dog ran away", "A dog ran away.", "개가 도망쳤다."),
                                Seg("the cat sat on the mat", "The cat sat on the mat.", "고양이가 앉았다."),
                                Seg("the cat sat on a mat", "The cat sat on a mat."));
            // Called with 0m, this returns the other two segments, "the mat" before "a dog", with
            // a higher Tag score for the closer one.
            List<Segment> controlled = data.AutomaticallyLookUpPreviousControlledEnglish(0m, 2);
            Assert.Equal(new[] { "the cat sat on the mat", "a dog ran away" }, controlled.Select(s => s.SourceEnglish).ToArray());
            Assert.True(controlled[0].Tag > controlled[1].Tag);

            // Raising the first argument to 50m drops the dog segment even though it also has a
            // translation, leaving only the cat's.
            List<Segment> translations = data.AutomaticallyLookUpPreviousTranslations(50m, 2);
            Assert.Equal(new[] { "고양이가 앉았다." }, translations.Select(s => s.Translation).ToArray());
        }

        [Fact]
        public void CompareAndUpdateFiles()
        {
            Segment same = Seg("Open the file.", status: 1);
            Segment changed = Seg("Close it.", status: 1);
            Segment extra = Seg("Save it.", status: 1);
            Segment dropped = Seg("Old text.", status: -2);
            // The controlled file holds four segments; the translated file shares IDs with two of
            // them, one of which has a changed source.
            string controlledFile = SaveGroup("controlled.xml", same, changed, extra, dropped);

            Segment translatedSame = Seg("Open the file.", translation: "파일을 여세요.", status: 3);
            translatedSame.ID = same.ID;
            Segment translatedChanged = Seg("Close it now.", status: 0);
            translatedChanged.ID = changed.ID;
            string translatedFile = SaveGroup("translated.xml", translatedSame, translatedChanged);

            // The differences show extra as missing from the translated file, same as a status
            // mismatch (1 against 3) and changed under its controlled source text.
            var differences = ((System.Collections.IEnumerable)New("TranslationData").CheckDifferences(controlledFile, translatedFile)).Cast<string>().ToArray();
            Assert.Contains("Controlled Not found : " + extra.ID, differences);
            Assert.Contains("Status MissMatch : " + same.ID + " & Trans : " + same.ID, differences);
            Assert.Contains(differences, d => d.StartsWith("Source English Controlled : Close it."));
            Assert.DoesNotContain(differences, d => d.StartsWith("Trans : "));

            // UpdateFile returns 1 here. After it, controlled takes same's translation and status
            // 3, translated's changed segment takes status 1, and extra is appended, while the
            // status -2 segment is not carried over.
            Assert.Equal(1, (int)New("TranslationData").UpdateFile(controlledFile, translatedFile));
            List<Segment> controlled = OpenGroup(controlledFile);
            List<Segment> translated = OpenGroup(translatedFile);
            Assert.Equal("파일을 여세요.", controlled[0].Translation);
            Assert.Equal(3, controlled[0].Status);
            Assert.Equal(1, translated[1].Status);
            Assert.Equal(new[] { same.ID, changed.ID, extra.ID }, translated.Select(s => s.ID).ToArray());
        }

        [Fact]
        public void NavigationByStatusDuplicatesAndTags()
        {
            Segment repeat = Seg("b", status: 1);
            repeat.ExactMatchSource = true;
            dynamic data = Data(Seg("a", status: 1), Seg("b", status: 2), repeat, Seg("d", status: 1), Seg("e", status: 0));
            data.CurrentIndex = 0;
            // Starting at 0 with argument 1, navigation skips index 1 (status 2) and stops at the
            // duplicate at 2; going back from 0 stays at 0.
            data.GoToNextSegment(1);
            Assert.Equal(2, (int)data.CurrentIndex);
            data.GoToPreviousSegment(1);
            Assert.Equal(0, (int)data.CurrentIndex);
            data.GoToPreviousSegment(1);
            Assert.Equal(0, (int)data.CurrentIndex);

            data.ControlledIndex = 0;
            // The NoDuplicate variants move ControlledIndex and skip the ExactMatchSource segment,
            // so they go from 0 to 3.
            data.GoToNextSegmentNoDuplicate(1);
            Assert.Equal(3, (int)data.ControlledIndex);
            data.GoToPreviousSegmentNoDuplicate(1);
            Assert.Equal(0, (int)data.ControlledIndex);

            data.CurrentIndex = 3;
            data.GoToNextSegmentAll();
            Assert.Equal(4, (int)data.CurrentIndex);
            data.GoToPreviousSegmentAll();
            Assert.Equal(3, (int)data.CurrentIndex);
            data.GoToFirstSegmentAll();
            Assert.Equal(0, (int)data.CurrentIndex);
            // GoToLastSegmentAll lands on 3, while GoToNextSegmentAll from 3 reached index 4, the
            // status 0 segment.
            data.GoToLastSegmentAll();
            Assert.Equal(3, (int)data.CurrentIndex);

            string tagged = Paragraph(7, "Press " + Tag("1", "<b>") + "OK");
            dynamic xml = Data(Seg("x", xmlData: Paragraph(6, "Plain")), Seg("y", xmlData: tagged), Seg("z", xmlData: Paragraph(7, "More")), Seg("w", xmlData: tagged));
            Assert.Equal(new[] { "x" }, ((List<Segment>)xml.GetAllMatchingPIndexes(6)).Select(s => s.SourceEnglish).ToArray()); // before any tag
            // Segment w repeats y's tagged content, which gives one XML match; TagIndex moves to 1
            // and stays there on a second call.
            xml.SetXmlDataMatches();
            Assert.Equal(1, (int)xml.GetXMLCount());
            xml.GoToNextSegmentXML();
            Assert.Equal(1, (int)xml.TagIndex);
            xml.GoToNextSegmentXML();
            Assert.Equal(1, (int)xml.TagIndex);

            List<Segment> paragraph = xml.GetAllMatchingPIndexes(7);
            // Every segment with PIndex 7 comes back in list order, tagged or not, and an unused
            // PIndex gives an empty list.
            Assert.Equal(new[] { "y", "z", "w" }, paragraph.Select(s => s.SourceEnglish).ToArray());
            Assert.Empty((List<Segment>)xml.GetAllMatchingPIndexes(42));
        }

        [Fact]
        public void SearchCountsAndCutting()
        {
            dynamic data = Data(Seg("Open the file now.", "Open the file.", "파일을 여세요.", 1),
                                Seg("open the file now. ", status: 1),
                                Seg("Close it.", "Close it.", "", 2));
            // The search ignores case. The one block returned starts with "1", then the controlled
            // English and the translation, separated by blank lines and closed by a star line.
            string found = data.LookupSearchTextA("FILE");
            Assert.Equal("1\r\nOpen the file.\r\n\r\n파일을 여세요.\r\n\r\n* * * * * * * * * * * *\r\n\r\n", found);
            // "close" occurs in the third segment, but its translation is empty and nothing is
            // returned.
            Assert.Equal("", (string)data.LookupSearchTextA("close"));

            // 8 equals four words each for the two status-1 segments; 6 equals the words of the
            // first and third segments together.
            Assert.Equal(8, (int)data.GetWordCount(1));
            Assert.Equal(6, (int)data.GetTotalWordCount());

            var pieces = ((System.Collections.IEnumerable)data.CutTextForReal("Open file. Then save: now")).Cast<string>().ToArray();
            // Cuts fall after "." and ":" and keep the mark, and the unterminated tail "now" is
            // still returned.
            Assert.Equal(new[] { "Open file.", "Then save:", "now" }, pieces);
            var sentences = ((System.Collections.IEnumerable)data.GetSentences("One. Two. three")).Cast<string>().ToArray();
            // Unlike CutTextForReal, GetSentences drops the trailing "three", which has no full
            // stop.
            Assert.Equal(new[] { "One.", "Two." }, sentences);
        }
    }

    public class ControlledEnglishTests : SegmentFileJobs
    {
        /// <summary>
        /// Fixes the inherited jobs to the ControlledEnglish namespace; the tests below also use
        /// that library's types directly.
        /// </summary>
        protected override Type Find(string name)
        {
            return typeof(ControlledEnglish.TranslationData).Assembly.GetType("ControlledEnglish." + name);
        }

        [Fact]
        public void BuildsAMemoryFileFromTheDatabase()
        {
            // A third language row (German) for the same document still gives one match.
            using (new StandIn(LoaderData + "INSERT INTO dbo.Languages VALUES (13, 3, 7, 0, 1031);\n" + LoaderParagraphs()))
            {
                // Only the pair of English 10 and Korean 11 is returned.
                List<DataBaseLanguageRecordMatch> matches = new DatabaseExtractor().GetLanguageIdMatches();
                Assert.Single(matches);
                Assert.Equal(10, matches[0].EnglishRecord.Id);
                Assert.Equal(11, matches[0].KoreanRecord.Id);

                string file = Path.Combine(Folder, "memory.xml");
                new DatabaseExtractor().ExtractDataBaseTranslations(file);
                List<Segment> pairs = OpenGroup(file);
                // Only paragraphs 101 and 201, which share PIndex 1, give a pair; 102's partner
                // 202 has empty text, and 103 has no Korean row.
                Assert.Equal(new[] { "Open the file. Then save it.|파일을 여세요." }, pairs.Select(s => s.SourceEnglish + "|" + s.Translation).ToArray());
            }
        }

        [Fact]
        public void LoadsEveryParagraphWithItsTranslation()
        {
            using (new StandIn(LoaderData + LoaderParagraphs()))
            {
                ControlledEnglish.TranslationData data = new ControlledEnglish.TranslationData();
                FormDriver.AnsweringMessageBoxes(() => data.FillLanguageSegmentsFromDatabaseGetAll("11", "10"));
                // GetAll keeps all three English paragraphs, taking a translation only where a
                // Korean row with text shares the PIndex.
                Assert.Equal(new[] { "Open the file. Then save it.|파일을 여세요.", "Print: now.|", "Done already.|" },
                    data.SegmentList.Select(s => s.SourceEnglish + "|" + s.Translation).ToArray());
                // The state values come from each side: 2 from Korean row 201 and 1 from English
                // row 101.
                Assert.Equal(2, data.SegmentList[0].KorId_ParagraphState);
                Assert.Equal(1, data.SegmentList[0].EngId_ParagraphState);
            }
        }

        [Fact]
        public void DirectAccessReadsAndUpdates()
        {
            using (new StandIn(LoaderData + LoaderParagraphs()))
            {
                DataBaseCommunicator communicator = new DataBaseCommunicator();
                // Takes one parameter name and value; state 2 selects rows 103 and 201.
                System.Data.DataSet set = communicator.GetDataSet("SELECT Id FROM [dbo].[Paragraphs] WHERE Id_ParagraphState=@State ORDER BY Id", "@State", 2);
                Assert.Equal(new[] { 103, 201 }, set.Tables[0].Rows.Cast<System.Data.DataRow>().Select(r => (int)r[0]).ToArray());
                communicator.Execute("UPDATE [dbo].[Paragraphs] SET Id_ParagraphState=3 WHERE Id=101");
                // The Id parameter is the string "101", and it still finds the int row updated by
                // Execute.
                Assert.Equal(3, (int)communicator.GetDataSet("SELECT Id_ParagraphState FROM [dbo].[Paragraphs] WHERE Id=@Id", "@Id", "101").Tables[0].Rows[0][0]);
            }
            // Without the setting no account or password is taken from the code.
            Assert.DoesNotContain("Pwd=", new DataBaseConnectionInformation().ConnStr);
        }

        [Fact]
        public void PreFillByPieces()
        {
            string memory = SaveGroup("memory.xml", Seg("Open file.", translation: "파일 열기."), Seg("Then save:", translation: "저장:"));
            string project = SaveGroup("project.xml", Seg("Open file. Then save: now"), Seg("Nothing known here"));
            // The project's text is cut into pieces, each piece found in the memory file is
            // replaced, and unknown "now" stays as written, with the pieces joined by spaces and
            // Status 2.
            new DatabaseExtractor().ExtractTranslationsByPieces(memory, project);
            List<Segment> filled = OpenGroup(project);
            Assert.Equal("파일 열기. 저장: now", filled[0].Translation);
            Assert.Equal(2, filled[0].Status);
            // A segment with no known piece keeps its empty translation and status 0.
            Assert.Equal("", filled[1].Translation);
            Assert.Equal(0, filled[1].Status);
            Assert.Equal(new[] { "Open file.", "Then save:", "now" }, new DatabaseExtractor().CutText("Open file. Then save: now").Cast<string>().ToArray());
        }

        [Fact]
        public void MergeAndCombineFiles()
        {
            Segment first = Seg("One.", status: 1);
            Segment second = Seg("Two.", status: 3);
            string a = SaveGroup("a.xml", first, second);
            Segment firstDone = Seg("One.", translation: "하나.", status: 3);
            firstDone.ID = first.ID;
            Segment secondBack = Seg("Two.", status: 1);
            secondBack.ID = second.ID;
            string b = SaveGroup("b.xml", firstDone, secondBack, Seg("Three.", status: 3));

            string merged = Path.Combine(Folder, "merged.xml");
            new SegmentGroup().MergeTranslationGroups(new[] { a, b }, merged);
            // Merging appends every segment from both files, two plus three, without joining
            // shared IDs.
            Assert.Equal(5, OpenGroup(merged).Count);

            string combined = Path.Combine(Folder, "combined.xml");
            new SegmentGroup().CombineTwoPartiallyTranslatedFiles(new[] { a, b }, combined);
            SegmentGroup group = new SegmentGroup();
            group.Open(combined);
            // Combining gives one segment for each ID of a; One. takes b's translation, and
            // Three., found only in b, is not added.
            Assert.Equal(new[] { "하나.", "" }, group.Data.SegmentList.Select(s => s.Translation).ToArray());
            Assert.Equal(2, group.GetCompletedSegmentCount());
        }

        [Fact]
        public void SearchSmallestFirstFindsBothSides()
        {
            dynamic data = Data(Seg("x", "Open the file now, please.", "파일을 여세요.", 1), Seg("y", "Open the file.", "열기", 1), Seg("z", "Open the file.", ""));
            List<TranslationHelper.SimpleSegment> found = data.LookupSearchTextSmallestFirst("the file");
            // The search runs on the controlled English held in Source, shortest first, and leaves
            // out z, whose translation is empty.
            Assert.Equal(new[] { "Open the file.", "Open the file now, please." }, found.Select(s => s.Source).ToArray());
            // The Korean query matches on the translation side and finds one segment.
            Assert.Single((List<TranslationHelper.SimpleSegment>)data.LookupSearchTextSmallestFirst("열기"));
        }

        [Fact]
        public void AtomReadsParagraphsAndRestoresTags()
        {
            string content = "Click " + Tag("1", "<b>") + "here" + Tag("2", "</b>") + " now";
            Atom atom = new Atom();
            atom.Load(Paragraph(3, content));
            Assert.Equal("Click here now", atom.Text);
            Assert.Equal(3, atom.PIndex);
            // Positions count characters of the plain text: "Click " is 6 characters, and 4 more
            // for "here" gives 10.
            Assert.Equal(new[] { 6, 10 }, atom.TagElementList.Select(t => t.Position).ToArray());
            Assert.Equal("1", atom.TagElementList[0].ID);
            Assert.Equal("<b>", atom.TagElementList[0].dataDecoded);
            // The tags are put back at their positions, rebuilding the exact original content.
            Assert.Equal(content, atom.GetTaggedText().ToString());
            atom.Load(Paragraph(4, "Save &amp; close " + Tag("1", "<b>") + "if A &lt; B."));
            Assert.Equal("Save & close if A < B.", atom.Text);
            // Entities are decoded before counting, so "Save & close " puts the tag at 13.
            Assert.Equal(13, atom.TagElementList[0].Position);

            Atom empty = new Atom();
            empty.Load("");
            // Empty input leaves PIndex at -1 and Text empty.
            Assert.Equal(-1, empty.PIndex);
            Assert.Equal("", empty.Text);
            Assert.Equal("Click here now", new ControlledEnglish.TranslationData().ParseSourceTextFromXmlData(Paragraph(3, content)));
        }

        [Fact]
        public void BinDataSegmentsAndTranslationHack()
        {
            byte[] F = { 0xff, 0xfe, 0xff };
            // Layout by index: 0x10 at 0, separator 1-3, 0x20 0x21 at 4-5, separator 6-8, 0x30 at
            // 9, separator 10-12, 0x40 at 13, separator 14-16.
            byte[] translation = new byte[] { 0x10 }.Concat(F).Concat(new byte[] { 0x20, 0x21 }).Concat(F).Concat(new byte[] { 0x30 }).Concat(F).Concat(new byte[] { 0x40 }).Concat(F).ToArray();
            Atom atom = new Atom();
            // The search begins at 11, after the start of the separator at 10, so the next one
            // found starts at 14.
            Assert.Equal(14, atom.GetIndexOfFirstByteSequence(translation, F, 11));
            // Pieces count from zero: piece two is 0x30, piece three 0x40, and the four
            // separator-ended pieces give the count of 4.
            Assert.Equal(new byte[] { 0x30 }, atom.GetSegmentTwo(translation));
            Assert.Equal(new byte[] { 0x40 }, atom.GetSegmentThree(translation));
            Assert.Equal(4, atom.GetNumberOfSegments(translation));

            byte[] english = new byte[] { 0x11, 0x12 }.Concat(F).Concat(new byte[] { 0x50 }).Concat(F).ToArray();
            byte[] hack = atom.CreateHackTranslationBinData("Hi", english, translation);
            // English's first piece stays; its second piece gives way to a count byte 2 and the
            // UTF-16 bytes of "Hi", then translation pieces two and three follow, each closed by
            // the separator.
            byte[] expected = new byte[] { 0x11, 0x12 }.Concat(F).Concat(new byte[] { 2, 0x48, 0, 0x69, 0 }).Concat(F)
                .Concat(new byte[] { 0x30 }).Concat(F).Concat(new byte[] { 0x40 }).Concat(F).ToArray();
            Assert.Equal(expected, hack);
        }
    }
}
