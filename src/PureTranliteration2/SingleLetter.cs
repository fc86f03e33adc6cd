/*
 * One letter number from a syllable, flagged as vowel and as initial or final.
 */
namespace PureTranliteration2
{
	public class SingleLetter
	{
		public bool IsVowel;
		public int LetterNumber;
		public bool IsFinal;
		public bool IsInitial;

		public SingleLetter()
		{
			IsVowel=false;
			LetterNumber=0;
			IsFinal=false;
			IsInitial =false;
		}
	}
}
