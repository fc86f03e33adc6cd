/*
 * Builds a lookup table of Korean verb endings, with one entry for each speech level and verb
 * tense pair, and hands entries out by name. The constructor runs Initialize. Initialize first
 * fills a grid of empty KoreanVerbConjugation objects from the level and tense names of
 * PreConjugatedKoreanVerbList. It then fills in 36 of them, each with a display pattern, a
 * connection rule and one ending rule per VowelType. Both phases build keys through GenerateKey,
 * so a pair is only found when the list names and the SpeechLevel and VerbTense member names
 * lower-case to the same text. GetKoreanVerbConjugation reads the finished table, while
 * GetLastCharacter separately reduces a word to its last letter through the transliteration
 * classes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using PureTranliteration;

namespace LanguagePatternsdd
{
    /// <summary>
    /// One instance owns one table, built once in the constructor; GetKoreanVerbConjugation is the
    /// only read path shown, and GetLastCharacter does not touch the table at all.
    /// </summary>
    public class KoreanVerbConjugator
    {
        /// <summary>
        /// Keys are the lower-cased, trimmed "level : tense" strings from GenerateKey. Every key
        /// created in Initialize maps to its own non-null KoreanVerbConjugation, and an entry that
        /// no block below writes to stays as freshly constructed.
        /// </summary>
        private Dictionary<string, KoreanVerbConjugation> KoreanVerbConjugationList; // This code is used for conjugating the verbs (Using the grammatical rules)
        /// <summary>
        /// Construction does all the work up front. If a level or tense name used below is missing
        /// from the lists, or the lists hold duplicates, the exception escapes here and no
        /// conjugator is created.
        /// </summary>
        public KoreanVerbConjugator()
        {
            // Must run before any lookup, because the dictionary field stays null until Initialize
            // assigns it.
            Initialize();
        }

        /// <summary>
        /// Normalises both parts with ToLower and Trim and joins them with " : ", so lookups ignore
        /// case and outer spaces. For example, (" Formal_High", "Simple_Present ") and
        /// ("formal_high", "SIMPLE_PRESENT") both give "formal_high : simple_present". Inner
        /// characters are kept, so "Formal High" and "Formal_High" give different keys. A null
        /// argument throws NullReferenceException at the ToLower call.
        /// </summary>
        public string GenerateKey(string SpeechLevelItem, string VerbTenseItem)
        {
            string GeneratedKey = "";
            GeneratedKey = SpeechLevelItem.ToLower().Trim() + " : " + VerbTenseItem.ToLower().Trim();
            return GeneratedKey;
        }

        /// <summary>
        /// Converts each enum member to its name and reuses the string overload. For example,
        /// SpeechLevel.Standard_High with VerbTense.Simple_Past becomes "standard_high :
        /// simple_past". This is how Initialize addresses the grid that was built from the string
        /// lists.
        /// </summary>
        private string GenerateKey(SpeechLevel Level, VerbTense Tense)
        {
            return GenerateKey(Level.ToString(), Tense.ToString());
        }

        /// <summary>
        /// Returns the stored entry when the normalised key exists, and otherwise a new empty
        /// KoreanVerbConjugation rather than null. Callers therefore never need a null check, but
        /// an unknown pair looks the same as a grid pair that Initialize never filled in.
        /// </summary>
        public KoreanVerbConjugation GetKoreanVerbConjugation(string mSpeechLevel, string mVerbTense)
        {
            // A fresh object is made on each call, so a caller that changes the fallback affects
            // neither other callers nor the table.
            KoreanVerbConjugation EMPTY_KORV_CONJ = new KoreanVerbConjugation();
            // Same normalisation as Initialize, so "FORMAL" and "formal " both reach the entry
            // stored under "formal".
            string GeneratedKey = GenerateKey(mSpeechLevel, mVerbTense);
            // ContainsKey guards the indexer, which would throw KeyNotFoundException for a key
            // that is absent.
            if ((KoreanVerbConjugationList.ContainsKey(GeneratedKey)) == true)
            {
                // The stored object itself is returned, not a copy, so any change a caller makes
                // through it persists in the table for later lookups of the same pair.
                return KoreanVerbConjugationList[GeneratedKey];
            }
            return EMPTY_KORV_CONJ ;
        }

        /// <summary>
        /// Runs in two phases that must stay in this order. The nested loops first add an empty
        /// entry for every level and tense pair from the lists; each block after that looks up one
        /// pair by enum and sets its fields. The second phase uses the dictionary indexer, which
        /// throws KeyNotFoundException when a key is absent, so every SpeechLevel and VerbTense
        /// member written below must also appear, by name, in the lists.
        /// </summary>
        private void Initialize()
        {
            //Ex. Key--> Formal And High Level : Simple Present, Formal And High Level : Simple Past, etc 
            //Value---> ~습니다(Pattern of the conjunction)
            KoreanVerbConjugationList = new Dictionary<string, KoreanVerbConjugation>();

            // The lists from this object decide which keys exist; the enum members below decide
            // which of those keys receive endings.
            PreConjugatedKoreanVerbList pkorvlist = new PreConjugatedKoreanVerbList();
            List<string> mSpeechLevelList = pkorvlist.GetListOfSpeechLevels();
            // With L level names and T tense names the grid holds L times T entries. The blocks
            // below write six levels by six tenses, 36 entries, and any further pair from the
            // lists keeps an empty entry.
            List<string> mVerbTenseList = pkorvlist.GetListOfVerbTenses();

            //Initialize The Dictionary!
            for (int i = 0; i < mSpeechLevelList.Count; ++i)
            {
                // Every level is paired with every tense, so each key exists before any ending is
                // written.
                for (int j = 0; j < mVerbTenseList.Count; ++j)
                {
                    // Keys go through the same GenerateKey normalisation as lookups, so list names
                    // that differ only in case or outer spaces collapse to the same key.
                    string myKey = GenerateKey(mSpeechLevelList[i], mVerbTenseList[j]);
                    // Add throws ArgumentException when a key is already present, so two list
                    // names that normalise to the same text stop construction. Each key gets a
                    // separate object, so no two entries share state even when they later hold
                    // equal values.
                    KoreanVerbConjugationList.Add(myKey, new KoreanVerbConjugation());
                }
            }

            // Reused by every block: each block reassigns it before writing, and a block moved
            // without its GenerateKey line would write into the previous pair's entry instead.
            string theKey = "";

            // Starting Points 
            // Present Tense (Ending)...
            theKey = GenerateKey(SpeechLevel.Formal_High, VerbTense.Simple_Present);
            // VisualRule holds the ending in its written notation, with the optional 으 in
            // parentheses. The concrete endings are held separately by the SetNewRule calls, one
            // per VowelType.
            KoreanVerbConjugationList[theKey].VisualRule = "-(으)십니다";
            // A stem ending in a consonant takes the linking 으, as in the other honorific rules.
            KoreanVerbConjugationList[theKey].m_ConnectionRule = ConnectionRule.CheckForVowelinFinalPositionOnly;
            // Each SetNewRule call pairs a VowelType with an ending text and a
            // SuffixFirstSylableState. Here the three vowel rows share 십니다 and only the Consonant
            // row adds 으. Every CheckForVowelinFinalPositionOnly entry in this table has that
            // shape: one text shared by the vowel rows and a different one for the Consonant row.
            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.BrightVowel,
                                               "십니다",
                                               SuffixFirstSylableState.notApplicable);

            // Each block sets all four VowelType rows, so no vowel class of an entry is left
            // without an ending text.
            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.Consonant,
                                   "으십니다",
                                   SuffixFirstSylableState.notApplicable);

            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.DarkVowel,
                                               "십니다",
                                               SuffixFirstSylableState.notApplicable);

            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.NeutralVowel,
                                               "십니다",
                                               SuffixFirstSylableState.notApplicable);

            theKey = GenerateKey(SpeechLevel.Formal, VerbTense.Simple_Present);
            // The slash notation names both variants: ㅂ for the vowel rows and 습 for the Consonant
            // row, matching the SetNewRule calls below.
            KoreanVerbConjugationList[theKey].VisualRule = "-ㅂ/습니다";
            KoreanVerbConjugationList[theKey].m_ConnectionRule = ConnectionRule.CheckForVowelinFinalPositionOnly;
            // SingleConsonant is passed wherever the ending starts with a bare jamo such as ㅂ, ㄴ
            // or ㄹ, as in ㅂ니다. Endings that start with a full syllable pass notApplicable. Every
            // rule in this table follows that pairing, so a new ending that begins with a bare
            // jamo should carry SingleConsonant too.
            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.BrightVowel,
                                               "ㅂ니다",
                                               SuffixFirstSylableState.SingleConsonant);

            // 습니다 begins with a complete syllable, so this row keeps notApplicable while the three
            // vowel rows of the same entry use SingleConsonant.
            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.Consonant,
                                   "습니다",
                                   SuffixFirstSylableState.notApplicable);

            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.DarkVowel,
                                               "ㅂ니다",
                                               SuffixFirstSylableState.SingleConsonant);

            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.NeutralVowel,
                                               "ㅂ니다",
                                               SuffixFirstSylableState.SingleConsonant);


            // Holds the same values as the Standard_High imperative further down (세요, with 으세요 for
            // the Consonant row). The two entries are separate objects, so editing one leaves the
            // other unchanged.
            theKey = GenerateKey(SpeechLevel.Standard_High, VerbTense.Simple_Present);
            KoreanVerbConjugationList[theKey].VisualRule = "-(으)세요";
            KoreanVerbConjugationList[theKey].m_ConnectionRule = ConnectionRule.CheckForVowelinFinalPositionOnly;
            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.BrightVowel,
                                               "세요",
                                               SuffixFirstSylableState.notApplicable);

            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.Consonant,
                                   "으세요",
                                   SuffixFirstSylableState.notApplicable);

            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.DarkVowel,
                                               "세요",
                                               SuffixFirstSylableState.notApplicable);

            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.NeutralVowel,
                                               "세요",
                                               SuffixFirstSylableState.notApplicable);


            // Here the vowel rows differ from each other (아요 against 어요), so the entry uses
            // CheckVowelinEntireLastSylable rather than a check on the final position only.
            theKey = GenerateKey(SpeechLevel.Standard, VerbTense.Simple_Present);
            KoreanVerbConjugationList[theKey].VisualRule = "-어(아,여)요";
            KoreanVerbConjugationList[theKey].m_ConnectionRule = ConnectionRule.CheckVowelinEntireLastSylable;
            // Only BrightVowel takes the 아 form, while DarkVowel and NeutralVowel both take the 어
            // form. The same 아/어 split appears in every CheckVowelinEntireLastSylable entry of
            // this table.
            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.BrightVowel,
                                               "아요",
                                               SuffixFirstSylableState.notApplicable);

            // Under CheckVowelinEntireLastSylable the Consonant row stores a marker text instead
            // of a Korean ending. Every entry with that connection rule does the same, and the
            // wording and capitals of the marker vary between entries.
            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.Consonant,
                                   "Should not exists!!",
                                   SuffixFirstSylableState.notApplicable);

            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.DarkVowel,
                                               "어요",
                                               SuffixFirstSylableState.notApplicable);

            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.NeutralVowel,
                                               "어요",
                                               SuffixFirstSylableState.notApplicable);

            // Same split as the Standard present with 요 dropped: 아 for BrightVowel, 어 for the
            // other two vowel rows.
            theKey = GenerateKey(SpeechLevel.Casual, VerbTense.Simple_Present);
            KoreanVerbConjugationList[theKey].VisualRule = "-어(아,여)";
            KoreanVerbConjugationList[theKey].m_ConnectionRule = ConnectionRule.CheckVowelinEntireLastSylable;
            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.BrightVowel,
                                               "아",
                                               SuffixFirstSylableState.notApplicable);

            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.Consonant,
                                   "Should not exists!!",
                                   SuffixFirstSylableState.notApplicable);

            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.DarkVowel,
                                               "어",
                                               SuffixFirstSylableState.notApplicable);

            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.NeutralVowel,
                                               "어",
                                               SuffixFirstSylableState.notApplicable);



            // Built like the Formal present: a bare ㄴ with SingleConsonant for the vowel rows, and
            // the full syllable 는다 with notApplicable for the Consonant row.
            theKey = GenerateKey(SpeechLevel.Low_Casual, VerbTense.Simple_Present);
            KoreanVerbConjugationList[theKey].VisualRule = "-ㄴ/는다";
            KoreanVerbConjugationList[theKey].m_ConnectionRule = ConnectionRule.CheckForVowelinFinalPositionOnly;
            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.BrightVowel,
                                               "ㄴ다",
                                               SuffixFirstSylableState.SingleConsonant);

            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.Consonant,
                                   "는다",
                                   SuffixFirstSylableState.notApplicable);

            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.DarkVowel,
                                               "ㄴ다",
                                               SuffixFirstSylableState.SingleConsonant);

            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.NeutralVowel,
                                               "ㄴ다",
                                               SuffixFirstSylableState.SingleConsonant);


            //Past Tense (Ending)...
            theKey = GenerateKey(SpeechLevel.Formal_High, VerbTense.Simple_Past);
            // Past honorific built on the same final-position check as the present honorific: 셨습니다
            // for the vowel rows and 으셨습니다 for the Consonant row.
            KoreanVerbConjugationList[theKey].VisualRule = "-(으)셨습니다";
            KoreanVerbConjugationList[theKey].m_ConnectionRule = ConnectionRule.CheckForVowelinFinalPositionOnly;
            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.BrightVowel,
                                               "셨습니다",
                                               SuffixFirstSylableState.notApplicable);

            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.Consonant,
                                   "으셨습니다",
                                   SuffixFirstSylableState.notApplicable);

            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.DarkVowel,
                                               "셨습니다",
                                               SuffixFirstSylableState.notApplicable);

            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.NeutralVowel,
                                               "셨습니다",
                                               SuffixFirstSylableState.notApplicable);

            theKey = GenerateKey(SpeechLevel.Formal, VerbTense.Simple_Past);
            // The parenthesised variants are display text only; the rows below store just the 았
            // and 었 forms.
            KoreanVerbConjugationList[theKey].VisualRule = "-었(았, 였)습니다";
            //The key pattern suffix is ~았습니다
            KoreanVerbConjugationList[theKey].m_ConnectionRule = ConnectionRule.CheckVowelinEntireLastSylable;
            // The past marker varies by vowel class (았습니다 for BrightVowel, 었습니다 for Dark and
            // Neutral), which is why this entry checks the whole last syllable.
            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.BrightVowel,
                                               "았습니다",
                                               SuffixFirstSylableState.notApplicable);

            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.Consonant,
                                   "Should not Get here!",
                                   SuffixFirstSylableState.notApplicable);

            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.DarkVowel,
                                               "었습니다",
                                               SuffixFirstSylableState.notApplicable);

            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.NeutralVowel,
                                               "었습니다",
                                               SuffixFirstSylableState.notApplicable);


            // Standard_High past mirrors Formal_High past with the 어요 ending: 셨어요 for vowel rows
            // and 으셨어요 for the Consonant row.
            theKey = GenerateKey(SpeechLevel.Standard_High, VerbTense.Simple_Past);
            KoreanVerbConjugationList[theKey].VisualRule = "-(으)셨어요";
            KoreanVerbConjugationList[theKey].m_ConnectionRule = ConnectionRule.CheckForVowelinFinalPositionOnly;
            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.BrightVowel,
                                               "셨어요",
                                               SuffixFirstSylableState.notApplicable);

            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.Consonant,
                                   "으셨어요",
                                   SuffixFirstSylableState.notApplicable);

            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.DarkVowel,
                                               "셨어요",
                                               SuffixFirstSylableState.notApplicable);

            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.NeutralVowel,
                                               "셨어요",
                                               SuffixFirstSylableState.notApplicable);

            // Same 았/었 split as the Formal past, with 어요 in place of 습니다.
            theKey = GenerateKey(SpeechLevel.Standard, VerbTense.Simple_Past);
            KoreanVerbConjugationList[theKey].VisualRule = "-었(았, 였)어요";
            KoreanVerbConjugationList[theKey].m_ConnectionRule = ConnectionRule.CheckVowelinEntireLastSylable;
            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.BrightVowel,
                                               "았어요",
                                               SuffixFirstSylableState.notApplicable);

            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.Consonant,
                                   "Should not Get Here!",
                                   SuffixFirstSylableState.notApplicable);

            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.DarkVowel,
                                               "었어요",
                                               SuffixFirstSylableState.notApplicable);

            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.NeutralVowel,
                                               "었어요",
                                               SuffixFirstSylableState.notApplicable);

            // Same split again, with the bare 어 ending: 았어 and 었어.
            theKey = GenerateKey(SpeechLevel.Casual, VerbTense.Simple_Past);
            KoreanVerbConjugationList[theKey].VisualRule = "-었(았, 였)어";
            KoreanVerbConjugationList[theKey].m_ConnectionRule = ConnectionRule.CheckVowelinEntireLastSylable;
            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.BrightVowel,
                                               "았어",
                                               SuffixFirstSylableState.notApplicable);

            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.Consonant,
                                   "should not get here!",
                                   SuffixFirstSylableState.notApplicable);

            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.DarkVowel,
                                               "었어",
                                               SuffixFirstSylableState.notApplicable);

            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.NeutralVowel,
                                               "었어",
                                               SuffixFirstSylableState.notApplicable);


            // Same split with 다: 았다 for BrightVowel and 었다 for the other vowel rows.
            theKey = GenerateKey(SpeechLevel.Low_Casual, VerbTense.Simple_Past);
            KoreanVerbConjugationList[theKey].VisualRule = "-었(았, 였)다";
            KoreanVerbConjugationList[theKey].m_ConnectionRule = ConnectionRule.CheckVowelinEntireLastSylable;
            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.BrightVowel,
                                               "았다",
                                               SuffixFirstSylableState.notApplicable);

            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.Consonant,
                                   "should not get here!",
                                   SuffixFirstSylableState.notApplicable);

            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.DarkVowel,
                                               "었다",
                                               SuffixFirstSylableState.notApplicable);

            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.NeutralVowel,
                                               "었다",
                                               SuffixFirstSylableState.notApplicable);

            //Future Tense (Ending)...
            theKey = GenerateKey(SpeechLevel.Formal_High, VerbTense.Future_Definite);
            // The honorific 시 in front of 겠 makes this entry depend on a final consonant (으시겠습니다
            // for the Consonant row). The plain 겠 entries below need no such check.
            KoreanVerbConjugationList[theKey].VisualRule = "-(으)시겠습니다";
            KoreanVerbConjugationList[theKey].m_ConnectionRule = ConnectionRule.CheckForVowelinFinalPositionOnly;
            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.BrightVowel,
                                               "시겠습니다",
                                               SuffixFirstSylableState.notApplicable);

            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.Consonant,
                                   "으시겠습니다",
                                   SuffixFirstSylableState.notApplicable);

            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.DarkVowel,
                                               "시겠습니다",
                                               SuffixFirstSylableState.notApplicable);

            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.NeutralVowel,
                                               "시겠습니다",
                                               SuffixFirstSylableState.notApplicable);


            // Plain future with 겠: all four rows store 겠습니다, so whichever row is picked the ending
            // text is the same.
            theKey = GenerateKey(SpeechLevel.Formal, VerbTense.Future_Definite);
            KoreanVerbConjugationList[theKey].VisualRule = "-겠습니다";
            // notApplicable is set only on entries whose four rows are identical: the four plain 겠
            // entries and the Low_Casual propositive 자.
            KoreanVerbConjugationList[theKey].m_ConnectionRule = ConnectionRule.notApplicable;
            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.BrightVowel,
                                               "겠습니다",
                                               SuffixFirstSylableState.notApplicable);

            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.Consonant,
                                   "겠습니다",
                                   SuffixFirstSylableState.notApplicable);

            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.DarkVowel,
                                               "겠습니다",
                                               SuffixFirstSylableState.notApplicable);

            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.NeutralVowel,
                                               "겠습니다",
                                               SuffixFirstSylableState.notApplicable);


            // Same honorific pattern as Formal_High, ending in 어요: 시겠어요 and 으시겠어요.
            theKey = GenerateKey(SpeechLevel.Standard_High, VerbTense.Future_Definite);
            KoreanVerbConjugationList[theKey].VisualRule = "-(으)시겠어요";
            KoreanVerbConjugationList[theKey].m_ConnectionRule = ConnectionRule.CheckForVowelinFinalPositionOnly;
            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.BrightVowel,
                                               "시겠어요",
                                               SuffixFirstSylableState.notApplicable);

            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.Consonant,
                                   "으시겠어요",
                                   SuffixFirstSylableState.notApplicable);

            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.DarkVowel,
                                               "시겠어요",
                                               SuffixFirstSylableState.notApplicable);

            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.NeutralVowel,
                                               "시겠어요",
                                               SuffixFirstSylableState.notApplicable);

            // All four rows store 겠어요, matching the notApplicable connection rule.
            theKey = GenerateKey(SpeechLevel.Standard, VerbTense.Future_Definite);
            KoreanVerbConjugationList[theKey].VisualRule = "-겠어요";
            KoreanVerbConjugationList[theKey].m_ConnectionRule = ConnectionRule.notApplicable;
            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.BrightVowel,
                                               "겠어요",
                                               SuffixFirstSylableState.notApplicable);

            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.Consonant,
                                   "겠어요",
                                   SuffixFirstSylableState.notApplicable);

            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.DarkVowel,
                                               "겠어요",
                                               SuffixFirstSylableState.notApplicable);

            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.NeutralVowel,
                                               "겠어요",
                                               SuffixFirstSylableState.notApplicable);

            // All four rows store 겠어.
            theKey = GenerateKey(SpeechLevel.Casual, VerbTense.Future_Definite);
            KoreanVerbConjugationList[theKey].VisualRule = "-겠어";
            KoreanVerbConjugationList[theKey].m_ConnectionRule = ConnectionRule.notApplicable;
            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.BrightVowel,
                                               "겠어",
                                               SuffixFirstSylableState.notApplicable);

            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.Consonant,
                                   "겠어",
                                   SuffixFirstSylableState.notApplicable);

            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.DarkVowel,
                                               "겠어",
                                               SuffixFirstSylableState.notApplicable);

            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.NeutralVowel,
                                               "겠어",
                                               SuffixFirstSylableState.notApplicable);


            // All four rows store 겠다.
            theKey = GenerateKey(SpeechLevel.Low_Casual, VerbTense.Future_Definite);
            KoreanVerbConjugationList[theKey].VisualRule = "-겠다";
            KoreanVerbConjugationList[theKey].m_ConnectionRule = ConnectionRule.notApplicable;
            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.BrightVowel,
                                               "겠다",
                                               SuffixFirstSylableState.notApplicable);

            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.Consonant,
                                   "겠다",
                                   SuffixFirstSylableState.notApplicable);

            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.DarkVowel,
                                               "겠다",
                                               SuffixFirstSylableState.notApplicable);

            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.NeutralVowel,
                                               "겠다",
                                               SuffixFirstSylableState.notApplicable);


            //Future Probable (Ending)...

            //-(으)실 겁니다
            theKey = GenerateKey(SpeechLevel.Formal_High, VerbTense.Future_Probable);
            // The ending text contains a space (실 겁니다), and that space is part of every row's
            // stored string below.
            KoreanVerbConjugationList[theKey].VisualRule = "-(으)실 겁니다";
            KoreanVerbConjugationList[theKey].m_ConnectionRule = ConnectionRule.CheckForVowelinFinalPositionOnly;
            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.BrightVowel,
                                               "실 겁니다",
                                               SuffixFirstSylableState.notApplicable);

            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.Consonant,
                                   "으실 겁니다",
                                   SuffixFirstSylableState.notApplicable);

            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.DarkVowel,
                                               "실 겁니다",
                                               SuffixFirstSylableState.notApplicable);

            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.NeutralVowel,
                                               "실 겁니다",
                                               SuffixFirstSylableState.notApplicable);


            //-(으)ㄹ겁니다
            theKey = GenerateKey(SpeechLevel.Formal, VerbTense.Future_Probable);
            // Unlike the Formal_High form, this text has no space (ㄹ겁니다, 을겁니다), while the Casual
            // and Low_Casual forms below keep one. Spacing is stored as written in each entry.
            KoreanVerbConjugationList[theKey].VisualRule = "-(으)ㄹ겁니다";
            KoreanVerbConjugationList[theKey].m_ConnectionRule = ConnectionRule.CheckForVowelinFinalPositionOnly;
            // Bare ㄹ at the start, so SingleConsonant, as with the other ㄹ endings of this tense.
            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.BrightVowel,
                                               "ㄹ겁니다",
                                               SuffixFirstSylableState.SingleConsonant);

            // 을 is a full syllable, so the Consonant row uses notApplicable.
            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.Consonant,
                                   "을겁니다",
                                   SuffixFirstSylableState.notApplicable);

            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.DarkVowel,
                                               "ㄹ겁니다",
                                               SuffixFirstSylableState.SingleConsonant);

            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.NeutralVowel,
                                               "ㄹ겁니다",
                                               SuffixFirstSylableState.SingleConsonant);

            //-(으)실 거예요
            theKey = GenerateKey(SpeechLevel.Standard_High, VerbTense.Future_Probable);
            // Standard_High form of the probable future: 실 거예요 for vowel rows and 으실 거예요 for the
            // Consonant row, with the space kept inside the text.
            KoreanVerbConjugationList[theKey].VisualRule = "-(으)실 거예요";
            KoreanVerbConjugationList[theKey].m_ConnectionRule = ConnectionRule.CheckForVowelinFinalPositionOnly;
            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.BrightVowel,
                                               "실 거예요",
                                               SuffixFirstSylableState.notApplicable);

            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.Consonant,
                                   "으실 거예요",
                                   SuffixFirstSylableState.notApplicable);

            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.DarkVowel,
                                               "실 거예요",
                                               SuffixFirstSylableState.notApplicable);

            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.NeutralVowel,
                                               "실 거예요",
                                               SuffixFirstSylableState.notApplicable);

            //-(으)ㄹ거예요
            theKey = GenerateKey(SpeechLevel.Standard, VerbTense.Future_Probable);
            // Stored without a space between ㄹ and 거예요 in the rows below.
            KoreanVerbConjugationList[theKey].VisualRule = "-(으)ㄹ거예요 ";
            KoreanVerbConjugationList[theKey].m_ConnectionRule = ConnectionRule.CheckForVowelinFinalPositionOnly;
            // ㄹ-initial endings take SingleConsonant here too.
            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.BrightVowel,
                                               "ㄹ거예요",
                                               SuffixFirstSylableState.SingleConsonant);

            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.Consonant,
                                   "을거예요",
                                   SuffixFirstSylableState.notApplicable);

            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.DarkVowel,
                                               "ㄹ거예요",
                                               SuffixFirstSylableState.SingleConsonant);

            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.NeutralVowel,
                                               "ㄹ거예요",
                                               SuffixFirstSylableState.SingleConsonant);

            //-(으)ㄹ 거야
            theKey = GenerateKey(SpeechLevel.Casual, VerbTense.Future_Probable);
            // Casual probable future: ㄹ 거야 for vowel rows and 을 거야 for the Consonant row, with a
            // space in both.
            KoreanVerbConjugationList[theKey].VisualRule = "-(으)ㄹ 거야";
            KoreanVerbConjugationList[theKey].m_ConnectionRule = ConnectionRule.CheckForVowelinFinalPositionOnly;
            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.BrightVowel,
                                               "ㄹ 거야",
                                               SuffixFirstSylableState.SingleConsonant);

            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.Consonant,
                                   "을 거야",
                                   SuffixFirstSylableState.notApplicable);

            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.DarkVowel,
                                               "ㄹ 거야",
                                               SuffixFirstSylableState.SingleConsonant);

            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.NeutralVowel,
                                               "ㄹ 거야",
                                               SuffixFirstSylableState.SingleConsonant);
            //-(으)ㄹ 거다
            theKey = GenerateKey(SpeechLevel.Low_Casual, VerbTense.Future_Probable);
            // Low_Casual probable future: ㄹ 거다 and 을 거다, following the same SingleConsonant
            // pairing.
            KoreanVerbConjugationList[theKey].VisualRule = "-(으)ㄹ 거다";
            KoreanVerbConjugationList[theKey].m_ConnectionRule = ConnectionRule.CheckForVowelinFinalPositionOnly;
            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.BrightVowel,
                                               "ㄹ 거다",
                                               SuffixFirstSylableState.SingleConsonant);

            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.Consonant,
                                   "을 거다",
                                   SuffixFirstSylableState.notApplicable);

            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.DarkVowel,
                                               "ㄹ 거다",
                                               SuffixFirstSylableState.SingleConsonant);

            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.NeutralVowel,
                                               "ㄹ 거다",
                                               SuffixFirstSylableState.SingleConsonant);
            //-(으)십시오
            theKey = GenerateKey(SpeechLevel.Formal_High, VerbTense.Imparative);
            // Imperative honorific ending: 십시오 for vowel rows and 으십시오 for the Consonant row.
            KoreanVerbConjugationList[theKey].VisualRule = "-(으)십시오";
            KoreanVerbConjugationList[theKey].m_ConnectionRule = ConnectionRule.CheckForVowelinFinalPositionOnly;
            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.BrightVowel,
                                               "십시오",
                                               SuffixFirstSylableState.notApplicable);

            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.Consonant,
                                   "으십시오",
                                   SuffixFirstSylableState.notApplicable);

            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.DarkVowel,
                                               "십시오",
                                               SuffixFirstSylableState.notApplicable);

            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.NeutralVowel,
                                               "십시오",
                                               SuffixFirstSylableState.notApplicable);
            //-(으)십시오
            theKey = GenerateKey(SpeechLevel.Formal, VerbTense.Imparative);
            // Stores exactly the values of the Formal_High imperative above, but in its own
            // object.
            KoreanVerbConjugationList[theKey].VisualRule = "-(으)십시오";
            KoreanVerbConjugationList[theKey].m_ConnectionRule = ConnectionRule.CheckForVowelinFinalPositionOnly;
            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.BrightVowel,
                                               "십시오",
                                               SuffixFirstSylableState.notApplicable);

            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.Consonant,
                                   "으십시오",
                                   SuffixFirstSylableState.notApplicable);

            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.DarkVowel,
                                               "십시오",
                                               SuffixFirstSylableState.notApplicable);

            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.NeutralVowel,
                                               "십시오",
                                               SuffixFirstSylableState.notApplicable);

            //-(으)세요
            theKey = GenerateKey(SpeechLevel.Standard_High, VerbTense.Imparative);
            // Same values as the Standard_High present entry: 세요, with 으세요 for the Consonant row.
            KoreanVerbConjugationList[theKey].VisualRule = "-(으)세요";
            KoreanVerbConjugationList[theKey].m_ConnectionRule = ConnectionRule.CheckForVowelinFinalPositionOnly;
            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.BrightVowel,
                                               "세요",
                                               SuffixFirstSylableState.notApplicable);

            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.Consonant,
                                   "으세요",
                                   SuffixFirstSylableState.notApplicable);

            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.DarkVowel,
                                               "세요",
                                               SuffixFirstSylableState.notApplicable);

            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.NeutralVowel,
                                               "세요",
                                               SuffixFirstSylableState.notApplicable);

            //-어(아,여)요
            theKey = GenerateKey(SpeechLevel.Standard, VerbTense.Imparative);
            // Imperative built from the 아요/어요 split, with the same values as the Standard present.
            KoreanVerbConjugationList[theKey].VisualRule = "-어(아,여)요";
            KoreanVerbConjugationList[theKey].m_ConnectionRule = ConnectionRule.CheckVowelinEntireLastSylable;
            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.BrightVowel,
                                               "아요",
                                               SuffixFirstSylableState.notApplicable);

            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.Consonant,
                                   "should not get here!",
                                   SuffixFirstSylableState.notApplicable);

            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.DarkVowel,
                                               "어요",
                                               SuffixFirstSylableState.notApplicable);

            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.NeutralVowel,
                                               "어요",
                                               SuffixFirstSylableState.notApplicable);

            //-어(아,여)
            theKey = GenerateKey(SpeechLevel.Casual, VerbTense.Imparative);
            // Bare 아/어 imperative, same values as the Casual present.
            KoreanVerbConjugationList[theKey].VisualRule = "-어(아,여)";
            KoreanVerbConjugationList[theKey].m_ConnectionRule = ConnectionRule.CheckVowelinEntireLastSylable;
            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.BrightVowel,
                                               "아",
                                               SuffixFirstSylableState.notApplicable);

            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.Consonant,
                                   "should not get here!",
                                   SuffixFirstSylableState.notApplicable);

            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.DarkVowel,
                                               "어",
                                               SuffixFirstSylableState.notApplicable);

            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.NeutralVowel,
                                               "어",
                                               SuffixFirstSylableState.notApplicable);
            //-어(아,여)라								
            theKey = GenerateKey(SpeechLevel.Low_Casual, VerbTense.Imparative);
            // Low_Casual imperative adds 라 to the 아/어 split: 아라 for BrightVowel and 어라 for the
            // other vowel rows.
            KoreanVerbConjugationList[theKey].VisualRule = "-어(아,여)라";
            KoreanVerbConjugationList[theKey].m_ConnectionRule = ConnectionRule.CheckVowelinEntireLastSylable;
            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.BrightVowel,
                                               "아라",
                                               SuffixFirstSylableState.notApplicable);

            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.Consonant,
                                   "should not get here!",
                                   SuffixFirstSylableState.notApplicable);

            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.DarkVowel,
                                               "어라",
                                               SuffixFirstSylableState.notApplicable);

            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.NeutralVowel,
                                               "어라",
                                               SuffixFirstSylableState.notApplicable);


            // Propositive with a bare ㅂ: ㅂ시다 with SingleConsonant for vowel rows, and 읍시다 with
            // notApplicable for the Consonant row.
            theKey = GenerateKey(SpeechLevel.Formal_High, VerbTense.Propositive);
            KoreanVerbConjugationList[theKey].VisualRule = "-(으)ㅂ시다";
            KoreanVerbConjugationList[theKey].m_ConnectionRule = ConnectionRule.CheckForVowelinFinalPositionOnly;
            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.BrightVowel,
                                               "ㅂ시다",
                                               SuffixFirstSylableState.SingleConsonant);

            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.Consonant,
                                   "읍시다",
                                   SuffixFirstSylableState.notApplicable);

            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.DarkVowel,
                                               "ㅂ시다",
                                               SuffixFirstSylableState.SingleConsonant);

            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.NeutralVowel,
                                               "ㅂ시다",
                                               SuffixFirstSylableState.SingleConsonant);

            // Same values as the Formal_High propositive, held in a separate object.
            theKey = GenerateKey(SpeechLevel.Formal, VerbTense.Propositive);
            KoreanVerbConjugationList[theKey].VisualRule = "-(으)ㅂ시다";
            KoreanVerbConjugationList[theKey].m_ConnectionRule = ConnectionRule.CheckForVowelinFinalPositionOnly;
            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.BrightVowel,
                                               "ㅂ시다",
                                               SuffixFirstSylableState.SingleConsonant);

            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.Consonant,
                                   "읍시다",
                                   SuffixFirstSylableState.notApplicable);

            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.DarkVowel,
                                               "ㅂ시다",
                                               SuffixFirstSylableState.SingleConsonant);

            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.NeutralVowel,
                                               "ㅂ시다",
                                               SuffixFirstSylableState.SingleConsonant);

            // Uses the 아요/어요 split, with the same values as the Standard propositive that follows.
            theKey = GenerateKey(SpeechLevel.Standard_High, VerbTense.Propositive);
            KoreanVerbConjugationList[theKey].VisualRule = "-어(아,여)요";
            KoreanVerbConjugationList[theKey].m_ConnectionRule = ConnectionRule.CheckVowelinEntireLastSylable;
            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.BrightVowel,
                                               "아요",
                                               SuffixFirstSylableState.notApplicable);

            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.Consonant,
                                   "should not get here!",
                                   SuffixFirstSylableState.notApplicable);

            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.DarkVowel,
                                               "어요",
                                               SuffixFirstSylableState.notApplicable);

            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.NeutralVowel,
                                               "어요",
                                               SuffixFirstSylableState.notApplicable);

            // Same 아요/어요 split as the Standard present and imperative.
            theKey = GenerateKey(SpeechLevel.Standard, VerbTense.Propositive);
            KoreanVerbConjugationList[theKey].VisualRule = "-어(아,여)요";
            KoreanVerbConjugationList[theKey].m_ConnectionRule = ConnectionRule.CheckVowelinEntireLastSylable;
            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.BrightVowel,
                                               "아요",
                                               SuffixFirstSylableState.notApplicable);

            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.Consonant,
                                   "should not get here!",
                                   SuffixFirstSylableState.notApplicable);

            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.DarkVowel,
                                               "어요",
                                               SuffixFirstSylableState.notApplicable);

            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.NeutralVowel,
                                               "어요",
                                               SuffixFirstSylableState.notApplicable);

            // Bare 아/어 split, the same as the Casual present and imperative.
            theKey = GenerateKey(SpeechLevel.Casual, VerbTense.Propositive);
            KoreanVerbConjugationList[theKey].VisualRule = "-어(아,여)";
            KoreanVerbConjugationList[theKey].m_ConnectionRule = ConnectionRule.CheckVowelinEntireLastSylable;
            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.BrightVowel,
                                               "아",
                                               SuffixFirstSylableState.notApplicable);

            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.Consonant,
                                   "should not get here!",
                                   SuffixFirstSylableState.notApplicable);

            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.DarkVowel,
                                               "어",
                                               SuffixFirstSylableState.notApplicable);

            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.NeutralVowel,
                                               "어",
                                               SuffixFirstSylableState.notApplicable);

            // 자 is stored in all four rows with notApplicable, so the vowel class makes no
            // difference to the ending text.
            theKey = GenerateKey(SpeechLevel.Low_Casual, VerbTense.Propositive);
            KoreanVerbConjugationList[theKey].VisualRule = "-자";
            KoreanVerbConjugationList[theKey].m_ConnectionRule = ConnectionRule.notApplicable;
            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.BrightVowel,
                                               "자",
                                               SuffixFirstSylableState.notApplicable);

            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.Consonant,
                                   "자",
                                   SuffixFirstSylableState.notApplicable);

            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.DarkVowel,
                                               "자",
                                               SuffixFirstSylableState.notApplicable);

            KoreanVerbConjugationList[theKey].SetNewRule(VowelType.NeutralVowel,
                                               "자",
                                               SuffixFirstSylableState.notApplicable);
        }
        // Get the Last Character of the Word after Initial Transformation
        public string GetLastCharacter(string word)
        {
            // Works in two Transliterator passes: GetInitialWordList gives CharFinder items, and
            // GetLetterList turns them into SingleLetter items, of which only the last is used.
            // The conjugation table is not consulted, so this method depends only on the
            // transliteration classes.
            Transliterator tr = new Transliterator();
            List<CharFinder> FullCharList = tr.GetInitialWordList(word);
            List<SingleLetter> ProcessedSingleLetterList = tr.GetLetterList(FullCharList);

            // If the letter list comes back empty this is -1, and the list indexer below throws
            // ArgumentOutOfRangeException.
            int theLastIndex = ProcessedSingleLetterList.Count - 1;

            string theLastLetter = "";
            Proof proof = new Proof();
            // The last letter's LetterNumber and IsVowel flag go to Proof.GetHangukLetter, and the
            // text it returns, appended to the empty string, becomes the result.
            theLastLetter += proof.GetHangukLetter(ProcessedSingleLetterList[theLastIndex].LetterNumber, ProcessedSingleLetterList[theLastIndex].IsVowel);
            return theLastLetter;
        }
    }
}
