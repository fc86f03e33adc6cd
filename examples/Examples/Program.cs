/*
 * Picks one library example by the first argument, matched exactly and case-sensitively, and hands
 * it the remaining arguments. It returns 0 once the example runs, and prints a usage line and
 * returns 1 when there is no argument or the name is unknown.
 */
using System;
using System.Linq;

namespace Examples
{
    /// <summary>
    /// One short example per library: the first argument names the library folder, the rest go to
    /// that library's example.
    /// </summary>
    static class Program
    {
        static int Main(string[] args)
        {
            // Skip(1) yields an empty array when args is empty, so rest can be built before the
            // name is checked.
            string[] rest = args.Skip(1).ToArray();
            // With no arguments the empty string matches no case and falls through to the usage
            // message. An example that throws never reaches its return 0.
            switch (args.Length > 0 ? args[0] : "")
            {
                case "WordListCreator": WordListCreatorExample.Run(rest); return 0;
                case "TranslationHelper": TranslationHelperExample.Run(rest); return 0;
                case "PopupDictionary": PopupDictionaryExample.Run(rest); return 0;
                case "PureTranliteration2": PureTranliteration2Example.Run(rest); return 0;
                case "PureTranliteration": PureTranliterationExample.Run(rest); return 0;
                case "LanguagePatterns": LanguagePatternsExample.Run(rest); return 0;
                case "LanguagePatterns2": LanguagePatterns2Example.Run(rest); return 0;
                case "LanguagePatternsdd": LanguagePatternsddExample.Run(rest); return 0;
                case "ParallelTextCompare": ParallelTextCompareExample.Run(rest); return 0;
                case "ControlledEnglish": ControlledEnglishExample.Run(rest); return 0;
                case "ControlledEnglish2": ControlledEnglish2Example.Run(rest); return 0;
                default:
                    Console.WriteLine("usage: Examples.exe <library folder> <arguments>");
                    return 1;
            }
        }
    }
}
