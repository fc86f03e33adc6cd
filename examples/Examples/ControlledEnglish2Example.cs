/*
 * Opens a ControlledEnglish2 segment group file, runs TranslateAll on its data and saves it back
 * over the same path. It then prints each segment's source and translation, separated by a tab.
 */
using System;
using ControlledEnglish;
using ControlledEnglish2;

namespace Examples
{
    /// <summary>Copies each master's translation to its repeats: ControlledEnglish2 project.xml</summary>
    static class ControlledEnglish2Example
    {
        public static void Run(string[] args)
        {
            ControlledEnglish2.SegmentGroup group = new ControlledEnglish2.SegmentGroup();
            group.Open(args[0]);
            group.Data.TranslateAll();
            group.Save(args[0]);
            foreach (Segment segment in group.Data.SegmentList)
            {
                Console.WriteLine(segment.SourceEnglish + "\t" + segment.Translation);
            }
        }
    }
}
