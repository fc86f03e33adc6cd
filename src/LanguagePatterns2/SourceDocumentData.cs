/*
 * Pairs a document's URL with its body text; the parameterless constructor sets both to empty
 * strings.
 */
namespace LanguagePatterns2
{
	public class SourceDocumentData
	{
		public string url;
		public string bodyText;

		public SourceDocumentData()
		{
			url="";
			bodyText="";
		}

		public SourceDocumentData(string CurrentURL, string CurrentBodyText)
		{
			url = CurrentURL;
			bodyText = CurrentBodyText;
		}
	}
}
