/*
 * A conjugation rule book for one speech level and tense. It maps each vowel type, keyed by its
 * enum name, to a suffix plus the state of that suffix's first syllable. SetNewRule adds a rule
 * once per vowel type, and GetSuffix hands back a copy so callers cannot alter the stored rule.
 * KoreanVerb.Conjugate reads the suffix and joins it to the verb stem.
 */
using System.Collections.Generic;

namespace LanguagePatternsdd
{
    public class KoreanVerbConjugation
    {
        public SpeechLevel m_SpeechLevel;
        public VerbTense m_VerbTense;
        public string VisualRule;
        /// <summary>
        /// Keyed by VowelType.ToString(), e.g. "DarkVowel"; GenerateKey yields the same string,
        /// while SetNewRule and GetSuffix build the key themselves.
        /// </summary>
        public Dictionary<string, VerbConjugationUnit> m_rule;
        public ConnectionRule m_ConnectionRule;

        public KoreanVerbConjugation()
        {
            m_SpeechLevel = SpeechLevel.notApplicable;
            m_VerbTense = VerbTense.notApplicable;
            VisualRule = "";
            m_rule = new Dictionary<string, VerbConjugationUnit>();
            m_ConnectionRule = ConnectionRule.notApplicable;
        }

        public string GenerateKey( VowelType m_ConnectorType )
        {
            string m_key = m_ConnectorType.ToString();
            
            return m_key;
        }

        /// <summary>
        /// The first rule for a vowel type wins: a second call with the same type returns false and
        /// leaves the stored suffix unchanged.
        /// </summary>
        public bool SetNewRule(VowelType m_ConnectorType, string suffix, SuffixFirstSylableState m_SuffixFirstSylableState )
        {
            bool OK = false;

            if (!this.m_rule.ContainsKey(m_ConnectorType.ToString())) 
            {
                VerbConjugationUnit m_taggedSuffix = new VerbConjugationUnit();
                m_taggedSuffix.m_Suffix = suffix;
                m_taggedSuffix.m_SuffixFirstSylableState = m_SuffixFirstSylableState;
                this.m_rule.Add(m_ConnectorType.ToString(), m_taggedSuffix);
                OK = true;
            }

            return OK;
        }


        /// <summary>
        /// A missing vowel type yields a fresh unit with suffix "" and state notApplicable, never
        /// null.
        /// </summary>
        public VerbConjugationUnit GetSuffix(VowelType m_ConnectorType)
        {
            VerbConjugationUnit m_taggedSuffix = new VerbConjugationUnit();

            if (this.m_rule.ContainsKey(m_ConnectorType.ToString()))
            {
                m_taggedSuffix = this.m_rule[m_ConnectorType.ToString()].Clone();
            }

            return m_taggedSuffix;
        }
    }

    public class VerbConjugationUnit
    {
        public string m_Suffix;
        public SuffixFirstSylableState m_SuffixFirstSylableState;

        public VerbConjugationUnit()
        {
            m_Suffix = "";
            m_SuffixFirstSylableState = SuffixFirstSylableState.notApplicable;
        }

        public VerbConjugationUnit Clone()
        {
            VerbConjugationUnit m_new = new VerbConjugationUnit();
            m_new.m_SuffixFirstSylableState = this.m_SuffixFirstSylableState;
            m_new.m_Suffix = this.m_Suffix;
            return m_new;
        }
    }

}
