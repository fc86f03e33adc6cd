/*
 * Holds verb entries with XML persistence and turns a verb's dictionary form into a conjugated
 * form. Conjugate tries three sources in order: an exact precomputed form, then an ending-based
 * lookup, and only then stem plus suffix from the rule book for that speech level and tense. The
 * suffix is picked by the stem's vowel type, which KoreanVowels derives through KoreanParser.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;


namespace LanguagePatternsdd
{
    public class KoreanVerbCollection
    {
        public List<KoreanVerb> m_List;

        public KoreanVerbCollection()
        {
            m_List = new List<KoreanVerb>();
        }
        public void Save(string filename)
        {
            XmlSerializer s = new XmlSerializer(typeof(List<KoreanVerb>));

            StringBuilder sb = new StringBuilder();
            StringWriter w = new StringWriter(sb);

            s.Serialize(w, m_List);
            StreamWriter m_WriteFileToDisk = new StreamWriter(filename);
            m_WriteFileToDisk.Write(sb.ToString());
            m_WriteFileToDisk.Close();
            
            w.Close();

        }

        public void Open(string filename)
        {
            m_List = new List<KoreanVerb>();
            XmlSerializer s = new XmlSerializer(typeof(List<KoreanVerb>));
            TextReader r = new StreamReader(filename);
            try
            {
                m_List = (List<KoreanVerb>)s.Deserialize(r);
            }
            finally
            {
                r.Close();
            }
        }

    }

    public class KoreanVerb
    {
        public MatchUnit m_MatchUnit;

        public KoreanVerb()
        {
            m_MatchUnit = new MatchUnit();
        }

        
        /// <summary>
        /// Deep copy; the new verb gets its own MatchUnit.
        /// </summary>
        public KoreanVerb Clone()
        {
            KoreanVerb newOne = new KoreanVerb();
            newOne.m_MatchUnit = this.m_MatchUnit.Clone();            
            return newOne;
        }
        
        
        /// <summary>
        /// Simply takes off the 다.
        /// </summary>
        /// <returns></returns>
        public string GetVerbStem()
        {
            // The stem comes from the Korean text alone: 가다 gives 가, and text without a final 다 is
            // returned as it is, trimmed and lower-cased.
            KoreanParser m_parser = new KoreanParser();
            return m_parser.GetVerbStemFromVerbBaseForm(m_MatchUnit.Korean);           
        }

        public string Conjugate(VerbTense m_tense, SpeechLevel m_level)
        {
            string m_result="";
            // Normalized once for the exact lookup; the ending lookup below normalizes the Korean
            // text again in the same way.
            string VerbBaseForm = this.m_MatchUnit.Korean.ToLower().Trim();

            //check to see if it is has a preconjugation
            PreConjugatedKoreanVerbList m_PreConjugatedVerbList = new PreConjugatedKoreanVerbList();
            PreConjugatedKoreanVerb m_PreConjugatedVerb = m_PreConjugatedVerbList.Lookup(VerbBaseForm, m_level, m_tense);

            // An empty or blank form counts as no match; a real one ends the method and is
            // returned trimmed.
            if (m_PreConjugatedVerb.ConjugatedKoreanVerb.Trim().Length > 0)
            {
                return m_PreConjugatedVerb.ConjugatedKoreanVerb.Trim();
            }        

            //if does not exist search for ending
            m_PreConjugatedVerb=m_PreConjugatedVerbList.LookupEnding( true, 
                this.m_MatchUnit.Korean.ToLower().Trim(), m_level.ToString(), m_tense.ToString() );

            // Same test for the ending lookup; the rule book is built only when both lookups come
            // back empty.
            if (m_PreConjugatedVerb.ConjugatedKoreanVerb.Trim().Length > 0)
            {
                return m_PreConjugatedVerb.ConjugatedKoreanVerb.Trim();
            }        

            //create rule book
            KoreanVerbConjugator m_VerbConjugator = new KoreanVerbConjugator();            
            // The rule book is chosen by the enum names of level and tense, the same strings
            // passed to LookupEnding.
            KoreanVerbConjugation m_KoreanVerbConjugation = m_VerbConjugator.GetKoreanVerbConjugation(m_level.ToString(),m_tense.ToString() );

            string m_verbStem = this.GetVerbStem().ToLower().Trim();

            //check if they are empty rules
            if (m_KoreanVerbConjugation.m_rule.Count > 0)
            {
                //lets check Korean vowels, how many rules then?
                KoreanVowels m_KoreanVowels = new KoreanVowels();

                //default
                VowelType m_vowelType=VowelType.BrightVowel;

                //find the last letter 
                if (m_KoreanVerbConjugation.m_ConnectionRule == ConnectionRule.CheckForVowelinFinalPositionOnly)
                {
                    // Only the stem's final letter counts here: a consonant, or any letter outside
                    // the vowel table, gives Consonant, and a final ㅏ gives BrightVowel.
                    m_vowelType = m_KoreanVowels.DetermineEndingVowelType(m_verbStem);                    
                }
                else if (m_KoreanVerbConjugation.m_ConnectionRule == ConnectionRule.CheckVowelinEntireLastSylable)
                {
                    // Here the last vowel in the stem decides and a final consonant is ignored, so
                    // a last vowel of ㅓ gives DarkVowel; any other connection rule keeps the
                    // BrightVowel default.
                    m_vowelType = m_KoreanVowels.DetermineLastSylablesVowel(m_verbStem);
                }

                // A rule book with rules but none for this vowel type gives an empty suffix.
                VerbConjugationUnit m_taggedSuffix = m_KoreanVerbConjugation.GetSuffix(m_vowelType);
                
				// Stem and suffix stay joined by a literal plus sign, so 먹 with suffix 어요 gives
				// 먹+어요 rather than a merged word.
				m_result = m_verbStem+"+"+m_taggedSuffix.m_Suffix;        
                
                return m_result;
            }

            // Reached only when the rule book has no rules, so the result is then "".
            return m_result;
        }

        /// <summary>
        /// This will show up in the listbox.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return this.m_MatchUnit.ToString();
        }
    }
}
