/*
 * Describes how one speech level and tense is conjugated. m_rule maps a VowelType, keyed by its
 * enum name, to a VerbConjugationUnit holding the suffix and the state of the suffix's first
 * syllable. m_ConnectionRule tells KoreanVerb.Conjugate how to work out the stem's VowelType
 * before it looks up the suffix.
 */
using System.Collections.Generic;

namespace LanguagePatterns
{
    public class KoreanVerbConjugation
    {
        public SpeechLevel m_SpeechLevel;
        public VerbTense m_VerbTense;

        public string VisualRule;

        public System.Collections.Generic.Dictionary<string,VerbConjugationUnit> m_rule;
        public ConnectionRule m_ConnectionRule;

        public KoreanVerbConjugation()
        {
            m_SpeechLevel=SpeechLevel.notApplicable;
            m_VerbTense=VerbTense.notApplicable;
            VisualRule = "";

            m_rule = new System.Collections.Generic.Dictionary<string, VerbConjugationUnit>();
            m_ConnectionRule = ConnectionRule.notApplicable;

        }
        /// <summary>
        /// The key is the enum name, the same string SetNewRule and GetSuffix use, so lookups
        /// through GenerateKey find entries stored by SetNewRule.
        /// </summary>
        public string GenerateKey(VowelType m_ConnectorType)
        {
            return m_ConnectorType.ToString();
        }

        public bool SetNewRule(VowelType m_ConnectorType,string suffix,SuffixFirstSylableState m_SuffixFirstSylableState)
        {
              bool bSucceed=false;
              // Only the first rule per vowel type is stored. A second call with the same type
              // returns false and keeps the existing suffix.
              if (m_rule.ContainsKey(m_ConnectorType.ToString()) ==false)
              {
                  VerbConjugationUnit unit = new VerbConjugationUnit();
                  unit.m_Suffix = suffix;
                  unit.m_SuffixFirstSylableState = m_SuffixFirstSylableState;
                  m_rule.Add(m_ConnectorType.ToString(), unit);
                  bSucceed = true;
              }

              return bSucceed;
        }
        public VerbConjugationUnit GetSuffix(VowelType m_ConnectorType)
        {
            // A missing key yields a fresh unit with an empty suffix and notApplicable state
            // instead of throwing. A found unit is returned as a clone, so callers cannot alter
            // the stored rule.
            VerbConjugationUnit unit = new VerbConjugationUnit();
            if (m_rule.ContainsKey(m_ConnectorType.ToString()) == true)
            {
                unit = m_rule[m_ConnectorType.ToString()].Clone();
            }

            return unit;
        }
    }


    public class VerbConjugationUnit
    {
        public string m_Suffix;
        public SuffixFirstSylableState m_SuffixFirstSylableState;

        public VerbConjugationUnit()
        {
             m_Suffix="";
             m_SuffixFirstSylableState=SuffixFirstSylableState.notApplicable;

        }

        /// <summary>
        /// Both fields are a string and an enum, so this copy is fully independent of the original.
        /// </summary>
        public VerbConjugationUnit Clone()
        {
            VerbConjugationUnit unit = new VerbConjugationUnit();
            unit.m_SuffixFirstSylableState=this.m_SuffixFirstSylableState;
            unit.m_Suffix = this.m_Suffix;

            return unit;
        }



    }

}
