/*
 * Holds one counted occurrence of a word pattern: the binary mask in Pattern, the matched text in
 * PatternInstance and how often it was seen. GetKey joins mask and text so collections can find
 * the same occurrence across files. Merge adds another unit's count, and RemoveThisItem decides
 * whether a shorter all-ones unit is already covered by a longer one with the same count. Sorting
 * compares mask length only.
 */
using System;
using System.Collections.Specialized;
using System.Xml.Serialization;
using System.Text.RegularExpressions;

namespace LanguagePatterns2
{
	public class PatternUnit : IComparable
	{
		public string Pattern;

		public string PatternInstance;
		public int FrequencyCount;

		public PatternUnit()
		{
			Pattern="";
			PatternInstance="";
			FrequencyCount=0;
		}


		public PatternUnit Clone()
		{
			PatternUnit newClone = new PatternUnit();

			newClone.FrequencyCount  = this.FrequencyCount;
			newClone.Pattern = this.Pattern;
			newClone.PatternInstance = this.PatternInstance;

			return newClone;
		}


		public string GetKey()
		{
			return Pattern + " : " + PatternInstance;
		}


		public void Merge(PatternUnit m_unit)
		{
			PatternUnit m_newUnit = m_unit.Clone();
			this.FrequencyCount += m_newUnit.FrequencyCount;
		}

		public bool ContainsASolidPattern()
		{
			bool result = true;

			// A mask with no "0", including an empty one, counts as solid.
			if(Pattern.IndexOf("0") > -1)
			{
				result = false;
			}
			return result;
		}

		public bool IsTheSmallerPattern(PatternUnit m_unit)
		{

			bool result = false;
			
			if(Pattern.Length < m_unit.Pattern.Length)
			{
				result = true;

			}


			return result;
		}


		public StringCollection CutWords(string data)
		{
			StringCollection sc = new StringCollection();
     
			string pattern = @"\w+";
			foreach(Match m in Regex.Matches(data, pattern, RegexOptions.Singleline   ))
			{
				sc.Add(m.Value.ToLower().Trim());
			}
			return sc;
		}


		/// <summary>
		/// True only when both units are solid, this one's mask is shorter, the counts are equal
		/// and this text occurs in the other's text from a word start.
		/// </summary>
		public bool RemoveThisItem(PatternUnit m_unit)
		{

			bool result =false;
			if(m_unit.ContainsASolidPattern())
			{
                if (this.IsTheSmallerPattern(m_unit) && this.FrequencyCount == m_unit.FrequencyCount)
				{

                    // Prefixing both with a space makes the match start at a word: "cat " is found
                    // in " the cat sat ", but "at " is not.
                    if ((" " + m_unit.PatternInstance).IndexOf(" " + this.PatternInstance) > -1)
					{
						return true;
					}

				}

			}
			return result;
		}


		int IComparable.CompareTo(object obj)
		{
			PatternUnit m_unit = (PatternUnit)obj;

			int result;
			result = this.Pattern.Length.CompareTo(m_unit.Pattern.Length);
			return result;
		}

	}
}
