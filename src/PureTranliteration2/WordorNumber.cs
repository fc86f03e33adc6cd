namespace PureTranliteration2
{
	//************************************************
	// This breaks up a transliteration into single words or single numbers. Because
	// Korean doesn't have a space symbol numbers and words are ran together and 
	// the transliteration can't tell the difference between them.

	public class WordorNumber
	{
		public string word;
		public bool IsWord;
		public WordorNumber()
		{
			word="";
			IsWord=true;
		}
	}
}
