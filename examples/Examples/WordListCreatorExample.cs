/*
 * Counts the words of a text file using the Word pattern from RegularExpressionPatterns, and
 * prints each line of the basic text results.
 */
using System;
using WordListCreator;

namespace Examples
{
    /// <summary>Word frequency list of a text file: WordListCreator notes.txt</summary>
    static class WordListCreatorExample
    {
        public static void Run(string[] args)
        {
            WordCounter counter = new WordCounter();
            // Set before SortFromFile so the results carry frequency numbers.
            counter.ShowFrequencyNumbers = true;
            counter.SortFromFile(args[0], new RegularExpressionPatterns().Word);
            foreach (string line in counter.GetBasicTextResults())
            {
                Console.WriteLine(line);
            }
        }
    }
}
