using System.IO;
using Xunit;
using TranslationHelper;

namespace Tests
{
    public class TranslationHelperTests
    {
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

        [Fact]
        public void SetDuplicatesMarksRepeatsAndTheFileKeepsThem()
        {
            TranslationControl control = MakeControl("a", "b", "a");
            control.Data.SetDuplicates();

            Assert.Equal(Status.Untouched, control.Data.SegmentList[0].CurrentStatus);
            Assert.Equal(Status.Untouched, control.Data.SegmentList[1].CurrentStatus);
            Assert.Equal(Status.Duplicate, control.Data.SegmentList[2].CurrentStatus);
            Assert.Equal(0, control.Data.SegmentList[2].m_DuplicateObject.IndexOfFirstInstance);

            string file = Path.GetTempFileName();
            control.Save(file);
            TranslationControl opened = new TranslationControl();
            opened.Open(file);
            File.Delete(file);
            Assert.Equal(new[] { "a", "b", "a" }, opened.Data.SegmentList.ConvertAll(s => s.EditedSource).ToArray());
            Assert.Equal(Status.Duplicate, opened.Data.SegmentList[2].CurrentStatus);
        }
    }
}
