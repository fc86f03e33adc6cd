/*
 * Holds the word lists for verbs, miscellaneous words, nouns and particles, each entry wrapping a
 * MatchUnit of paired English and Korean text, and saves each list to an XML file or loads it
 * back. The four collection classes share one pattern: Save serializes the list into memory and
 * writes the text to the file, and Open replaces the list with what it reads. Verb entries can
 * also produce a stem and a conjugated form. They try stored conjugations first and fall back to
 * suffix rules chosen by the stem's vowel.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;
using System.IO;
using LanguagePatterns2;

namespace LanguagePatterns2
{
    
    public class KoreanVerbCollection
    {
        /// <summary>
        /// Serialized as the root element; Open replaces this reference, so code holding the old
        /// list will not see loaded entries.
        /// </summary>
        public List<KoreanVerb> m_List;
        public KoreanVerbCollection()
        {
            m_List = new List<KoreanVerb>();
        }


        /// <summary>
        /// The whole document is built in a StringBuilder before the file is opened; the
        /// StreamWriter then overwrites any existing file at that path.
        /// </summary>
        public void Save(string filename)
        {
            XmlSerializer xs = new XmlSerializer(typeof(List<KoreanVerb>));
            StringBuilder sb = new StringBuilder();
            StringWriter sr = new StringWriter(sb);
            xs.Serialize(sr, m_List);
            string foo = sb.ToString();
            StreamWriter w = new StreamWriter(filename);
            w.Write(foo);
            w.Close();
            sr.Close();
        }

        public void Open(string filename)
        {
            // Reset before reading, so if the file cannot be opened or deserialization throws, the
            // collection is left empty rather than holding its previous entries.
            m_List = new List<KoreanVerb>();
            XmlSerializer xs = new XmlSerializer(typeof(List<KoreanVerb>));
            StreamReader sr = new StreamReader(filename);
            try
            {
                m_List = (List<KoreanVerb>)xs.Deserialize(sr);
            }
            finally
            {
                sr.Close();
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
        /// Copies the MatchUnit through its own Clone, so the copy's fields can be changed without
        /// touching the original entry.
        /// </summary>
        public KoreanVerb Clone()
        {
            KoreanVerb newVerb = new KoreanVerb();
            newVerb.m_MatchUnit = m_MatchUnit.Clone();
            return newVerb;
        }

        public string GetVerbStem()
        {
            KoreanParser p = new KoreanParser();
            return p.GetVerbStemFromVerbBaseForm(m_MatchUnit.Korean);
        }

        /// <summary>
        /// Tries three sources in order and returns the first non-empty result: an exact stored
        /// conjugation for the word, level and tense; then a stored match by ending; then the
        /// suffix rules from KoreanVerbConjugator. Returns an empty string when the rule set for
        /// that level and tense is empty.
        /// </summary>
        public string Conjugate(VerbTense m_tense, SpeechLevel m_level)
        {
            string rval = "";
            string word = m_MatchUnit.Korean.ToLower().Trim();

            // look up Pre conjugated first
            PreConjugatedKoreanVerbList VerbList = new PreConjugatedKoreanVerbList();
            PreConjugatedKoreanVerb rec= VerbList.Lookup(word, m_level, m_tense);
            if( rec.ConjugatedKoreanVerb.Trim().Length > 0)
            {
                return rec.ConjugatedKoreanVerb.Trim();
            }



            // Level and tense go in as their enum names here, whereas the first lookup takes the
            // enum values.
            rec = VerbList.LookupEnding(true, m_MatchUnit.Korean.ToLower().Trim(), m_level.ToString(), m_tense.ToString());
            if (rec.ConjugatedKoreanVerb.Trim().Length > 0)
            {
                return rec.ConjugatedKoreanVerb.Trim();
            }


            KoreanVerbConjugator conj = new KoreanVerbConjugator();
            KoreanVerbConjugation newConjugation = conj.GetKoreanVerbConjugation(m_level.ToString(), m_tense.ToString());
            string verbStem = GetVerbStem().ToLower().Trim();
            if (newConjugation.m_rule.Count > 0)
            {
                KoreanVowels v = new KoreanVowels();
                // Stays BrightVowel when the connection rule is neither of the two checked below.
                VowelType tempVowelType = VowelType.BrightVowel;
                if (newConjugation.m_ConnectionRule == ConnectionRule.CheckForVowelinFinalPositionOnly)
                {
                    // Consonant is returned when the stem's final letter is not a vowel in the
                    // KoreanVowels table.
                    tempVowelType = v.DetermineEndingVowelType(verbStem);
                }
                else if (newConjugation.m_ConnectionRule == ConnectionRule.CheckVowelinEntireLastSylable)
                {
                    // ok look for the vowel in the last sylable only.
                    tempVowelType = v.DetermineLastSylablesVowel(verbStem);
                }
                // The indexer throws KeyNotFoundException when the rule set has no entry for this
                // vowel type, for example a Consonant key on a rule set that defines only vowel
                // types.
                VerbConjugationUnit suffixUnit = newConjugation.m_rule[newConjugation.GenerateKey(tempVowelType)].Clone();
                // The result marks the join with a plus sign: stem "가" and suffix S give "가+S";
                // the stem is the stored form with a trailing 다 removed.
                rval = verbStem + "+" + suffixUnit.m_Suffix;
            }
            return rval;
        }

        public override string ToString()
        {
            return this.m_MatchUnit.ToString();
        }
    }

    /// <summary>
    /// Same XML save and load scheme as KoreanVerbCollection, here for the miscellaneous entries;
    /// Open leaves the list empty if reading fails.
    /// </summary>
    public class KoreanMiscCollection
    {
        public List<KoreanMisc> m_List;
        public KoreanMiscCollection()
        {
            m_List = new List<KoreanMisc>();
        }


        public void Save(string filename)
        {
            XmlSerializer xs = new XmlSerializer(typeof(List<KoreanMisc>));
            StringBuilder sb = new StringBuilder();
            StringWriter sr = new StringWriter(sb);
            xs.Serialize(sr, m_List);
            string foo = sb.ToString();
            StreamWriter w = new StreamWriter(filename);
            w.Write(foo);
            w.Close();
            sr.Close();
        }

        public void Open(string filename)
        {
            m_List = new List<KoreanMisc>();
            XmlSerializer xs = new XmlSerializer(typeof(List<KoreanMisc>));
            StreamReader sr = new StreamReader(filename);
            try
            {
                m_List = (List<KoreanMisc>)xs.Deserialize(sr);
            }
            finally
            {
                sr.Close();
            }
        }
    }



    public class KoreanMisc
    {
        public MatchUnit m_MatchUnit;
        public KoreanMisc()
        {
            m_MatchUnit = new MatchUnit();
        }

        public KoreanMisc Clone()
        {
            KoreanMisc newMisc = new KoreanMisc();
            newMisc.m_MatchUnit = m_MatchUnit.Clone();
            return newMisc;
        }

        public override string ToString()
        {
            return this.m_MatchUnit.ToString();
        }
    }

    /// <summary>
    /// Noun list with the same XML scheme; each entry's MatchUnit is the only state serialized.
    /// </summary>
    public class KoreanNounCollection
    {
        public List<KoreanNoun> m_List;
        public KoreanNounCollection()
        {
            m_List = new List<KoreanNoun>();
        }


        public void Save(string filename)
        {
            XmlSerializer xs = new XmlSerializer(typeof(List<KoreanNoun>));
            StringBuilder sb = new StringBuilder();
            StringWriter sr = new StringWriter(sb);
            xs.Serialize(sr, m_List);
            string foo = sb.ToString();
            StreamWriter w = new StreamWriter(filename);
            w.Write(foo);
            w.Close();
            sr.Close();
        }

        public void Open(string filename)
        {
            m_List = new List<KoreanNoun>();
            XmlSerializer xs = new XmlSerializer(typeof(List<KoreanNoun>));
            StreamReader sr = new StreamReader(filename);
            try
            {
                m_List = (List<KoreanNoun>)xs.Deserialize(sr);
            }
            finally
            {
                sr.Close();
            }
        }
    }

    public class KoreanNoun
    {
        public MatchUnit m_MatchUnit;
        public KoreanNoun()
        {
            m_MatchUnit = new MatchUnit();
        }

        public KoreanNoun Clone()
        {
            KoreanNoun newNoun = new KoreanNoun();
            newNoun.m_MatchUnit = m_MatchUnit.Clone();
            return newNoun;
        }

        public override string ToString()
        {
            return this.m_MatchUnit.ToString();
        }
    }

    /// <summary>
    /// Particle list with the same XML save and load scheme as the other collections.
    /// </summary>
    public class KoreanParticleCollection
    {
        public List<KoreanParticle> m_List;
        public KoreanParticleCollection()
        {
            m_List = new List<KoreanParticle>();
        }


        public void Save(string filename)
        {
            XmlSerializer xs = new XmlSerializer(typeof(List<KoreanParticle>));
            StringBuilder sb = new StringBuilder();
            StringWriter sr = new StringWriter(sb);
            xs.Serialize(sr, m_List);
            string foo = sb.ToString();
            StreamWriter w = new StreamWriter(filename);
            w.Write(foo);
            w.Close();
            sr.Close();
        }

        public void Open(string filename)
        {
            m_List = new List<KoreanParticle>();
            XmlSerializer xs = new XmlSerializer(typeof(List<KoreanParticle>));
            StreamReader sr = new StreamReader(filename);
            try
            {
                m_List = (List<KoreanParticle>)xs.Deserialize(sr);
            }
            finally
            {
                sr.Close();
            }
        }
    }

    public class KoreanParticle
    {
        public MatchUnit m_MatchUnit;
        public KoreanParticle()
        {
            m_MatchUnit = new MatchUnit();
        }

        public KoreanParticle Clone()
        {
            KoreanParticle newParticle = new KoreanParticle();
            newParticle.m_MatchUnit = m_MatchUnit.Clone();
            return newParticle;
        }

        public override string ToString()
        {
            return this.m_MatchUnit.ToString();
        }
    }

}
