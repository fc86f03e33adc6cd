/*
 * Splits text into words with a regular expression. GetUniqueWordEntries counts each distinct
 * lowercased word and returns sorted WordEntry items, while CutWords returns every match in order
 * with no counting. GetPattern supplies the two built-in patterns.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Collections.Specialized;

namespace LanguagePatterns
{
    public class WordParser
    {
       public WordParser()
       {
       }
       public string GetPattern(RegExPatterns m_pattern)
       {
            string pattern = "";
            // \w+ matches Unicode word characters, Hangul included, while WordPattern2 allows only
            // ASCII letters, digits and hyphen. Any other value returns "", and an empty pattern
            // matches the empty string at every position.
            if (m_pattern == RegExPatterns.BasicWordPattern)
            {
                pattern = @"\w+";
            }
             if (m_pattern == RegExPatterns.WordPattern2)
            {
                pattern = @"[0-9a-zA-Z-]+";
            }
            return pattern;
       }

       public System.Collections.Generic.List<WordEntry>  GetUniqueWordEntries(string SourceText, string pattern, bool SortByCount)
       {
           
           // The whole text is lowercased first, so "The" and "the" count as one word.
           string line = SourceText.ToLower();
           // StringDictionary holds counts as strings. The separate keys collection keeps the
           // words in first-seen order for building the entries.
           StringDictionary str = new StringDictionary();
           System.Collections.Specialized.StringCollection keys = new System.Collections.Specialized.StringCollection();
           System.Collections.Generic.List<WordEntry> WordList = new System.Collections.Generic.List<WordEntry>();

           foreach (Match mt in Regex.Matches(line, pattern, RegexOptions.Singleline))
           {
               string word = mt.ToString().Trim().ToLower();
               if (str.ContainsKey(word))
               {
                   // The stored count is parsed in base 10, incremented and written back as a
                   // string.
                   Int32 count = Convert.ToInt32(str[word], 10);
                   count++;
                   str[word] = count.ToString();
               }
               else
               {
                   str.Add(word, "1");
                   keys.Add(word);
               }

           }


           // Example: "The cat the" gives "the" with 2 and "cat" with 1. Sorted by count first,
           // that is the(2) then cat(1).
           for (int x = 0; x < keys.Count; x++)
           {

               WordEntry entry = new WordEntry();
               entry.SortByCountFirst = SortByCount;
               entry.word = keys[x].Trim();
               entry.count = Convert.ToInt32(str[keys[x]], 10);
               WordList.Add(entry);
           }

           // The sort uses WordEntry's CompareTo with the SortByCount flag set on each entry.
           WordList.Sort();
           return WordList;
       }
       public System.Collections.Generic.List<WordEntry> CutWords(string SourceText, string pattern)
       {

           string line = SourceText.ToLower();
           System.Collections.Generic.List<WordEntry> WordList = new System.Collections.Generic.List<WordEntry>();

           // Every match is kept in order, duplicates included. count stays 0 and the list is not
           // sorted.
           foreach (Match mt in Regex.Matches(line, pattern, RegexOptions.Singleline))
           {


               WordEntry entry = new WordEntry();
               entry.word = mt.ToString();

               WordList.Add(entry);
           }

           return WordList;
           
       }

    }
}
