/*
 * Builds a dictionary group from the key and entry arguments that follow the file path, and saves
 * it. It then reopens the file into a fresh group and prints each loaded segment, so the output
 * shows what came back from the file.
 */
using System;
using PopupDictionary;

namespace Examples
{
    /// <summary>Key/entry pairs saved and opened again: PopupDictionary dict.xml cat 고양이 dog 개</summary>
    static class PopupDictionaryExample
    {
        public static void Run(string[] args)
        {
            SegmentGroup group = new SegmentGroup();
            // The i + 1 bound pairs arguments starting at index 1, and a trailing key with no
            // entry is dropped: five arguments give two pairs.
            for (int i = 1; i + 1 < args.Length; i += 2)
            {
                Segment segment = new Segment();
                segment.Key = args[i];
                segment.Entry = args[i + 1];
                group.Data.SegmentList.Add(segment);
            }
            group.Save(args[0]);

            SegmentGroup opened = new SegmentGroup();
            opened.Open(args[0]);
            foreach (Segment segment in opened.Data.SegmentList)
            {
                Console.WriteLine(segment);
            }
        }
    }
}
