/*
 * Supplies regular expression pattern strings for matching words and sentences.
 */
namespace WordListCreator2.Classes
{
    public class RegularExpressionPatterns
    {
        public string WordWithApostrophe;
        public string BasicSentence;
        public string WordWithApostropheAndDash;
        public string Word;

        public RegularExpressionPatterns()
        {
            Word = @"\w+";
            WordWithApostrophe = @"[\w']+";
            WordWithApostropheAndDash = @"[\w'-]+";
            // Lazily captures, as group sentence, text from a word boundary through the first
            // period followed by whitespace or end of input.
            BasicSentence = @"\b(?<sentence>.*?\.(?:\s|$))"; 
        }

    }
}
