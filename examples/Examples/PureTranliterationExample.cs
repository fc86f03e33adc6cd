/*
 * Same flow as the PureTranliteration2 example, but it uses the older PureTranliteration
 * namespace. Each word gets its own class instance, and its proofs are printed under it.
 */
using System;
using PureTranliteration;

namespace Examples
{
    /// <summary>Romanizes the Korean words given: PureTranliteration 한국 서울</summary>
    static class PureTranliterationExample
    {
        public static void Run(string[] args)
        {
            foreach (string word in args)
            {
                TranslitorateResult result = new PureTransliterationClass().PureTransliteration(word);
                Console.WriteLine(word + " => " + result.FinalTransliteration);
                foreach (string proof in result.proofs)
                {
                    Console.WriteLine(proof);
                }
            }
        }
    }
}
