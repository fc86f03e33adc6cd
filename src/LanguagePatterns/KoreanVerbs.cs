/*
 * Stores verbs in a list that is saved and loaded as XML like the other collections.
 * KoreanVerb.Conjugate tries three sources in order: an exact pre-conjugated entry for the verb,
 * level and tense; then a lookup by ending; and finally a rule from KoreanVerbConjugator, whose
 * suffix is appended to the stem chosen by vowel type. KoreanParser gives the stem and
 * KoreanVowels the vowel type.
 */
using System;
using System.Collections.Generic;
using System.Text;

using System.Xml.Serialization;

namespace LanguagePatterns
{
    public class KoreanVerbCollection
    {

        public System.Collections.Generic.List<KoreanVerb> m_List;

        public KoreanVerbCollection()
        {
             m_List=new List<KoreanVerb> ();
        }
        public void Save(string filename)
        {
            XmlSerializer SerializerObj = new XmlSerializer(typeof(System.Collections.Generic.List<KoreanVerb>));
         
            StringBuilder sb1 = new StringBuilder();
            System.IO.StringWriter writer1 = new System.IO.StringWriter(sb1);

            // The list is serialized into memory first, so the file is opened for writing only
            // after serialization works.
            SerializerObj.Serialize(writer1, this.m_List);


           System.IO.StreamWriter sr = new System.IO.StreamWriter(filename);
           sr.Write(sb1.ToString());
           sr.Close();

           writer1.Close();
 
        }
        public void Open(string filename)
        {
            // m_List is cleared up front, so a failing read leaves no verbs loaded.
            m_List = new List<KoreanVerb>();
            XmlSerializer SerializerObj = new XmlSerializer(typeof(System.Collections.Generic.List<KoreanVerb>));

            System.IO.StreamReader reader = new System.IO.StreamReader(filename);


            try
            {
                m_List = (System.Collections.Generic.List<KoreanVerb>)SerializerObj.Deserialize(reader);
            }
            finally
            {
                reader.Close();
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
        public KoreanVerb Clone()
        {
           KoreanVerb unit = new KoreanVerb();
           unit.m_MatchUnit = this.m_MatchUnit.Clone();
      
           return unit;
        }

        public string GetVerbStem()
        {
              KoreanParser parser=new KoreanParser();

              // The stem is the Korean text with a trailing 다 removed. Text not ending in 다 is
              // returned whole.
              return parser.GetVerbStemFromVerbBaseForm(this.m_MatchUnit.Korean);
        }

        public string Conjugate(VerbTense m_tense,SpeechLevel m_level) 
        {
            // Trimmed, lowercased Korean text is the lookup key for the pre-conjugated table.
            string root_word = this.m_MatchUnit.Korean.ToLower().Trim();
            string ConjugatedVerb = "";

            PreConjugatedKoreanVerbList pcl = new PreConjugatedKoreanVerbList();
            PreConjugatedKoreanVerb pc = pcl.Lookup(root_word,m_level,m_tense);

            // A non-blank pre-conjugated form wins outright, trimmed, and no rule is applied.
            if (pc.ConjugatedKoreanVerb.Trim().Length > 0)
            {
                return pc.ConjugatedKoreanVerb.Trim();
            }

            // The second lookup passes level and tense as their enum names, matching by ending.
            pc = pcl.LookupEnding(true, this.m_MatchUnit.Korean.ToLower().Trim(), m_level.ToString(), m_tense.ToString());

            if (pc.ConjugatedKoreanVerb.Trim().Length > 0)
            {
                return pc.ConjugatedKoreanVerb.Trim();
            }


            KoreanVerbConjugator verb_conjugator=new KoreanVerbConjugator();
            // Rules are fetched by the same enum names. A rule with no suffix entries makes the
            // method return "".
            KoreanVerbConjugation rule = verb_conjugator.GetKoreanVerbConjugation(m_level.ToString(), m_tense.ToString());
        

            string verb_stem = this.GetVerbStem().ToLower().Trim();
         

            if (rule .m_rule.Count >0)
            {
                KoreanVowels vowels=new KoreanVowels();
                // BrightVowel is the fallback when m_ConnectionRule names neither vowel check.
                VowelType m_connection_type = VowelType.BrightVowel;
                if (rule.m_ConnectionRule == ConnectionRule.CheckForVowelinFinalPositionOnly)
                {
                    // Only the stem's final letter counts here. A stem whose last letter is not in
                    // the vowel table becomes Consonant.
                    m_connection_type = vowels.DetermineEndingVowelType(verb_stem);
                }
                else if (rule.m_ConnectionRule == ConnectionRule.CheckVowelinEntireLastSylable)
                {
                     
                    // Here the last vowel in the stem is used, even if a consonant follows it.
                    m_connection_type = vowels.DetermineLastSylablesVowel(verb_stem);

                }

               

                // The indexer throws KeyNotFoundException if m_rule has no entry for the vowel
                // type found, for example Consonant.
                VerbConjugationUnit final_rule = rule.m_rule[rule.GenerateKey(m_connection_type)].Clone();
                // The result keeps a literal "+" between stem and suffix: stem "먹" with suffix
                // "어요" gives "먹+어요".
                ConjugatedVerb = verb_stem + "+" + final_rule.m_Suffix;
            }


            return ConjugatedVerb;
        }
        public override string ToString()
        {
            return this.m_MatchUnit.ToString();
        }
   }
}
