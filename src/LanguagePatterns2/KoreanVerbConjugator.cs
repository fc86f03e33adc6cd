/*
 * Builds and serves a table of Korean verb-ending rules keyed by speech level and tense. The
 * constructor calls Initialize. Initialize first creates an empty KoreanVerbConjugation for every
 * speech-level and tense pair that PreConjugatedKoreanVerbList reports. It then fills chosen
 * entries with a display pattern, a connection rule and one ending per VowelType.
 * GetKoreanVerbConjugation passes its two strings through the same GenerateKey used during setup,
 * so setup and lookup share one key format. GetLastCharacter is a separate helper that runs a word
 * through the PureTranliteration types and returns its final letter as Hangul.
 */
using System;
using System.Collections.Generic;

namespace LanguagePatterns2
{
    public class KoreanVerbConjugator
    {
        #region member fields
        /// <summary>
        /// Maps a normalized "level : tense" key to its rule entry. Only GenerateKey output is ever
        /// used as a key, so every key is lower-case with trimmed parts.
        /// </summary>
        private Dictionary<string, KoreanVerbConjugation> KoreanVerbConjugationList;
        #endregion
               
        #region constructor
        /// <summary>
        /// All rule data is built here, so an instance is ready for lookups as soon as it exists;
        /// nothing else has to be called first.
        /// </summary>
        public KoreanVerbConjugator()
        {
            Initialize();
        }
        #endregion

        #region private methods
        /// <summary>
        /// Joins the two parts as lower-cased, trimmed text around " : ". Because of this, lookups
        /// ignore case and surrounding spaces. For example, " Formal_High" and "simple_present "
        /// give "formal_high : simple_present".
        /// </summary>
        public string GenerateKey(string SpeechLevelItem, string VerbTenseItem)
        {
            string temp = "";

            // Each part is lower-cased before it is trimmed, and the two parts are then joined
            // with " : ". Two inputs that differ only in case or outer whitespace therefore
            // produce the same key.
            temp = SpeechLevelItem.ToLower().Trim() + " : " + VerbTenseItem.ToLower().Trim();
            return temp;
        }
        /// <summary>
        /// Turns the enum names into strings and sends them through the string overload.
        /// SpeechLevel.Standard_High with VerbTense.Future_Definite yields "standard_high :
        /// future_definite", which matches the keys Initialize seeded from the string lists,
        /// provided those lists spell the names the same way.
        /// </summary>
        private string GenerateKey(SpeechLevel Level, VerbTense Tense)
        {
            return GenerateKey(Level.ToString(), Tense.ToString());
        }

