/*
 * Runs the shared SegmentFileJobs tests against ControlledEnglish2 by resolving its type names
 * through Find, and adds a save-and-open round trip of one segment through a SegmentGroup file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ControlledEnglish;
using Xunit;

namespace Tests
{
    /// <summary>
    /// ControlledEnglish2's own TranslationData and SegmentGroup run the shared segment-file and
    /// database jobs (SegmentFileJobs), plus its segment file round trip.
    /// </summary>
    public class ControlledEnglish2Tests : SegmentFileJobs
    {
        /// <summary>
        /// Prefixes the name with the ControlledEnglish2 namespace and searches the assembly
        /// holding TranslationData; an unknown name yields null, which makes New fail.
        /// </summary>
        protected override Type Find(string name)
        {
            return typeof(ControlledEnglish2.TranslationData).Assembly.GetType("ControlledEnglish2." + name);
        }

        [Fact]
        public void SegmentFileSavesAndOpens()
        {
            Segment segment = Seg("Open the file.", "Open the file.", "파일을 여세요.", 3, Paragraph(4, "Open the file."));
            // 12345678901 is beyond the int range, so the assert after reopening checks that the
            // file keeps the full 64-bit value.
            segment.DataBase_Id = 12345678901;
            string file = SaveGroup("group.xml", segment);
            List<Segment> opened = OpenGroup(file);
            Assert.Single(opened);
            Assert.Equal(segment.ID, opened[0].ID);
            Assert.Equal("파일을 여세요.", opened[0].Translation);
            Assert.Equal(3, opened[0].Status);
            Assert.Equal(12345678901, opened[0].DataBase_Id);
            Assert.Equal(segment.xmlData, opened[0].xmlData);
        }
    }
}
