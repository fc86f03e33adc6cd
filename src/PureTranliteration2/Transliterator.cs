/*
 * Converts Hangul text into a capitalised Latin spelling plus a step-by-step proof log.
 * TransliterateWithNumbers uses GetWordCollections to split the input into word runs and number
 * runs; number runs pass through with a leading space, and each word run goes to Transliterate.
 * Transliterate first rewrites known spellings, then splits the word into CharFinder syllables and
 * role-tagged SingleLetter items. It takes each letter's text from fixed rules, from the 20 by 20
 * consonant chart read by GetSound, or from SoundTwo for vowels. The m_Proof field is shared
 * state: Transliterate replaces and fills it, and TransliterateWithNumbers reads it straight after
 * each call.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections.Specialized;
using System.IO;

namespace PureTranliteration2
{
    /// <summary>
    /// Holds the consonant chart and its two index maps, built once in the constructor and
    /// read-only afterwards. Every transliteration call on an instance also reuses and replaces the
    /// m_Proof field, so one instance should not serve two words at once.
    /// </summary>
    public class Transliterator
    {
        /// <summary>
        /// Twenty rows by twenty columns of Latin text. GetSound picks the row through
        /// FinalconsonantMap and the column through InitialconsonantMap, so a cell is the rendering
        /// of one final-consonant number followed by one initial-consonant number.
        /// </summary>
        public String[,] chart;
        /// <summary>
        /// Maps an initial-consonant letter number (0..19) to a chart column. Its values are a
        /// permutation of 0..19, so each column is reached by exactly one number. Any number
        /// outside 0..19 throws IndexOutOfRangeException in GetSound.
        /// </summary>
        public int[] InitialconsonantMap;
        /// <summary>
        /// Maps a final-consonant letter number (0..19) to a chart row. Like the initial map, its
        /// values are a permutation of 0..19, and index 0 maps to row 0, the row used when there is
        /// no final consonant.
        /// </summary>
        public int[] FinalconsonantMap;
        /// <summary>
        /// Proof log for the word being processed. Transliterate replaces it with a fresh Proof at
        /// its start, and TransliterateWithNumbers reads it with GetProof and then resets it after
        /// each segment.
        /// </summary>
        public Proof m_Proof;
        /// <summary>
        /// Builds the chart from the embedded comma-separated text, fills both index maps and
        /// creates an empty proof. Nothing here touches files.
        /// </summary>
        public Transliterator()
        {
            // Twenty rows of twenty comma-terminated cells, with rows joined by CRLF. A cell of
            // "*" renders as nothing after GetSound strips the asterisk. One cell holds "S/SS",
            // and GetSound returns that text unchanged, slash included.
            String s = "*,*,K,N,T,R,M,P,S,CH,CH',K',T',P',H,KK,TT,PP,SS,TCH,\r\nK,G,KK,NGN,KT,NGN,NGM,KP,KS,KCH,KCH',KK',KT',KP',KH,KKK,KTT,KPP,KSS,KTCH,\r\nN,N,NG,NN,ND,LL,NM,NB,NS,NJ,NCH',NK',NT',NP',NH,NKK,NTT,NPP,NSS,NTCH,\r\nT,D,TK,NN,TT,TR,NM,TP,TS,TCH,TCH',TK',TT',TP',TH,TKK,TTT,TPP,TSS,TTCH,\r\nL,R,LG,LL,LT,LL,LM,LB,LS,LCH,LCH',LK',LT',LP',RH,LKK,LTT,LPP,LSS,LTCH,\r\nM,M,MG,MN,MD,MN,MM,MB,MS,MJ,MCH',MK',MT',MP',MH,MKK,MTT,MPP,MSS,MTCH,\r\nP,B,PK,MN,PT,MN,MM,PP,PS,PCH,PCH',PK',PT',PP',PH,PKK,PTT,PPP,PSS,PTCH,\r\nT,S,TK,NN,TT,TR,NM,TP,TS,TCH,TCH',TK',TT',TP',TH,TKK,TTT,TPP,TSS,TTCH,\r\nNG,NG,NGG,NGN,NGD,NGN,NGM,NGB,NGS,NGJ,NGCH',NGK',NGT',NGP',NGH,NGKK,NGTT,NGPP,NGSS,NGTCH,\r\nT,J,TK,NN,TT,TR,NM,TP,TS,TCH,TCH',TK',TT',TP',TH,TKK,TTT,TPP,TSS,TTCH,\r\nT,CH',TK,NN,TT,TR,NM,TP,TS,TCH,TCH',TK',TT',TP',TH,TKK,TTT,TPP,TSS,TTCH,\r\nK,K',KK,NGN,KT,KR,NGM,KP,KS,KCH,KCH',KK',KT',KP',KH,KKK,KTT,KPP,KSS,KTCH,\r\nT,T',TK,NN,TT,TR,NM,TP,TS,TCH,TCH',TK',TT',TP',TH,TKK,TTT,TPP,TSS,TTCH,\r\nP,P',PK,MN,PT,PR,MM,PP,PS,PCH,PCH',PK',PT',PP',PH,PKK,PTT,PPP,PSS,PTCH,\r\n*,H,K',NN,T',R,NM,B,S,CH',CH',K',T',P',H,KK,TT,PP,SS,TCH,\r\nK,KK,KK,NGN,KT,KR,NGM,KP,KS,KCH',KCH',KK',KT',KP',KH,KKK,KTT,KPP,KSS,KTCH,\r\n*,TT,*,*,*,*,*,*,*,*,*,*,*,*,*,*,*,*,*,*,\r\n*,PP,*,*,*,*,*,*,*,*,*,*,*,*,*,*,*,*,*,*,\r\nT,S/SS,TK,NN,TT,TR,NM,TP,TS,TCH,TCH',TK',TT',TP',TH,TKK,TTT,TPP,TSS,TTCH,\r\n*,TCH,*,*,*,*,*,*,*,*,*,*,*,*,*,*,*,*,*,*,";
            // The dimensions must match the twenty cells per row and the twenty rows in the text
            // above, because the loop reads cell m*20+k.
            chart = new string[20, 20];
            // Splitting on commas alone leaves the CRLF attached to the first cell of each row.
            // The trailing comma also yields a 401st empty element that the loop never reads.
            string[] reformatLines = s.Split(",".ToCharArray());
            for (int m = 0; m < 20; m++)
            {
                for (int k = 0; k < 20; k++)
                {
                    // Trim removes the leading CRLF. For example, element 20 is "\r\nK" and
                    // becomes chart[1,0] = "K".
                    chart[m, k] = reformatLines[(m * 20) + k].Trim();
                }
            }

            // Index is the initial-consonant letter number and value is the chart column. For
            // example, letter 1 goes to column 2, so GetSound(1, 0) reads chart[0,2] = "K".
            InitialconsonantMap = new int[20];

            InitialconsonantMap[0] = 0;
            InitialconsonantMap[1] = 2;
            InitialconsonantMap[2] = 15;
            InitialconsonantMap[3] = 3;
            InitialconsonantMap[4] = 4;
            InitialconsonantMap[5] = 16;
            InitialconsonantMap[6] = 5;

            InitialconsonantMap[7] = 6;
            InitialconsonantMap[8] = 7;
            // Entry 9 maps to column 17 (PP), the column FinalconsonantMap[9] pairs it with.
            InitialconsonantMap[9] = 17;
            InitialconsonantMap[10] = 8;
            InitialconsonantMap[11] = 18;


            InitialconsonantMap[12] = 1;
            InitialconsonantMap[13] = 9;
            InitialconsonantMap[14] = 19;
            InitialconsonantMap[15] = 10;
            InitialconsonantMap[16] = 11;
            InitialconsonantMap[17] = 12;
            InitialconsonantMap[18] = 13;
            InitialconsonantMap[19] = 14;
            // Index is the final-consonant letter number and value is the chart row. For example,
            // letter 1 goes to row 1, so GetSound(0, 1) reads chart[1,0] = "K".
            FinalconsonantMap = new int[20];
            FinalconsonantMap[0] = 0;
            FinalconsonantMap[1] = 1;
            FinalconsonantMap[2] = 15;
            FinalconsonantMap[3] = 2;
            FinalconsonantMap[4] = 3;
            FinalconsonantMap[5] = 16;
            FinalconsonantMap[6] = 4;
            FinalconsonantMap[7] = 5;
            FinalconsonantMap[8] = 6;
            FinalconsonantMap[9] = 17;

            FinalconsonantMap[10] = 7;
            FinalconsonantMap[11] = 18;
            FinalconsonantMap[12] = 8;
            FinalconsonantMap[13] = 9;
            FinalconsonantMap[14] = 19;
            FinalconsonantMap[15] = 10;
            FinalconsonantMap[16] = 11;
            FinalconsonantMap[17] = 12;
            FinalconsonantMap[18] = 13;
            FinalconsonantMap[19] = 14;
            // Creates a starting proof so that m_Proof is never null before the first
            // Transliterate call.
            m_Proof = new Proof();
        }

        /// <summary>
        /// Turns a word into one CharFinder per UTF-16 character after trimming. Each character's
        /// code goes to CharFinder.Set, which fills that syllable's charList. An empty or all-space
        /// word gives an empty list, and inner spaces still get their own CharFinder.
        /// </summary>
        public List<CharFinder> GetInitialWordList(string word)
        {
            List<CharFinder> lstSyllables = new List<CharFinder>();

            // Trimming here means callers may pass padded text, and an outer space never becomes a
            // syllable.
            word = word.Trim();
            for (int nIndex = 0; nIndex < word.Length; nIndex++)
            {
                // The char widens to its numeric code point, so a character outside the BMP
                // arrives as two separate surrogate values.
                int nLetter = word[nIndex];
                CharFinder c = new CharFinder();
                c.Set(nLetter);
                lstSyllables.Add(c);
            }
            return lstSyllables;
        }

        /// <summary>
        /// Flattens every syllable's charList into a single list and tags each letter's role by its
        /// position inside its own syllable. Transliterate relies on these flags and on the flat
        /// order to look one letter ahead or behind across syllable boundaries.
        /// </summary>
        public List<SingleLetter> GetLetterList(List<CharFinder> m_sylables)
        {
            List<SingleLetter> lstSingleLetters = new List<SingleLetter>();
            for (int i = 0; i < m_sylables.Count; i++)
            {
                for (int j = 0; j < m_sylables[i].charList.Count; j++)
                {
                    bool bVowel = false;
                    bool bInitial = false;
                    bool bFinal = false;
                    // Only position 1 is ever a vowel, so IsVowel on a neighbour tells
                    // Transliterate that neighbour is the second letter of its syllable.
                    if (j == 1)
                    {
                        bVowel = true;
                    }
                    // Position 0 starts out as an initial, but the next check overrides this when
                    // the syllable has one letter.
                    if (j == 0)
                    {
                        bInitial = true;
                        bFinal = false;
                    }
                    // The last letter of a syllable is marked final and loses any initial flag.
                    // With 1 letter it is final only. With 2 letters, position 1 is both vowel and
                    // final. With 3, the roles are initial, vowel, final. With 4, position 2 has
                    // no role flag, and Transliterate treats it as medial.
                    if (j + 1 == m_sylables[i].charList.Count)
                    {
                        bInitial = false;
                        bFinal = true;
                    }
                    SingleLetter s = new SingleLetter();
                    s.IsVowel = bVowel;
                    s.IsFinal = bFinal;
                    s.IsInitial = bInitial;
                    s.LetterNumber = m_sylables[i].charList[j];
                    lstSingleLetters.Add(s);
                }
            }
            return lstSingleLetters;
        }

        /// <summary>
        /// Looks up the chart cell for a pair of letter numbers, either of which may be 0 to mean
        /// no consonant on that side. Example: GetSound(12, 1) reads chart[FinalconsonantMap[1] =
        /// 1, InitialconsonantMap[12] = 1], which is "G". Arguments outside 0..19 throw
        /// IndexOutOfRangeException.
        /// </summary>
        public string GetSound(int Initial, int Final)
        {
            int nFinalrow = FinalconsonantMap[Final];
            int nInitialcol = InitialconsonantMap[Initial];
            // The final-consonant map picks the row and the initial-consonant map picks the
            // column, which is the reverse of the argument order.
            string sSound = chart[nFinalrow, nInitialcol];
            // Empty cells hold "*", so they come back as "". GetSound(0, 0) reads chart[0,0] and
            // returns an empty string.
            return sSound.Replace("*", "");
        }
        /// <summary>
        /// Splits trimmed text into alternating runs. Digits, apostrophe, period, comma and hyphen
        /// form number runs, and every other character, spaces included, forms word runs. A run is
        /// flushed each time the character class changes. Example: "12-3 가나" gives "12-3" with
        /// IsWord false, then " 가나" with IsWord true. Empty input returns an empty list.
        /// </summary>
        public List<WordorNumber> GetWordCollections(string word)
        {
            word = word.Trim();
            List<WordorNumber> lst = new List<WordorNumber>();
            StringCollection strCollection = new StringCollection();

            // strWorking holds the current run. bNumberFlag records the class of the last
            // character seen, and bPreviousFlag is false only before the first character, so no
            // flush is tried at position 0.
            string strWorking = "";
            bool bNumberFlag = false;
            bool bPreviousFlag = false;
            for (int j = 0; j < word.Length; j++)
            {
                // A character from the number class starts a new run only when the previous
                // character was a word character.
                if (char.IsDigit(word, j) || word[j] == '\'' || word[j] == '.' || word[j] == ',' || word[j] == '-')
                {
                    if (bPreviousFlag)
                    {
                        // At this point bNumberFlag still describes the run being flushed, so
                        // !bNumberFlag stores it as a word.
                        if (!bNumberFlag)
                        {
                            if (strWorking.Length > 0)
                            {
                                WordorNumber wc = new WordorNumber();
                                wc.word = strWorking;
                                wc.IsWord = !bNumberFlag;
                                lst.Add(wc);
                            }
                            strWorking = "";
                        }
                    }
                    // The current character always joins strWorking, either extending the run or
                    // starting a new one after a flush.
                    strWorking = strWorking + word[j];
                    bNumberFlag = true;
                }
                else
                {
                    if (bPreviousFlag)
                    {
                        // The mirror case: a word character after a number run flushes that run,
                        // and IsWord evaluates to false.
                        if (bNumberFlag)
                        {
                            if (strWorking.Length > 0)
                            {
                                WordorNumber wc = new WordorNumber();
                                wc.word = strWorking;
                                wc.IsWord = !bNumberFlag;
                                lst.Add(wc);
                            }
                            strWorking = "";
                        }
                    }
                    strWorking = strWorking + word[j];
                    bNumberFlag = false;
                }
                bPreviousFlag = true;
            }
            // The loop flushes only on a class change, so the last run is emitted here, tagged by
            // the class of the final character.
            if (strWorking.Length > 0)
            {
                WordorNumber wc = new WordorNumber();
                wc.word = strWorking;
                wc.IsWord = !bNumberFlag;
                lst.Add(wc);
            }
           return lst;
           
        }

        /// <summary>
        /// Reads AdministrativeUnits.txt from the current working directory as tab-separated lines
        /// and skips the first line. Column 0 is the entry, column 1 the English text, column 3 the
        /// end-placement flag and column 4 the add-transliteration flag. A line with fewer than
        /// five fields throws IndexOutOfRangeException.
        /// </summary>
        public List<GlossaryEntry> LoadAdministrativeUnitsWithTranslations()
        {
            List<GlossaryEntry> strAdministrativeUnitsWithTranslations = new List<GlossaryEntry>();
            string strNamOfFile = @"AdministrativeUnits.txt";
            // A relative path resolves against the process's working directory, and a missing file
            // makes the constructor throw FileNotFoundException.
            StreamReader str = new StreamReader(strNamOfFile);
            string S = str.ReadLine();

            // The second ReadLine drops the first line, which is handled as a header. An empty
            // file gives null on both reads and returns an empty list.
            S = str.ReadLine();
            string strSeparator = new string('\x09', 1);
            while (S != null)
            {
                string[] alldata = S.Split(strSeparator.ToCharArray());
                GlossaryEntry g = new GlossaryEntry();
                g.AddTransliterationOfEntry = false;
                // A flag is true only when the trimmed field, lowercased, equals "true"; any other
                // text leaves it false.
                if (alldata[4].Trim().ToLower() == "true")
                {
                    g.AddTransliterationOfEntry = true;
                }
                g.PlaceTranslationAtEndOfTransliteration = false;
                if (alldata[3].Trim().ToLower() == "true")
                {
                    g.PlaceTranslationAtEndOfTransliteration = true;
                }
                g.EnglishDefinition = alldata[1].Trim();
                g.Entry = alldata[0].Trim();
                strAdministrativeUnitsWithTranslations.Add(g);
                S = str.ReadLine();
            }
            str.Close();
            return strAdministrativeUnitsWithTranslations;
        }

        /// <summary>
        /// Same format as the administrative units reader, but OrdinaryNouns.txt uses different
        /// columns: entry in 0, English in 2, end-placement flag in 4, add-transliteration flag in
        /// 5. Each line needs at least six tab-separated fields.
        /// </summary>
        public List<GlossaryEntry> LoadOrdinaryNouns()
        {
            List<GlossaryEntry> strOrdinaryNouns = new List<GlossaryEntry>();
            string strNamOfFile = @"OrdinaryNouns.txt";
            StreamReader str = new StreamReader(strNamOfFile);
            string S = str.ReadLine();

            S = str.ReadLine();
            string strSeparator = new string('\x09', 1);
            while (S != null)
            {
                string[] alldata = S.Split(strSeparator.ToCharArray());
                GlossaryEntry g = new GlossaryEntry();
                g.AddTransliterationOfEntry = false;
                if (alldata[5].Trim().ToLower() == "true")
                {
                    g.AddTransliterationOfEntry = true;
                }
                g.PlaceTranslationAtEndOfTransliteration = false;
                if (alldata[4].Trim().ToLower() == "true")
                {
                    g.PlaceTranslationAtEndOfTransliteration = true;
                }
                // Column 1 is read by nothing in this method.
                g.EnglishDefinition = alldata[2].Trim();
                g.Entry = alldata[0].Trim();
                strOrdinaryNouns.Add(g);
                S = str.ReadLine();
            }
            str.Close();
            return strOrdinaryNouns;
        }

        /// <summary>
        /// Same reader for NamesofPeopleandOrganizations.txt with the narrowest layout: entry 0,
        /// English 1, end-placement flag 2, add-transliteration flag 3. Four fields per line are
        /// enough.
        /// </summary>
        public List<GlossaryEntry> LoadNamesofPeopleandOrganizations()
        {
            List<GlossaryEntry> strNamesofPeopleandOrganizations = new List<GlossaryEntry>();
            string strNamOfFile = @"NamesofPeopleandOrganizations.txt";
            StreamReader str = new StreamReader(strNamOfFile);
            string S = str.ReadLine();
            S = str.ReadLine();
            string strSeparator = new string('\x09', 1);
            while (S != null)
            {
                string[] alldata = S.Split(strSeparator.ToCharArray());
                GlossaryEntry g = new GlossaryEntry();
                g.AddTransliterationOfEntry = false;
                if (alldata[3].Trim().ToLower() == "true")
                {
                    g.AddTransliterationOfEntry = true;
                }
                g.PlaceTranslationAtEndOfTransliteration = false;
                if (alldata[2].Trim().ToLower() == "true")
                {
                    g.PlaceTranslationAtEndOfTransliteration = true;
                }
                g.EnglishDefinition = alldata[1].Trim();
                g.Entry = alldata[0].Trim();
                strNamesofPeopleandOrganizations.Add(g);
                S = str.ReadLine();
            }
            str.Close();
            return strNamesofPeopleandOrganizations;
        }

        /// <summary>
        /// Builds an in-memory glossary of three literal entries whose EnglishDefinition is the
        /// entry's 1-based position as text, so the entries get "1", "2" and "3" in array order.
        /// </summary>
        public List<GlossaryEntry> GetNumberList()
        {
            List<GlossaryEntry> lst = new List<GlossaryEntry>();
            string[] numberList = new string[3];
            numberList[0] = "일";
            numberList[1] = "이";
            numberList[2] = "섬";
            for (int i = 0; i < numberList.Length; i++)
            {
                GlossaryEntry glossaryEntry = new GlossaryEntry();
                glossaryEntry.Entry = numberList[i];
                // i + 1 turns the zero-based array index into the numeral stored as the
                // definition.
                glossaryEntry.EnglishDefinition = (i + 1).ToString() ;
                lst.Add(glossaryEntry);
            }
            return lst;
        }
        
        /// <summary>
        /// Builds a four-entry glossary from literals, each with an empty EnglishDefinition. The
        /// two flag fields are not set here.
        /// </summary>
        public List<GlossaryEntry> GetQueitAdminList()
        {
            List<GlossaryEntry> lst = new List<GlossaryEntry>();
            string[] queitAdministrativeUnits = new string[4];
            queitAdministrativeUnits[0] = "리";
            queitAdministrativeUnits[1] = "동";
            queitAdministrativeUnits[2] = "읍";
            queitAdministrativeUnits[3] = "면";
            for (int i = 0; i < queitAdministrativeUnits.Length; i++)
            {
                GlossaryEntry glossaryEntry = new GlossaryEntry();
                glossaryEntry.Entry = queitAdministrativeUnits[i];
                glossaryEntry.EnglishDefinition = "";
                lst.Add(glossaryEntry);
            }
            return lst;
        }
                
        /// <summary>
        /// Gathers the two in-memory lists and the three file-based glossaries, then sorts four of
        /// them. Any missing or malformed glossary file makes this method throw before sorting.
        /// </summary>
        public void TransliterateAndTranslate(string word)
        {
            List<GlossaryEntry> QuietAdministrativeUnits = GetQueitAdminList();
            List<GlossaryEntry> numberList = GetNumberList();
            List<GlossaryEntry> AdministrativeUnitsWithTranslations = LoadAdministrativeUnitsWithTranslations();
            List<GlossaryEntry> OrdinaryNouns = LoadOrdinaryNouns();
            List<GlossaryEntry> NamesofPeopleandOrganizations = LoadNamesofPeopleandOrganizations();
            // List.Sort with no comparer uses GlossaryEntry's default ordering and throws
            // InvalidOperationException if that type provides none.
            QuietAdministrativeUnits.Sort();
            AdministrativeUnitsWithTranslations.Sort();
            OrdinaryNouns.Sort();
            NamesofPeopleandOrganizations.Sort();
        }
        
        /// <summary>
        /// Produces a result with three parallel lists (segment, rendering, proof) in input order,
        /// one entry per segment from GetWordCollections. A word that throws during transliteration
        /// is shown in a message box and added to none of the lists, so the lists stay aligned with
        /// each other but may hold fewer segments than the input.
        /// </summary>
        public TranslitorateResult TransliterateWithNumbers(string word)
        {
            List<WordorNumber> lstWordorNumber = GetWordCollections(word);
            TranslitorateResult res = new TranslitorateResult();
            res.OriginalWord = word;
            for (int i = 0; i < lstWordorNumber.Count; i++)
            {
                if (lstWordorNumber[i].IsWord)
                {
                    // Transliterate runs before any Add, so a failure leaves all three lists
                    // untouched for this segment.
                    try
                    {
                        string trans = Transliterate(lstWordorNumber[i].word);
                        res.BrokenWords.Add(lstWordorNumber[i].word);
                        res.TransliteratedWords.Add(trans);
                        // This reads the Proof that Transliterate just built, so it must come
                        // straight after that call and before the reset below.
                        res.proofs.Add(m_Proof.GetProof());
                    }
                    catch (Exception ex)
                    {
                        // The exception text goes to a Windows Forms dialog, which needs a
                        // UI-capable thread, and the loop moves on to the next segment.
                        System.Windows.Forms.MessageBox.Show(lstWordorNumber[i].word + " : " + ex.ToString());
                    }
                }
                else
                {
                    // Number runs are not transliterated; they get one leading space and a fixed
                    // proof text. For example, "12" renders as " 12".
                    string number = " " + lstWordorNumber[i].word;
                    string strProof = lstWordorNumber[i].word + "\r\n_________________\r\nRule: Proceed Digits with a space.\r\n_________________\r\n" +
                                    lstWordorNumber[i].word + " =>  " + lstWordorNumber[i].word;
                    res.BrokenWords.Add(lstWordorNumber[i].word);
                    res.TransliteratedWords.Add(number);
                    res.proofs.Add(strProof);
                }
                // Clears the shared proof between segments. Transliterate creates its own Proof as
                // well, so this mainly keeps a finished proof from lingering after the loop.
                m_Proof = new Proof();
            }
            // Runs once, after every segment has been added to the three lists.
            res.SetFinalData();

            return res;
        }
        
        public void RecordSpecialCases(string word)
        {
            // new strings are recorded in specialcases.txt in the current folder.
            string strFileOfSpecialcases = @"specialcases.txt";
            // Opens the file in append mode and creates it if it is missing, so each call adds one line.
            StreamWriter swRecorder = new StreamWriter(strFileOfSpecialcases, true);
            // Writes the word and a line terminator at the end of the file.
            swRecorder.WriteLine(word);
            // Close flushes the text and releases the file, so the next call can open it again in
            // append mode.
            swRecorder.Close();
        }

        /// <summary>
        /// Returns a rewritten spelling for a word that matches a known pattern, or "" when nothing
        /// matches; callers test Length to tell the two apart. Two tables are tried in order: a
        /// word ending in one of seven single syllables gets that last syllable swapped, and
        /// otherwise the first listed two-syllable fragment found anywhere in the word is replaced
        /// everywhere it occurs.
        /// </summary>
        public string CheckSpecialCaseWord(string word)
        {
            // Single-syllable endings, each tested with EndsWith. Each one is a single char, so
            // the code later drops exactly one character before appending the replacement.
            StringCollection specialcases = new StringCollection();
            StringDictionary specialcaseTranslates = new StringDictionary();
            specialcases.Add("닭");
            specialcases.Add("슭");
            specialcases.Add("넓");
            specialcases.Add("삵");
            specialcases.Add("흙");
            specialcases.Add("칡");
            specialcases.Add("츩");
            // Every key in specialcases has exactly one entry here, so the lookup in the first
            // loop always finds a value.
            specialcaseTranslates.Add("닭", "닥");
            specialcaseTranslates.Add("슭", "슥");
            specialcaseTranslates.Add("넓", "널");
            specialcaseTranslates.Add("삵", "삭");
            specialcaseTranslates.Add("흙", "흑");
            specialcaseTranslates.Add("칡", "칙");
            specialcaseTranslates.Add("츩", "측");
            // Fragment list searched in insertion order, so an earlier fragment wins over a later
            // one. Repeated items only repeat a test that already failed, so they change nothing.
            StringCollection specialcaseList = new StringCollection();
            // StringDictionary.Add throws ArgumentException on a repeated key. Each Add below is
            // wrapped in its own empty catch, so for a repeated key the first value added stays in
            // effect.
            StringDictionary specialcaseListTranslates = new StringDictionary();
            specialcaseList.Add("넓은");
            specialcaseList.Add("닭의");
            specialcaseList.Add("붉은");
            specialcaseList.Add("넓은");
            specialcaseList.Add("닭골");
            specialcaseList.Add("닭메");
            specialcaseList.Add("앉아");
            specialcaseList.Add("앉은");
            specialcaseList.Add("옳은");
            specialcaseList.Add("없는");
            specialcaseList.Add("닭우");
            specialcaseList.Add("밟이");
            specialcaseList.Add("슭골");
            specialcaseList.Add("넓덕");
            specialcaseList.Add("넓은");
            specialcaseList.Add("넓적");
            specialcaseList.Add("닭사");
            specialcaseList.Add("닭섬");
            specialcaseList.Add("닭알");
            specialcaseList.Add("닭의");
            specialcaseList.Add("앉이");
            specialcaseList.Add("맑은");
            specialcaseList.Add("밝다");
            specialcaseList.Add("붉은");
            specialcaseList.Add("삵고");
            specialcaseList.Add("앉으");
            specialcaseList.Add("짧은");
            specialcaseList.Add("칡골");
            specialcaseList.Add("칡덕");
            specialcaseList.Add("칡덮");
            specialcaseList.Add("칡밭");
            specialcaseList.Add("칡이");
            specialcaseList.Add("닭이");
            specialcaseList.Add("흙고");
            specialcaseList.Add("흙골");
            specialcaseList.Add("흙금");
            specialcaseList.Add("흙덕");
            specialcaseList.Add("흙데");
            specialcaseList.Add("흙둔");
            specialcaseList.Add("흙등");
            specialcaseList.Add("흙마");
            specialcaseList.Add("흙목");
            specialcaseList.Add("흙밭");
            specialcaseList.Add("흙봉");
            specialcaseList.Add("흙산");
            specialcaseList.Add("흙이");
            specialcaseList.Add("흙재");
            specialcaseList.Add("밟이");
            specialcaseList.Add("짧궁");
            specialcaseList.Add("짧은");
            specialcaseList.Add("칡골");
            specialcaseList.Add("흙동");
            specialcaseList.Add("츩골");
            specialcaseList.Add("츩덕");
            specialcaseList.Add("츩도");
            specialcaseList.Add("츩바");
            specialcaseList.Add("츩밭");
            specialcaseList.Add("츩뿌");
            specialcaseList.Add("츩산");
            specialcaseList.Add("츩이");
            specialcaseList.Add("칡개");
            specialcaseList.Add("칡계");
            specialcaseList.Add("칡고");
            specialcaseList.Add("칡골");
            specialcaseList.Add("칡긴");
            specialcaseList.Add("칡나");
            specialcaseList.Add("칡넝");
            specialcaseList.Add("칡다");
            specialcaseList.Add("칡덕");
            specialcaseList.Add("칡덤");
            specialcaseList.Add("칡덩");
            specialcaseList.Add("칡덮");
            specialcaseList.Add("칡데");
            specialcaseList.Add("칡등");
            specialcaseList.Add("칡량");
            specialcaseList.Add("칡령");
            specialcaseList.Add("칡마");
            specialcaseList.Add("칡매");
            specialcaseList.Add("칡메");
            specialcaseList.Add("칡모");
            specialcaseList.Add("칡목");
            specialcaseList.Add("칡몰");
            specialcaseList.Add("칡무");
            specialcaseList.Add("칡미");
            specialcaseList.Add("칡바");
            specialcaseList.Add("칡발");
            specialcaseList.Add("칡밭");
            specialcaseList.Add("칡봉");
            specialcaseList.Add("칡뿌");
            specialcaseList.Add("칡사");
            specialcaseList.Add("칡산");
            specialcaseList.Add("칡소");
            specialcaseList.Add("칡싸");
            specialcaseList.Add("칡앗");
            specialcaseList.Add("칡억");
            specialcaseList.Add("칡이");
            specialcaseList.Add("칡재");
            specialcaseList.Add("칡향");
            specialcaseList.Add("넓덕");
            specialcaseList.Add("넓은");
            specialcaseList.Add("넓적");
            specialcaseList.Add("닭고");
            specialcaseList.Add("닭골");
            specialcaseList.Add("닭사");
            specialcaseList.Add("닭알");
            specialcaseList.Add("닭의");
            specialcaseList.Add("앉이");
            specialcaseList.Add("맑은");
            specialcaseList.Add("붉은");
            specialcaseList.Add("삵고");
            specialcaseList.Add("앉으");
            specialcaseList.Add("짧은");
            specialcaseList.Add("칡골");
            specialcaseList.Add("칡덕");
            specialcaseList.Add("칡덮");
            specialcaseList.Add("칡밭");
            specialcaseList.Add("닭공");
            specialcaseList.Add("많은");
            specialcaseList.Add("앉은");
            specialcaseList.Add("핡데");
            specialcaseList.Add("핥아");
            specialcaseList.Add("흙우");
            // The bare single syllable is listed last, so every two-syllable fragment that
            // contains it is tried before this broader replacement.
            specialcaseList.Add("흙");
            try
            {
                specialcaseListTranslates.Add("넓은", "널븐");
            }
            catch (Exception ex)
            {
            }
            try
            {
                specialcaseListTranslates.Add("닭의", "닥의");
            }
            catch (Exception ex)
            {
            }
            try
            {
                specialcaseListTranslates.Add("붉은", "불근");
            }
            catch (Exception ex)
            {
            }
            // This key was added above with the same value, so this Add throws and the catch
            // leaves the table unchanged.
            try
            {
                specialcaseListTranslates.Add("넓은", "널븐");
            }
            catch (Exception ex)
            {
            }
            try
            {
                specialcaseListTranslates.Add("닭골", "닥골");
            }
            catch (Exception ex)
            {
            }

            try
            {
                specialcaseListTranslates.Add("닭메", "닥메");
            }
            catch (Exception ex)
            {
            }
            try
            {
                specialcaseListTranslates.Add("앉아", "안자");
            }
            catch (Exception ex)
            {
            }
            try
            {
                specialcaseListTranslates.Add("앉은", "안즌");
            }
            catch (Exception ex)
            {
            }
            try
            {
                specialcaseListTranslates.Add("옳은", "올흔");
            }
            catch (Exception ex)
            {
            }
            try
            {
                specialcaseListTranslates.Add("없는", "업는");
            }
            catch (Exception ex)
            {
            }
            try
            {
                specialcaseListTranslates.Add("닭우", "닥우");
            }
            catch (Exception ex)
            {
            }
            try
            {
                // This value is the one that holds for this key, because a later Add with a
                // different value throws and is ignored.
                specialcaseListTranslates.Add("밟이", "발비");
            }
            catch (Exception ex)
            {
            }
            try
            {
                specialcaseListTranslates.Add("슭골", "슥골");
            }
            catch (Exception ex)
            {
            }

            try
            {
                specialcaseListTranslates.Add("넓덕", "널덕");
            }
            catch (Exception ex)
            {
            }
            try
            {
                specialcaseListTranslates.Add("넓은", "널븐");
            }
            catch (Exception ex)
            {
            }

            try
            {
                // Added first, this value is the one returned for this key; the later Add with
                // another spelling is discarded by its catch.
                specialcaseListTranslates.Add("넓적", "넙적");
            }
            catch (Exception ex)
            {
            }

            try
            {
                specialcaseListTranslates.Add("닭사", "닥사");
            }
            catch (Exception ex)
            {
            }

            try
            {
                specialcaseListTranslates.Add("닭섬", "닥섬");
            }
            catch (Exception ex)
            {
            }
            try
            {
                specialcaseListTranslates.Add("닭알", "닥알");
            }
            catch (Exception ex)
            {
            }

            try
            {
                specialcaseListTranslates.Add("닭의", "닥의");
            }
            catch (Exception ex)
            {
            }
            try
            {
                specialcaseListTranslates.Add("앉이", "안지");
            }
            catch (Exception ex)
            {
            }
            try
            {
                specialcaseListTranslates.Add("맑은", "말근");
            }
            catch (Exception ex)
            {
            }
            try
            {
                specialcaseListTranslates.Add("밝다", "박다");
            }
            catch (Exception ex)
            {
            }
            try
            {
                specialcaseListTranslates.Add("붉은", "불근");
            }
            catch (Exception ex)
            {
            }
            try
            {
                specialcaseListTranslates.Add("삵고", "삭고");
            }
            catch (Exception ex)
            {
            }

            try
            {
                specialcaseListTranslates.Add("앉으", "안즈");
            }
            catch (Exception ex)
            {
            }
            try
            {
                specialcaseListTranslates.Add("짧은", "짤븐");
            }
            catch (Exception ex)
            {
            }
            try
            {
                // This entry decides the output for this key; the later Adds for the same key,
                // including one with a different value, all throw and are swallowed.
                specialcaseListTranslates.Add("칡골", "칙골");
            }
            catch (Exception ex)
            {
            }
            try
            {
                specialcaseListTranslates.Add("칡덕", "칙덕");
            }
            catch (Exception ex)
            {
            }
            try
            {
                specialcaseListTranslates.Add("칡덮", "칙덮");
            }
            catch (Exception ex)
            {
            }
            try
            {
                specialcaseListTranslates.Add("칡밭", "칙밭");
            }
            catch (Exception ex)
            {
            }

            try
            {
                specialcaseListTranslates.Add("칡이", "칙이");
            }
            catch (Exception ex)
            {
            }
            try
            {
                specialcaseListTranslates.Add("닭이", "닥이");
            }
            catch (Exception ex)
            {
            }
            try
            {
                specialcaseListTranslates.Add("흙고", "흑고");
            }
            catch (Exception ex)
            {
            }
            try
            {
                specialcaseListTranslates.Add("흙골", "흑골");
            }
            catch (Exception ex)
            {
            }

            try
            {
                specialcaseListTranslates.Add("흙금", "흑금");
            }
            catch (Exception ex)
            {
            }
            try
            {
                specialcaseListTranslates.Add("흙덕", "흑덕");
            }
            catch (Exception ex)
            {
            }
            try
            {
                specialcaseListTranslates.Add("흙데", "흑데");
            }
            catch (Exception ex)
            {
            }
            try
            {
                specialcaseListTranslates.Add("흙둔", "흑둔");
            }
            catch (Exception ex)
            {
            }

            try
            {
                specialcaseListTranslates.Add("흙등", "흑등");
            }
            catch (Exception ex)
            {
            }
            try
            {
                specialcaseListTranslates.Add("흙마", "흑마");
            }
            catch (Exception ex)
            {
            }
            try
            {
                specialcaseListTranslates.Add("흙목", "흑목");
            }
            catch (Exception ex)
            {
            }
            try
            {
                specialcaseListTranslates.Add("흙밭", "흑밭");
            }
            catch (Exception ex)
            {
            }

            try
            {
                specialcaseListTranslates.Add("흙봉", "흑봉");
            }
            catch (Exception ex)
            {
            }
            try
            {
                specialcaseListTranslates.Add("흙산", "흑산");
            }
            catch (Exception ex)
            {
            }
            try
            {
                specialcaseListTranslates.Add("흙이", "흑이");
            }
            catch (Exception ex)
            {
            }
            try
            {
                specialcaseListTranslates.Add("흙재", "흑재");
            }
            catch (Exception ex)
            {
            }

            try
            {
                // Same key as the earlier Add with a different value; this Add throws, so the
                // earlier value stays in effect.
                specialcaseListTranslates.Add("밟이", "발이");
            }
            catch (Exception ex)
            {
            }
            try
            {
                specialcaseListTranslates.Add("짧궁", "짤궁");
            }
            catch (Exception ex)
            {
            }
            try
            {
                specialcaseListTranslates.Add("짧은", "짤븐");
            }
            catch (Exception ex)
            {
            }
            try
            {
                // Same key as the Add above with a different value; this Add throws, so the lookup
                // still returns the earlier value.
                specialcaseListTranslates.Add("칡골", "채골");
            }
            catch (Exception ex)
            {
            }

            try
            {
                specialcaseListTranslates.Add("흙동", "흑동");
            }
            catch (Exception ex)
            {
            }
            try
            {
                specialcaseListTranslates.Add("츩골", "측골");
            }
            catch (Exception ex)
            {
            }
            try
            {
                specialcaseListTranslates.Add("츩덕", "측덕");
            }
            catch (Exception ex)
            {
            }
            try
            {
                specialcaseListTranslates.Add("츩도", "측도");
            }
            catch (Exception ex)
            {
            }

            try
            {
                specialcaseListTranslates.Add("츩바", "측바");
            }
            catch (Exception ex)
            {
            }
            try
            {
                specialcaseListTranslates.Add("츩밭", "측밭");
            }
            catch (Exception ex)
            {
            }
            try
            {
                specialcaseListTranslates.Add("츩뿌", "측뿌");
            }
            catch (Exception ex)
            {
            }
            try
            {
                specialcaseListTranslates.Add("츩산", "측산");
            }
            catch (Exception ex)
            {
            }

            try
            {
                specialcaseListTranslates.Add("츩이", "측이");
            }
            catch (Exception ex)
            {
            }
            try
            {
                specialcaseListTranslates.Add("칡개", "칙개");
            }
            catch (Exception ex)
            {
            }
            try
            {
                specialcaseListTranslates.Add("칡계", "칙계");
            }
            catch (Exception ex)
            {
            }
            try
            {
                specialcaseListTranslates.Add("칡고", "칙고");
            }
            catch (Exception ex)
            {
            }

            try
            {
                specialcaseListTranslates.Add("칡골", "칙골");
            }
            catch (Exception ex)
            {
            }
            try
            {
                specialcaseListTranslates.Add("칡긴", "칙긴");
            }
            catch (Exception ex)
            {
            }
            try
            {
                specialcaseListTranslates.Add("칡나", "칙나");
            }
            catch (Exception ex)
            {
            }
            try
            {
                specialcaseListTranslates.Add("칡넝", "칙넝");
            }
            catch (Exception ex)
            {
            }

            try
            {
                specialcaseListTranslates.Add("칡다", "칙다");
            }
            catch (Exception ex)
            {
            }
            try
            {
                specialcaseListTranslates.Add("칡덕", "칙덕");
            }
            catch (Exception ex)
            {
            }
            try
            {
                specialcaseListTranslates.Add("칡덤", "칙덤");
            }
            catch (Exception ex)
            {
            }
            try
            {
                specialcaseListTranslates.Add("칡덩", "칙덩");
            }
            catch (Exception ex)
            {
            }

            try
            {
                specialcaseListTranslates.Add("칡덮", "칙덮");
            }
            catch (Exception ex)
            {
            }
            try
            {
                specialcaseListTranslates.Add("칡데", "칙데");
            }
            catch (Exception ex)
            {
            }
            try
            {
                specialcaseListTranslates.Add("칡등", "칙등");
            }
            catch (Exception ex)
            {
            }
            try
            {
                specialcaseListTranslates.Add("칡량", "칙량");
            }
            catch (Exception ex)
            {
            }
            try
            {
                specialcaseListTranslates.Add("칡령", "칙령");
            }
            catch (Exception ex)
            {
            }

            try
            {
                specialcaseListTranslates.Add("칡마", "칙마");
            }
            catch (Exception ex)
            {
            }
            try
            {
                specialcaseListTranslates.Add("칡매", "칙매");
            }
            catch (Exception ex)
            {
            }
            try
            {
                specialcaseListTranslates.Add("칡메", "칙메");
            }
            catch (Exception ex)
            {
            }
            try
            {
                specialcaseListTranslates.Add("칡모", "칙모");
            }
            catch (Exception ex)
            {
            }

            try
            {
                specialcaseListTranslates.Add("칡목", "칙목");
            }
            catch (Exception ex)
            {
            }
            try
            {
                specialcaseListTranslates.Add("칡몰", "칙몰");
            }
            catch (Exception ex)
            {
            }
            try
            {
                specialcaseListTranslates.Add("칡무", "칙무");
            }
            catch (Exception ex)
            {
            }
            try
            {
                specialcaseListTranslates.Add("칡미", "칙미");
            }
            catch (Exception ex)
            {
            }

            try
            {
                specialcaseListTranslates.Add("칡바", "칙바");
            }
            catch (Exception ex)
            {
            }
            try
            {
                specialcaseListTranslates.Add("칡발", "칙발");
            }
            catch (Exception ex)
            {
            }
            try
            {
                specialcaseListTranslates.Add("칡밭", "칙밭");
            }
            catch (Exception ex)
            {
            }
            try
            {
                specialcaseListTranslates.Add("칡봉", "칙봉");
            }
            catch (Exception ex)
            {
            }

            try
            {
                specialcaseListTranslates.Add("칡뿌", "칙뿌");
            }
            catch (Exception ex)
            {
            }
            try
            {
                specialcaseListTranslates.Add("칡사", "칙사");
            }
            catch (Exception ex)
            {
            }
            try
            {
                specialcaseListTranslates.Add("칡산", "칙산");
            }
            catch (Exception ex)
            {
            }
            try
            {
                specialcaseListTranslates.Add("칡소", "칙소");
            }
            catch (Exception ex)
            {
            }

            try
            {
                specialcaseListTranslates.Add("칡싸", "칙싸");
            }
            catch (Exception ex)
            {
            }
            try
            {
                specialcaseListTranslates.Add("칡앗", "칙앗");
            }
            catch (Exception ex)
            {
            }
            try
            {
                specialcaseListTranslates.Add("칡억", "칙억");
            }
            catch (Exception ex)
            {
            }
            try
            {
                specialcaseListTranslates.Add("칡이", "칙이");
            }
            catch (Exception ex)
            {
            }

            try
            {
                specialcaseListTranslates.Add("칡재", "칙재");
            }
            catch (Exception ex)
            {
            }
            try
            {
                specialcaseListTranslates.Add("칡향", "칙향");
            }
            catch (Exception ex)
            {
            }
            try
            {
                specialcaseListTranslates.Add("넓덕", "널덕");
            }
            catch (Exception ex)
            {
            }
            try
            {
                specialcaseListTranslates.Add("넓은", "널븐");
            }
            catch (Exception ex)
            {
            }

            try
            {
                // Repeated key with a different spelling; the throw is caught and the first value
                // added stays in effect.
                specialcaseListTranslates.Add("넓적", "널적");
            }
            catch (Exception ex)
            {
            }
            try
            {
                specialcaseListTranslates.Add("닭고", "닥고");
            }
            catch (Exception ex)
            {
            }
            try
            {
                specialcaseListTranslates.Add("닭골", "닥골");
            }
            catch (Exception ex)
            {
            }
            try
            {
                specialcaseListTranslates.Add("닭사", "닥사");
            }
            catch (Exception ex)
            {
            }

            try
            {
                specialcaseListTranslates.Add("닭알", "닥알");
            }
            catch (Exception ex)
            {
            }
            try
            {
                specialcaseListTranslates.Add("닭의", "닥의");
            }
            catch (Exception ex)
            {
            }
            try
            {
                specialcaseListTranslates.Add("앉이", "안지");
            }
            catch (Exception ex)
            {
            }
            try
            {
                specialcaseListTranslates.Add("맑은", "말근");
            }
            catch (Exception ex)
            {
            }
            try
            {
                specialcaseListTranslates.Add("붉은", "불근");
            }
            catch (Exception ex)
            {
            }

            try
            {
                specialcaseListTranslates.Add("삵고", "삭고");
            }
            catch (Exception ex)
            {
            }
            try
            {
                specialcaseListTranslates.Add("앉으", "안즈");
            }
            catch (Exception ex)
            {
            }
            try
            {
                specialcaseListTranslates.Add("짧은", "짤븐");
            }
            catch (Exception ex)
            {
            }
            try
            {
                specialcaseListTranslates.Add("칡골", "칙골");
            }
            catch (Exception ex)
            {
            }

            try
            {
                specialcaseListTranslates.Add("칡덕", "칙덕");
            }
            catch (Exception ex)
            {
            }
            try
            {
                specialcaseListTranslates.Add("칡덮", "칙덮");
            }
            catch (Exception ex)
            {
            }
            try
            {
                specialcaseListTranslates.Add("칡밭", "칙밭");
            }
            catch (Exception ex)
            {
            }

            try
            {
                specialcaseListTranslates.Add("닭공", "닥공");
            }
            catch (Exception ex)
            {
            }
            try
            {
                specialcaseListTranslates.Add("많은", "만흔");
            }
            catch (Exception ex)
            {
            }
            try
            {
                specialcaseListTranslates.Add("앉은", "안즌");
            }
            catch (Exception ex)
            {
            }

            try
            {
                specialcaseListTranslates.Add("핡데", "학데");
            }
            catch (Exception ex)
            {
            }
            try
            {
                specialcaseListTranslates.Add("핥아", "할타");
            }
            catch (Exception ex)
            {
            }
            try
            {
                specialcaseListTranslates.Add("흙", "흑");
            }
            catch (Exception ex)
            {
            }
            try
            {
                specialcaseListTranslates.Add("흙우", "흘구");
            }
            catch (Exception ex)
            {
            }
            // An empty result is the "no match" signal that
            // CheckSpecialCaseDoubleConsonantAtBottom tests.
            string translation = "";
            word = word.Trim();
            bool bFnd = false;
            // First match in list order wins. Setting i to Count ends the loop just as a break
            // would.
            for (int i = 0; i < specialcases.Count; i++)
            {
                if (word.EndsWith(specialcases[i]))
                {
                    bFnd = true;
                    // Keeps everything but the last char and appends the mapped syllable. A word
                    // of three syllables ending in a listed syllable keeps its first two syllables
                    // and gets the replacement third.
                    translation = word.Substring(0, word.Length - 1) + specialcaseTranslates[specialcases[i]];
                    i = specialcases.Count;
                }
            }
            if (!bFnd)
            {
                for (int i = 0; i < specialcaseList.Count; i++)
                {
                    // Ordinal rules are not requested, so IndexOf uses culture-sensitive
                    // comparison of the fragment.
                    if (word.IndexOf(specialcaseList[i]) > -1)
                    {
                        bFnd = true;
                        // Replace swaps every occurrence of the matched fragment, not just the
                        // first one found.
                        translation = word.Replace(specialcaseList[i], specialcaseListTranslates[specialcaseList[i]]);
                        i = specialcaseList.Count;
                    }
                }
            }

            return translation;
        }

        /// <summary>
        /// Returns the spelling Transliterate should render. A whole word listed in
        /// specialcaseDictionary gets its mapped spelling, and this is logged in the proof.
        /// Otherwise, if any syllable splits into four letters, CheckSpecialCaseWord is tried, and
        /// an unmatched word is appended to specialcases.txt and returned unchanged. The m_Proof
        /// parameter shadows the field of the same name.
        /// </summary>
        public string CheckSpecialCaseDoubleConsonantAtBottom(string word, Proof m_Proof)
        {
            StringCollection specialcaseSoundDictionary = new StringCollection();
            // Exact whole-word keys, so a word with a prefix or suffix beyond a listed form misses
            // here. These Adds have no catch, so a repeated key would make this method throw.
            StringDictionary specialcaseDictionary = new StringDictionary();
            specialcaseDictionary.Add("성기슭", "성기슥");
            specialcaseDictionary.Add("신파닭", "신파닥");
            specialcaseDictionary.Add("싫은", "실흔");
            specialcaseDictionary.Add("싫은재", "실흔재");
            specialcaseDictionary.Add("얹은", "언즌");
            specialcaseDictionary.Add("얽은전", "얼근전");
            specialcaseDictionary.Add("여덟마지기", "여덜마지기");
            specialcaseDictionary.Add("여덟집메", "여덜찝메");
            specialcaseDictionary.Add("여덟재", "여덜째");
            specialcaseDictionary.Add("역슭", "역슥");
            specialcaseDictionary.Add("오닭개", "오닥캐");
            specialcaseDictionary.Add("요지흙", "요지흑");
            specialcaseDictionary.Add("웃기슭", "웃기슥");
            specialcaseDictionary.Add("웃넓은등", "웃널븐등");
            specialcaseDictionary.Add("여덟째", "여덜째");
            specialcaseDictionary.Add("성기슭늪", "성기슥늪");
            specialcaseDictionary.Add("아가리넓은골", "아가리널븐골");
            specialcaseDictionary.Add("아래기슭골", "아래기슥골");
            specialcaseDictionary.Add("암닭바위", "암닥바위");
            specialcaseDictionary.Add("암탉바위", "암탁바위");
            specialcaseDictionary.Add("앞흙다리", "앞흑다리");
            specialcaseDictionary.Add("야밝음이", "야발금이");
            specialcaseDictionary.Add("얇은잎동의나물", "얄븐잎동의나물");
            specialcaseDictionary.Add("얇은잎싱아", "얄븐잎싱아");
            specialcaseDictionary.Add("양밝골", "양발꼴");
            specialcaseDictionary.Add("어귀넓은골", "어귀널븐골");
            specialcaseDictionary.Add("어귀없는골", "어귀업는골");
            specialcaseDictionary.Add("어귀없는 골안", "어귀업는골안");
            specialcaseDictionary.Add("어귀없는등벌", "어귀업는등벌");
            specialcaseDictionary.Add("얹은바위", "언즌바위");
            specialcaseDictionary.Add("여덟마지기골", "여덜마지기골");
            specialcaseDictionary.Add("여덟째골", "여덜째골");
            specialcaseDictionary.Add("역슭골", "역슥골");
            specialcaseDictionary.Add("요지흙골", "요지흑골");
            specialcaseDictionary.Add("웃기슭골", "웃기슥골");
            specialcaseDictionary.Add("웃드러앉은골", "웃드러안즌골");
            specialcaseDictionary.Add("웃붉은재", "웃불근재");
            specialcaseDictionary.Add("재목옮기는소리", "재목옴기는소리");
            specialcaseDictionary.Add("젊은산", "절믄산");
            specialcaseDictionary.Add("소칡산", "소칙산");
            specialcaseDictionary.Add("솔기슭몰", "솔기슥몰");
            specialcaseDictionary.Add("솔기슭", "솔기슥");
            specialcaseDictionary.Add("솔기슭목", "솔기슥목");
            specialcaseDictionary.Add("수닭바위", "수닥바위");
            specialcaseDictionary.Add("수자읽기", "수자익기");
            specialcaseDictionary.Add("수탉골", "수탁골");
            specialcaseDictionary.Add("수탉목골", "수탁목골");
            specialcaseDictionary.Add("수탉바위", "수탁바위");
            specialcaseDictionary.Add("수탉바위봉", "수탁바위봉");
            specialcaseDictionary.Add("수탉봉", "수탁봉");
            specialcaseDictionary.Add("수탉산", "수탁산");
            specialcaseDictionary.Add("수탉이마", "수탁이마");
            specialcaseDictionary.Add("얇은잎능쟁이", "얄븐잎능쟁이");
            specialcaseDictionary.Add("어귀없는골안", "어귀업는골안");
            specialcaseDictionary.Add("중앉은골", "중안즌골");
            specialcaseDictionary.Add("지르밟이", "지르발비");
            specialcaseDictionary.Add("소칡", "소칙");
            specialcaseDictionary.Add("수닭", "수닥");
            specialcaseDictionary.Add("수탉", "수탁");
            specialcaseDictionary.Add("수탉목", "수탁목");
            specialcaseDictionary.Add("아가리넓은", "아가리널븐");
            specialcaseDictionary.Add("아래기슭", "아래기슥");
            specialcaseDictionary.Add("암닭", "암닥");
            specialcaseDictionary.Add("암탉", "암탁");
            specialcaseDictionary.Add("앞흙", "앞흑");
            specialcaseDictionary.Add("양밝", "양박");
            specialcaseDictionary.Add("어귀넓은", "어귀널븐");
            specialcaseDictionary.Add("어귀없는", "어귀업는");
            specialcaseDictionary.Add("어귀없는등", "어귀업는등");
            specialcaseDictionary.Add("웃드러앉은", "웃드러안즌");
            specialcaseDictionary.Add("웃붉은", "웃불근");
            specialcaseDictionary.Add("재목옮기는", "재목옴기는");
            specialcaseDictionary.Add("젊은", "절믄");
            specialcaseDictionary.Add("중앉은", "중안즌");
            specialcaseSoundDictionary.Add("성기슭");
            specialcaseSoundDictionary.Add("신파닭");
            specialcaseSoundDictionary.Add("싫은");
            specialcaseSoundDictionary.Add("싫은재");
            specialcaseSoundDictionary.Add("얹은");
            specialcaseSoundDictionary.Add("얽은전");
            specialcaseSoundDictionary.Add("여덟마지기");
            specialcaseSoundDictionary.Add("여덟집메");
            specialcaseSoundDictionary.Add("여덟재");
            specialcaseSoundDictionary.Add("역슭");
            specialcaseSoundDictionary.Add("오닭개");
            specialcaseSoundDictionary.Add("요지흙");
            specialcaseSoundDictionary.Add("웃기슭");
            specialcaseSoundDictionary.Add("웃넓은등");
            specialcaseSoundDictionary.Add("성기슭늪");
            specialcaseSoundDictionary.Add("아가리넓은골");
            specialcaseSoundDictionary.Add("아래기슭골");
            specialcaseSoundDictionary.Add("암닭바위");
            specialcaseSoundDictionary.Add("암탉바위");
            specialcaseSoundDictionary.Add("앞흙다리");
            specialcaseSoundDictionary.Add("야밝음이");
            specialcaseSoundDictionary.Add("얇은잎동의나물");
            specialcaseSoundDictionary.Add("얇은잎싱아");
            specialcaseSoundDictionary.Add("양밝골");
            specialcaseSoundDictionary.Add("어귀넓은골");
            specialcaseSoundDictionary.Add("어귀없는골");
            specialcaseSoundDictionary.Add("어귀없는 골안");
            specialcaseSoundDictionary.Add("어귀없는등벌");
            specialcaseSoundDictionary.Add("얹은바위");
            specialcaseSoundDictionary.Add("여덟마지기골");
            specialcaseSoundDictionary.Add("여덟째골");
            specialcaseSoundDictionary.Add("역슭골");
            specialcaseSoundDictionary.Add("요지흙골");
            specialcaseSoundDictionary.Add("웃기슭골");
            specialcaseSoundDictionary.Add("웃드러앉은골");
            specialcaseSoundDictionary.Add("웃붉은재");
            specialcaseSoundDictionary.Add("재목옮기는소리");
            specialcaseSoundDictionary.Add("젊은산");
            specialcaseSoundDictionary.Add("소칡산");
            specialcaseSoundDictionary.Add("솔기슭몰");
            specialcaseSoundDictionary.Add("솔기슭");
            specialcaseSoundDictionary.Add("솔기슭목");
            specialcaseSoundDictionary.Add("수닭바위");
            specialcaseSoundDictionary.Add("수자읽기");
            specialcaseSoundDictionary.Add("수탉골");
            specialcaseSoundDictionary.Add("수탉목골");
            specialcaseSoundDictionary.Add("수탉바위");
            specialcaseSoundDictionary.Add("수탉바위봉");
            specialcaseSoundDictionary.Add("수탉봉");
            specialcaseSoundDictionary.Add("수탉산");
            specialcaseSoundDictionary.Add("수탉이마");
            specialcaseSoundDictionary.Add("얇은잎능쟁이");
            specialcaseSoundDictionary.Add("어귀없는골안");
            specialcaseSoundDictionary.Add("중앉은골");
            specialcaseSoundDictionary.Add("지르밟이");
            specialcaseSoundDictionary.Add("소칡");
            specialcaseSoundDictionary.Add("수닭");
            specialcaseSoundDictionary.Add("수탉");
            specialcaseSoundDictionary.Add("수탉목");
            specialcaseSoundDictionary.Add("아가리넓은");
            specialcaseSoundDictionary.Add("아래기슭");
            specialcaseSoundDictionary.Add("암닭");
            specialcaseSoundDictionary.Add("암탉");
            specialcaseSoundDictionary.Add("앞흙");
            specialcaseSoundDictionary.Add("양밝");
            specialcaseSoundDictionary.Add("어귀넓은");
            specialcaseSoundDictionary.Add("어귀없는");
            specialcaseSoundDictionary.Add("어귀없는등");
            specialcaseSoundDictionary.Add("웃드러앉은");
            specialcaseSoundDictionary.Add("웃붉은");
            specialcaseSoundDictionary.Add("재목옮기는");
            specialcaseSoundDictionary.Add("젊은");
            specialcaseSoundDictionary.Add("중앉은");
            // Starts as the input, so a word that matches nothing comes back unchanged.
            string strGetSoundVal = word;
            if (specialcaseDictionary.ContainsKey(word))
            {
                strGetSoundVal = specialcaseDictionary[word];
                // The proof entry is written only for this exact-match route; the route through
                // CheckSpecialCaseWord logs nothing here.
                m_Proof.proofDetails.Add("Special Case : " + word + " sounds like : " + strGetSoundVal);
            }
            else
            {
                List<CharFinder> m_sylables = GetInitialWordList(word);
                bool bSpecialCase = false;
                // Each syllable is wrapped in its own one-item list, so GetLetterList counts that
                // syllable's letters alone. The loop keeps going after a hit, so the flag is set
                // if any syllable qualifies.
                for (int i = 0; i < m_sylables.Count; i++)
                {
                    List<CharFinder> lstCharFinders = new List<CharFinder>();
                    lstCharFinders.Add(m_sylables[i]);
                    List<SingleLetter> lstSingleLetters = GetLetterList(lstCharFinders);
                    // Four letters is the only count GetLetterList can give a medial position,
                    // which is the shape this check looks for.
                    if (lstSingleLetters.Count == 4)
                    {
                        bSpecialCase = true;
                    }
                }
                if (bSpecialCase)
                {
                    // CheckSpecialCaseWord trims its argument, so a rewrite comes back trimmed.
                    string testquiet = CheckSpecialCaseWord(word);
                    if (testquiet.Length > 0)
                    {
                        strGetSoundVal = testquiet;
                    }
                    else
                    {
                        // Writing to disk is a side effect of transliteration, and it happens for
                        // each such word on each call, so repeated words are appended again.
                        RecordSpecialCases(word);
                    }
                }
            }
            // The proof receives no entry on the CheckSpecialCaseWord route, so Transliterate's
            // log does not show that the spelling changed.
            return strGetSoundVal;
        }
        /// <summary>
        /// Renders one Hangul word as Latin text, writes every decision into a fresh m_Proof, and
        /// returns the text with only its first character left as produced and the rest lowercased.
        /// Letters are walked left to right, and a step may consume the next letter by advancing i.
        /// If nothing is appended, the capitalisation step throws IndexOutOfRangeException.
        /// </summary>
        public string Transliterate(string Kword)
        {
            string word = Kword.Trim();
            // The previous proof is discarded here, which is why callers must read m_Proof before
            // the next call.
            m_Proof = new Proof();
            // Records the original trimmed spelling before any special-case rewrite changes it.
            m_Proof.SetFromWord(word);
            m_Proof.proofDetails.Add("_________________");
            // From here on, word is the possibly rewritten spelling, and it drives the syllable
            // split and the two whole-word checks below.
            word = CheckSpecialCaseDoubleConsonantAtBottom(word, m_Proof);
            List<CharFinder> m_sylables = GetInitialWordList(word);
            // The flat letter list with role flags is what the main loop indexes, including
            // lookahead at i + 1 and lookbehind at i - 1.
            List<SingleLetter> lstSingleLetters = GetLetterList(m_sylables);
            StringBuilder translatedWord = new StringBuilder();

            // A new vowel-sound source is made per call and used only for letters flagged IsVowel.
            SoundTwo soundTwo = new SoundTwo();

            if (word == "평양") // NOTE special case.
            {
                translatedWord.Append("Pyongyang");
                m_Proof.proofDetails.Add("Rule : Transliterate '평양' as Pyongyang.");
            }
            else if (word == "서울") // NOTE special case.
            {
                translatedWord.Append("Seoul");
                m_Proof.proofDetails.Add("Rule : Transliterate '서울' as Seoul.");
            }
            else
            {
                // Branches are tried in this order: the word-initial rules for letters 6 and 3,
                // then the consonant-before-vowel rules, then the chart or the vowel table. A
                // branch that handles the next letter itself advances i so that letter is not
                // rendered again.
                for (int i = 0; i < lstSingleLetters.Count; i++)
                {
                    bool proceed = true;
                    if (i == 0)
                    {
                        // Word-initial letter 6 is rendered by the number of the letter after it,
                        // which is that syllable's vowel when the syllable has two or more
                        // letters. A one-letter word makes the i + 1 index throw
                        // ArgumentOutOfRangeException, which TransliterateWithNumbers catches.
                        if (lstSingleLetters[i].LetterNumber == 6)
                        {
                            int preced = lstSingleLetters[i + 1].LetterNumber;
                            string foundLetter = m_Proof.GetHangukLetter(lstSingleLetters[i].LetterNumber, false);
                            string proceedingLetter = m_Proof.GetHangukLetter(preced, true);
                            m_Proof.proofDetails.Add(foundLetter + " => *   '리을' or '니은' in the initial position in place names should either be dropped or modified in accordance with the renderings on the BGN website.");
                            // Five following numbers give "N", five give nothing (or "R" for the
                            // exact word in the next check), and 19 gives "R". Any other number
                            // pops up a message box and appends nothing.
                            if (preced == 1 || preced == 2 || preced == 5 || preced == 9 || preced == 14)
                            {
                                translatedWord.Append("N");
                                m_Proof.proofDetails.Add("case : " + foundLetter + " + " + proceedingLetter + " => " + foundLetter + " pronounced as N.");
                            }
                            else if (preced == 21 || preced == 3 || preced == 7 || preced == 13 || preced == 18)
                            {
                                // Compares the whole rewritten word, so this only fires when the
                                // word is that single literal syllable.
                                if (word == "리") // NOTE : special case
                                {
                                    translatedWord.Append("R");
                                    m_Proof.proofDetails.Add("Special case : " + word + " is an Adminitrative Unit.");
                                }
                                else
                                {
                                    translatedWord.Append("");
                                    m_Proof.proofDetails.Add("case : " + foundLetter + " + " + proceedingLetter + " => " + foundLetter + " Not pronounced.");
                                }
                            }
                            else if (preced == 19)
                            {

                                translatedWord.Append("R");
                                m_Proof.proofDetails.Add("case : " + foundLetter + " + " + proceedingLetter + " => " + foundLetter + " pronounced as R.");
                            }
                            else
                            {
                                // This branch appends nothing and adds no proof line, and the loop
                                // carries on with the next letter.
                                System.Windows.Forms.MessageBox.Show("It happened r+" + preced + " :class 2 " + Kword);
                            }
                            // The first letter has been handled here, so the chart step is skipped
                            // for it. The following vowel is still rendered on the next pass.
                            proceed = false;

                        }
                        else if (lstSingleLetters[i].LetterNumber == 3)
                        {
                            // Word-initial letter 3 has two outcomes: dropped before the same five
                            // following numbers that silence letter 6, and "N" before anything
                            // else. Like the branch above, it needs a second letter to exist.
                            int preced = lstSingleLetters[i + 1].LetterNumber;
                            string foundLetter = m_Proof.GetHangukLetter(lstSingleLetters[i].LetterNumber, false);
                            string proceedingLetter = m_Proof.GetHangukLetter(preced, true);
                            m_Proof.proofDetails.Add(foundLetter + " => *   '리을' or '니은' in the initial position in place names should either be dropped or modified in accordance with the renderings on the BGN website.");
                            if (preced == 21 || preced == 3 || preced == 7 || preced == 13 || preced == 18)
                            {
                                translatedWord.Append("");
                                m_Proof.proofDetails.Add("case : " + foundLetter + " + " + proceedingLetter + " => " + foundLetter + " Not pronounced.");
                            }
                            else
                            {
                                translatedWord.Append("N");
                                m_Proof.proofDetails.Add("case : " + foundLetter + " + " + proceedingLetter + " => " + foundLetter + " pronounced as N.");
                            }

                            proceed = false;

                        }
                    }

                    // Letters not handled by the word-initial rules reach the general rules here.
                    if (proceed)
                    {
                        // bCone stays true unless a consonant-before-vowel rule below has already
                        // appended text, and only then does the chart or vowel table run.
                        bool bCone = true;
                        // Guards the i + 1 lookahead, so the last letter never enters these rules.
                        if ((i + 1) < lstSingleLetters.Count)
                        {
                            if (!lstSingleLetters[i].IsVowel && lstSingleLetters[i + 1].IsVowel)
                            {
                                // Letter 10 followed by vowel 17 is written as SHWI, and i is
                                // moved past the vowel so it is not written twice.
                                if (lstSingleLetters[i].LetterNumber == 10 && lstSingleLetters[i + 1].LetterNumber == 17)
                                {
                                    string foundLetter = m_Proof.GetHangukLetter(lstSingleLetters[i].LetterNumber, false);
                                    string proceedingLetter = m_Proof.GetHangukLetter(lstSingleLetters[i + 1].LetterNumber, true);

                                    m_Proof.proofDetails.Add(foundLetter + " + " + proceedingLetter + " => SHWI   (See NOTE on OSC TRANSLITERATION CHART.)");
                                    translatedWord.Append("SHWI");
                                    bCone = false;
                                    i++;
                                }
                                else if (i > 0)
                                {
                                    // IsVowel is set only on position 1 of a syllable, so this
                                    // holds for a syllable's initial consonant when the previous
                                    // syllable ended on its vowel. For letters 1, 4, 8 and 13 this
                                    // gives G, D, B or J in place of the chart value. Other
                                    // letters fall through to the chart.
                                    if (lstSingleLetters[i - 1].IsVowel && !lstSingleLetters[i].IsVowel && lstSingleLetters[i + 1].IsVowel)
                                    {
                                        if (lstSingleLetters[i].LetterNumber == 1)
                                        {
                                            translatedWord.Append("G");
                                            bCone = false;
                                            string foundLetter = m_Proof.GetHangukLetter(lstSingleLetters[i].LetterNumber, false);

                                            m_Proof.proofDetails.Add(foundLetter + " => G     Case : Vowel Consonant Vowel (See NOTE on OSC TRANSLITERATION CHART.)");
                                        }
                                        else if (lstSingleLetters[i].LetterNumber == 4)
                                        {
                                            translatedWord.Append("D");
                                            bCone = false;
                                            string foundLetter = m_Proof.GetHangukLetter(lstSingleLetters[i].LetterNumber, false);
                                            m_Proof.proofDetails.Add(foundLetter + " => D     Case : Vowel Consonant Vowel (See NOTE on OSC TRANSLITERATION CHART.)");
                                        }
                                        else if (lstSingleLetters[i].LetterNumber == 8)
                                        {
                                            translatedWord.Append("B");
                                            bCone = false;
                                            string foundLetter = m_Proof.GetHangukLetter(lstSingleLetters[i].LetterNumber, false);
                                            m_Proof.proofDetails.Add(foundLetter + " => B     Case : Vowel Consonant Vowel (See NOTE on OSC TRANSLITERATION CHART.)");
                                        }
                                        else if (lstSingleLetters[i].LetterNumber == 13)
                                        {
                                            translatedWord.Append("J");
                                            bCone = false;
                                            string foundLetter = m_Proof.GetHangukLetter(lstSingleLetters[i].LetterNumber, false);
                                            m_Proof.proofDetails.Add(foundLetter + " => J     Case : Vowel Consonant Vowel (See NOTE on OSC TRANSLITERATION CHART.)");
                                        }

                                    }
                                }
                            }
                        }
                        if (bCone)
                        {
                            // A vowel is checked first, so a vowel that is also flagged final, as
                            // in a two-letter syllable, is still rendered as a vowel.
                            if (lstSingleLetters[i].IsVowel)
                            {
                                string gotSound = soundTwo.GetSound(lstSingleLetters[i].LetterNumber);
                                translatedWord.Append(gotSound);
                                string foundLetter = m_Proof.GetHangukLetter(lstSingleLetters[i].LetterNumber, true);
                                m_Proof.proofDetails.Add(foundLetter + " => " + gotSound + "     Case : Vowel (OSC TRANSLITERATION CHART.)");

                            }
                            else if ((i + 1) == lstSingleLetters.Count)
                            {
                                // A consonant that is the last letter uses row
                                // FinalconsonantMap[letter] and column 0. For example, a last
                                // letter 1 gives chart[1,0] = "K".
                                string gotSound = GetSound(0, lstSingleLetters[i].LetterNumber);
                                translatedWord.Append(gotSound);
                                // "Nothing" replaces the empty value only in the proof text; the
                                // empty string was already appended to the output.
                                if (gotSound.Trim().Length == 0)
                                { gotSound = "Nothing"; }
                                string foundLetter = m_Proof.GetHangukLetter(lstSingleLetters[i].LetterNumber, false);
                                m_Proof.proofDetails.Add(foundLetter + " => " + gotSound + "     Case : Final Consonant with no Initial Consonant following. (OSC TRANSLITERATION CHART.)");
                            }
                            else if (lstSingleLetters[i].IsFinal)
                            {
                                // A final consonant with a following letter renders as a pair from
                                // the chart. The i++ below then skips that next letter, because
                                // the cell already covers both sounds. Example: final 1 then
                                // initial 12 gives chart[1,1] = "G".
                                string gotSound = GetSound(lstSingleLetters[i + 1].LetterNumber, lstSingleLetters[i].LetterNumber);
                                translatedWord.Append(gotSound);
                                if (gotSound.Trim().Length == 0)
                                { gotSound = "Nothing"; }
                                string foundLetter = m_Proof.GetHangukLetter(lstSingleLetters[i].LetterNumber, false);
                                string proceedingLetter = m_Proof.GetHangukLetter(lstSingleLetters[i + 1].LetterNumber, false);
                                m_Proof.proofDetails.Add(foundLetter + " + " + proceedingLetter + " => " + gotSound + "     Case : Final Consonant followed by Initial Consonant (OSC TRANSLITERATION CHART.)");
                                i++;
                            }
                            else if (lstSingleLetters[i].IsInitial)
                            {
                                // A syllable-initial consonant with no preceding final in the same
                                // step uses row 0. For example, letter 1 gives chart[0,2] = "K",
                                // and letter 12 gives "*", which becomes "".
                                string gotSound = GetSound(lstSingleLetters[i].LetterNumber, 0);
                                translatedWord.Append(gotSound);
                                if (gotSound.Trim().Length == 0)
                                { gotSound = "Nothing"; }
                                string foundLetter = m_Proof.GetHangukLetter(lstSingleLetters[i].LetterNumber, false);
                                m_Proof.proofDetails.Add(foundLetter + " => " + gotSound + "     Case : Initial Consonant Not Proceeded by a Consonant (OSC TRANSLITERATION CHART.)");
                            }
                            else
                            {
                                // Only position 2 of a four-letter syllable reaches here. It is
                                // looked up as if it were an initial with no preceding final,
                                // using row 0 of the chart.
                                string gotSound = GetSound(lstSingleLetters[i].LetterNumber, 0);
                                translatedWord.Append(gotSound);
                                if (gotSound.Trim().Length == 0)
                                { gotSound = "Nothing"; }
                                string foundLetter = m_Proof.GetHangukLetter(lstSingleLetters[i].LetterNumber, false);
                                m_Proof.proofDetails.Add(foundLetter + " => " + gotSound + "     Case : Medial Consonant  (OSC TRANSLITERATION CHART.)");
                            }
                        }
                    }
                }
            }
            // Capitalises the result. The first character is kept as built, and every later
            // character is lowercased, so "SHWI" becomes "Shwi" and "Pyongyang" stays the same.
            string reFinal = translatedWord.ToString();
            String integrateback = reFinal.ToLower();
            String reassemble = "";
            // reFinal[0] needs at least one character in the output; an empty result throws
            // IndexOutOfRangeException here.
            reassemble = reassemble + reFinal[0];
            integrateback = integrateback.Substring(1);
            reFinal = reassemble + integrateback;
            m_Proof.proofDetails.Add("_________________");
            // The summary line pairs the untouched input with the final text, even when a
            // special-case rewrite changed the spelling that was actually rendered.
            m_Proof.proofDetails.Add(Kword + " => " + reFinal);

            return reFinal;
        }

    }
}
