using System;
using LanguagePatternsdd;

namespace Examples
{
    /// <summary>Conjugates a verb in every speech level of the simple present: LanguagePatternsdd 읽다</summary>
    static class LanguagePatternsddExample
    {
        public static void Run(string[] args)
        {
            KoreanVerb verb = new KoreanVerb();
            verb.m_MatchUnit.Korean = args[0];
            foreach (SpeechLevel level in Enum.GetValues(typeof(SpeechLevel)))
            {
                if (level != SpeechLevel.notApplicable)
                {
                    Console.WriteLine(level + "\t" + verb.Conjugate(VerbTense.Simple_Present, level));
                }
            }
        }
    }
}
