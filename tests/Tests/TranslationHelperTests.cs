/*
 * Covers TranslationHelper's TranslationData through TranslationControl: duplicate detection and
 * copying, status-based navigation and counts, HTML and table views, near-match search, merging of
 * data files and pre-translation. MakeControl builds Untouched segments whose Source and
 * EditedSource hold the same text. SaveTemp writes a control to a temp file, so a test can reopen
 * it, merge it or search it as a memory.
 */
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using TranslationHelper;

namespace Tests
{
    public class TranslationHelperTests
    {
        /// <summary>
        /// Every segment starts Untouched, so each test sets only the statuses it cares about.
        /// </summary>
        static TranslationControl MakeControl(params string[] sources)
        {
            TranslationControl control = new TranslationControl();
            foreach (string source in sources)
            {
                Segment segment = new Segment();
                segment.Source = source;
                segment.EditedSource = source;
                segment.CurrentStatus = Status.Untouched;
                control.Data.SegmentList.Add(segment);
            }
            return control;
        }

        static string SaveTemp(TranslationControl control)
        {
            string file = Path.GetTempFileName();
            control.Save(file);
            return file;
        }

        [Fact]
        public void SetDuplicatesMarksRepeatsAndTheFileKeepsThem()
        {
            TranslationControl control = MakeControl("a", "b", "a");
            // Only the later 'a' becomes Duplicate, pointing back through m_DuplicateObject to
            // index 0 as its first instance. The first 'a' and 'b' stay Untouched.
            control.Data.SetDuplicates();

            Assert.Equal(Status.Untouched, control.Data.SegmentList[0].CurrentStatus);
            Assert.Equal(Status.Untouched, control.Data.SegmentList[1].CurrentStatus);
            Assert.Equal(Status.Duplicate, control.Data.SegmentList[2].CurrentStatus);
            Assert.Equal(0, control.Data.SegmentList[2].m_DuplicateObject.IndexOfFirstInstance);

            string file = SaveTemp(control);
            TranslationControl opened = new TranslationControl();
            opened.Open(file);
            File.Delete(file);
            Assert.Equal(new[] { "a", "b", "a" }, opened.Data.SegmentList.ConvertAll(s => s.EditedSource).ToArray());
            // The status survives Save and Open.
            Assert.Equal(Status.Duplicate, opened.Data.SegmentList[2].CurrentStatus);
        }

        [Fact]
        public void UpdateDuplicateTranslationsCopiesTheFirstInstance()
        {
            TranslationControl control = MakeControl("a", "b", "a");
            control.Data.SetDuplicates();
            control.Data.SegmentList[0].Translation = "A";
            // The first instance's translation is copied only to its duplicate. 'b' stays an empty
            // string, so a new Segment's Translation starts as "" rather than null.
            control.Data.UpdateDuplicateTranslations();
            Assert.Equal("A", control.Data.SegmentList[2].Translation);
            Assert.Equal("", control.Data.SegmentList[1].Translation);
        }

        [Fact]
        public void NavigationAndCountsSkipOtherStatusesAndReadOnly()
        {
            TranslationControl control = MakeControl("one two", "three", "four five six", "seven");
            control.Data.SegmentList[1].CurrentStatus = Status.Touched;
            control.Data.SegmentList[3].ReadOnly = true;
            TranslationData data = control.Data;

            // Segment 1 is Touched and segment 3 is read-only, so the Untouched segments that
            // count are 0 and 2. From 0 the next is 2, and past 2 there is none, giving -1; the
            // backward search works the same way. Words add up to 2 ('one two') + 3 ('four five
            // six') = 5.
            Assert.Equal(2, data.GetNextSegmentIndex(Status.Untouched, 0));
            Assert.Equal(-1, data.GetNextSegmentIndex(Status.Untouched, 2));
            Assert.Equal(0, data.GetPrevSegmentIndex(Status.Untouched, 2));
            Assert.Equal(-1, data.GetPrevSegmentIndex(Status.Untouched, 0));
            Assert.Equal(2, data.GetCountInfo(Status.Untouched));
            Assert.Equal(5, data.GetWordCount(Status.Untouched, "\\w+"));
            Assert.Equal(1, data.GetWordCount(Status.Touched, "\\w+"));
        }

