/*
 * Builds a lookup table of Korean verb-ending rules keyed by speech level and tense, and returns
 * the rule object for a requested pair. The constructor runs Initialize. It first creates an empty
 * KoreanVerbConjugation for every level and tense name that PreConjugatedKoreanVerbList supplies,
 * then fills 36 of them: six speech levels for each of six tenses. Each filled entry gets a
 * display pattern, a connection rule and one suffix per VowelType. Filling and lookup both build
 * keys through GenerateKey, so enum names and caller strings end up in the same lower-cased "level
 * : tense" form. GetLastCharacter is independent of the table: it passes a word through the
 * transliteration helpers and returns the Hangul letter for its last letter entry.
 */
using System;
using System.Collections.Generic;

namespace LanguagePatterns
{
    /// <summary>
    /// Holds one rule set per speech-level and tense pair. The table is fully built inside the
    /// constructor and is never changed afterwards by the code here.
    /// </summary>
    public class KoreanVerbConjugator
    {
        /// <summary>
        /// Keys come only from GenerateKey, for example "standard : simple_past". Values are the
        /// objects that SetNewRule filled in Initialize, so a lookup returns the stored rule set
        /// itself rather than rebuilding it.
        /// </summary>
        private Dictionary<string, KoreanVerbConjugation> KoreanVerbConjugationList;
        
        /// <summary>
        /// The object is usable as soon as construction returns, because every lookup depends on
        /// the table that Initialize builds here.
        /// </summary>
        public KoreanVerbConjugator()
        {
            // This must run before any call to GetKoreanVerbConjugation. Until it runs, the
            // dictionary field is null.
            Initialize();
        }

        /// <summary>
        /// Normalises both parts by lower-casing and trimming their ends, then joins them with " :
        /// ". Callers may therefore pass any casing or surrounding spaces. Inner spaces are kept,
        /// so "Simple Present" does not match "simple_present". A null argument throws on the
        /// ToLower call.
        /// </summary>
        public string GenerateKey(string SpeechLevelItem, string VerbTenseItem)
        {
            string key = "";
            // Worked example: " Formal_High " and "SIMPLE_PRESENT" become "formal_high :
            // simple_present". ToLower uses the current culture, and the stored keys were built
            // with the same call.
            key = SpeechLevelItem.ToLower().Trim() + " : " + VerbTenseItem.ToLower().Trim();
            return key;
        }
        /// <summary>
        /// This overload lets Initialize use enum members directly. It routes them through the
        /// string overload, so the keys match the ones created from PreConjugatedKoreanVerbList.
        /// </summary>
        private string GenerateKey(SpeechLevel Level, VerbTense Tense)
        {
            // Enum ToString gives the member name, such as "Low_Casual". A pair keyed this way is
            // only found if the speech-level list contains that same name, ignoring case and end
            // spaces.
            return GenerateKey(Level.ToString(), Tense.ToString());
        }

        /// <summary>
        /// Looks up the rule set for a level and tense given as text, after the same normalisation
        /// GenerateKey applies. It never returns null.
        /// </summary>
        public KoreanVerbConjugation GetKoreanVerbConjugation(string mSpeechLevel, string mVerbTense)
        {
            // This default object is the fallback result. It is created on every call, even when
            // the lookup succeeds and it goes unused.
            KoreanVerbConjugation nobject = new KoreanVerbConjugation();
            string key = GenerateKey(mSpeechLevel, mVerbTense);
            // ContainsKey guards the indexer, so an unknown pair does not raise
            // KeyNotFoundException.
            if (KoreanVerbConjugationList.ContainsKey(key))
            {
                // Returns the entry stored in the table. Combinations that were pre-filled but
                // never configured in Initialize come back as their empty default objects.
                return KoreanVerbConjugationList[key];
            }

            // On a miss the caller gets a new, unconfigured object, and nothing is added to the
            // table. A missing pair and an empty entry therefore look alike to the caller.
            return nobject;
        }

