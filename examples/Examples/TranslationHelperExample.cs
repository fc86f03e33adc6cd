/*
 * Turns each line of a text file into an untouched segment whose edited source starts equal to its
 * source. It then runs SetDuplicates over the full list, saves the project and prints each
 * segment's status and source.
 */
using System;
using System.IO;
using TranslationHelper;

namespace Examples
{
    /// <summary>A text file's lines become a .txf project: TranslationHelper lines.txt project.txf</summary>
    static class TranslationHelperExample
    {
        public static void Run(string[] args)
        {
            TranslationControl control = new TranslationControl();
            foreach (string line in File.ReadAllLines(args[0]))
            {
                Segment segment = new Segment();
                segment.Source = line;
                segment.EditedSource = line;
                segment.CurrentStatus = Status.Untouched;
                control.Data.SegmentList.Add(segment);
            }
            // Runs only after every line is in the list and before Save, so the saved file and the
            // printed statuses include whatever it sets.
            control.Data.SetDuplicates();
            control.Save(args[1]);
            foreach (Segment segment in control.Data.SegmentList)
            {
                Console.WriteLine(segment.CurrentStatus + "\t" + segment.Source);
            }
        }
    }
}