        [Fact]
        public void HtmlViewsGiveOneRowPerSegment()
        {
            TranslationControl control = MakeControl("a", "b & c", "a");
            control.Data.SetDuplicates();
            string html = control.Data.GetHtml();
            // Each segment gives one '<tr ' row, with two rows in one colour and one row in
            // another. The text is HTML-escaped, so & becomes &amp;.
            Assert.Equal(3, Regex.Matches(html, "<tr ").Count);
            Assert.Equal(2, Regex.Matches(html, "BGCOLOR='#C2E0FF'").Count);
            Assert.Single(Regex.Matches(html, "BGCOLOR='#D9D9F0'").Cast<Match>());
            Assert.Contains("b &amp; c", html);

            DataTable table = control.Data.GetDataTable();
            Assert.Equal(2, table.Columns.Count);
            // An empty second column shows as a single space, not an empty string.
            Assert.Equal(" ", table.Rows[0][1]);
            string tableHtml = control.Data.GetHtmlFromDataTable(table);
            Assert.Equal(3, Regex.Matches(tableHtml, "<tr ").Count);
            // The table's HTML has one row per segment and one td per cell: 3 rows × 2 columns =
            // 6.
            Assert.Equal(6, Regex.Matches(tableHtml, "<td ").Count);
        }

        [Fact]
        public void NearMatchesAreMarkedInRed()
        {
            TranslationControl control = MakeControl("The cat sat on the mat.", "A dog ran.");
            var found = control.Data.SearchForNearMatches("the cat", 5, 1, 3);
            // Only the first segment contains 'the cat', and its matched text is wrapped in a red
            // font tag.
            Assert.Single(found);
            Assert.Contains("<font color='red'>", found[0].htmlSegment);

            TranslationControl memory = MakeControl("The cat sat on the mat today.", "Nothing like it.");
            memory.Data.SegmentList[0].Translation = "Le chat";
            string file = SaveTemp(memory);
            // The saved file serves as a memory. The first segment finds the longer memory
            // sentence and takes its translation 'Le chat', and 'A dog ran.' finds nothing. The
            // row starts with a literal <COLOR> placeholder, and the red marking begins at the
            // first character.
            control.Data.SetSegmentsWithSimpleSearchResults(file);
            File.Delete(file);
            Assert.Equal("Le chat", control.Data.SegmentList[0].m_SimpleSegmentList.Single().Translation);
            Assert.StartsWith("<tr BGCOLOR=<COLOR>><td><font color='red'>T", control.Data.SegmentList[0].m_SimpleSegmentList[0].htmlSegment);
            Assert.Empty(control.Data.SegmentList[1].m_SimpleSegmentList);

            SimpleSegment inner = new SimpleSegment();
            inner.AddMatchIndex(0, 8);
            inner.AddMatchIndex(2, 4);
            // The range 2–4 lies inside 0–8, so CombineMatches folds both into one range ending at
            // 8.
            Assert.Equal(8, inner.CombineMatches().Single().LastIndex);
        }

        [Fact]
        public void MergeKeepsOneCopyOfEqualPairs()
        {
            TranslationControl first = MakeControl("Hello", "Bye");
            first.Data.SegmentList[0].Translation = "Salut";
            TranslationControl second = MakeControl(" hello ", "Other");
            second.Data.SegmentList[0].Translation = "SALUT ";
            string a = SaveTemp(first), b = SaveTemp(second), output = Path.GetTempFileName();
            // 'Hello'/'Salut' and ' hello '/'SALUT ' are equal after trimming and case folding, so
            // only the first is kept. Bye and Other follow in file order.
            new TranslationData().MergeDataFilesForSearch(new[] { a, b }, output);
            TranslationControl merged = new TranslationControl();
            merged.Open(output);
            Assert.Equal(new[] { "Hello", "Bye", "Other" }, merged.Data.SegmentList.Select(s => s.Source).ToArray());
            File.Delete(a); File.Delete(b); File.Delete(output);
        }

        [Fact]
        public void PreTranslateFillsAndMarksSegments()
        {
            TranslationControl control = MakeControl("Open the file!", "open the file", "Close it", "New one");
            control.Data.SegmentList[0].Translation = "Ouvrez le fichier";
            control.Data.SegmentList[0].CurrentStatus = Status.Translated;
            control.Data.SegmentList[3].CurrentStatus = Status.NotSet;
            // 'open the file' takes the translation of 'Open the file!', so internal matching
            // ignores both case and the '!'.
            control.Data.SetInternalMatches();
            Assert.Equal("Ouvrez le fichier", control.Data.SegmentList[1].Translation);

            TranslationControl external = MakeControl("close, it");
            external.Data.SegmentList[0].Translation = "Fermez";
            // 'Close it' is filled from 'close, it', a match that also ignores the comma.
            control.Data.SetExternalMatches(external);
            Assert.Equal("Fermez", control.Data.SegmentList[2].Translation);

            control.Data.MarkNotSetAsUntouched();
            Assert.Equal(Status.Untouched, control.Data.SegmentList[3].CurrentStatus);
            // The NotSet segment becomes Untouched first. The two Untouched segments that gained
            // translations then become Touched, while the Translated segment and the empty 'New
            // one' are unchanged.
            control.Data.MarkUntouchedWithTranslationsAsTouched();
            Assert.Equal(new[] { Status.Translated, Status.Touched, Status.Touched, Status.Untouched },
                control.Data.SegmentList.Select(s => s.CurrentStatus).ToArray());
        }
    }
}
