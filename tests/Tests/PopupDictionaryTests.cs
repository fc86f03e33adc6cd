/*
 * Round-trips a two-segment SegmentGroup through Save and Open on a temp file. Each segment's
 * ToString is expected to give the key, a tab and the entry.
 */
using System.IO;
using Xunit;
using PopupDictionary;

namespace Tests
{
    public class PopupDictionaryTests
    {
        [Fact]
        public void SaveThenOpenGivesTheSegmentsBack()
        {
            SegmentGroup group = new SegmentGroup();
            group.Data.SegmentList.Add(new Segment { Key = "cat", Entry = "고양이" });
            group.Data.SegmentList.Add(new Segment { Key = "dog", Entry = "개" });
            string file = Path.GetTempFileName();
            group.Save(file);

            SegmentGroup opened = new SegmentGroup();
            opened.Open(file);
            File.Delete(file);

            Assert.Equal(new[] { "cat\t고양이", "dog\t개" }, opened.Data.SegmentList.ConvertAll(s => s.ToString()).ToArray());
        }
    }
}
