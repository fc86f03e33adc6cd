/*
 * Builds an in-memory table of Korean verb conjugations from text blocks written into Load and
 * answers lookups against it. Load, run by the constructor, turns each block into one
 * PreConjugatedKoreanVerb per speech level and tense. It stores each one under two keys, one from
 * the English verb and one from the Korean dictionary form, both followed by level and tense.
 * Lookup finds an entry by either key, LookupEnding matches a longer verb by its dictionary-form
 * ending, and ReveseLookup works back from a conjugated form. Each lookup hands back a clone or a
 * fresh empty object, so callers can change the result without touching the table.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;

namespace LanguagePatterns
{
    public class PreConjugatedKoreanVerbList
    {
        /// <summary>
        /// Keys are "&lt;word&gt; : &lt;level&gt; : &lt;tense&gt;" with the word lowercased and
        /// trimmed; each conjugation is stored twice, under its English verb and under its
        /// dictionary form.
        /// </summary>
        private Dictionary<string, PreConjugatedKoreanVerb> verbDictionary;

        public PreConjugatedKoreanVerbList()
        {
            // The whole table is rebuilt for every new instance.
            Load();
        }

        /// <summary>
        /// Word may be either the English verb or the Korean dictionary form, since both kinds of
        /// key are stored. A miss returns a new empty entry with notApplicable level and tense, not
        /// null. Example: ("하다", Standard, Simple_Present) gives 해요, and ("to do", Standard,
        /// Simple_Present) gives an equal entry.
        /// </summary>
        public PreConjugatedKoreanVerb Lookup(string Word, SpeechLevel m_level, VerbTense m_tense)
        {
            PreConjugatedKoreanVerb returnValue = new PreConjugatedKoreanVerb();
            string key = GenerateKey(m_level, m_tense, Word);

            if (this.verbDictionary.ContainsKey(key))
            {
                returnValue = this.verbDictionary[key].Clone();
            }

            return returnValue;
        }

        /// <summary>
        /// Level and tense are parsed by exact enum name, so "Standard" works while a misspelt name
        /// makes Enum.Parse throw ArgumentException.
        /// </summary>
        public PreConjugatedKoreanVerb Lookup(string Word, string m_level, string m_tense)
        {
            SpeechLevel level = (SpeechLevel)Enum.Parse(typeof(SpeechLevel), m_level);
            VerbTense tense = (VerbTense)Enum.Parse(typeof(VerbTense), m_tense);

            return Lookup(Word, level, tense);
        }

        /// <summary>
        /// Treats KoreanVerbDictionaryForm as some leading text plus a stored dictionary form,
        /// conjugates only that ending and glues the leading text back on. Example: "공부하다" at
        /// Standard, Simple_Present matches 하다 and returns 공부해요, English "공부 to do", dictionary
        /// form 공부하다. With HadaOnlyVerbs false, the first matching record in the dictionary's
        /// enumeration order wins.
        /// </summary>
        public PreConjugatedKoreanVerb LookupEnding(bool HadaOnlyVerbs, string KoreanVerbDictionaryForm, string m_level, string m_tense)
        {
            string testWord = KoreanVerbDictionaryForm.ToLower().Trim();

            foreach (KeyValuePair<string, PreConjugatedKoreanVerb> currentRecord in verbDictionary)
            {
                string cleanWord = currentRecord.Value.KoreanVerbDictionaryForm.ToLower().Trim();
                // The match position equalling testWord.Length minus the word's length means
                // testWord ends with the word; a whole-word match leaves an empty prefix.
                int positionOfMatch = testWord.LastIndexOf(cleanWord);

                // the last isn't necessary in my mind, but they put it in in case it is.

                if (positionOfMatch == (testWord.Length - cleanWord.Length) && positionOfMatch > -1)
                {
                    string modifyingWord = testWord.Substring(0, testWord.Length - cleanWord.Length);

                    // Uses the matched dictionary form with the requested level and tense, so the
                    // loop's record only supplies a candidate ending; Lookup returns a clone,
                    // which keeps the edits below out of the table.
                    PreConjugatedKoreanVerb returnValue = Lookup(cleanWord, m_level, m_tense);

                    returnValue.ConjugatedKoreanVerb = modifyingWord + returnValue.ConjugatedKoreanVerb;
                    // TrimStart drops the joining space when the prefix is empty, so a plain 하다
                    // gives just "to do".
                    returnValue.EnglishVerb = (modifyingWord + " " + returnValue.EnglishVerb).TrimStart();
                    returnValue.KoreanVerbDictionaryForm = modifyingWord + returnValue.KoreanVerbDictionaryForm;


                    // Under HadaOnlyVerbs a match other than 하다 is passed over and the loop keeps
                    // looking.
                    if (HadaOnlyVerbs == false)
                    {
                        return returnValue;
                    }
                    else if (cleanWord == "하다")
                    {
                        return returnValue;
                    }
                }
            }

            // if none of the above work.
            return new PreConjugatedKoreanVerb();
        }

        /// <summary>
        /// Finds the entry whose conjugated form equals the input, or ends it after at least one
        /// leading character. The loop does not stop early, so the last matching record
        /// in dictionary order wins.
        /// </summary>
        public PreConjugatedKoreanVerb ReveseLookup(string koreanverb)
        {
            // Stays an empty entry when nothing matches.
            PreConjugatedKoreanVerb KoreanVerb = new PreConjugatedKoreanVerb();

            koreanverb = koreanverb.ToLower().Trim();
            foreach (KeyValuePair<string, PreConjugatedKoreanVerb> currentRecord in verbDictionary)
            {
                string word = currentRecord.Value.ConjugatedKoreanVerb.ToLower().Trim();

                if (koreanverb == word)
                {
                    KoreanVerb = currentRecord.Value.Clone();
                }
                else if (koreanverb.IndexOf(word) > 0 && koreanverb.EndsWith(word))
                {
                    // Whatever precedes the matched conjugated form becomes the stem. Example:
                    // "공부해요" ends with 해요, giving dictionary form "공부 + 하다" and English "공부 + to
                    // do". Since 해요 is stored for several levels and tenses, the result carries
                    // those of the last such record met.
                    int position = koreanverb.Length - word.Length;

                    KoreanVerb = currentRecord.Value.Clone();

                    string stem = koreanverb.Substring(0, position);
                    KoreanVerb.KoreanVerbDictionaryForm = stem + " + " + KoreanVerb.KoreanVerbDictionaryForm;
                    KoreanVerb.EnglishVerb = stem + " + " + KoreanVerb.EnglishVerb;
                }
            }

            return KoreanVerb;
        }

        /// <summary>
        /// Collects each distinct dictionary form, or each English verb when English is true,
        /// across all entries and sorts them; since every verb sits under many keys, this gives one
        /// item per verb.
        /// </summary>
        public List<string> GetListOfUniqueVerbs(bool English)
        {
            List<string> uvl = new List<string>();
            // StringDictionary compares keys without regard to case, so values differing only in
            // case count once and the list keeps the first spelling met; the stored value is a
            // placeholder.
            StringDictionary uvd = new StringDictionary();

            string val;
            foreach (KeyValuePair<string, PreConjugatedKoreanVerb> currentRecord in verbDictionary)
            {
                val = currentRecord.Value.KoreanVerbDictionaryForm.Trim();
                
                if(English)
                {
                    val = currentRecord.Value.EnglishVerb.Trim();
                }

                if (uvd.ContainsKey(val) == false)
                {
                    uvd.Add(val, " ");
                    uvl.Add(val);
                }
            }

            // for easy lookup later
            uvl.Sort();
            return uvl;
        }

        /// <summary>
        /// Returns every SpeechLevel name, notApplicable included; that name never appears in a
        /// stored key, so passing it to Lookup yields an empty entry.
        /// </summary>
        public List<string> GetListOfSpeechLevels()
        {
            List<string> unMungedLevelList = new List<string>();

            foreach (string val in Enum.GetNames(typeof(SpeechLevel)))
            {
                unMungedLevelList.Add(val);
            }
            return unMungedLevelList;
        }

        /// <summary>
        /// Returns every VerbTense name in the same way, notApplicable included.
        /// </summary>
        public List<string> GetListOfVerbTenses()
        {
            List<string> unMungedTenseList = new List<string>();

            foreach (string val in Enum.GetNames(typeof(VerbTense)))
            {
                unMungedTenseList.Add(val);
            }

            return unMungedTenseList;
        }

        /// <summary>
        /// Each block below is the English verb, then the dictionary form, then six groups, one per
        /// tense in proceadingVerbTense order. Each group is one separator line and six forms in
        /// proceadingSpeechLevel order. Separator lines are never read, but they must be there,
        /// because position alone decides which level and tense a line gets.
        /// </summary>
        private void Load()
        {
            this.verbDictionary = new Dictionary<string, PreConjugatedKoreanVerb>();

            List<string> stringVerbList = new List<string>();

            stringVerbList.Add("to go\r\n" + 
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
            stringVerbList.Add("to eat\r\n" + 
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
            stringVerbList.Add("to come\r\n" + 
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
            stringVerbList.Add("to be\r\n" + 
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
            stringVerbList.Add("to do\r\n" +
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
            stringVerbList.Add("to make\r\n" + 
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
            stringVerbList.Add("to call\r\n" +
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


            // order is SpeechLevel.Formal_High,SpeechLevel.Formal, SpeechLevel.Standard_High, SpeechLevel.Standard, SpeechLevel.Casual, SpeechLevel.Low_Casual),
            List<SpeechLevel> proceadingSpeechLevel = new List<SpeechLevel>();

            proceadingSpeechLevel.Add(SpeechLevel.Formal_High);
            proceadingSpeechLevel.Add(SpeechLevel.Formal);
            proceadingSpeechLevel.Add(SpeechLevel.Standard_High);
            proceadingSpeechLevel.Add(SpeechLevel.Standard);
            proceadingSpeechLevel.Add(SpeechLevel.Casual);
            proceadingSpeechLevel.Add(SpeechLevel.Low_Casual);

            // order is VerbTense.Simple_Present, VerbTense.Simple_Past, VerbTense.Future_Definite, VerbTense.Future_Probable, VerbTense.Imparative, VerbTense.Propositive)
            List<VerbTense> proceadingVerbTense     = new List<VerbTense>();

            proceadingVerbTense.Add(VerbTense.Simple_Present);
            proceadingVerbTense.Add(VerbTense.Simple_Past);
            proceadingVerbTense.Add(VerbTense.Future_Definite);
            proceadingVerbTense.Add(VerbTense.Future_Probable);
            proceadingVerbTense.Add(VerbTense.Imparative);
            proceadingVerbTense.Add(VerbTense.Propositive);

            for (int i = 0; i < stringVerbList.Count; i++)
            {
                // Turning CRLF into tabs and splitting on tab gives one array item per line, plus
                // an empty last item from the final CRLF.
                string FullVerb                         = stringVerbList[i].Replace("\r\n", "\t");
                string[] test1                          =  FullVerb.Split("\t".ToCharArray());

                string EnglishVerb                      = test1[0].Trim();
                string KoreanVerbDictionaryForm         = test1[1].Trim();

                for (int j = 2; j < test1.Length; j++)
                {
                    // realCount counts lines after the two header lines, and each run of 7 is one
                    // separator and six forms. Example: realCount 8 gives j1 0 (Formal_High) and
                    // i1 1 (Simple_Past), which for 가다 is 가셨습니다.
                    int realCount           = j - 2;

                    int j1                  = (realCount % 7) - 1;
                    int i1                  = (realCount / 7);

                    // j1 is -1 on every multiple of 7: the separator lines, and the trailing empty
                    // item at realCount 42, which keeps i1 from reaching 6 and running past the
                    // six tenses.
                    if (j1 > -1)
                    {
                        // Trim removes the stray spaces many lines carry.
                        string ConjugatedKoreanVerb     = test1[j].Trim();

                        SpeechLevel m_Level             = proceadingSpeechLevel[j1];
                        VerbTense   m_Tense             = proceadingVerbTense[i1];

                        PreConjugatedKoreanVerb newVerb = new PreConjugatedKoreanVerb();

                        newVerb.ConjugatedKoreanVerb            = ConjugatedKoreanVerb;
                        newVerb.EnglishVerb                     = EnglishVerb;
                        newVerb.m_SpeechLevel                   = m_Level;
                        newVerb.m_VerbTense                     = m_Tense;
                        newVerb.KoreanVerbDictionaryForm        = KoreanVerbDictionaryForm;

                        // Keys come from the English verb and from the dictionary form, so Lookup
                        // accepts either.
                        string key1                             = newVerb.GenerateKey(true);
                        string key2                             = newVerb.GenerateKey(false);

                        // When a key already exists, the first entry stays and the later one is
                        // dropped.
                        if (verbDictionary.ContainsKey(key1) == false)
                        {
                            // Each key gets its own clone, so the two entries share no object.
                            this.verbDictionary.Add(key1, newVerb.Clone());
                        }

                        if (verbDictionary.ContainsKey(key2) == false)
                        {
                            this.verbDictionary.Add(key2, newVerb.Clone());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Must build keys in the same format as PreConjugatedKoreanVerb.GenerateKey, or every
        /// lookup misses; for example "하다 : Standard : Simple_Present".
        /// </summary>
        private string GenerateKey(SpeechLevel Level, VerbTense Tense, string Word)
        {
            string Key                              = "";

            Key                                     = Key + Word.ToLower().Trim() + " : " + Level.ToString() + " : " + Tense.ToString();

            return Key;
        }
    }

    /// <summary>
    /// Holds one conjugated form with its English verb, dictionary form, speech level and tense; a
    /// new instance is the empty result the lookups return on a miss.
    /// </summary>
    public class PreConjugatedKoreanVerb
    {
        public SpeechLevel m_SpeechLevel;
        public VerbTense m_VerbTense;
        public string EnglishVerb;
        public string ConjugatedKoreanVerb;
        public string KoreanVerbDictionaryForm;

        public PreConjugatedKoreanVerb()
        {
            this.m_SpeechLevel                          = SpeechLevel.notApplicable;
            this.m_VerbTense                            = VerbTense.notApplicable;
            this.EnglishVerb                            = "";
            this.ConjugatedKoreanVerb                   = "";
            this.KoreanVerbDictionaryForm                    = "";
        }

        /// <summary>
        /// Builds "&lt;word&gt; : &lt;level&gt; : &lt;tense&gt;" from the English verb when
        /// GenerateEnglishKey is true, else from the dictionary form, lowercased and trimmed; "To
        /// Go" at Formal, Simple_Past gives "to go : Formal : Simple_Past".
        /// </summary>
        public string GenerateKey(bool GenerateEnglishKey)
        {
            string Key                                  = KoreanVerbDictionaryForm.ToLower().Trim();

            if (GenerateEnglishKey == true)
            {
                Key = EnglishVerb.ToLower().Trim();
            }

            Key = "" + Key + " : " + m_SpeechLevel.ToString() + " : " + m_VerbTense.ToString();

            return Key;
        }

        /// <summary>
        /// Copies all five fields into a new object; strings and enums can't be changed in place,
        /// so setting the clone's fields leaves the original untouched.
        /// </summary>
        public PreConjugatedKoreanVerb Clone()
        {
            PreConjugatedKoreanVerb returnValue     = new PreConjugatedKoreanVerb();

            returnValue.ConjugatedKoreanVerb        = this.ConjugatedKoreanVerb;
            returnValue.EnglishVerb                 = this.EnglishVerb;
            returnValue.m_SpeechLevel               = this.m_SpeechLevel;
            returnValue.m_VerbTense                 = this.m_VerbTense;
            returnValue.KoreanVerbDictionaryForm    = this.KoreanVerbDictionaryForm;

            return returnValue;
        }
    }
}
