/*
 * Describes a glossary term with its English definition and two placement flags; entries sort by
 * the length of the term with hyphens removed.
 */
using System;

namespace PureTranliteration2
{
	public class GlossaryEntry :IComparable
	{
		public string Entry;
		public bool PlaceTranslationAtEndOfTransliteration;
		public string EnglishDefinition;
		public bool AddTransliterationOfEntry;
		public GlossaryEntry()
		{
			Entry="";
			PlaceTranslationAtEndOfTransliteration=true;
			EnglishDefinition="";
			AddTransliterationOfEntry = false;
		}

		public string GetBaseEntry()
		{
			return Entry.Replace("-","");
		}

		#region IComparable Members

		int IComparable.CompareTo(object obj)
		{
			GlossaryEntry m_entry = (GlossaryEntry)obj;
			// For example, "ab-c" has base length 3, so it sorts before "abcd".
			return (Convert.ToDecimal(this.GetBaseEntry().Length).CompareTo(Convert.ToDecimal(m_entry.GetBaseEntry().Length)));
		}

		#endregion
	}
}
