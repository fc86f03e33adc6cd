/*
 * Holds regex pattern strings: word characters, either plain, with apostrophes, or with
 * apostrophes and hyphens, plus a lazy sentence pattern that captures text up to a period followed
 * by whitespace or end of input.
 */
namespace WordListCreator
{
	public class RegularExpressionPatterns
	{
	    public string WordWithApostrophe;
        public string BasicSentence;
        public string WordWithApostropheAndDash;
        public string Word;
        public RegularExpressionPatterns()
		{
            Word                    = @"\w+";
            WordWithApostrophe      = @"[\w']+";
            WordWithApostropheAndDash=@"[\w'-]+";
            BasicSentence = @"\b(?<sentence>.*?\.(?:\s|$))";
		} // end constructor
	} // end class RegularExpressionPatterns

} // end namespace WordListCreator