        /// <summary>
        /// Rebuilds the whole table in two passes. The first pass creates a placeholder for every
        /// name combination. The second pass writes 36 hand-coded rule sets into those
        /// placeholders, looking each one up by enum-derived key.
        /// </summary>
        private void Initialize()
        {
            // Assigning a new dictionary means the table starts empty on each run.
            KoreanVerbConjugationList = new Dictionary<string, KoreanVerbConjugation>();
            PreConjugatedKoreanVerbList ckvl = new PreConjugatedKoreanVerbList();

            // These name lists decide which keys exist. The later indexer writes need every
            // SpeechLevel and VerbTense member used below to appear here.
            List<string> prelist_SpeechLevels = ckvl.GetListOfSpeechLevels();
            List<string> prelist_VerbTenses = ckvl.GetListOfVerbTenses();
            //Put all the null objects into the list
            for (int i = 0; i < prelist_SpeechLevels.Count; i++)
            {
                // The nested loops create one entry per level and tense pair. For example, 6
                // levels and 6 tenses give 36 keys.
                for (int j = 0; j < prelist_VerbTenses.Count; j++)
                {
                    // Building these keys with the same GenerateKey as the enum overload makes
                    // list names and enum names collide into one shared key.
                    string key = GenerateKey(prelist_SpeechLevels[i], prelist_VerbTenses[j]);
                    // Dictionary.Add throws ArgumentException if two list names normalise to the
                    // same key, for example "Casual" and "casual ".
                    KoreanVerbConjugationList.Add(key, new KoreanVerbConjugation());
                }
            }

            // The variable is reused as the current key for each block below. Each block writes
            // only to the entry it names.
            string item = "";
            // Simple_Present blocks start here. The indexer throws KeyNotFoundException if the
            // first pass did not create this key, so the pre-fill must run before any of these
            // writes.
            item = GenerateKey(SpeechLevel.Formal_High, VerbTense.Simple_Present);
            // VisualRule holds only the display form. The actual suffixes come from the SetNewRule
            // calls.
            KoreanVerbConjugationList[item].VisualRule = "-(으)십니다";
            // A stem ending in a consonant takes the linking 으, as in the other honorific rules.
            KoreanVerbConjugationList[item].m_ConnectionRule = ConnectionRule.CheckForVowelinFinalPositionOnly;
            // Under CheckForVowelinFinalPositionOnly, bright, dark and neutral stems share one
            // suffix. Only the Consonant suffix differs: 으십니다 against 십니다.
            KoreanVerbConjugationList[item].SetNewRule(VowelType.BrightVowel, "십니다", SuffixFirstSylableState.notApplicable);
            KoreanVerbConjugationList[item].SetNewRule(VowelType.Consonant, "으십니다", SuffixFirstSylableState.notApplicable);
            KoreanVerbConjugationList[item].SetNewRule(VowelType.DarkVowel, "십니다", SuffixFirstSylableState.notApplicable);
            KoreanVerbConjugationList[item].SetNewRule(VowelType.NeutralVowel, "십니다", SuffixFirstSylableState.notApplicable);

            // The ㅂ/습 alternation: vowel-final stems get ㅂ니다, and consonant-final stems get the
            // full syllable 습니다.
            item = GenerateKey(SpeechLevel.Formal, VerbTense.Simple_Present);
            KoreanVerbConjugationList[item].VisualRule = "-ㅂ/습니다";
            KoreanVerbConjugationList[item].m_ConnectionRule = ConnectionRule.CheckForVowelinFinalPositionOnly;
            // Every suffix in this table that begins with a lone consonant letter (ㅂ, ㄴ or ㄹ) is
            // flagged SingleConsonant. Full-syllable suffixes are flagged notApplicable.
            KoreanVerbConjugationList[item].SetNewRule(VowelType.BrightVowel, "ㅂ니다", SuffixFirstSylableState.SingleConsonant);
            KoreanVerbConjugationList[item].SetNewRule(VowelType.Consonant, "습니다", SuffixFirstSylableState.notApplicable);
            KoreanVerbConjugationList[item].SetNewRule(VowelType.DarkVowel, "ㅂ니다", SuffixFirstSylableState.SingleConsonant);
            KoreanVerbConjugationList[item].SetNewRule(VowelType.NeutralVowel, "ㅂ니다", SuffixFirstSylableState.SingleConsonant);

            // Standard_High uses the same 세요 and 으세요 pair as the Standard_High imperative block
            // further down.
            item = GenerateKey(SpeechLevel.Standard_High, VerbTense.Simple_Present);
            KoreanVerbConjugationList[item].VisualRule = "-(으)세요";
            KoreanVerbConjugationList[item].m_ConnectionRule = ConnectionRule.CheckForVowelinFinalPositionOnly;
            KoreanVerbConjugationList[item].SetNewRule(VowelType.BrightVowel, "세요", SuffixFirstSylableState.notApplicable);
            KoreanVerbConjugationList[item].SetNewRule(VowelType.Consonant, "으세요", SuffixFirstSylableState.notApplicable);
            KoreanVerbConjugationList[item].SetNewRule(VowelType.DarkVowel, "세요", SuffixFirstSylableState.notApplicable);
            KoreanVerbConjugationList[item].SetNewRule(VowelType.NeutralVowel, "세요", SuffixFirstSylableState.notApplicable);

            // Blocks set to CheckVowelinEntireLastSylable split on vowel harmony instead.
            // BrightVowel takes the 아 form, while DarkVowel and NeutralVowel share the 어 form.
            item = GenerateKey(SpeechLevel.Standard, VerbTense.Simple_Present);
            KoreanVerbConjugationList[item].VisualRule = "-어(아,여)요";
            // This differs from the final-position rule used above. Here the vowel type decides
            // the suffix, so three vowel types map to only two distinct endings.
            KoreanVerbConjugationList[item].m_ConnectionRule = ConnectionRule.CheckVowelinEntireLastSylable;
            KoreanVerbConjugationList[item].SetNewRule(VowelType.BrightVowel, "아요", SuffixFirstSylableState.notApplicable);
            KoreanVerbConjugationList[item].SetNewRule(VowelType.Consonant, "Should not exists!!", SuffixFirstSylableState.notApplicable);
            KoreanVerbConjugationList[item].SetNewRule(VowelType.DarkVowel, "어요", SuffixFirstSylableState.notApplicable);
            KoreanVerbConjugationList[item].SetNewRule(VowelType.NeutralVowel, "어요", SuffixFirstSylableState.notApplicable);

            // Casual present is the Standard ending with 요 dropped: 아 and 어 instead of 아요 and 어요.
            item = GenerateKey(SpeechLevel.Casual, VerbTense.Simple_Present);
            KoreanVerbConjugationList[item].VisualRule = "-어(아,여)";
            KoreanVerbConjugationList[item].m_ConnectionRule = ConnectionRule.CheckVowelinEntireLastSylable;
            KoreanVerbConjugationList[item].SetNewRule(VowelType.BrightVowel, "아", SuffixFirstSylableState.notApplicable);
            KoreanVerbConjugationList[item].SetNewRule(VowelType.Consonant, "Should not exists!!", SuffixFirstSylableState.notApplicable);
            KoreanVerbConjugationList[item].SetNewRule(VowelType.DarkVowel, "어", SuffixFirstSylableState.notApplicable);
            KoreanVerbConjugationList[item].SetNewRule(VowelType.NeutralVowel, "어", SuffixFirstSylableState.notApplicable);

            // The ㄴ/는 alternation follows the same pattern as the Formal block. Vowel-final stems
            // get a lone ㄴ flagged SingleConsonant, and consonant-final stems get 는다.
            item = GenerateKey(SpeechLevel.Low_Casual, VerbTense.Simple_Present);
            KoreanVerbConjugationList[item].VisualRule = "-ㄴ/는다";
            KoreanVerbConjugationList[item].m_ConnectionRule = ConnectionRule.CheckForVowelinFinalPositionOnly;
            KoreanVerbConjugationList[item].SetNewRule(VowelType.BrightVowel, "ㄴ다", SuffixFirstSylableState.SingleConsonant);
            KoreanVerbConjugationList[item].SetNewRule(VowelType.Consonant, "는다", SuffixFirstSylableState.notApplicable);
            KoreanVerbConjugationList[item].SetNewRule(VowelType.DarkVowel, "ㄴ다", SuffixFirstSylableState.SingleConsonant);
            KoreanVerbConjugationList[item].SetNewRule(VowelType.NeutralVowel, "ㄴ다", SuffixFirstSylableState.SingleConsonant);

            //VerbTense.Simple_Past
            item = GenerateKey(SpeechLevel.Formal_High, VerbTense.Simple_Past);
            // Simple_Past blocks start here. For the honorific levels, the past marker is folded
            // into a single 셨 suffix chosen by final-position rule.
            KoreanVerbConjugationList[item].VisualRule = "-(으)셨습니다";
            KoreanVerbConjugationList[item].m_ConnectionRule = ConnectionRule.CheckForVowelinFinalPositionOnly;
            KoreanVerbConjugationList[item].SetNewRule(VowelType.BrightVowel, "셨습니다", SuffixFirstSylableState.notApplicable);
            KoreanVerbConjugationList[item].SetNewRule(VowelType.Consonant, "으셨습니다", SuffixFirstSylableState.notApplicable);
            KoreanVerbConjugationList[item].SetNewRule(VowelType.DarkVowel, "셨습니다", SuffixFirstSylableState.notApplicable);
            KoreanVerbConjugationList[item].SetNewRule(VowelType.NeutralVowel, "셨습니다", SuffixFirstSylableState.notApplicable);

            // Non-honorific past forms switch to the harmony rule. For example, a BrightVowel stem
            // gets 았습니다 and a DarkVowel stem gets 었습니다.
            item = GenerateKey(SpeechLevel.Formal, VerbTense.Simple_Past);
            KoreanVerbConjugationList[item].VisualRule = "-었(았, 였)습니다";
            KoreanVerbConjugationList[item].m_ConnectionRule = ConnectionRule.CheckVowelinEntireLastSylable;
            KoreanVerbConjugationList[item].SetNewRule(VowelType.BrightVowel, "았습니다", SuffixFirstSylableState.notApplicable);
            KoreanVerbConjugationList[item].SetNewRule(VowelType.Consonant, "Should not Get here!", SuffixFirstSylableState.notApplicable);
            KoreanVerbConjugationList[item].SetNewRule(VowelType.DarkVowel, "었습니다", SuffixFirstSylableState.notApplicable);
            KoreanVerbConjugationList[item].SetNewRule(VowelType.NeutralVowel, "었습니다", SuffixFirstSylableState.notApplicable);

            // Standard_High past pairs 셨어요 with 으셨어요, mirroring the Formal_High block with a
            // different ending.
            item = GenerateKey(SpeechLevel.Standard_High, VerbTense.Simple_Past);
            KoreanVerbConjugationList[item].VisualRule = "-(으)셨어요";
            KoreanVerbConjugationList[item].m_ConnectionRule = ConnectionRule.CheckForVowelinFinalPositionOnly;
            KoreanVerbConjugationList[item].SetNewRule(VowelType.BrightVowel, "셨어요", SuffixFirstSylableState.notApplicable);
            KoreanVerbConjugationList[item].SetNewRule(VowelType.Consonant, "으셨어요", SuffixFirstSylableState.notApplicable);
            KoreanVerbConjugationList[item].SetNewRule(VowelType.DarkVowel, "셨어요", SuffixFirstSylableState.notApplicable);
            KoreanVerbConjugationList[item].SetNewRule(VowelType.NeutralVowel, "셨어요", SuffixFirstSylableState.notApplicable);

            // Standard past uses the same harmony split, with 요-style endings 았어요 and 었어요.
            item = GenerateKey(SpeechLevel.Standard, VerbTense.Simple_Past);
            KoreanVerbConjugationList[item].VisualRule = "-었(았, 였)어요";
            KoreanVerbConjugationList[item].m_ConnectionRule = ConnectionRule.CheckVowelinEntireLastSylable;
            KoreanVerbConjugationList[item].SetNewRule(VowelType.BrightVowel, "았어요", SuffixFirstSylableState.notApplicable);
            KoreanVerbConjugationList[item].SetNewRule(VowelType.Consonant, "Should not Get Here!", SuffixFirstSylableState.notApplicable);
            KoreanVerbConjugationList[item].SetNewRule(VowelType.DarkVowel, "었어요", SuffixFirstSylableState.notApplicable);
            KoreanVerbConjugationList[item].SetNewRule(VowelType.NeutralVowel, "었어요", SuffixFirstSylableState.notApplicable);

            // Casual past drops 요 from the Standard forms.
            item = GenerateKey(SpeechLevel.Casual, VerbTense.Simple_Past);
            KoreanVerbConjugationList[item].VisualRule = "-었(았, 였)어";
            KoreanVerbConjugationList[item].m_ConnectionRule = ConnectionRule.CheckVowelinEntireLastSylable;
            KoreanVerbConjugationList[item].SetNewRule(VowelType.BrightVowel, "았어", SuffixFirstSylableState.notApplicable);
            KoreanVerbConjugationList[item].SetNewRule(VowelType.Consonant, "should not get here!", SuffixFirstSylableState.notApplicable);
            KoreanVerbConjugationList[item].SetNewRule(VowelType.DarkVowel, "었어", SuffixFirstSylableState.notApplicable);
            KoreanVerbConjugationList[item].SetNewRule(VowelType.NeutralVowel, "었어", SuffixFirstSylableState.notApplicable);

            // Low_Casual past ends in 다, still using the harmony split between 았 and 었.
            item = GenerateKey(SpeechLevel.Low_Casual, VerbTense.Simple_Past);
            KoreanVerbConjugationList[item].VisualRule = "-었(았, 였)다";
            KoreanVerbConjugationList[item].m_ConnectionRule = ConnectionRule.CheckVowelinEntireLastSylable;
            KoreanVerbConjugationList[item].SetNewRule(VowelType.BrightVowel, "았다", SuffixFirstSylableState.notApplicable);
            KoreanVerbConjugationList[item].SetNewRule(VowelType.Consonant, "should not get here!", SuffixFirstSylableState.notApplicable);
            KoreanVerbConjugationList[item].SetNewRule(VowelType.DarkVowel, "었다", SuffixFirstSylableState.notApplicable);
            KoreanVerbConjugationList[item].SetNewRule(VowelType.NeutralVowel, "었다", SuffixFirstSylableState.notApplicable);

            //VerbTense.Future_Definite
            item = GenerateKey(SpeechLevel.Formal_High, VerbTense.Future_Definite);
            // Future_Definite blocks start here. Only the honorific levels need 으 after a
            // consonant-final stem.
            KoreanVerbConjugationList[item].VisualRule = "-(으)시겠습니다";
            KoreanVerbConjugationList[item].m_ConnectionRule = ConnectionRule.CheckForVowelinFinalPositionOnly;
            KoreanVerbConjugationList[item].SetNewRule(VowelType.BrightVowel, "시겠습니다", SuffixFirstSylableState.notApplicable);
            KoreanVerbConjugationList[item].SetNewRule(VowelType.Consonant, "으시겠습니다", SuffixFirstSylableState.notApplicable);
            KoreanVerbConjugationList[item].SetNewRule(VowelType.DarkVowel, "시겠습니다", SuffixFirstSylableState.notApplicable);
            KoreanVerbConjugationList[item].SetNewRule(VowelType.NeutralVowel, "시겠습니다", SuffixFirstSylableState.notApplicable);

            // ConnectionRule.notApplicable is used only where all four suffixes are identical, as
            // with 겠습니다 here. No stem check can change the result.
            item = GenerateKey(SpeechLevel.Formal, VerbTense.Future_Definite);
            KoreanVerbConjugationList[item].VisualRule = "-겠습니다";
            KoreanVerbConjugationList[item].m_ConnectionRule = ConnectionRule.notApplicable;
            KoreanVerbConjugationList[item].SetNewRule(VowelType.BrightVowel, "겠습니다", SuffixFirstSylableState.notApplicable);
            KoreanVerbConjugationList[item].SetNewRule(VowelType.Consonant, "겠습니다", SuffixFirstSylableState.notApplicable);
            KoreanVerbConjugationList[item].SetNewRule(VowelType.DarkVowel, "겠습니다", SuffixFirstSylableState.notApplicable);
            KoreanVerbConjugationList[item].SetNewRule(VowelType.NeutralVowel, "겠습니다", SuffixFirstSylableState.notApplicable);

            item = GenerateKey(SpeechLevel.Standard_High, VerbTense.Future_Definite);
            KoreanVerbConjugationList[item].VisualRule = "-(으)시겠어요";
            KoreanVerbConjugationList[item].m_ConnectionRule = ConnectionRule.CheckForVowelinFinalPositionOnly;
            KoreanVerbConjugationList[item].SetNewRule(VowelType.BrightVowel, "시겠어요", SuffixFirstSylableState.notApplicable);
            KoreanVerbConjugationList[item].SetNewRule(VowelType.Consonant, "으시겠어요", SuffixFirstSylableState.notApplicable);
            KoreanVerbConjugationList[item].SetNewRule(VowelType.DarkVowel, "시겠어요", SuffixFirstSylableState.notApplicable);
            KoreanVerbConjugationList[item].SetNewRule(VowelType.NeutralVowel, "시겠어요", SuffixFirstSylableState.notApplicable);

            // Same invariant as the Formal block: one suffix for every vowel type.
            item = GenerateKey(SpeechLevel.Standard, VerbTense.Future_Definite);
            KoreanVerbConjugationList[item].VisualRule = "-겠어요";
            KoreanVerbConjugationList[item].m_ConnectionRule = ConnectionRule.notApplicable;
            KoreanVerbConjugationList[item].SetNewRule(VowelType.BrightVowel, "겠어요", SuffixFirstSylableState.notApplicable);
            KoreanVerbConjugationList[item].SetNewRule(VowelType.Consonant, "겠어요", SuffixFirstSylableState.notApplicable);
            KoreanVerbConjugationList[item].SetNewRule(VowelType.DarkVowel, "겠어요", SuffixFirstSylableState.notApplicable);
            KoreanVerbConjugationList[item].SetNewRule(VowelType.NeutralVowel, "겠어요", SuffixFirstSylableState.notApplicable);

            // Casual future uses the single suffix 겠어 for all stems.
            item = GenerateKey(SpeechLevel.Casual, VerbTense.Future_Definite);
            KoreanVerbConjugationList[item].VisualRule = "-겠어";
            KoreanVerbConjugationList[item].m_ConnectionRule = ConnectionRule.notApplicable;
            KoreanVerbConjugationList[item].SetNewRule(VowelType.BrightVowel, "겠어", SuffixFirstSylableState.notApplicable);
            KoreanVerbConjugationList[item].SetNewRule(VowelType.Consonant, "겠어", SuffixFirstSylableState.notApplicable);
            KoreanVerbConjugationList[item].SetNewRule(VowelType.DarkVowel, "겠어", SuffixFirstSylableState.notApplicable);
            KoreanVerbConjugationList[item].SetNewRule(VowelType.NeutralVowel, "겠어", SuffixFirstSylableState.notApplicable);

            // Low_Casual future uses the single suffix 겠다 for all stems.
            item = GenerateKey(SpeechLevel.Low_Casual, VerbTense.Future_Definite);
            KoreanVerbConjugationList[item].VisualRule = "-겠다";
            KoreanVerbConjugationList[item].m_ConnectionRule = ConnectionRule.notApplicable;
            KoreanVerbConjugationList[item].SetNewRule(VowelType.BrightVowel, "겠다", SuffixFirstSylableState.notApplicable);
            KoreanVerbConjugationList[item].SetNewRule(VowelType.Consonant, "겠다", SuffixFirstSylableState.notApplicable);
            KoreanVerbConjugationList[item].SetNewRule(VowelType.DarkVowel, "겠다", SuffixFirstSylableState.notApplicable);
            KoreanVerbConjugationList[item].SetNewRule(VowelType.NeutralVowel, "겠다", SuffixFirstSylableState.notApplicable);

            //VerbTense.Future_Probable
            item = GenerateKey(SpeechLevel.Formal_High, VerbTense.Future_Probable);
            // Future_Probable blocks start here. The suffix strings contain a space, so whatever
            // joins them to a stem keeps that space in the result.
            KoreanVerbConjugationList[item].VisualRule = "-(으)실 겁니다";
            KoreanVerbConjugationList[item].m_ConnectionRule = ConnectionRule.CheckForVowelinFinalPositionOnly;
            KoreanVerbConjugationList[item].SetNewRule(VowelType.BrightVowel, "실 겁니다", SuffixFirstSylableState.notApplicable);
            KoreanVerbConjugationList[item].SetNewRule(VowelType.Consonant, "으실 겁니다", SuffixFirstSylableState.notApplicable);
            KoreanVerbConjugationList[item].SetNewRule(VowelType.DarkVowel, "실 겁니다", SuffixFirstSylableState.notApplicable);
            KoreanVerbConjugationList[item].SetNewRule(VowelType.NeutralVowel, "실 겁니다", SuffixFirstSylableState.notApplicable);

            // The ㄹ/을 alternation: vowel-final stems get a lone ㄹ flagged SingleConsonant, and
            // consonant-final stems get 을겁니다. This Formal form has no inner space.
            item = GenerateKey(SpeechLevel.Formal, VerbTense.Future_Probable);
            KoreanVerbConjugationList[item].VisualRule = "-(으)ㄹ겁니다";
            KoreanVerbConjugationList[item].m_ConnectionRule = ConnectionRule.CheckForVowelinFinalPositionOnly;
            KoreanVerbConjugationList[item].SetNewRule(VowelType.BrightVowel, "ㄹ겁니다", SuffixFirstSylableState.SingleConsonant);
            KoreanVerbConjugationList[item].SetNewRule(VowelType.Consonant, "을겁니다", SuffixFirstSylableState.notApplicable);
            KoreanVerbConjugationList[item].SetNewRule(VowelType.DarkVowel, "ㄹ겁니다", SuffixFirstSylableState.SingleConsonant);
            KoreanVerbConjugationList[item].SetNewRule(VowelType.NeutralVowel, "ㄹ겁니다", SuffixFirstSylableState.SingleConsonant);

            // Honorific probable future. As in the Formal_High block, 으 is added only for the
            // Consonant type.
            item = GenerateKey(SpeechLevel.Standard_High, VerbTense.Future_Probable);
            KoreanVerbConjugationList[item].VisualRule = "-(으)실 거예요";
            KoreanVerbConjugationList[item].m_ConnectionRule = ConnectionRule.CheckForVowelinFinalPositionOnly;
            KoreanVerbConjugationList[item].SetNewRule(VowelType.BrightVowel, "실 거예요", SuffixFirstSylableState.notApplicable);
            KoreanVerbConjugationList[item].SetNewRule(VowelType.Consonant, "으실 거예요", SuffixFirstSylableState.notApplicable);
            KoreanVerbConjugationList[item].SetNewRule(VowelType.DarkVowel, "실 거예요", SuffixFirstSylableState.notApplicable);
            KoreanVerbConjugationList[item].SetNewRule(VowelType.NeutralVowel, "실 거예요", SuffixFirstSylableState.notApplicable);

            // Standard probable future follows the ㄹ/을 pattern. The VisualRule text is
            // display-only and does not affect the suffixes.
            item = GenerateKey(SpeechLevel.Standard, VerbTense.Future_Probable);
            KoreanVerbConjugationList[item].VisualRule = "-(으)ㄹ거예요 ";
            KoreanVerbConjugationList[item].m_ConnectionRule = ConnectionRule.CheckForVowelinFinalPositionOnly;
            KoreanVerbConjugationList[item].SetNewRule(VowelType.BrightVowel, "ㄹ거예요", SuffixFirstSylableState.SingleConsonant);
            KoreanVerbConjugationList[item].SetNewRule(VowelType.Consonant, "을거예요", SuffixFirstSylableState.notApplicable);
            KoreanVerbConjugationList[item].SetNewRule(VowelType.DarkVowel, "ㄹ거예요", SuffixFirstSylableState.SingleConsonant);
            KoreanVerbConjugationList[item].SetNewRule(VowelType.NeutralVowel, "ㄹ거예요", SuffixFirstSylableState.SingleConsonant);

            item = GenerateKey(SpeechLevel.Casual, VerbTense.Future_Probable);
            // Casual probable future keeps a space between the ㄹ or 을 part and 거야.
            KoreanVerbConjugationList[item].VisualRule = "-(으)ㄹ 거야";
            KoreanVerbConjugationList[item].m_ConnectionRule = ConnectionRule.CheckForVowelinFinalPositionOnly;
            KoreanVerbConjugationList[item].SetNewRule(VowelType.BrightVowel, "ㄹ 거야", SuffixFirstSylableState.SingleConsonant);
            KoreanVerbConjugationList[item].SetNewRule(VowelType.Consonant, "을 거야", SuffixFirstSylableState.notApplicable);
            KoreanVerbConjugationList[item].SetNewRule(VowelType.DarkVowel, "ㄹ 거야", SuffixFirstSylableState.SingleConsonant);
            KoreanVerbConjugationList[item].SetNewRule(VowelType.NeutralVowel, "ㄹ 거야", SuffixFirstSylableState.SingleConsonant);

            item = GenerateKey(SpeechLevel.Low_Casual, VerbTense.Future_Probable);
            // Low_Casual probable future follows the Casual block, ending in 거다.
            KoreanVerbConjugationList[item].VisualRule = "-(으)ㄹ 거다";
            KoreanVerbConjugationList[item].m_ConnectionRule = ConnectionRule.CheckForVowelinFinalPositionOnly;
            KoreanVerbConjugationList[item].SetNewRule(VowelType.BrightVowel, "ㄹ 거다", SuffixFirstSylableState.SingleConsonant);
            KoreanVerbConjugationList[item].SetNewRule(VowelType.Consonant, "을 거다", SuffixFirstSylableState.notApplicable);
            KoreanVerbConjugationList[item].SetNewRule(VowelType.DarkVowel, "ㄹ 거다", SuffixFirstSylableState.SingleConsonant);
            KoreanVerbConjugationList[item].SetNewRule(VowelType.NeutralVowel, "ㄹ 거다", SuffixFirstSylableState.SingleConsonant);

            //VerbTense.Imparative
            item = GenerateKey(SpeechLevel.Formal_High, VerbTense.Imparative);
            // Imperative blocks start here (the enum member is spelled Imparative). Formal_High
            // and Formal store identical 십시오 rules.
            KoreanVerbConjugationList[item].VisualRule = "-(으)십시오";
            KoreanVerbConjugationList[item].m_ConnectionRule = ConnectionRule.CheckForVowelinFinalPositionOnly;
            KoreanVerbConjugationList[item].SetNewRule(VowelType.BrightVowel, "십시오", SuffixFirstSylableState.notApplicable);
            KoreanVerbConjugationList[item].SetNewRule(VowelType.Consonant, "으십시오", SuffixFirstSylableState.notApplicable);
            KoreanVerbConjugationList[item].SetNewRule(VowelType.DarkVowel, "십시오", SuffixFirstSylableState.notApplicable);
            KoreanVerbConjugationList[item].SetNewRule(VowelType.NeutralVowel, "십시오", SuffixFirstSylableState.notApplicable);

            // This block repeats Formal_High value for value. Changing one imperative form does
            // not update the other.
            item = GenerateKey(SpeechLevel.Formal, VerbTense.Imparative);
            KoreanVerbConjugationList[item].VisualRule = "-(으)십시오";
            KoreanVerbConjugationList[item].m_ConnectionRule = ConnectionRule.CheckForVowelinFinalPositionOnly;
            KoreanVerbConjugationList[item].SetNewRule(VowelType.BrightVowel, "십시오", SuffixFirstSylableState.notApplicable);
            KoreanVerbConjugationList[item].SetNewRule(VowelType.Consonant, "으십시오", SuffixFirstSylableState.notApplicable);
            KoreanVerbConjugationList[item].SetNewRule(VowelType.DarkVowel, "십시오", SuffixFirstSylableState.notApplicable);
            KoreanVerbConjugationList[item].SetNewRule(VowelType.NeutralVowel, "십시오", SuffixFirstSylableState.notApplicable);

            // Standard_High imperative stores the same suffixes as Standard_High Simple_Present.
            item = GenerateKey(SpeechLevel.Standard_High, VerbTense.Imparative);
            KoreanVerbConjugationList[item].VisualRule = "-(으)세요";
            KoreanVerbConjugationList[item].m_ConnectionRule = ConnectionRule.CheckForVowelinFinalPositionOnly;
            KoreanVerbConjugationList[item].SetNewRule(VowelType.BrightVowel, "세요", SuffixFirstSylableState.notApplicable);
            KoreanVerbConjugationList[item].SetNewRule(VowelType.Consonant, "으세요", SuffixFirstSylableState.notApplicable);
            KoreanVerbConjugationList[item].SetNewRule(VowelType.DarkVowel, "세요", SuffixFirstSylableState.notApplicable);
            KoreanVerbConjugationList[item].SetNewRule(VowelType.NeutralVowel, "세요", SuffixFirstSylableState.notApplicable);

            item = GenerateKey(SpeechLevel.Standard, VerbTense.Imparative);
            // Standard imperative reuses the present-tense harmony endings 아요 and 어요.
            KoreanVerbConjugationList[item].VisualRule = "-어(아,여)요";
            KoreanVerbConjugationList[item].m_ConnectionRule = ConnectionRule.CheckVowelinEntireLastSylable;
            KoreanVerbConjugationList[item].SetNewRule(VowelType.BrightVowel, "아요", SuffixFirstSylableState.notApplicable);
            KoreanVerbConjugationList[item].SetNewRule(VowelType.Consonant, "should not get here!", SuffixFirstSylableState.notApplicable);
            KoreanVerbConjugationList[item].SetNewRule(VowelType.DarkVowel, "어요", SuffixFirstSylableState.notApplicable);
            KoreanVerbConjugationList[item].SetNewRule(VowelType.NeutralVowel, "어요", SuffixFirstSylableState.notApplicable);

            item = GenerateKey(SpeechLevel.Casual, VerbTense.Imparative);
            // Casual imperative reuses the present-tense endings 아 and 어.
            KoreanVerbConjugationList[item].VisualRule = "-어(아,여)";
            KoreanVerbConjugationList[item].m_ConnectionRule = ConnectionRule.CheckVowelinEntireLastSylable;
            KoreanVerbConjugationList[item].SetNewRule(VowelType.BrightVowel, "아", SuffixFirstSylableState.notApplicable);
            KoreanVerbConjugationList[item].SetNewRule(VowelType.Consonant, "should not get here!", SuffixFirstSylableState.notApplicable);
            KoreanVerbConjugationList[item].SetNewRule(VowelType.DarkVowel, "어", SuffixFirstSylableState.notApplicable);
            KoreanVerbConjugationList[item].SetNewRule(VowelType.NeutralVowel, "어", SuffixFirstSylableState.notApplicable);

            item = GenerateKey(SpeechLevel.Low_Casual, VerbTense.Imparative);
            // Low_Casual imperative adds 라 to the harmony vowel: 아라 or 어라.
            KoreanVerbConjugationList[item].VisualRule = "-어(아,여)라";
            KoreanVerbConjugationList[item].m_ConnectionRule = ConnectionRule.CheckVowelinEntireLastSylable;
            KoreanVerbConjugationList[item].SetNewRule(VowelType.BrightVowel, "아라", SuffixFirstSylableState.notApplicable);
            KoreanVerbConjugationList[item].SetNewRule(VowelType.Consonant, "should not get here!", SuffixFirstSylableState.notApplicable);
            KoreanVerbConjugationList[item].SetNewRule(VowelType.DarkVowel, "어라", SuffixFirstSylableState.notApplicable);
            KoreanVerbConjugationList[item].SetNewRule(VowelType.NeutralVowel, "어라", SuffixFirstSylableState.notApplicable);

            //VerbTense.Propositive
            item = GenerateKey(SpeechLevel.Formal_High, VerbTense.Propositive);
            // Propositive blocks start here. Formal_High and Formal both use the ㅂ/읍 alternation
            // with 시다.
            KoreanVerbConjugationList[item].VisualRule = "-(으)ㅂ시다";
            KoreanVerbConjugationList[item].m_ConnectionRule = ConnectionRule.CheckForVowelinFinalPositionOnly;
            KoreanVerbConjugationList[item].SetNewRule(VowelType.BrightVowel, "ㅂ시다", SuffixFirstSylableState.SingleConsonant);
            KoreanVerbConjugationList[item].SetNewRule(VowelType.Consonant, "읍시다", SuffixFirstSylableState.notApplicable);
            KoreanVerbConjugationList[item].SetNewRule(VowelType.DarkVowel, "ㅂ시다", SuffixFirstSylableState.SingleConsonant);
            KoreanVerbConjugationList[item].SetNewRule(VowelType.NeutralVowel, "ㅂ시다", SuffixFirstSylableState.SingleConsonant);

            item = GenerateKey(SpeechLevel.Formal, VerbTense.Propositive);
            // Same as Formal_High: lone ㅂ for vowel-final stems and 읍시다 after a consonant.
            KoreanVerbConjugationList[item].VisualRule = "-(으)ㅂ시다";
            KoreanVerbConjugationList[item].m_ConnectionRule = ConnectionRule.CheckForVowelinFinalPositionOnly;
            KoreanVerbConjugationList[item].SetNewRule(VowelType.BrightVowel, "ㅂ시다", SuffixFirstSylableState.SingleConsonant);
            KoreanVerbConjugationList[item].SetNewRule(VowelType.Consonant, "읍시다", SuffixFirstSylableState.notApplicable);
            KoreanVerbConjugationList[item].SetNewRule(VowelType.DarkVowel, "ㅂ시다", SuffixFirstSylableState.SingleConsonant);
            KoreanVerbConjugationList[item].SetNewRule(VowelType.NeutralVowel, "ㅂ시다", SuffixFirstSylableState.SingleConsonant);

            item = GenerateKey(SpeechLevel.Standard_High, VerbTense.Propositive);
            // Standard_High propositive uses the harmony rule and the same 아요 and 어요 suffixes as
            // Standard.
            KoreanVerbConjugationList[item].VisualRule = "-어(아,여)요";
            KoreanVerbConjugationList[item].m_ConnectionRule = ConnectionRule.CheckVowelinEntireLastSylable;
            KoreanVerbConjugationList[item].SetNewRule(VowelType.BrightVowel, "아요", SuffixFirstSylableState.notApplicable);
            KoreanVerbConjugationList[item].SetNewRule(VowelType.Consonant, "should not get here!", SuffixFirstSylableState.notApplicable);
            KoreanVerbConjugationList[item].SetNewRule(VowelType.DarkVowel, "어요", SuffixFirstSylableState.notApplicable);
            KoreanVerbConjugationList[item].SetNewRule(VowelType.NeutralVowel, "어요", SuffixFirstSylableState.notApplicable);

            item = GenerateKey(SpeechLevel.Standard, VerbTense.Propositive);
            // Identical to the Standard_High propositive rules.
            KoreanVerbConjugationList[item].VisualRule = "-어(아,여)요";
            KoreanVerbConjugationList[item].m_ConnectionRule = ConnectionRule.CheckVowelinEntireLastSylable;
            KoreanVerbConjugationList[item].SetNewRule(VowelType.BrightVowel, "아요", SuffixFirstSylableState.notApplicable);
            KoreanVerbConjugationList[item].SetNewRule(VowelType.Consonant, "should not get here!", SuffixFirstSylableState.notApplicable);
            KoreanVerbConjugationList[item].SetNewRule(VowelType.DarkVowel, "어요", SuffixFirstSylableState.notApplicable);
            KoreanVerbConjugationList[item].SetNewRule(VowelType.NeutralVowel, "어요", SuffixFirstSylableState.notApplicable);

            item = GenerateKey(SpeechLevel.Casual, VerbTense.Propositive);
            // Casual propositive reuses 아 and 어, the same as the casual present and imperative
            // forms.
            KoreanVerbConjugationList[item].VisualRule = "-어(아,여)";
            KoreanVerbConjugationList[item].m_ConnectionRule = ConnectionRule.CheckVowelinEntireLastSylable;
            KoreanVerbConjugationList[item].SetNewRule(VowelType.BrightVowel, "아", SuffixFirstSylableState.notApplicable);
            KoreanVerbConjugationList[item].SetNewRule(VowelType.Consonant, "should not get here!", SuffixFirstSylableState.notApplicable);
            KoreanVerbConjugationList[item].SetNewRule(VowelType.DarkVowel, "어", SuffixFirstSylableState.notApplicable);
            KoreanVerbConjugationList[item].SetNewRule(VowelType.NeutralVowel, "어", SuffixFirstSylableState.notApplicable);

            item = GenerateKey(SpeechLevel.Low_Casual, VerbTense.Propositive);
            KoreanVerbConjugationList[item].VisualRule = "-자";
            // The last notApplicable case: every vowel type gets 자.
            KoreanVerbConjugationList[item].m_ConnectionRule = ConnectionRule.notApplicable;
            KoreanVerbConjugationList[item].SetNewRule(VowelType.BrightVowel, "자", SuffixFirstSylableState.notApplicable);
            KoreanVerbConjugationList[item].SetNewRule(VowelType.Consonant, "자", SuffixFirstSylableState.notApplicable);
            KoreanVerbConjugationList[item].SetNewRule(VowelType.DarkVowel, "자", SuffixFirstSylableState.notApplicable);
            KoreanVerbConjugationList[item].SetNewRule(VowelType.NeutralVowel, "자", SuffixFirstSylableState.notApplicable);
        }

        /// <summary>
        /// Returns the letter for the last entry of the word's letter list, as produced by the
        /// PureTranliteration helpers. It does not read the table, so it works on any instance.
        /// </summary>
        public string GetLastCharacter(string word)
        {
            // A new Transliterator is created on each call. The word goes through
            // GetInitialWordList, and that result feeds GetLetterList.
            PureTranliteration.Transliterator RomanConvert = new PureTranliteration.Transliterator();
            var finder = RomanConvert.GetInitialWordList(word);
            var letterlist = RomanConvert.GetLetterList(finder);

            // The last index is Count minus 1. The helpers must produce at least one letter for
            // the word; otherwise the index is -1 and the lookup below fails.
            var lastEntry = letterlist.Count - 1;
            string retValue = "";
            PureTranliteration.Proof korean = new PureTranliteration.Proof();
            // The entry's LetterNumber and IsVowel flag together choose the Hangul letter
            // returned. The result holds only that one letter.
            retValue += korean.GetHangukLetter(letterlist[lastEntry].LetterNumber, letterlist[lastEntry].IsVowel);
            return retValue;
        }
    }
}
