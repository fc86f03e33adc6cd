/*
 * Builds an in-memory table of Korean verbs conjugated for six speech levels and six tenses,
 * parsed from fixed text blocks when a PreConjugatedKoreanVerbList is constructed. Load turns each
 * block into PreConjugatedKoreanVerb records and stores every record twice, once under an English
 * key and once under a Korean dictionary-form key, both built in the same "word : level : tense"
 * format. Lookup finds a record by exact key, LookupEnding matches a stored dictionary form at the
 * end of a longer word and prefixes the rest, and ReveseLookup goes from a conjugated form back to
 * its record. Every lookup returns a clone or a fresh blank record, so callers can change results
 * without altering the table.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace LanguagePatternsdd
{
    #region Conjugated Verb List

    /// <summary>
    /// This class represents a PreConjuated verb in Korean.
    /// It includes the verb written with hangul jaos, dictionary form, and english 
    /// verb.
    /// </summary>
    public class PreConjugatedKoreanVerb
    {
        /// <summary>
        /// Level and tense fix which of the 36 conjugations of one verb this record holds; both are
        /// part of the lookup key.
        /// </summary>
        public SpeechLevel m_SpeechLevel;
        public VerbTense m_VerbTense;
        public string EnglishVerb;
        public string ConjugatedKoreanVerb;
        public string KoreanVerbDictionaryForm;

        /// <summary>
        /// Strings start empty rather than null, so GenerateKey and the list's matching loops can
        /// call ToLower and Trim on a blank record.
        /// </summary>
        public PreConjugatedKoreanVerb()
        {
            m_SpeechLevel = SpeechLevel.notApplicable;
            m_VerbTense = VerbTense.notApplicable;
            EnglishVerb = "";
            ConjugatedKoreanVerb = "";
            KoreanVerbDictionaryForm = "";
        }

        /// <summary>
        /// Builds the key under which Load stores this record, from the English verb when
        /// GenerateEnglishKey is true and from the dictionary form otherwise; for example "to go",
        /// Formal_High, Simple_Present gives "to go : Formal_High : Simple_Present". The enum
        /// values print as their member names. The format must match the list's private
        /// GenerateKey, or Lookup will never find what Load stored.
        /// </summary>
        public string GenerateKey(bool GenerateEnglishKey)
        {
            string word = KoreanVerbDictionaryForm.ToLower().Trim();
            if (GenerateEnglishKey)
            {
                word = EnglishVerb.ToLower().Trim();
            }
            string key = "";
            key = key + word.Trim() + " : " + m_SpeechLevel + " : " + m_VerbTense;
            return key;
        }

        /// <summary>
        /// Copies every field into a new object, so a caller that changes the copy's strings (as
        /// LookupEnding does) leaves the stored entry as it was.
        /// </summary>
        public PreConjugatedKoreanVerb Clone()
        {
            PreConjugatedKoreanVerb v = new PreConjugatedKoreanVerb();
            v.ConjugatedKoreanVerb = ConjugatedKoreanVerb;
            v.EnglishVerb = EnglishVerb;
            v.m_SpeechLevel = m_SpeechLevel;
            v.m_VerbTense = m_VerbTense;
            v.KoreanVerbDictionaryForm = KoreanVerbDictionaryForm;
            return v;
        }
    }


    /// <summary>
    /// Holds the verb table and answers lookups against it; the table is filled once, by the
    /// constructor.
    /// </summary>
    public class PreConjugatedKoreanVerbList
    {
        /// <summary>
        /// Each conjugation appears under two keys, English and Korean dictionary form, each with
        /// its own clone, so enumerating the values visits every conjugation twice.
        /// </summary>
        private Dictionary<string, PreConjugatedKoreanVerb> verbDictionary;

        public PreConjugatedKoreanVerbList()
        {
            Load();
        }

        /// <summary>
        /// Word may be either an English verb or a Korean dictionary form, since Load stores both
        /// kinds of key. A missing key returns a blank record with notApplicable level and tense
        /// and empty strings, never null.
        /// </summary>
        public PreConjugatedKoreanVerb Lookup(string Word, SpeechLevel m_level, VerbTense m_tense)
        {
            PreConjugatedKoreanVerb pv = new PreConjugatedKoreanVerb();

            string key = GenerateKey(m_level, m_tense, Word);

            if (verbDictionary.ContainsKey(key))
            {
                pv = verbDictionary[key].Clone();
            }
            return pv;
        }

        /// <summary>
        /// Level and tense names go through Enum.Parse, which is case-sensitive and throws
        /// ArgumentException for a name the enum does not declare.
        /// </summary>
        public PreConjugatedKoreanVerb Lookup(string Word, string m_level, string m_tense)
        {
            SpeechLevel level = (SpeechLevel)Enum.Parse(typeof(SpeechLevel), m_level);
            VerbTense tense = (VerbTense)Enum.Parse(typeof(VerbTense), m_tense);
            return Lookup(Word, level, tense);
        }

        /// <summary>
        /// Tries every stored dictionary form as a suffix of the given word, in dictionary
        /// enumeration order. With HadaOnlyVerbs true, only a suffix of "하다" is accepted; otherwise
        /// the first suffix that matches wins. If nothing matches, a blank record is returned.
        /// </summary>
        public PreConjugatedKoreanVerb LookupEnding(bool HadaOnlyVerbs, string KoreanVerbDictionaryForm, string m_level, string m_tense)
        {
            string koreanverb = KoreanVerbDictionaryForm.ToLower().Trim();
            foreach (KeyValuePair<string, PreConjugatedKoreanVerb> pv in verbDictionary)
            {
                string t = pv.Value.KoreanVerbDictionaryForm.ToLower().Trim();
                // The index > -1 test is needed: for a one-character input and a two-character t,
                // LastIndexOf gives -1 and Length minus t.Length is also -1, which would pass the
                // equality test alone.
                int index = koreanverb.LastIndexOf(t);
                if (index == (koreanverb.Length - t.Length) && (index > -1))
                {
                    // Example: input "공부하다" with t "하다" gives index 2 and before "공부". For Formal
                    // and Simple_Present the result is "공부합니다", English "공부 to do", and dictionary
                    // form "공부하다".
                    string before = koreanverb.Substring(0, (koreanverb.Length - t.Length));
                    // Lookup hands back a clone, so prefixing its fields does not change the
                    // table. For a level or tense with no stored entry, the blank record comes
                    // back and the fields end up holding only the prefix.
                    PreConjugatedKoreanVerb v = Lookup(t, m_level, m_tense);
                    v.ConjugatedKoreanVerb = before + v.ConjugatedKoreanVerb;
                    v.EnglishVerb = (before + " " + v.EnglishVerb).TrimStart();
                    v.KoreanVerbDictionaryForm = before + v.KoreanVerbDictionaryForm;

                    if (HadaOnlyVerbs == true)
                    {
                        if (t == "하다")
                        {
                            return v;
                        }
                    }
                    else
                    {
                        return v;
                    }
                }
            }
            return new PreConjugatedKoreanVerb();
        }

        /// <summary>
        /// Compares the input, lowered and trimmed, against every stored conjugated form without
        /// stopping at a match, so the last matching entry in enumeration order is returned.
        /// Several level and tense pairs share one form (for example "가요"), so which pair comes
        /// back depends on that order. With no match, a blank record is returned.
        /// </summary>
        public PreConjugatedKoreanVerb ReveseLookup(string koreanverb)
        {
            PreConjugatedKoreanVerb returnVerb = new PreConjugatedKoreanVerb();

            koreanverb = koreanverb.ToLower().Trim();

            foreach (KeyValuePair<string, PreConjugatedKoreanVerb> pv in verbDictionary)
            {
                string t = pv.Value.ConjugatedKoreanVerb.ToLower().Trim();
                if (koreanverb == t)
                {
                    returnVerb = pv.Value.Clone();
                }
                else
                {
                    // Index greater than 0 means the form occurs after some leading text, and it
                    // must end the input. A match with trailing text is not taken.
                    if (koreanverb.IndexOf(t) > 0 && koreanverb.EndsWith(t))
                    {
                        // Example: "공부했어요" against "했어요" gives pos 2 and before "공부", so the
                        // dictionary form becomes "공부 + 하다" and the English "공부 + to do"; the
                        // conjugated form keeps only the stored ending.
                        int pos = koreanverb.Length - t.Length;
                        returnVerb = pv.Value.Clone();

                        string before = koreanverb.Substring(0, pos);
                        returnVerb.KoreanVerbDictionaryForm = before + " + " + returnVerb.KoreanVerbDictionaryForm;
                        returnVerb.EnglishVerb = before + " + " + returnVerb.EnglishVerb;
                    }
                }
            }
            return returnVerb;
        }



        /// <summary>
        /// Returns each distinct dictionary form, or English verb when English is true, sorted. The
        /// tracker is needed because every conjugation sits in the table twice and each verb has 36
        /// conjugations.
        /// </summary>
        public List<string> GetListOfUniqueVerbs(bool English)
        {
            List<string> l = new List<string>();
            // StringDictionary keys are case-insensitive, so English entries differing only in
            // case count as one.
            StringDictionary tracker = new StringDictionary();
            foreach (KeyValuePair<string, PreConjugatedKoreanVerb> pv in verbDictionary)
            {
                string key = pv.Value.KoreanVerbDictionaryForm.Trim();
                if (English) key = pv.Value.EnglishVerb.Trim();
                if (tracker.ContainsKey(key) == false)
                {
                    tracker.Add(key, " ");
                    l.Add(key);
                }
            }
            l.Sort();
            return l;
        }

        /// <summary>
        /// Returns every name SpeechLevel declares, in declaration order, including notApplicable,
        /// which has no stored conjugations.
        /// </summary>
        public List<string> GetListOfSpeechLevels()
        {
            List<string> l = new List<string>();
            foreach (string s in Enum.GetNames(typeof(SpeechLevel)))
            {
                l.Add(s);
            }
            return l;
        }

        /// <summary>
        /// Returns every name VerbTense declares, in declaration order, including notApplicable.
        /// </summary>
        public List<string> GetListOfVerbTenses()
        {
            List<string> l = new List<string>();
            foreach (string s in Enum.GetNames(typeof(VerbTense)))
            {
                l.Add(s);
            }
            return l;
        }

        /// <summary>
        /// Each block below has a fixed layout: English verb, dictionary form, then six groups, one
        /// per tense, each opened by a blank line and holding six conjugations in speech-level
        /// order. The parser counts positions rather than reading labels, so a missing or extra
        /// line shifts every later entry of that block.
        /// </summary>
        private void Load()
        {
            verbDictionary = new Dictionary<string, PreConjugatedKoreanVerb>();

            List<string> Verbs = new List<string>();
            Verbs.Add(
            "to go\r\n" +
            "가다 \r\n" +
                    "\r\n" +
            "가십니다  \r\n" +
            "갑니다 \r\n" +
            "가세요 \r\n" +
            "가요 \r\n" +
            "가 \r\n" +
            "간다\r\n" +
                    "\r\n" +
            "가셨습니다 \r\n" +
            "갔습니다 \r\n" +
            "가셨어요 \r\n" +
            "갔어요 \r\n" +
            "갔어 \r\n" +
            "갔다\r\n" +
                    "\r\n" +
            "가시겠습니다\r\n" +
            "가겠습니다\r\n" +
            "가시겠어요 \r\n" +
            "가겠어요 \r\n" +
            "가겠어 \r\n" +
            "가겠다\r\n" +
                    "\r\n" +
            "가실 겁니다 \r\n" +
            "갈 겁니다 \r\n" +
            "가실 거예요 \r\n" +
            "갈 거예요 \r\n" +
            "갈 거야 \r\n" +
            "갈 거다\r\n" +
                    "\r\n" +
            "가십시오 \r\n" +
            "가십시오 \r\n" +
            "가세요 \r\n" +
            "가요 \r\n" +
            "가 \r\n" +
            "가라\r\n" +
                    "\r\n" +
            "갑시다 \r\n" +
            "갑시다 \r\n" +
            "가요 \r\n" +
            "가요 \r\n" +
            "가 \r\n" +
            "가자\r\n");

            Verbs.Add(
            "to eat\r\n" +
            "먹다 \r\n" +
                    "\r\n" +
            "잡수십니다 \r\n" +
            "먹습니다\r\n" +
            "잡수세요 \r\n" +
            "먹어요 \r\n" +
            "먹어 \r\n" +
            "먹는다\r\n" +
                    "\r\n" +
            "잡수셨습니다 \r\n" +
            "먹었습니다\r\n" +
            "드셨어요 \r\n" +
            "먹었어요 \r\n" +
            "먹었어 \r\n" +
            "먹었다\r\n" +
                    "\r\n" +
            "잡수시겠습니다 \r\n" +
            "먹겠습니다 \r\n" +
            "드시겠어요 \r\n" +
            "먹겠어요 \r\n" +
            "먹겠어 \r\n" +
            "먹겠다\r\n" +
                    "\r\n" +
            "잡수실 겁니다 \r\n" +
            "먹을 겁니다 \r\n" +
            "드실 거예요 \r\n" +
            "먹을거예요 \r\n" +
            "먹을 거야 \r\n" +
            "먹을 거다\r\n" +
                    "\r\n" +
            "드십시오 \r\n" +
            "드십시오 \r\n" +
            "드세요 \r\n" +
            "먹어요 \r\n" +
            "먹어 \r\n" +
            "먹어라\r\n" +
                    "\r\n" +
            "먹읍시다 \r\n" +
            "먹읍시다 \r\n" +
            "먹어요 \r\n" +
            "먹어요 \r\n" +
            "먹어 \r\n" +
            "먹자\r\n");

            Verbs.Add(
            "to come\r\n" +
            "오다\r\n" +
            " \r\n" +
            "오십니다 \r\n" +
            "옵니다 \r\n" +
            "오세요 \r\n" +
            "와요 \r\n" +
            "와 \r\n" +
            "온다\r\n" +
                    "\r\n" +
            "오셨습니다 \r\n" +
            "왔습니다 \r\n" +
            "오셨어요 \r\n" +
            "왔어요 \r\n" +
            "왔어 \r\n" +
            "왔다\r\n" +
                    "\r\n" +
            "오시겠습니다\r\n" +
            "오겠습니다 \r\n" +
            "오시겠어요 \r\n" +
            "오겠어요 \r\n" +
            "오겠어 \r\n" +
            "오겠다\r\n" +
                    "\r\n" +
            "오실 겁니다\r\n" +
            "올 겁니다\r\n" +
            "오실 거예요 \r\n" +
            "올 거예요 \r\n" +
            "올 거야 \r\n" +
            "올 거다\r\n" +
                    "\r\n" +
            "오십시오 \r\n" +
            "오십시오 \r\n" +
            "오세요 \r\n" +
            "와요 \r\n" +
            "와 \r\n" +
            "와라\r\n" +
                    "\r\n" +
            "옵시다 \r\n" +
            "옵시다 \r\n" +
            "와요 \r\n" +
            "와요 \r\n" +
            "와 \r\n" +
            "오자\r\n");

            Verbs.Add(
            "to be\r\n" +
            "있다\r\n" +
            " \r\n" +
            "계십니다 \r\n" +
            "있습니다 \r\n" +
            "계세요 \r\n" +
            "있어요 \r\n" +
            "있어 \r\n" +
            "있다\r\n" +
                    "\r\n" +
            "계셨습니다 \r\n" +
            "있었습니다 \r\n" +
            "계셨어요 \r\n" +
            "있었어요 \r\n" +
            "있었어 \r\n" +
            "있었다\r\n" +
                    "\r\n" +
            "계시겠습니다 \r\n" +
            "있겠습니다 \r\n" +
            "계시겠어요 \r\n" +
            "있겠어요 \r\n" +
            "있겠어 \r\n" +
            "있겠다\r\n" +
                    "\r\n" +
            "계실 겁니다  \r\n" +
            "있을 겁니다  \r\n" +
            "계실 거예요 \r\n" +
            "있을 거예요 \r\n" +
            "있을 거야  \r\n" +
            "있을 거다\r\n" +
                    "\r\n" +
            "계십시오 \r\n" +
            "계십시오 \r\n" +
            "계세요 \r\n" +
            "있어요 \r\n" +
            "있어 \r\n" +
            "있어라\r\n" +
                    "\r\n" +
            "있읍시다 \r\n" +
            "있읍시다 \r\n" +
            "있어요 \r\n" +
            "있어요 \r\n" +
            "있어 \r\n" +
            "있자\r\n");


            Verbs.Add(
            "to do\r\n" +
            "하다 \r\n" +
                    "\r\n" +
            "하십니다 \r\n" +
            "합니다 \r\n" +
            "하세요 \r\n" +
            "해요 \r\n" +
            "해 \r\n" +
            "한다\r\n" +
                    "\r\n" +
            "하셨습니다 \r\n" +
            "했습니다 \r\n" +
            "하셨어요 \r\n" +
            "했어요 \r\n" +
            "했어 \r\n" +
            "했다\r\n" +
                    "\r\n" +
            "하시겠습니다 \r\n" +
            "하겠습니다 \r\n" +
            "하시겠어요 \r\n" +
            "하겠어요 \r\n" +
            "하겠어 \r\n" +
            "하겠다\r\n" +
                    "\r\n" +
            "하실 겁니다  \r\n" +
            "할 겁니다  \r\n" +
            "하실 거예요 \r\n" +
            "할 거예요 \r\n" +
            "할 거야  \r\n" +
            "할 거다\r\n" +
                    "\r\n" +
            "하십시오 \r\n" +
            "하십시오 \r\n" +
            "하세요 \r\n" +
            "해요 \r\n" +
            "해 \r\n" +
            "해라\r\n" +
                    "\r\n" +
            "합시다 \r\n" +
            "합시다 \r\n" +
            "해요 \r\n" +
            "해요 \r\n" +
            "해 \r\n" +
            "하자\r\n");


            Verbs.Add(
            "to make\r\n" +
            "만들다\r\n" +
            "\r\n" +
            "만드십니다 \r\n" +
            "만듭니다 \r\n" +
            "만드세요 \r\n" +
            "만들어요 \r\n" +
            "만들어 \r\n" +
            "만든다\r\n" +
                    "\r\n" +
            "만드셨습니다 \r\n" +
            "만들었습니다 \r\n" +
            "만드셨어요 \r\n" +
            "만들었어요 \r\n" +
            "만들었어 \r\n" +
            "만들었다\r\n" +
                    "\r\n" +
            "만드시겠습니다 \r\n" +
            "만들겠습니다 \r\n" +
            "만드시겠어요 \r\n" +
            "만들겠어요 \r\n" +
            "만들겠어 \r\n" +
            "만들겠다\r\n" +
                    "\r\n" +
            "만드실 겁니다  \r\n" +
            "만들 겁니다  \r\n" +
            "만드실 거예요 \r\n" +
            "만들 거예요 \r\n" +
            "만들 거야  \r\n" +
            "만들 거다\r\n" +
                    "\r\n" +
            "만드십시오 \r\n" +
            "만드십시오 \r\n" +
            "만드세요 \r\n" +
            "만들어요 \r\n" +
            "만들어 \r\n" +
            "만들어라\r\n" +
                    "\r\n" +
            "만듭시다 \r\n" +
            "만듭시다 \r\n" +
            "만들어요 \r\n" +
            "만들어요 \r\n" +
            "만들어 \r\n" +
            "만들자\r\n");

            Verbs.Add(
            "to call\r\n" +
            "부르다 \r\n" +
                    "\r\n" +
            "부르십니다 \r\n" +
            "부릅니다 \r\n" +
            "부르세요 \r\n" +
            "불러요 \r\n" +
            "불러 \r\n" +
            "부른다\r\n" +
                    "\r\n" +
            "부르셨습니다 \r\n" +
            "불렀습니다 \r\n" +
            "부르셨어요 \r\n" +
            "불렀어요 \r\n" +
            "불렀어 \r\n" +
            "불렀다\r\n" +
                    "\r\n" +
            "부르시겠습니다 \r\n" +
            "부르겠습니다 \r\n" +
            "부르시겠어요 \r\n" +
            "부르겠어요 \r\n" +
            "부르겠어 \r\n" +
            "부르겠다\r\n" +
                    "\r\n" +
            "부르실 겁니다  \r\n" +
            "부를 겁니다  \r\n" +
            "부르실 거예요 \r\n" +
            "부를 거예요 \r\n" +
            "부를 거야  \r\n" +
            "부를 거다\r\n" +
                    "\r\n" +
            "부르십시오 \r\n" +
            "부르십시오 \r\n" +
            "부르세요 \r\n" +
            "불러요 \r\n" +
            "불러 \r\n" +
            "불러라\r\n" +
                    "\r\n" +
            "부릅시다 \r\n" +
            "부릅시다 \r\n" +
            "불러요 \r\n" +
            "불러요 \r\n" +
            "불러 \r\n" +
            "부르자\r\n");

            // This order must match the order of the six forms inside each group of the blocks.
            List<SpeechLevel> levels = new List<SpeechLevel>();
            levels.Add(SpeechLevel.Formal_High);
            levels.Add(SpeechLevel.Formal);
            levels.Add(SpeechLevel.Standard_High);
            levels.Add(SpeechLevel.Standard);
            levels.Add(SpeechLevel.Casual);
            levels.Add(SpeechLevel.Low_Casual);

            // This order must match the order of the six groups in each block.
            List<VerbTense> tenses = new List<VerbTense>();
            tenses.Add(VerbTense.Simple_Present);
            tenses.Add(VerbTense.Simple_Past);
            tenses.Add(VerbTense.Future_Definite);
            tenses.Add(VerbTense.Future_Probable);
            tenses.Add(VerbTense.Imparative);
            tenses.Add(VerbTense.Propositive);

            for (int x = 0; x < Verbs.Count; x++)
            {
                // Turning line breaks into tabs before splitting makes each line one array
                // element; the final "\r\n" leaves an empty last element.
                string vtemp = Verbs[x].Replace("\r\n", "\t");
                string[] vl = vtemp.Split("\t".ToCharArray());
                string englishverb = vl[0].Trim();
                string koreanverb = vl[1].Trim();
                for (int y = 2; y < vl.Length; y++)
                {
                    // a counts from the first group's blank line: a % 7 equal to 0 is a blank
                    // separator and gives level -1, which is skipped. Example: y = 3 gives a = 1,
                    // level 0, tense 0 (Formal_High, Simple_Present); y = 10 gives a = 8, level 0,
                    // tense 1 (Simple_Past). The trailing empty element at y = 44 gives a = 42,
                    // level -1, so tense index 6 is never used.
                    int a = y - 2;
                    int m_SpeechLevel = (a % 7) - 1;
                    int m_VerbTense = (a / 7);
                    if (m_SpeechLevel > -1)
                    {
                        string cv = vl[y].Trim();
                        SpeechLevel l = levels[m_SpeechLevel];
                        VerbTense t = tenses[m_VerbTense];

                        PreConjugatedKoreanVerb v = new PreConjugatedKoreanVerb();
                        v.ConjugatedKoreanVerb = cv;
                        v.EnglishVerb = englishverb;
                        v.KoreanVerbDictionaryForm = koreanverb;
                        v.m_SpeechLevel = l;
                        v.m_VerbTense = t;

                        string key = v.GenerateKey(true);
                        string key2 = v.GenerateKey(false);
                        // On a duplicate key, the first record stored is kept and later ones are
                        // dropped.
                        if (verbDictionary.ContainsKey(key) == false)
                        {
                            verbDictionary.Add(key, v.Clone());
                        }
                        if (verbDictionary.ContainsKey(key2) == false)
                        {
                            verbDictionary.Add(key2, v.Clone());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Must use the same format as PreConjugatedKoreanVerb.GenerateKey; Word is lowered and
        /// trimmed the same way, so "To Go " finds "to go".
        /// </summary>
        private string GenerateKey(SpeechLevel Level, VerbTense Tense, string Word)
        {
            string key = "";
            key = key + Word.ToLower().Trim() + " : " + Level + " : " + Tense;
            return key;
        }
    }

    #endregion
}
