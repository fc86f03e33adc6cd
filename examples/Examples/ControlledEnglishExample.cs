using System;
using ControlledEnglish;

namespace Examples
{
    /// <summary>Pre-fills a project segment file from a memory segment file: ControlledEnglish memory.xml project.xml</summary>
    static class ControlledEnglishExample
    {
        public static void Run(string[] args)
        {
            new DatabaseExtractor().ExtractTranslationsByPieces(args[0], args[1]);
            SegmentGroup project = new SegmentGroup();
            project.Open(args[1]);
            foreach (Segment segment in project.Data.SegmentList)
            {
                Console.WriteLine(segment.SourceEnglish + "\t" + segment.Translation);
            }
        }
    }
}
