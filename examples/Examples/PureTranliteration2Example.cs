/*
 * Romanizes each argument with the PureTranliteration2 library. It prints the word and its final
 * transliteration, then every proof line of the result in order.
 */
using System;
using PureTranliteration2;

namespace Examples
{
    /// <summary>Romanizes the Korean words given: PureTranliteration2 한국 서울</summary>
    static class PureTranliteration2Example
    {
        public static void Run(string[] args)
        {
            foreach (string word in args)
            {
                // A new PureTransliterationClass is made for each word, so no state carries over
                // from one word to the next.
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