        /// <summary>
        /// Looks up the rule entry for a speech level and tense given as text. The strings are
        /// normalized exactly as at setup, so "FORMAL" and "formal" find the same entry. An unknown
        /// pair does not throw and does not return null. It returns a new, blank
        /// KoreanVerbConjugation instead.
        /// </summary>
        public  KoreanVerbConjugation GetKoreanVerbConjugation(string mSpeechLevel, 
            string mVerbTense)
        {
            // This object is built on every call but is returned only when the key is missing.
            // Callers therefore always receive a non-null result.
            KoreanVerbConjugation temp = new KoreanVerbConjugation();
            string mKey = this.GenerateKey(mSpeechLevel, mVerbTense);
                
            // ContainsKey is checked before the indexer is used, because the Dictionary indexer
            // would throw KeyNotFoundException for a missing key.
            if(this.KoreanVerbConjugationList.ContainsKey(mKey))
            {
                return this.KoreanVerbConjugationList[mKey];
            }

            return temp;
        }
        /// <summary>
        /// Fills the table in two phases, and their order matters. The nested loops seed a blank
        /// entry for each level and tense pair. The blocks below it then read entries back through
        /// the indexer and set their fields. Without the seeding, each indexer read would throw
        /// KeyNotFoundException.
        /// </summary>
        private void Initialize()
        {
            // A fresh dictionary is created here, which drops any earlier contents.
            this.KoreanVerbConjugationList = new Dictionary<string,KoreanVerbConjugation>();
            
            // The speech levels and tenses used for seeding come from this list object, not from
            // the SpeechLevel and VerbTense enums. Every enum pair used below must therefore also
            // appear here with the same spelling once lower-cased.
            PreConjugatedKoreanVerbList PLVTemp = new PreConjugatedKoreanVerbList();
            List<string> SLTemp = PLVTemp.GetListOfSpeechLevels();
            List<string> VTTemp = PLVTemp.GetListOfVerbTenses();
           
            // With L speech levels and T tenses this adds L times T blank entries; 6 levels and 6
            // tenses, for example, give 36.
            for(int i = 0; i < SLTemp.Count; i++)
            {
                for(int j = 0; j < VTTemp.Count; j++)
                {
                    string Key = this.GenerateKey(SLTemp[i], VTTemp[j]);
                    // Dictionary.Add throws ArgumentException on a duplicate key. If two listed
                    // names become equal after lower-casing and trimming, construction fails here.
                    this.KoreanVerbConjugationList.Add(Key, new KoreanVerbConjugation());
                }
            }
    
            string key;
            KoreanVerbConjugation KVC;            

            // now I gotta add all the rules
            key = "";
            
            // Every block from here on follows the same steps: build the key from the enums, fetch
            // the seeded entry, then set VisualRule, m_ConnectionRule and exactly four endings,
            // one per VowelType.
            key = GenerateKey(SpeechLevel.Formal_High, VerbTense.Simple_Present);
            // Uses the indexer rather than Add, so the entry must already exist from the seeding
            // loop. A pair missing from the lists would throw KeyNotFoundException here.
            KVC = this.KoreanVerbConjugationList[key];
            // VisualRule is the human-readable form. The parenthesized part, such as (으), marks
            // the piece used only after some stems.
            KVC.VisualRule = "-(으)십니다";
            // In every block that uses CheckForVowelinFinalPositionOnly, the three vowel types
            // share one ending and only Consonant differs, usually by adding 으 or switching ㅂ to
            // 습.
            KVC.m_ConnectionRule = ConnectionRule.CheckForVowelinFinalPositionOnly;
            // A stem ending in a consonant takes the linking 으, as in the other honorific rules.
            KVC.SetNewRule(VowelType.BrightVowel, "십니다", SuffixFirstSylableState.notApplicable);
            // The Consonant ending carries the extra 으 syllable before the shared suffix, so here
            // 으십니다 is used against 십니다 for the vowel types.
            KVC.SetNewRule(VowelType.Consonant, "으십니다", SuffixFirstSylableState.notApplicable);
            KVC.SetNewRule(VowelType.DarkVowel, "십니다", SuffixFirstSylableState.notApplicable);
            KVC.SetNewRule(VowelType.NeutralVowel, "십니다", SuffixFirstSylableState.notApplicable);

            // Formal present splits ㅂ니다 after a vowel from 습니다 after a consonant.
            key = GenerateKey(SpeechLevel.Formal, VerbTense.Simple_Present);
            KVC = this.KoreanVerbConjugationList[key];
            KVC.VisualRule = "-ㅂ/습니다";
            KVC.m_ConnectionRule = ConnectionRule.CheckForVowelinFinalPositionOnly;
            // In every block, each ending that starts with a bare jamo (ㅂ, ㄴ or ㄹ) is flagged
            // SingleConsonant. Each ending that starts with a full syllable is flagged
            // notApplicable.
            KVC.SetNewRule(VowelType.BrightVowel, "ㅂ니다", SuffixFirstSylableState.SingleConsonant);
            KVC.SetNewRule(VowelType.Consonant, "습니다", SuffixFirstSylableState.notApplicable);
            KVC.SetNewRule(VowelType.DarkVowel, "ㅂ니다", SuffixFirstSylableState.SingleConsonant);
            KVC.SetNewRule(VowelType.NeutralVowel, "ㅂ니다", SuffixFirstSylableState.SingleConsonant);


            // Polite honorific present works the same way as the formal honorific: 세요 after a
            // vowel, 으세요 after a consonant.
            key = GenerateKey(SpeechLevel.Standard_High, VerbTense.Simple_Present);
            KVC = this.KoreanVerbConjugationList[key];
            KVC.VisualRule = "-(으)세요";
            KVC.m_ConnectionRule = ConnectionRule.CheckForVowelinFinalPositionOnly;
            KVC.SetNewRule(VowelType.BrightVowel, "세요", SuffixFirstSylableState.notApplicable);
            KVC.SetNewRule(VowelType.Consonant, "으세요", SuffixFirstSylableState.notApplicable);
            KVC.SetNewRule(VowelType.DarkVowel, "세요", SuffixFirstSylableState.notApplicable);
            KVC.SetNewRule(VowelType.NeutralVowel, "세요", SuffixFirstSylableState.notApplicable);

            // This is the first block whose ending depends on vowel quality rather than on whether
            // the stem ends in a consonant.
            key = GenerateKey(SpeechLevel.Standard, VerbTense.Simple_Present);
            KVC = this.KoreanVerbConjugationList[key];
            KVC.VisualRule = "-어(아,여)요";
            // In every CheckVowelinEntireLastSylable block, BrightVowel takes the 아 form, and
            // DarkVowel and NeutralVowel take the 어 form.
            KVC.m_ConnectionRule = ConnectionRule.CheckVowelinEntireLastSylable;
            KVC.SetNewRule(VowelType.BrightVowel, "아요", SuffixFirstSylableState.notApplicable);
            // In these blocks the Consonant slot holds an English text message rather than a
            // Hangul ending.
            KVC.SetNewRule(VowelType.Consonant, "Should not exists!!", SuffixFirstSylableState.notApplicable);
            KVC.SetNewRule(VowelType.DarkVowel, "어요", SuffixFirstSylableState.notApplicable);
            KVC.SetNewRule(VowelType.NeutralVowel, "어요", SuffixFirstSylableState.notApplicable);

            // Casual present is the standard present with 요 removed: 아 or 어.
            key = GenerateKey(SpeechLevel.Casual, VerbTense.Simple_Present);
            KVC = this.KoreanVerbConjugationList[key];
            KVC.VisualRule = "-어(아,여)";
            KVC.m_ConnectionRule = ConnectionRule.CheckVowelinEntireLastSylable;
            KVC.SetNewRule(VowelType.BrightVowel, "아", SuffixFirstSylableState.notApplicable);
            KVC.SetNewRule(VowelType.Consonant, "Should not exists!!", SuffixFirstSylableState.notApplicable);
            KVC.SetNewRule(VowelType.DarkVowel, "어", SuffixFirstSylableState.notApplicable);
            KVC.SetNewRule(VowelType.NeutralVowel, "어", SuffixFirstSylableState.notApplicable);

            // Plain present uses ㄴ다 after a vowel, flagged SingleConsonant, and 는다 after a
            // consonant.
            key = GenerateKey(SpeechLevel.Low_Casual, VerbTense.Simple_Present);
            KVC = this.KoreanVerbConjugationList[key];
            KVC.VisualRule = "-ㄴ/는다";
            KVC.m_ConnectionRule = ConnectionRule.CheckForVowelinFinalPositionOnly;
            KVC.SetNewRule(VowelType.BrightVowel, "ㄴ다", SuffixFirstSylableState.SingleConsonant);
            KVC.SetNewRule(VowelType.Consonant, "는다", SuffixFirstSylableState.notApplicable);
            KVC.SetNewRule(VowelType.DarkVowel, "ㄴ다", SuffixFirstSylableState.SingleConsonant);
            KVC.SetNewRule(VowelType.NeutralVowel, "ㄴ다", SuffixFirstSylableState.SingleConsonant);

            //-------------------simple past ---- speech level 1 -------- (03/26/2009) --------
            key = GenerateKey(SpeechLevel.Formal_High, VerbTense.Simple_Past);
            // Honorific past adds 셨 to the honorific pattern, so a consonant stem again takes
            // 으셨습니다.
            KVC = this.KoreanVerbConjugationList[key];
            KVC.VisualRule = "-(으)셨습니다";
            KVC.m_ConnectionRule = ConnectionRule.CheckForVowelinFinalPositionOnly;
            KVC.SetNewRule(VowelType.BrightVowel, "셨습니다", SuffixFirstSylableState.notApplicable);
            KVC.SetNewRule(VowelType.Consonant, "으셨습니다", SuffixFirstSylableState.notApplicable);
            KVC.SetNewRule(VowelType.DarkVowel, "셨습니다", SuffixFirstSylableState.notApplicable);
            KVC.SetNewRule(VowelType.NeutralVowel, "셨습니다", SuffixFirstSylableState.notApplicable);
    
            //-------------------simple past ---- speech level 2 -------- --------
            key = GenerateKey(SpeechLevel.Formal, VerbTense.Simple_Past);
            // Plain formal past picks 았 or 엇 by vowel quality, so this tense uses
            // CheckVowelinEntireLastSylable while the honorific past above uses
            // CheckForVowelinFinalPositionOnly.
            KVC = this.KoreanVerbConjugationList[key];
            KVC.VisualRule = "-었(았, 였)습니다";
            // Switches to the whole-syllable vowel check: a bright vowel gives 았습니다, and a dark or
            // neutral vowel gives 었습니다.
            KVC.m_ConnectionRule = ConnectionRule.CheckVowelinEntireLastSylable;
            KVC.SetNewRule(VowelType.BrightVowel, "았습니다", SuffixFirstSylableState.notApplicable);
            KVC.SetNewRule(VowelType.Consonant, "Should not Get here!", SuffixFirstSylableState.notApplicable);
            KVC.SetNewRule(VowelType.DarkVowel, "었습니다", SuffixFirstSylableState.notApplicable);
            KVC.SetNewRule(VowelType.NeutralVowel, "었습니다", SuffixFirstSylableState.notApplicable);
            
            //-------------------simple past ---- speech level 3 -------- --------
            key = GenerateKey(SpeechLevel.Standard_High, VerbTense.Simple_Past);
            // Polite honorific past follows the honorific pattern: 셨어요 or 으셨어요.
            KVC = this.KoreanVerbConjugationList[key];
            KVC.VisualRule = "-(으)셨어요";
            KVC.m_ConnectionRule = ConnectionRule.CheckForVowelinFinalPositionOnly;
            KVC.SetNewRule(VowelType.BrightVowel, "셨어요", SuffixFirstSylableState.notApplicable);
            KVC.SetNewRule(VowelType.Consonant, "으셨어요", SuffixFirstSylableState.notApplicable);
            KVC.SetNewRule(VowelType.DarkVowel, "셨어요", SuffixFirstSylableState.notApplicable);
            KVC.SetNewRule(VowelType.NeutralVowel, "셨어요", SuffixFirstSylableState.notApplicable);
            
            //------13------- simple past ---- speech level 4 -------- --------
            key = GenerateKey(SpeechLevel.Standard, VerbTense.Simple_Past);
            // Standard past uses the same 았 or 었 choice, followed by 어요.
            KVC = this.KoreanVerbConjugationList[key];
            KVC.VisualRule = "-었(았, 였)어요";
            KVC.m_ConnectionRule = ConnectionRule.CheckVowelinEntireLastSylable;
            KVC.SetNewRule(VowelType.BrightVowel, "았어요", SuffixFirstSylableState.notApplicable);
            KVC.SetNewRule(VowelType.Consonant, "Should not Get Here!", SuffixFirstSylableState.notApplicable);
            KVC.SetNewRule(VowelType.DarkVowel, "었어요", SuffixFirstSylableState.notApplicable);
            KVC.SetNewRule(VowelType.NeutralVowel, "었어요", SuffixFirstSylableState.notApplicable);

            //------14------- simple past ---- speech level 5 -------- --------
            key = GenerateKey(SpeechLevel.Casual, VerbTense.Simple_Past);
            // Casual past uses the same pattern as the standard past but without 요.
            KVC = this.KoreanVerbConjugationList[key];
            KVC.VisualRule = "-었(았, 였)어";
            KVC.m_ConnectionRule = ConnectionRule.CheckVowelinEntireLastSylable;
            KVC.SetNewRule(VowelType.BrightVowel, "았어", SuffixFirstSylableState.notApplicable);
            KVC.SetNewRule(VowelType.Consonant, "should not get here!", SuffixFirstSylableState.notApplicable);
            KVC.SetNewRule(VowelType.DarkVowel, "었어", SuffixFirstSylableState.notApplicable);
            KVC.SetNewRule(VowelType.NeutralVowel, "었어", SuffixFirstSylableState.notApplicable);
            
            //----15------- simple past ---- speech level 6 --------
            key = GenerateKey(SpeechLevel.Low_Casual, VerbTense.Simple_Past);
            // Plain past ends in 다 after 았 or 었.
            KVC = this.KoreanVerbConjugationList[key];
            KVC.VisualRule = "-었(았, 였)다";
            KVC.m_ConnectionRule = ConnectionRule.CheckVowelinEntireLastSylable;
            KVC.SetNewRule(VowelType.BrightVowel, "았다", SuffixFirstSylableState.notApplicable);
            KVC.SetNewRule(VowelType.Consonant, "should not get here!", SuffixFirstSylableState.notApplicable);
            KVC.SetNewRule(VowelType.DarkVowel, "었다", SuffixFirstSylableState.notApplicable);
            KVC.SetNewRule(VowelType.NeutralVowel, "었다", SuffixFirstSylableState.notApplicable);

            //--------Future(Definite)
            key = GenerateKey(SpeechLevel.Formal_High, VerbTense.Future_Definite);
            // Honorific definite future inserts 시 before 겠, and 으 before 시 after a consonant.
            KVC = this.KoreanVerbConjugationList[key];
            KVC.VisualRule = "-(으)시겠습니다";
            KVC.m_ConnectionRule = ConnectionRule.CheckForVowelinFinalPositionOnly;
            KVC.SetNewRule(VowelType.BrightVowel, "시겠습니다", SuffixFirstSylableState.notApplicable);
            KVC.SetNewRule(VowelType.Consonant, "으시겠습니다", SuffixFirstSylableState.notApplicable);
            KVC.SetNewRule(VowelType.DarkVowel, "시겠습니다", SuffixFirstSylableState.notApplicable);
            KVC.SetNewRule(VowelType.NeutralVowel, "시겠습니다", SuffixFirstSylableState.notApplicable);

            // This is the first block with no stem condition. All four VowelType entries hold the
            // same 겠습니다.
            key = GenerateKey(SpeechLevel.Formal, VerbTense.Future_Definite);
            KVC = this.KoreanVerbConjugationList[key];
            KVC.VisualRule = "-겠습니다";
            // Every block set to notApplicable stores identical endings for all four vowel types,
            // so nothing about the stem changes the result.
            KVC.m_ConnectionRule = ConnectionRule.notApplicable;
            KVC.SetNewRule(VowelType.BrightVowel, "겠습니다", SuffixFirstSylableState.notApplicable);
            KVC.SetNewRule(VowelType.Consonant, "겠습니다", SuffixFirstSylableState.notApplicable);
            KVC.SetNewRule(VowelType.DarkVowel, "겠습니다", SuffixFirstSylableState.notApplicable);
            KVC.SetNewRule(VowelType.NeutralVowel, "겠습니다", SuffixFirstSylableState.notApplicable);

            // Polite honorific definite future: 시겠어요, or 으시겠어요 after a consonant.
            key = GenerateKey(SpeechLevel.Standard_High, VerbTense.Future_Definite);
            KVC = this.KoreanVerbConjugationList[key];
            KVC.VisualRule = "-(으)시겠어요";
            KVC.m_ConnectionRule = ConnectionRule.CheckForVowelinFinalPositionOnly;
            KVC.SetNewRule(VowelType.BrightVowel, "시겠어요", SuffixFirstSylableState.notApplicable);
            KVC.SetNewRule(VowelType.Consonant, "으시겠어요", SuffixFirstSylableState.notApplicable);
            KVC.SetNewRule(VowelType.DarkVowel, "시겠어요", SuffixFirstSylableState.notApplicable);
            KVC.SetNewRule(VowelType.NeutralVowel, "시겠어요", SuffixFirstSylableState.notApplicable);

            // Standard definite future is one fixed ending, 겠어요, for every stem.
            key = GenerateKey(SpeechLevel.Standard, VerbTense.Future_Definite);
            KVC = this.KoreanVerbConjugationList[key];
            KVC.VisualRule = "-겠어요";
            KVC.m_ConnectionRule = ConnectionRule.notApplicable;
            KVC.SetNewRule(VowelType.BrightVowel, "겠어요", SuffixFirstSylableState.notApplicable);
            KVC.SetNewRule(VowelType.Consonant, "겠어요", SuffixFirstSylableState.notApplicable);
            KVC.SetNewRule(VowelType.DarkVowel, "겠어요", SuffixFirstSylableState.notApplicable);
            KVC.SetNewRule(VowelType.NeutralVowel, "겠어요", SuffixFirstSylableState.notApplicable);

            // Casual definite future is 겠어 for every stem.
            key = GenerateKey(SpeechLevel.Casual, VerbTense.Future_Definite);
            KVC = this.KoreanVerbConjugationList[key];
            KVC.VisualRule = "-겠어";
            KVC.m_ConnectionRule = ConnectionRule.notApplicable;
            KVC.SetNewRule(VowelType.BrightVowel, "겠어", SuffixFirstSylableState.notApplicable);
            KVC.SetNewRule(VowelType.Consonant, "겠어", SuffixFirstSylableState.notApplicable);
            KVC.SetNewRule(VowelType.DarkVowel, "겠어", SuffixFirstSylableState.notApplicable);
            KVC.SetNewRule(VowelType.NeutralVowel, "겠어", SuffixFirstSylableState.notApplicable);

            //------6------- ---- speech level 6b --------
            key = GenerateKey(SpeechLevel.Low_Casual, VerbTense.Future_Definite);
            // Plain definite future is 겠다 for every stem.
            KVC = this.KoreanVerbConjugationList[key];
            KVC.VisualRule = "-겠다";
            KVC.m_ConnectionRule = ConnectionRule.notApplicable;
            KVC.SetNewRule(VowelType.BrightVowel, "겠다", SuffixFirstSylableState.notApplicable);
            KVC.SetNewRule(VowelType.Consonant, "겠다", SuffixFirstSylableState.notApplicable);
            KVC.SetNewRule(VowelType.DarkVowel, "겠다", SuffixFirstSylableState.notApplicable);
            KVC.SetNewRule(VowelType.NeutralVowel, "겠다", SuffixFirstSylableState.notApplicable);

            //------- Future Probable
            key = GenerateKey(SpeechLevel.Formal_High, VerbTense.Future_Probable);
            // Honorific probable future keeps a space inside the ending, so the stored text is two
            // words, for example 실 겁니다.
            KVC = this.KoreanVerbConjugationList[key];
            KVC.VisualRule = "-(으)실 겁니다";
            KVC.m_ConnectionRule = ConnectionRule.CheckForVowelinFinalPositionOnly;
            KVC.SetNewRule(VowelType.BrightVowel, "실 겁니다", SuffixFirstSylableState.notApplicable);
            KVC.SetNewRule(VowelType.Consonant, "으실 겁니다", SuffixFirstSylableState.notApplicable);
            KVC.SetNewRule(VowelType.DarkVowel, "실 겁니다", SuffixFirstSylableState.notApplicable);
            KVC.SetNewRule(VowelType.NeutralVowel, "실 겁니다", SuffixFirstSylableState.notApplicable);

            // Formal probable future writes the ending with no space: ㄹ겁니다 after a vowel and 을겁니다
            // after a consonant.
            key = GenerateKey(SpeechLevel.Formal, VerbTense.Future_Probable);
            KVC = this.KoreanVerbConjugationList[key];
            KVC.VisualRule = "-(으)ㄹ겁니다";
            KVC.m_ConnectionRule = ConnectionRule.CheckForVowelinFinalPositionOnly;
            // The ending starts with a bare ㄹ, so it is flagged SingleConsonant like the other
            // jamo-led endings.
            KVC.SetNewRule(VowelType.BrightVowel, "ㄹ겁니다", SuffixFirstSylableState.SingleConsonant);
            KVC.SetNewRule(VowelType.Consonant, "을겁니다", SuffixFirstSylableState.notApplicable);
            KVC.SetNewRule(VowelType.DarkVowel, "ㄹ겁니다", SuffixFirstSylableState.SingleConsonant);
            KVC.SetNewRule(VowelType.NeutralVowel, "ㄹ겁니다", SuffixFirstSylableState.SingleConsonant);

            // Polite honorific probable future: 실 거예요, or 으실 거예요 after a consonant.
            key = GenerateKey(SpeechLevel.Standard_High, VerbTense.Future_Probable);
            KVC = this.KoreanVerbConjugationList[key];
            KVC.VisualRule = "-(으)실 거예요";
            KVC.m_ConnectionRule = ConnectionRule.CheckForVowelinFinalPositionOnly;
            KVC.SetNewRule(VowelType.BrightVowel, "실 거예요", SuffixFirstSylableState.notApplicable);
            KVC.SetNewRule(VowelType.Consonant, "으실 거예요", SuffixFirstSylableState.notApplicable);
            KVC.SetNewRule(VowelType.DarkVowel, "실 거예요", SuffixFirstSylableState.notApplicable);
            KVC.SetNewRule(VowelType.NeutralVowel, "실 거예요", SuffixFirstSylableState.notApplicable);

            // Standard probable future chooses between ㄹ거예요 and 을거예요 with no inner space.
            key = GenerateKey(SpeechLevel.Standard, VerbTense.Future_Probable);
            KVC = this.KoreanVerbConjugationList[key];
            KVC.VisualRule = "-(으)ㄹ거예요 ";
            KVC.m_ConnectionRule = ConnectionRule.CheckForVowelinFinalPositionOnly;
            KVC.SetNewRule(VowelType.BrightVowel, "ㄹ거예요", SuffixFirstSylableState.SingleConsonant);
            KVC.SetNewRule(VowelType.Consonant, "을거예요", SuffixFirstSylableState.notApplicable);
            KVC.SetNewRule(VowelType.DarkVowel, "ㄹ거예요", SuffixFirstSylableState.SingleConsonant);
            KVC.SetNewRule(VowelType.NeutralVowel, "ㄹ거예요", SuffixFirstSylableState.SingleConsonant);

            // Casual probable future keeps a space, ㄹ 거야 or 을 거야, unlike the two blocks before it.
            key = GenerateKey(SpeechLevel.Casual, VerbTense.Future_Probable);
            KVC = this.KoreanVerbConjugationList[key];
            KVC.VisualRule = "-(으)ㄹ 거야";
            KVC.m_ConnectionRule = ConnectionRule.CheckForVowelinFinalPositionOnly;
            KVC.SetNewRule(VowelType.BrightVowel, "ㄹ 거야", SuffixFirstSylableState.SingleConsonant);
            KVC.SetNewRule(VowelType.Consonant, "을 거야", SuffixFirstSylableState.notApplicable);
            KVC.SetNewRule(VowelType.DarkVowel, "ㄹ 거야", SuffixFirstSylableState.SingleConsonant);
            KVC.SetNewRule(VowelType.NeutralVowel, "ㄹ 거야", SuffixFirstSylableState.SingleConsonant);

            // Plain probable future has the same layout as the casual one, with 거다.
            key = GenerateKey(SpeechLevel.Low_Casual, VerbTense.Future_Probable);
            KVC = this.KoreanVerbConjugationList[key];
            KVC.VisualRule = "-(으)ㄹ 거다";
            KVC.m_ConnectionRule = ConnectionRule.CheckForVowelinFinalPositionOnly;
            KVC.SetNewRule(VowelType.BrightVowel, "ㄹ 거다", SuffixFirstSylableState.SingleConsonant);
            KVC.SetNewRule(VowelType.Consonant, "을 거다", SuffixFirstSylableState.notApplicable);
            KVC.SetNewRule(VowelType.DarkVowel, "ㄹ 거다", SuffixFirstSylableState.SingleConsonant);
            KVC.SetNewRule(VowelType.NeutralVowel, "ㄹ 거다", SuffixFirstSylableState.SingleConsonant);

            // Imperative blocks follow; the tense name is spelled Imparative in the enum and is
            // used here as it stands.
            key = GenerateKey(SpeechLevel.Formal_High, VerbTense.Imparative);
            KVC = this.KoreanVerbConjugationList[key];
            KVC.VisualRule = "-(으)십시오";
            KVC.m_ConnectionRule = ConnectionRule.CheckForVowelinFinalPositionOnly;
            KVC.SetNewRule(VowelType.BrightVowel, "십시오", SuffixFirstSylableState.notApplicable);
            KVC.SetNewRule(VowelType.Consonant, "으십시오", SuffixFirstSylableState.notApplicable);
            KVC.SetNewRule(VowelType.DarkVowel, "십시오", SuffixFirstSylableState.notApplicable);
            KVC.SetNewRule(VowelType.NeutralVowel, "십시오", SuffixFirstSylableState.notApplicable);

            // The Formal imperative stores exactly the same data as Formal_High: 십시오, or 으십시오
            // after a consonant.
            key = GenerateKey(SpeechLevel.Formal, VerbTense.Imparative);
            KVC = this.KoreanVerbConjugationList[key];
            KVC.VisualRule = "-(으)십시오";
            KVC.m_ConnectionRule = ConnectionRule.CheckForVowelinFinalPositionOnly;
            KVC.SetNewRule(VowelType.BrightVowel, "십시오", SuffixFirstSylableState.notApplicable);
            KVC.SetNewRule(VowelType.Consonant, "으십시오", SuffixFirstSylableState.notApplicable);
            KVC.SetNewRule(VowelType.DarkVowel, "십시오", SuffixFirstSylableState.notApplicable);
            KVC.SetNewRule(VowelType.NeutralVowel, "십시오", SuffixFirstSylableState.notApplicable);

            // The polite honorific imperative reuses the 세요 endings from the polite honorific
            // present.
            key = GenerateKey(SpeechLevel.Standard_High, VerbTense.Imparative);
            KVC = this.KoreanVerbConjugationList[key];
            KVC.VisualRule = "-(으)세요";
            KVC.m_ConnectionRule = ConnectionRule.CheckForVowelinFinalPositionOnly;
            KVC.SetNewRule(VowelType.BrightVowel, "세요", SuffixFirstSylableState.notApplicable);
            KVC.SetNewRule(VowelType.Consonant, "으세요", SuffixFirstSylableState.notApplicable);
            KVC.SetNewRule(VowelType.DarkVowel, "세요", SuffixFirstSylableState.notApplicable);
            KVC.SetNewRule(VowelType.NeutralVowel, "세요", SuffixFirstSylableState.notApplicable);

            // The standard imperative has the same endings as the standard present: 아요 or 어요.
            key = GenerateKey(SpeechLevel.Standard, VerbTense.Imparative);
            KVC = this.KoreanVerbConjugationList[key];
            KVC.VisualRule = "-어(아,여)요";
            KVC.m_ConnectionRule = ConnectionRule.CheckVowelinEntireLastSylable;
            KVC.SetNewRule(VowelType.BrightVowel, "아요", SuffixFirstSylableState.notApplicable);
            KVC.SetNewRule(VowelType.Consonant, "should not get here!", SuffixFirstSylableState.notApplicable);
            KVC.SetNewRule(VowelType.DarkVowel, "어요", SuffixFirstSylableState.notApplicable);
            KVC.SetNewRule(VowelType.NeutralVowel, "어요", SuffixFirstSylableState.notApplicable);

            // The casual imperative matches the casual present: 아 or 어.
            key = GenerateKey(SpeechLevel.Casual, VerbTense.Imparative);
            KVC = this.KoreanVerbConjugationList[key];
            KVC.VisualRule = "-어(아,여)";
            KVC.m_ConnectionRule = ConnectionRule.CheckVowelinEntireLastSylable;
            KVC.SetNewRule(VowelType.BrightVowel, "아", SuffixFirstSylableState.notApplicable);
            KVC.SetNewRule(VowelType.Consonant, "should not get here!", SuffixFirstSylableState.notApplicable);
            KVC.SetNewRule(VowelType.DarkVowel, "어", SuffixFirstSylableState.notApplicable);
            KVC.SetNewRule(VowelType.NeutralVowel, "어", SuffixFirstSylableState.notApplicable);

            // The plain imperative adds 라 after 아 or 어.
            key = GenerateKey(SpeechLevel.Low_Casual, VerbTense.Imparative);
            KVC = this.KoreanVerbConjugationList[key];
            KVC.VisualRule = "-어(아,여)라";
            KVC.m_ConnectionRule = ConnectionRule.CheckVowelinEntireLastSylable;
            KVC.SetNewRule(VowelType.BrightVowel, "아라", SuffixFirstSylableState.notApplicable);
            KVC.SetNewRule(VowelType.Consonant, "should not get here!", SuffixFirstSylableState.notApplicable);
            KVC.SetNewRule(VowelType.DarkVowel, "어라", SuffixFirstSylableState.notApplicable);
            KVC.SetNewRule(VowelType.NeutralVowel, "어라", SuffixFirstSylableState.notApplicable);

            //--------- preporsive

            key = GenerateKey(SpeechLevel.Formal_High, VerbTense.Propositive);
            // Propositive blocks follow. The formal levels use ㅂ시다 after a vowel and 읍시다 after a
            // consonant.
            KVC = this.KoreanVerbConjugationList[key];
            KVC.VisualRule = "-(으)ㅂ시다";
            KVC.m_ConnectionRule = ConnectionRule.CheckForVowelinFinalPositionOnly;
            KVC.SetNewRule(VowelType.BrightVowel, "ㅂ시다", SuffixFirstSylableState.SingleConsonant);
            KVC.SetNewRule(VowelType.Consonant, "읍시다", SuffixFirstSylableState.notApplicable);
            KVC.SetNewRule(VowelType.DarkVowel, "ㅂ시다", SuffixFirstSylableState.SingleConsonant);
            KVC.SetNewRule(VowelType.NeutralVowel, "ㅂ시다", SuffixFirstSylableState.SingleConsonant);
            // Formal shares the Formal_High propositive data unchanged.
            key = GenerateKey(SpeechLevel.Formal, VerbTense.Propositive);
            KVC = this.KoreanVerbConjugationList[key];
            KVC.VisualRule = "-(으)ㅂ시다";
            KVC.m_ConnectionRule = ConnectionRule.CheckForVowelinFinalPositionOnly;
            KVC.SetNewRule(VowelType.BrightVowel, "ㅂ시다", SuffixFirstSylableState.SingleConsonant);
            KVC.SetNewRule(VowelType.Consonant, "읍시다", SuffixFirstSylableState.notApplicable);
            KVC.SetNewRule(VowelType.DarkVowel, "ㅂ시다", SuffixFirstSylableState.SingleConsonant);
            KVC.SetNewRule(VowelType.NeutralVowel, "ㅂ시다", SuffixFirstSylableState.SingleConsonant);

            // Standard_High propositive uses the same 아요 or 어요 endings as the standard present,
            // chosen by vowel quality.
            key = GenerateKey(SpeechLevel.Standard_High, VerbTense.Propositive);
            KVC = this.KoreanVerbConjugationList[key];
            KVC.VisualRule = "-어(아,여)요";
            KVC.m_ConnectionRule = ConnectionRule.CheckVowelinEntireLastSylable;
            KVC.SetNewRule(VowelType.BrightVowel, "아요", SuffixFirstSylableState.notApplicable);
            KVC.SetNewRule(VowelType.Consonant, "should not get here!", SuffixFirstSylableState.notApplicable);
            KVC.SetNewRule(VowelType.DarkVowel, "어요", SuffixFirstSylableState.notApplicable);
            KVC.SetNewRule(VowelType.NeutralVowel, "어요", SuffixFirstSylableState.notApplicable);

            // Standard propositive is identical to Standard_High.
            key = GenerateKey(SpeechLevel.Standard, VerbTense.Propositive);
            KVC = this.KoreanVerbConjugationList[key];
            KVC.VisualRule = "-어(아,여)요";
            KVC.m_ConnectionRule = ConnectionRule.CheckVowelinEntireLastSylable;
            KVC.SetNewRule(VowelType.BrightVowel, "아요", SuffixFirstSylableState.notApplicable);
            KVC.SetNewRule(VowelType.Consonant, "should not get here!", SuffixFirstSylableState.notApplicable);
            KVC.SetNewRule(VowelType.DarkVowel, "어요", SuffixFirstSylableState.notApplicable);
            KVC.SetNewRule(VowelType.NeutralVowel, "어요", SuffixFirstSylableState.notApplicable);

            // Casual propositive stores 아 or 어, the same as the casual present.
            key = GenerateKey(SpeechLevel.Casual, VerbTense.Propositive);
            KVC = this.KoreanVerbConjugationList[key];
            KVC.VisualRule = "-어(아,여)";
            KVC.m_ConnectionRule = ConnectionRule.CheckVowelinEntireLastSylable;
            KVC.SetNewRule(VowelType.BrightVowel, "아", SuffixFirstSylableState.notApplicable);
            KVC.SetNewRule(VowelType.Consonant, "should not get here!", SuffixFirstSylableState.notApplicable);
            KVC.SetNewRule(VowelType.DarkVowel, "어", SuffixFirstSylableState.notApplicable);
            KVC.SetNewRule(VowelType.NeutralVowel, "어", SuffixFirstSylableState.notApplicable);

            // Plain propositive is the fixed ending 자 for every stem.
            key = GenerateKey(SpeechLevel.Low_Casual, VerbTense.Propositive);
            KVC = this.KoreanVerbConjugationList[key];
            KVC.VisualRule = "-자";
            // Because all four entries are 자, the connection rule is notApplicable.
            KVC.m_ConnectionRule = ConnectionRule.notApplicable;
            KVC.SetNewRule(VowelType.BrightVowel, "자", SuffixFirstSylableState.notApplicable);
            KVC.SetNewRule(VowelType.Consonant, "자", SuffixFirstSylableState.notApplicable);
            KVC.SetNewRule(VowelType.DarkVowel, "자", SuffixFirstSylableState.notApplicable);
            KVC.SetNewRule(VowelType.NeutralVowel, "자", SuffixFirstSylableState.notApplicable);
        }
        #endregion
    
