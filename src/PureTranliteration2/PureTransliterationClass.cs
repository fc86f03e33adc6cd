/*
 * Creates a new Transliterator for each call and returns the result of its
 * TransliterateWithNumbers for the given Korean word unchanged.
 */
namespace PureTranliteration2
{
	public class PureTransliterationClass
	{
		public PureTransliterationClass()
		{
		}
		public TranslitorateResult PureTransliteration(string KoreanWord)
		{
			Transliterator m_transliterator = new Transliterator();
			TranslitorateResult m_output = m_transliterator.TransliterateWithNumbers(KoreanWord);
			return m_output;
		}
	
	}
}