        #region good for the private but have to have it public now
        /// <summary>
        /// Returns the last letter of the word as a Hangul string. First the PureTranliteration
        /// types break the word into characters and then into single letters. The final letter is
        /// then converted back to Hangul using its number and its vowel flag.
        /// </summary>
        public string GetLastCharacter(string word)
        {
            // A new Transliterator is built on every call, so calls share no state through it.
            PureTranliteration.Transliterator T = new PureTranliteration.Transliterator();

            // First pass: the word is split into a list of CharFinder items.
            List<PureTranliteration.CharFinder> words = T.GetInitialWordList(word);
            // Second pass: the CharFinder items are flattened into single letters, so the last
            // element is the last letter of the word.
            List<PureTranliteration.SingleLetter> allLetters = T.GetLetterList(words);

            // This is the index of the final letter. If the letter list comes back empty, it is -1
            // and the indexer below throws ArgumentOutOfRangeException.
            int singleLetterCount = allLetters.Count -1;

            string answer = "";
            // Proof turns a letter number back into Hangul text.
            PureTranliteration.Proof P = new PureTranliteration.Proof();
            
            // Both the number and the IsVowel flag are passed, so the conversion can treat vowels
            // and consonants apart.
            answer += P.GetHangukLetter(allLetters[singleLetterCount].LetterNumber, allLetters[singleLetterCount].IsVowel);

            // The result holds only the text for that one letter, or an empty string if
            // GetHangukLetter returns empty.
            return answer;
        }
        #endregion
    }
}
