/*
 * Turns Korean text into Latin spellings and builds, for each word, a step-by-step record of the
 * rules it applied. Input is first split into number runs and word runs. Each word run gets a
 * whole-word special-case rewrite and is broken into per-character letter lists through
 * CharFinder. Those lists are flattened into SingleLetter entries tagged initial, vowel or final,
 * and walked left to right: consonant pairs are looked up in a 20×20 chart through two index maps,
 * and vowels go to SoundTwo. The shared m_Proof field collects explanation lines during
 * Transliterate, and TransliterateWithNumbers reads it and then replaces it after each segment.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.IO;
using System.Collections.Specialized;
using System.Windows.Forms;

//This class handles the transliteration of the individual words. 
namespace PureTranliteration
{   
    /// <summary>
    /// Holds the sound chart and the two index maps, all built once in the constructor; no method
    /// of the class changes them afterwards. m_Proof is the only field rewritten during work,
    /// because Transliterate replaces it on every call and the caller reads it straight after. One
    /// instance should therefore finish one word before another starts.
    /// </summary>
    public class Transliterator
    {
        /// <summary>
        /// Lookup table indexed [final-consonant row, initial-consonant column], both in the range
        /// 0–19, filled from 400 comma-separated cells in the constructor. GetSound turns any "*"
        /// cell into an empty string.
        /// </summary>
        public string[,] chart;

        /// <summary>
        /// Maps an initial-consonant letter number 0–19 to a chart column. The twenty values are a
        /// permutation of 0–19, so each column is reached from exactly one letter number, and
        /// numbers of 20 or more throw IndexOutOfRangeException.
        /// </summary>
        public int[] InitialconsonantMap;
        /// <summary>
        /// Maps a final-consonant letter number 0–19 to a chart row. Like the initial map, its
        /// values are a permutation of 0–19, so each row is reached by exactly one index.
        /// </summary>
        public int[] FinalconsonantMap;

        /// <summary>
        /// Explanation log for the word being transliterated. Transliterate assigns a fresh Proof
        /// at its start, and TransliterateWithNumbers reads it right after that call and then
        /// replaces it, so its content reflects only the latest word.
        /// </summary>
        public Proof m_Proof;

        public Transliterator()
        {

            // Twenty rows of twenty cells. Row r becomes the final-consonant row r and cell c the
            // initial-consonant column c. The trailing comma after the last cell makes Split
            // return a 401st, empty value that the fill loop never reads. Every row must keep
            // exactly twenty cells, because the loop slices values by position and one missing or
            // extra comma shifts every later cell.
            string sTransliteration =
                "*,*,K,N,T,R,M,P,S,CH,CH',K',T',P',H,KK,TT,PP,SS,TCH,\r\n" +
                "K,G,KK,NGN,KT,NGN,NGM,KP,KS,KCH,KCH',KK',KT',KP',KH,KKK,KTT,KPP,KSS,KTCH,\r\n" +
                "N,N,NG,NN,ND,LL,NM,NB,NS,NJ,NCH',NK',NT',NP',NH,NKK,NTT,NPP,NSS,NTCH,\r\n" +
                "T,D,TK,NN,TT,TR,NM,TP,TS,TCH,TCH',TK',TT',TP',TH,TKK,TTT,TPP,TSS,TTCH,\r\n" +
                "L,R,LG,LL,LT,LL,LM,LB,LS,LCH,LCH',LK',LT',LP',RH,LKK,LTT,LPP,LSS,LTCH,\r\n" +
                "M,M,MG,MN,MD,MN,MM,MB,MS,MJ,MCH',MK',MT',MP',MH,MKK,MTT,MPP,MSS,MTCH,\r\n" +
                "P,B,PK,MN,PT,MN,MM,PP,PS,PCH,PCH',PK',PT',PP',PH,PKK,PTT,PPP,PSS,PTCH,\r\n" +
                "T,S,TK,NN,TT,TR,NM,TP,TS,TCH,TCH',TK',TT',TP',TH,TKK,TTT,TPP,TSS,TTCH,\r\n" +
                "NG,NG,NGG,NGN,NGD,NGN,NGM,NGB,NGS,NGJ,NGCH',NGK',NGT',NGP',NGH,NGKK,NGTT,NGPP,NGSS,NGTCH,\r\n" +
                "T,J,TK,NN,TT,TR,NM,TP,TS,TCH,TCH',TK',TT',TP',TH,TKK,TTT,TPP,TSS,TTCH,\r\n" +
                "T,CH',TK,NN,TT,TR,NM,TP,TS,TCH,TCH',TK',TT',TP',TH,TKK,TTT,TPP,TSS,TTCH,\r\n" +
                "K,K',KK,NGN,KT,KR,NGM,KP,KS,KCH,KCH',KK',KT',KP',KH,KKK,KTT,KPP,KSS,KTCH,\r\n" +
                "T,T',TK,NN,TT,TR,NM,TP,TS,TCH,TCH',TK',TT',TP',TH,TKK,TTT,TPP,TSS,TTCH,\r\n" +
                "P,P',PK,MN,PT,PR,MM,PP,PS,PCH,PCH',PK',PT',PP',PH,PKK,PTT,PPP,PSS,PTCH,\r\n" +
                "*,H,K',NN,T',R,NM,B,S,CH',CH',K',T',P',H,KK,TT,PP,SS,TCH,\r\n" +
                "K,KK,KK,NGN,KT,KR,NGM,KP,KS,KCH',KCH',KK',KT',KP',KH,KKK,KTT,KPP,KSS,KTCH,\r\n" +
                "*,TT,*,*,*,*,*,*,*,*,*,*,*,*,*,*,*,*,*,*,\r\n" +
                "*,PP,*,*,*,*,*,*,*,*,*,*,*,*,*,*,*,*,*,*,\r\n" +
                "T,S/SS,TK,NN,TT,TR,NM,TP,TS,TCH,TCH',TK',TT',TP',TH,TKK,TTT,TPP,TSS,TTCH,\r\n" +
                "*,TCH,*,*,*,*,*,*,*,*,*,*,*,*,*,*,*,*,*,*,";


            chart = new string[20,20];
            // Splits on ',' only, so the \r\n that begins each row after the first stays attached
            // to that row's first cell until the Trim below removes it. A cell such as "S/SS"
            // stays one cell.
            string[] values = sTransliteration.Split(",".ToCharArray());

            
          
	        for (int i = 0; i < 20; i++) {
		        for (int j = 0; j < 20; j++) {
			        // Row-major fill: cell (i, j) is value i*20+j. For example, chart[1,3] is the
			        // fourth cell of the second row, "NGN".
			        chart[i,j] = values[i * 20 + j].Trim();
		        }
	        }

            //Initial Consonant Map – 19 Sounds – S, SS and TCH are included as one cell
            InitialconsonantMap = new int[20];
            // Index 0 points at column 0, and row 0 of that column is "*", so GetSound(0, 0)
            // yields an empty string.
            InitialconsonantMap[0] = 0; // nothing
            InitialconsonantMap[1] = 2; // K
            InitialconsonantMap[2] = 15; // NG
            InitialconsonantMap[3] = 3; //N  
            InitialconsonantMap[4] = 4; //T
            InitialconsonantMap[5] = 16; //R
            InitialconsonantMap[6] = 5; // M
            InitialconsonantMap[7] = 6; //P
            InitialconsonantMap[8] = 7; //S
            InitialconsonantMap[9] = 17; //PP
            InitialconsonantMap[10] = 8; //J
            InitialconsonantMap[11] = 18; //CH following K'
            InitialconsonantMap[12] = 1;  //CH note that CH is listed twice.
            InitialconsonantMap[13] = 9; // CH'
            InitialconsonantMap[14] = 19;  //SS
            InitialconsonantMap[15] = 10; // K'
            InitialconsonantMap[16] = 11; // T'
            InitialconsonantMap[17] = 12; // P'
            InitialconsonantMap[18] = 13; // H prounounced as a K'*
            InitialconsonantMap[19] = 14; // The final consonant doubling that is usually D as in TT

            //Final Consonant Map – 9 sounds
            FinalconsonantMap = new int[20];
            // Row 0 is the row used whenever no final consonant comes before an initial. For
            // example, GetSound(1, 0) reads chart[0, InitialconsonantMap[1]] = chart[0, 2] = "K".
            FinalconsonantMap[0] = 0; // Nothing
            FinalconsonantMap[1] = 1; // K
            FinalconsonantMap[2] = 15; // NG
            FinalconsonantMap[3] = 2; //N 
            FinalconsonantMap[4] = 3; //T
            FinalconsonantMap[5] = 16; //R
            FinalconsonantMap[6] = 4; // M
            FinalconsonantMap[7] = 5; //P
            FinalconsonantMap[8] = 6; //S
            FinalconsonantMap[9] = 17; // TCH
            FinalconsonantMap[10] = 7; //J
            FinalconsonantMap[11] = 18; // CH following K'
            FinalconsonantMap[12] = 8; // H
            FinalconsonantMap[13] = 9; // CH'
            FinalconsonantMap[14] = 19; // SS
            FinalconsonantMap[15] = 10; // K'
            FinalconsonantMap[16] = 11; // T'
            FinalconsonantMap[17] = 12; // P'
            FinalconsonantMap[18] = 13; // The final K' not used by north korea but may be used by south korea
            FinalconsonantMap[19] = 14; // The final consonant doubling that is usually D as in TT
            
            
            
            // Gives m_Proof a value before any word is processed; Transliterate replaces it on
            // every call.
            m_Proof = new Proof();

        }//End of Transliterator Constructor

        /// <summary>
        /// Trims the word and creates one CharFinder per UTF-16 code unit, passing that unit's
        /// numeric code to Set, with the list kept in character order. Inner spaces are not removed
        /// and get their own CharFinder, and an empty or all-space word gives an empty list.
        /// GetLetterList later reads each CharFinder's charList to get that character's letters.
        /// </summary>
        public List<CharFinder> GetInitialWordList(string word)
        {
            List<CharFinder> m_sylables = new List<CharFinder>();

            word = word.Trim();
            for (int i = 0; i < word.Length; i++)
            {
                // The char converts implicitly to its UTF-16 code, so a character outside the
                // Basic Multilingual Plane arrives here as two separate surrogate codes.
                int CharCode = word[i];
                CharFinder charFinder = new CharFinder();
                charFinder.Set(CharCode); 
                m_sylables.Add(charFinder);
            }//End of foreach loop

            return m_sylables;


        }//End of GetInitialWordList

        /// <summary>
        /// Flattens every CharFinder's charList into one list, tagging each entry by its position
        /// in its own charList: position 0 is initial, position 1 is vowel, and the last position
        /// is final. The last-position test runs after the position-0 test. So a one-entry list is
        /// tagged final rather than initial, and in a two-entry list the second entry is tagged
        /// both vowel and final. In a four-entry list the third entry gets no tag at all, and
        /// Transliterate spells it in its medial-consonant branch.
        /// </summary>
        public List<SingleLetter> GetLetterList(List<CharFinder> m_sylables)
        {
            List<SingleLetter> sl = new List<SingleLetter>();

            for(int i = 0; i < m_sylables.Count; i++)
            {
                for(int j = 0; j < m_sylables[i].charList.Count; j++)
                {
                    bool isVowel = false;
                    bool isInitial = false;
                    bool isFinal = false;

                    // Position 1 is taken as the vowel whatever its letter number, so the tagging
                    // depends wholly on the order of charList.
                    if (j == 1)
                        isVowel = true;
                    

                    if(j == 0)
                    {
                        isInitial = true;
                        isFinal = false;
                    }

                    // Runs after the position-0 test and overrides it, which is why a single-entry
                    // charList ends up final and not initial.
                    if(j+1 == m_sylables[i].charList.Count)
                    {
                        isInitial = false;
                        isFinal = true;
                    }
                    SingleLetter singleLetter = new SingleLetter();
                    singleLetter.IsVowel = isVowel;
                    singleLetter.IsFinal = isFinal;
                    singleLetter.IsInitial = isInitial;
                    // LetterNumber is copied unchanged. The same number can name a vowel or a
                    // consonant (Transliterate tests 3 both ways), so a number only has meaning
                    // together with the IsVowel flag.
                    singleLetter.LetterNumber = m_sylables[i].charList[j];
                    sl.Add(singleLetter);

                }//End of for loop j
                
            }//End of for loop i
            return sl;
        }//End of GetLetterList


        /// <summary>
        /// Returns the chart cell for a consonant pair. Final picks the row through
        /// FinalconsonantMap and Initial picks the column through InitialconsonantMap, and callers
        /// pass 0 for the side that has no consonant. Example: GetSound(3, 1) reads
        /// FinalconsonantMap[1] = 1 and InitialconsonantMap[3] = 3, giving chart[1,3] = "NGN".
        /// Either argument outside 0–19 throws IndexOutOfRangeException at the map lookup.
        /// </summary>
        public string GetSound(int Initial, int Final)
        {
            int Finalpart = this.FinalconsonantMap[Final];
            int InitialPart = this.InitialconsonantMap[Initial];            
            
            string soundCombination = chart[Finalpart, InitialPart];

            // In the chart the asterisk only ever fills a whole cell, so stripping it turns such
            // cells into an empty string. Transliterate appends that empty text and writes
            // "Nothing" in the proof.
            if (soundCombination.Contains("*"))
            {
                

                return soundCombination.Replace("*","");
            }
            else
            {
                return soundCombination;
            }

        }//End of GetSound

        /// <summary>
        /// Splits trimmed text into alternating runs. Digits and the characters ' . , - form number
        /// runs; everything else, spaces included, forms word runs. A run is closed when the
        /// current character's class differs from the previous one's, and it is stored with IsWord
        /// taken from the previous class. Example: "12산" gives "12" with IsWord false, then "산"
        /// with IsWord true. Empty input gives an empty list.
        /// </summary>
        public List<WordorNumber> GetWordCollections(string word)
        {        
            word = word.Trim();
            List<WordorNumber> Xword = new List<WordorNumber>();
            string BeginningBlock = "";

            // Class of the previous character: true while the run being built is a number run.
            bool thisIsNumber = false;
            // Set to true after the first character and never cleared, so it only means "not the
            // first character" and keeps the first character from closing an empty run.
            bool PreviousNumber = false;
            for(int i =0; i < word.Length; i++)
            {
                // char.IsDigit accepts any Unicode decimal digit, and the four punctuation marks
                // keep values such as "1,000" or "3-2" in one number run.
                if ((char.IsDigit(word, i)) || (word[i] == '\'') || (word[i] == '.') || (word[i] == ',') || 
                    (word[i] == '-'))
                {
                    if (PreviousNumber)
                    {
                        // Word run switching to a number run: the word built so far is stored
                        // before this character starts the new run.
                        if (!thisIsNumber)
                        {

                            if (BeginningBlock.Length > 0)
                            {
                                WordorNumber Betty = new WordorNumber();
                                Betty.word = BeginningBlock;
                                // Inside this branch thisIsNumber is still false, so the closed
                                // run is stored as a word.
                                Betty.IsWord = !thisIsNumber;
                                Xword.Add(Betty);

                            }
                            BeginningBlock = "";

                        }

                    }
                    // Appended after any close, so a new run always begins with the character that
                    // changed the class.
                    BeginningBlock += word[i];
                    thisIsNumber = true;
                    
                }
                else
                {
                    
                    if (PreviousNumber)
                    {
                        // Number run switching to a word run: the digits so far are stored with
                        // IsWord false before this character starts the word run.
                        if (thisIsNumber)
                        {

                            if (BeginningBlock.Length > 0)
                            {
                                WordorNumber Michael = new WordorNumber();
                                Michael.word = BeginningBlock;
                                Michael.IsWord = !thisIsNumber;
                                Xword.Add(Michael);

                            }
                            BeginningBlock = "";

                        }

                    }

                    BeginningBlock += word[i];
                    
                    thisIsNumber = false;
                }

                PreviousNumber = true;
                        
            }//End of for loop
            // The last run is never closed inside the loop, so it is flushed here with the class
            // of the final character.
            if (BeginningBlock.Length > 0)
            {
                WordorNumber Bubba = new WordorNumber();
                Bubba.word = BeginningBlock;
                Bubba.IsWord = !thisIsNumber;
                Xword.Add(Bubba);

            }


            return Xword;
        }//End of GetWordCollections


        /// <summary>
        /// Reads AdministrativeUnits.txt as tab-separated text, skipping the first line. Column 0
        /// is the entry, column 1 the English definition, column 3 the place-at-end flag and column
        /// 4 the add-transliteration flag. A flag is true only when its trimmed cell equals "true"
        /// in any letter case. Each data line needs at least five cells, or the column-4 read
        /// throws IndexOutOfRangeException and the load stops.
        /// </summary>
        public List<GlossaryEntry> LoadAdministrativeUnitsWithTranslations()
        {
            List<GlossaryEntry> sc = new List<GlossaryEntry>();

            string lclFile =    "AdministrativeUnits.txt";
                                
            // The relative path is resolved against the current working directory, and a missing
            // file throws from this constructor.
            StreamReader reader = new StreamReader(lclFile);


            string line = reader.ReadLine();
            // The first line is read and dropped as a header. On an empty file both reads return
            // null and the loop never runs.
            line = reader.ReadLine();
            string delimeter = "\t";
            while (line != null)
            {

                // Split on a tab keeps empty cells, so two adjacent tabs still count as a column
                // and the column positions stay fixed.
                string[] cwLine = line.Split(delimeter.ToCharArray());
                GlossaryEntry ge = new GlossaryEntry();
                ge.AddTransliterationOfEntry = false;
                if (cwLine[4].Trim().ToLower() == "true")
                    ge.AddTransliterationOfEntry = true;

                ge.PlaceTranslationAtEndOfTransliteration = false;
                if (cwLine[3].Trim().ToLower() == "true")
                    ge.PlaceTranslationAtEndOfTransliteration = true;
                
                
                ge.EnglishDefinition =  cwLine[1].Trim();
                ge.Entry = cwLine[0].Trim();
                
                sc.Add(ge);


                line = reader.ReadLine();
            }
            reader.Close();

            return sc;

        }//End of LoadAdministrativeUnitsWithTranslations


        /// <summary>
        /// Same reader pattern as the administrative-unit loader but with other columns: entry in
        /// column 0, definition in column 2, place-at-end flag in column 4 and add-transliteration
        /// flag in column 5. Each data line therefore needs at least six tab-separated cells; a
        /// shorter line throws IndexOutOfRangeException.
        /// </summary>
        public List<GlossaryEntry> LoadOrdinaryNouns()
        {
            List<GlossaryEntry> sc = new List<GlossaryEntry>();

            string lclFile = "OrdinaryNouns.txt";

            StreamReader reader = new StreamReader(lclFile);


            string line = reader.ReadLine();
            line = reader.ReadLine();
            string delimeter = "\t";
            while (line != null)
            {

                string[] cwLine = line.Split(delimeter.ToCharArray());
               
                GlossaryEntry ge = new GlossaryEntry();
                ge.AddTransliterationOfEntry = false;
                if (cwLine[5].Trim().ToLower() == "true")
                    ge.AddTransliterationOfEntry = true;

                ge.PlaceTranslationAtEndOfTransliteration = false;
                if (cwLine[4].Trim().ToLower() == "true")
                    ge.PlaceTranslationAtEndOfTransliteration = true;


                ge.EnglishDefinition = cwLine[2].Trim();
                ge.Entry = cwLine[0].Trim();

                sc.Add(ge);


                line = reader.ReadLine();
            }
            reader.Close();

            return sc;

        }//End of LoadOrdinaryNouns


        /// <summary>
        /// Same reader pattern again: entry in column 0, definition in column 1, place-at-end flag
        /// in column 2 and add-transliteration flag in column 3, so each data line needs at least
        /// four cells.
        /// </summary>
        public List<GlossaryEntry> LoadNamesofPeopleandOrganizations()
        {
            List<GlossaryEntry> sc = new List<GlossaryEntry>();

            string lclFile = "NamesofPeopleandOrganizations.txt";

            StreamReader reader = new StreamReader(lclFile);


            string line = reader.ReadLine();
            line = reader.ReadLine();
            string delimeter = "\t";
            while (line != null)
            {

                string[] cwLine = line.Split(delimeter.ToCharArray());

                GlossaryEntry ge = new GlossaryEntry();
                ge.AddTransliterationOfEntry = false;
                if (cwLine[3].Trim().ToLower() == "true")
                    ge.AddTransliterationOfEntry = true;

                ge.PlaceTranslationAtEndOfTransliteration = false;
                if (cwLine[2].Trim().ToLower() == "true")
                    ge.PlaceTranslationAtEndOfTransliteration = true;


                ge.EnglishDefinition = cwLine[1].Trim();
                ge.Entry = cwLine[0].Trim();

                sc.Add(ge);


                line = reader.ReadLine();
            }
            reader.Close();

            return sc;

        }//End of LoadNamesofPeopleandOrganizations


        /// <summary>
        /// Builds a fixed three-entry glossary from the literal strings below. Each
        /// EnglishDefinition is the entry's 1-based position, so the first gets "1" and the third
        /// "3". Both flags keep GlossaryEntry's defaults.
        /// </summary>
        public List<GlossaryEntry> GetNumberList()
        {
            List<GlossaryEntry> sc = new List<GlossaryEntry>();
            string[] numbers = new string[3];
            numbers[0] = "일"; 
            numbers[1] = "이";
            numbers[2] = "섬";

            for (int i = 0; i < numbers.Length; i++)
            {
                GlossaryEntry ge2 = new GlossaryEntry();
                ge2.Entry = numbers[i];
                ge2.EnglishDefinition = (i+1).ToString();
                sc.Add(ge2);


            }
            return sc;
        }//End of GetNumberList


        /// <summary>
        /// Builds a fixed four-entry glossary from literal strings, each with an empty English
        /// definition; the caller keeps the result as its stop-word list.
        /// </summary>
        public List<GlossaryEntry> GetQueitAdminList()
        {
            List<GlossaryEntry> sc = new List<GlossaryEntry>();


            string[] numbers = new string[4];
            numbers[0] = "리";
            numbers[1] = "동";
            numbers[2] = "읍"; 
            numbers[3] = "면";

            for (int i = 0; i < numbers.Length; i++)
            {
                GlossaryEntry ge2 = new GlossaryEntry();
                ge2.Entry = numbers[i];
                ge2.EnglishDefinition = "";
                sc.Add(ge2);


            }
            return sc;

       }//End of GetQueitAdminList

        /// <summary>
        /// Loads all five glossary lists, starting with the three file loaders, so all three text
        /// files must be present or the call throws before any sorting. Every list except the
        /// number list is then sorted in place.
        /// </summary>
        public void TransliterateAndTranslate(string word)
        {           
           
            List<GlossaryEntry> StopWords = GetQueitAdminList();
            List<GlossaryEntry> Numbers = GetNumberList();
            List<GlossaryEntry> AdminUnits = LoadAdministrativeUnitsWithTranslations();
            List<GlossaryEntry> Ordinary = LoadOrdinaryNouns();
            List<GlossaryEntry> Names = LoadNamesofPeopleandOrganizations();

            // Sort with no comparer uses GlossaryEntry's default comparison; if the type has none,
            // List.Sort throws InvalidOperationException.
            StopWords.Sort();
            AdminUnits.Sort();
            Ordinary.Sort();
            Names.Sort();
        }


        /// <summary>
        /// Splits the text with GetWordCollections and fills a TranslitorateResult with three lists
        /// kept in step: the segment, its output and its proof text. Word segments go through
        /// Transliterate. Number segments are copied with a leading space and given a fixed proof.
        /// Example: "12산" adds " 12" and then the transliteration of "산". SetFinalData runs once,
        /// after every segment is in.
        /// </summary>
        public TranslitorateResult TransliterateWithNumbers(string word)
        {
            List<WordorNumber> strD = GetWordCollections(word);
            TranslitorateResult  x = new TranslitorateResult();
            x.OriginalWord = word;
            
            for (int i = 0; i < strD.Count; i++)
            {
                if (strD[i].IsWord)
                {
                    // All three Adds come after Transliterate returns, so a segment that throws
                    // adds to no list and the lists keep matching lengths. The exception text goes
                    // to a message box, and the loop goes on with the next segment.
                    try
                    {
                        string ReturnedWord = Transliterate(strD[i].word);
                        x.BrokenWords.Add(strD[i].word);
                        x.TransliteratedWords.Add(ReturnedWord);
                        // Reads the Proof that Transliterate has just filled; this has to happen
                        // before m_Proof is replaced below.
                        x.proofs.Add(m_Proof.GetProof());
                    }
                    catch (Exception et)
                    {
                        MessageBox.Show(strD[i].word + " : " + et.ToString());
                    }
                }
                else
                {

                    // A number run is passed through unchanged apart from the leading space, and
                    // its proof is fixed rule text rather than a Proof object.
                    string ReturnedWord = " " + strD[i].word;
                    x.BrokenWords.Add(strD[i].word);
                    x.TransliteratedWords.Add(ReturnedWord);
                    x.proofs.Add(strD[i].word + "\r\n_________________\r\n" + "Rule: Proceed Digits with a space."
                        + "\r\n_________________\r\n" + strD[i].word + " =>  " + strD[i].word);
                }
                // A fresh Proof after every segment, words and numbers alike, so no explanation
                // lines carry over into the next segment.
                m_Proof = new Proof();
            }

            x.SetFinalData();
 
            return x;

        }//End of TransliterateWithNumbers

        /// <summary>
        /// Appends the word as one line to specialcases.txt in the current directory.
        /// CheckSpecialCaseDoubleConsonantAtBottom calls it for words it flags but cannot rewrite,
        /// so the same word seen twice is written twice.
        /// </summary>
        public void RecordSpecialCases(string word)
        {
            string OutputFile = "specialcases.txt";
            // The second argument, true, opens the file for appending and creates it first if it
            // does not exist.
            StreamWriter MyStreamWriter = new StreamWriter(OutputFile, true);
            MyStreamWriter.WriteLine(word);
            MyStreamWriter.Close();

        }//End of RecordSpecialCases

        /// <summary>
        /// Rewrites a word that holds one of the listed syllables and returns an empty string when
        /// nothing matches. The first pass checks whether the word ends with one of seven
        /// single-character keys and swaps that last character. Only if none matches does the
        /// second pass take the first key, in list order, from the longer list that occurs anywhere
        /// in the word, and replace every occurrence of it. The caller reads the empty return as
        /// "no rewrite".
        /// </summary>
        public string CheckSpecialCaseWord(string word)
        {
            // A word such as 소칡산, which is composed of the words 소, 칡, and 산, 
            //should be transliterated SO-TCHIK-SAN.
            StringCollection sLook = new StringCollection();
            // StringDictionary.Add throws ArgumentException on a repeated key, so the seven keys
            // added here must stay distinct.
            StringDictionary sReplacement = new StringDictionary();
            sLook.Add("닭"); sLook.Add("슭"); sLook.Add("넓"); sLook.Add("삵");
            sLook.Add("흙"); sLook.Add("칡"); sLook.Add("츩");

            sReplacement.Add("닭", "닥"); sReplacement.Add("슭", "슥"); sReplacement.Add("넓", "널");
            sReplacement.Add("삵", "삭"); sReplacement.Add("흙", "흑"); sReplacement.Add("칡", "칙");
            sReplacement.Add("츩", "측");

            //Xtra as in Extra
            StringCollection sLookXtra = new StringCollection();
            StringDictionary sReplacementXtra = new StringDictionary();
            // StringCollection accepts repeats, and some keys are listed more than once. The
            // search below stops at its first hit, so a repeat never changes the result, but list
            // order decides which key wins when a word holds two keys.
            sLookXtra.Add("넓은");            
            sLookXtra.Add("닭의"); sLookXtra.Add("붉은"); sLookXtra.Add("넓은"); sLookXtra.Add("닭골"); sLookXtra.Add("닭메");
            sLookXtra.Add("앉아"); sLookXtra.Add("앉은"); sLookXtra.Add("옳은"); sLookXtra.Add("없는"); sLookXtra.Add("닭우");
            sLookXtra.Add("밟이"); sLookXtra.Add("슭골"); sLookXtra.Add("넓덕"); sLookXtra.Add("넓은"); sLookXtra.Add("넓적");
            sLookXtra.Add("닭사"); sLookXtra.Add("닭섬"); sLookXtra.Add("닭알"); sLookXtra.Add("닭의"); sLookXtra.Add("앉이");
            sLookXtra.Add("맑은"); sLookXtra.Add("밝다"); sLookXtra.Add("붉은"); sLookXtra.Add("삵고"); sLookXtra.Add("앉으");
            sLookXtra.Add("짧은"); sLookXtra.Add("칡골"); sLookXtra.Add("칡덕"); sLookXtra.Add("칡덮"); sLookXtra.Add("칡밭");
            sLookXtra.Add("칡이"); sLookXtra.Add("닭이"); sLookXtra.Add("흙고"); sLookXtra.Add("흙골"); sLookXtra.Add("흙금");
            sLookXtra.Add("흙덕"); sLookXtra.Add("흙데"); sLookXtra.Add("흙둔"); sLookXtra.Add("흙등"); sLookXtra.Add("흙마");
            sLookXtra.Add("흙목"); sLookXtra.Add("흙밭"); sLookXtra.Add("흙봉"); sLookXtra.Add("흙산"); sLookXtra.Add("흙이");
            sLookXtra.Add("흙재"); sLookXtra.Add("밟이");
            sLookXtra.Add("짧궁"); sLookXtra.Add("짧은"); sLookXtra.Add("칡골"); sLookXtra.Add("흙동");
            sLookXtra.Add("츩골"); sLookXtra.Add("츩덕"); sLookXtra.Add("츩도"); sLookXtra.Add("츩바");
            sLookXtra.Add("츩밭"); sLookXtra.Add("츩뿌"); sLookXtra.Add("츩산"); sLookXtra.Add("츩이");
            sLookXtra.Add("칡개"); sLookXtra.Add("칡계"); sLookXtra.Add("칡고"); sLookXtra.Add("칡골"); sLookXtra.Add("칡긴");
            sLookXtra.Add("칡나"); sLookXtra.Add("칡넝"); sLookXtra.Add("칡다"); sLookXtra.Add("칡덕"); sLookXtra.Add("칡덤");
            sLookXtra.Add("칡덩"); sLookXtra.Add("칡덮"); sLookXtra.Add("칡데"); sLookXtra.Add("칡등"); sLookXtra.Add("칡량");
            sLookXtra.Add("칡령"); sLookXtra.Add("칡마"); sLookXtra.Add("칡매"); sLookXtra.Add("칡메"); sLookXtra.Add("칡모");
            sLookXtra.Add("칡목"); sLookXtra.Add("칡몰"); sLookXtra.Add("칡무"); sLookXtra.Add("칡미"); sLookXtra.Add("칡바");
            sLookXtra.Add("칡발"); sLookXtra.Add("칡밭"); sLookXtra.Add("칡봉"); sLookXtra.Add("칡뿌"); sLookXtra.Add("칡사");
            sLookXtra.Add("칡산"); sLookXtra.Add("칡소"); sLookXtra.Add("칡싸"); sLookXtra.Add("칡앗"); sLookXtra.Add("칡억");
            sLookXtra.Add("칡이"); sLookXtra.Add("칡재"); sLookXtra.Add("칡향"); 

            //Part of SLookExtra
            sLookXtra.Add("넓덕"); sLookXtra.Add("넓은"); sLookXtra.Add("넓적"); sLookXtra.Add("닭고"); sLookXtra.Add("닭골"); 
            sLookXtra.Add("닭사"); sLookXtra.Add("닭알"); sLookXtra.Add("닭의"); sLookXtra.Add("앉이"); 
            sLookXtra.Add("맑은"); sLookXtra.Add("붉은"); sLookXtra.Add("삵고"); sLookXtra.Add("앉으"); sLookXtra.Add("짧은"); 
            sLookXtra.Add("칡골"); sLookXtra.Add("칡덕"); sLookXtra.Add("칡덮"); sLookXtra.Add("칡밭");

            sLookXtra.Add("닭공");
            sLookXtra.Add("많은");
            sLookXtra.Add("앉은");
            sLookXtra.Add("핡데");
            sLookXtra.Add("핥아");
            sLookXtra.Add("흙우");
            sLookXtra.Add("흙");

            // Each Add sits in its own try because some keys are added more than once. A repeated
            // Add throws ArgumentException and is ignored, so the first value given for a key is
            // the one kept. For example, "칡골" keeps "칙골" and the later "채골" is dropped, and "넓적"
            // keeps "넙적" rather than "널적".
            try
            {
                sReplacementXtra.Add("넓은", "널븐");
            }
            catch (Exception ert) { }
            try
            {
                sReplacementXtra.Add("닭의", "닥의");
            }
            catch (Exception ert) { }
            try
            {
                sReplacementXtra.Add("붉은", "불근");
            }
            catch (Exception ert) { }
            try
            {
                sReplacementXtra.Add("넓은", "널븐");
            }
            catch (Exception ert) { }
            try
            {
                sReplacementXtra.Add("닭골", "닥골");
            }
            catch (Exception ert) { }
            try
            {
                sReplacementXtra.Add("닭메", "닥메");
            }
            catch (Exception ert) { }
            try
            {
                sReplacementXtra.Add("앉아", "안자");
            }
            catch (Exception ert) { }
            try
            {
                sReplacementXtra.Add("앉은", "안즌");
            }
            catch (Exception ert) { }
            try
            {
                sReplacementXtra.Add("옳은", "올흔");
            }
            catch (Exception ert) { }
            try
            {
                sReplacementXtra.Add("없는", "업는");
            }
            catch (Exception ert) { }
            try
            {
                sReplacementXtra.Add("닭우", "닥우");
            }
            catch (Exception ert) { }
            try
            {
                sReplacementXtra.Add("밟이", "발비");
            }
            catch (Exception ert) { }
            try
            {
                sReplacementXtra.Add("슭골", "슥골");
            }
            catch (Exception ert) { }
            try
            {
                sReplacementXtra.Add("넓덕", "널덕");
            }
            catch (Exception ert) { }
            try
            {
                sReplacementXtra.Add("넓은", "널븐");
            }
            catch (Exception ert) { }
            try
            {
                sReplacementXtra.Add("넓적", "넙적");
            }
            catch (Exception ert) { }
            try
            {
                sReplacementXtra.Add("닭사", "닥사");
            }
            catch (Exception ert) { }
            try
            {
                sReplacementXtra.Add("닭섬", "닥섬");
            }
            catch (Exception ert) { }
            try
            {
                sReplacementXtra.Add("닭알", "닥알");
            }
            catch (Exception ert) { }
            try
            {
                sReplacementXtra.Add("닭의", "닥의");
            }
            catch (Exception ert) { }
            try
            {
                sReplacementXtra.Add("앉이", "안지");
            }
            catch (Exception ert) { }
            try
            {
                sReplacementXtra.Add("맑은", "말근");
            }
            catch (Exception ert) { }
            try
            {
                sReplacementXtra.Add("밝다", "박다");
            }
            catch (Exception ert) { }
            try
            {
                sReplacementXtra.Add("붉은", "불근");
            }
            catch (Exception ert) { }
            try
            {
                sReplacementXtra.Add("삵고", "삭고");
            }
            catch (Exception ert) { }
            try
            {
                sReplacementXtra.Add("앉으", "안즈");
            }
            catch (Exception ert) { }
            try
            {
                sReplacementXtra.Add("짧은", "짤븐");
            }
            catch (Exception ert) { }
            try
            {
                sReplacementXtra.Add("칡골", "칙골");
            }
            catch (Exception ert) { }
            try
            {
                sReplacementXtra.Add("칡덕", "칙덕");
            }
            catch (Exception ert) { }
            try
            {
                sReplacementXtra.Add("칡덮", "칙덮");
            }
            catch (Exception ert) { }
            try
            {
                sReplacementXtra.Add("칡밭", "칙밭");
            }
            catch (Exception ert) { }
            try
            {
                sReplacementXtra.Add("칡이", "칙이");
            }
            catch (Exception ert) { }
            try
            {
                sReplacementXtra.Add("닭이", "닥이");
            }
            catch (Exception ert) { }
            try
            {
                sReplacementXtra.Add("흙고", "흑고");
            }
            catch (Exception ert) { }
            try
            {
                sReplacementXtra.Add("흙골", "흑골");
            }
            catch (Exception ert) { }
            try
            {
                sReplacementXtra.Add("흙금", "흑금");
            }
            catch (Exception ert) { }
            try
            {
                sReplacementXtra.Add("흙덕", "흑덕");
            }
            catch (Exception ert) { }
            try
            {
                sReplacementXtra.Add("흙데", "흑데");
            }
            catch (Exception ert) { }
            try
            {
                sReplacementXtra.Add("흙둔", "흑둔");
            }
            catch (Exception ert) { }
            try
            {
                sReplacementXtra.Add("흙등", "흑등");
            }
            catch (Exception ert) { }
            try
            {
                sReplacementXtra.Add("흙마", "흑마");
            }
            catch (Exception ert) { }
            try
            {
                sReplacementXtra.Add("흙목", "흑목");
            }
            catch (Exception ert) { }
            try
            {
                sReplacementXtra.Add("흙밭", "흑밭");
            }
            catch (Exception ert) { }
            try
            {
                sReplacementXtra.Add("흙봉", "흑봉");
            }
            catch (Exception ert) { }
            try
            {
                sReplacementXtra.Add("흙산", "흑산");
            }
            catch (Exception ert) { }
            try
            {
                sReplacementXtra.Add("흙이", "흑이");
            }
            catch (Exception ert) { }
            try
            {
                sReplacementXtra.Add("흙재", "흑재");
            }
            catch (Exception ert) { }
            try
            {
                sReplacementXtra.Add("밟이", "발이");
            }
            catch (Exception ert) { }
            try
            {
                sReplacementXtra.Add("짧궁", "짤궁");
            }
            catch (Exception ert) { }
            try
            {
                sReplacementXtra.Add("짧은", "짤븐");
            }
            catch (Exception ert) { }
            try
            {
                sReplacementXtra.Add("칡골", "채골");
            }
            catch (Exception ert) { }
            try
            {
                sReplacementXtra.Add("흙동", "흑동");
            }
            catch (Exception ert) { }
            try
            {
                sReplacementXtra.Add("츩골", "측골");
            }
            catch (Exception ert) { }
            try
            {
                sReplacementXtra.Add("츩덕", "측덕");
            }
            catch (Exception ert) { }
            try
            {
                sReplacementXtra.Add("츩도", "측도");
            }
            catch (Exception ert) { }
            try
            {
                sReplacementXtra.Add("츩바", "측바");
            }
            catch (Exception ert) { }
            try
            {
                sReplacementXtra.Add("츩밭", "측밭");
            }
            catch (Exception ert) { }
            try
            {
                sReplacementXtra.Add("츩뿌", "측뿌");
            }
            catch (Exception ert) { }
            try
            {
                sReplacementXtra.Add("츩산", "측산");
            }
            catch (Exception ert) { }
            try
            {
                sReplacementXtra.Add("츩이", "측이");
            }
            catch (Exception ert) { }
            try
            {
                sReplacementXtra.Add("칡개", "칙개");
            }
            catch (Exception ert) { }
            try
            {
                sReplacementXtra.Add("칡계", "칙계");
            }
            catch (Exception ert) { }
            try
            {
                sReplacementXtra.Add("칡고", "칙고");
            }
            catch (Exception ert) { }
            try
            {
                sReplacementXtra.Add("칡골", "칙골");
            }
            catch (Exception ert) { }
            try
            {
                sReplacementXtra.Add("칡긴", "칙긴");
            }
            catch (Exception ert) { }
            try
            {
                sReplacementXtra.Add("칡나", "칙나");
            }
            catch (Exception ert) { }
            try
            {
                sReplacementXtra.Add("칡넝", "칙넝");
            }
            catch (Exception ert) { }
            try
            {
                sReplacementXtra.Add("칡다", "칙다");
            }
            catch (Exception ert) { }
            try
            {
                sReplacementXtra.Add("칡덕", "칙덕");
            }
            catch (Exception ert) { }
            try
            {
                sReplacementXtra.Add("칡덤", "칙덤");
            }
            catch (Exception ert) { }
            try
            {
                sReplacementXtra.Add("칡덩", "칙덩");
            }
            catch (Exception ert) { }
            try
            {
                sReplacementXtra.Add("칡덮", "칙덮");
            }
            catch (Exception ert) { }
            try
            {
                sReplacementXtra.Add("칡데", "칙데");
            }
            catch (Exception ert) { }
            try
            {
                sReplacementXtra.Add("칡등", "칙등");
            }
            catch (Exception ert) { }
            try
            {
                sReplacementXtra.Add("칡량", "칙량");
            }
            catch (Exception ert) { }
            try
            {
                sReplacementXtra.Add("칡령", "칙령");
            }
            catch (Exception ert) { }
            try
            {
                sReplacementXtra.Add("칡마", "칙마");
            }
            catch (Exception ert) { }
            try
            {
                sReplacementXtra.Add("칡매", "칙매");
            }
            catch (Exception ert) { }
            try
            {
                sReplacementXtra.Add("칡메", "칙메");
            }
            catch (Exception ert) { }
            try
            {
                sReplacementXtra.Add("칡모", "칙모");
            }
            catch (Exception ert) { }
            try
            {
                sReplacementXtra.Add("칡목", "칙목");
            }
            catch (Exception ert) { }
            try
            {
                sReplacementXtra.Add("칡몰", "칙몰");
            }
            catch (Exception ert) { }
            try
            {
                sReplacementXtra.Add("칡무", "칙무");
            }
            catch (Exception ert) { }
            try
            {
                sReplacementXtra.Add("칡미", "칙미");
            }
            catch (Exception ert) { }
            try
            {
                sReplacementXtra.Add("칡바", "칙바");
            }
            catch (Exception ert) { }
            try
            {
                sReplacementXtra.Add("칡발", "칙발");
            }
            catch (Exception ert) { }
            try
            {
                sReplacementXtra.Add("칡밭", "칙밭");
            }
            catch (Exception ert) { }
            try
            {
                sReplacementXtra.Add("칡봉", "칙봉");
            }
            catch (Exception ert) { }
            try
            {
                sReplacementXtra.Add("칡뿌", "칙뿌");
            }
            catch (Exception ert) { }
            try
            {
                sReplacementXtra.Add("칡사", "칙사");
            }
            catch (Exception ert) { }
            try
            {
                sReplacementXtra.Add("칡산", "칙산");
            }
            catch (Exception ert) { }
            try
            {
                sReplacementXtra.Add("칡소", "칙소");
            }
            catch (Exception ert) { }
            try
            {
                sReplacementXtra.Add("칡싸", "칙싸");
            }
            catch (Exception ert) { }
            try
            {
                sReplacementXtra.Add("칡앗", "칙앗");
            }
            catch (Exception ert) { }
            try
            {
                sReplacementXtra.Add("칡억", "칙억");
            }
            catch (Exception ert) { }
            try
            {
                sReplacementXtra.Add("칡이", "칙이");
            }
            catch (Exception ert) { }
            try
            {
                sReplacementXtra.Add("칡재", "칙재");
            }
            catch (Exception ert) { }
            try
            {
                sReplacementXtra.Add("칡향", "칙향");
            }
            catch (Exception ert) { }
            
            //Part of Replacement Xtra
            try
            {
                sReplacementXtra.Add("넓덕", "널덕");
            }
            catch (Exception svy) { }
            try
            {
                sReplacementXtra.Add("넓은", "널븐");
            }
            catch (Exception svy) { }
            try
            {
                sReplacementXtra.Add("넓적", "널적");
            }
            catch (Exception svy) { }
            try
            {
                sReplacementXtra.Add("닭고", "닥고");
            }
            catch (Exception svy) { }
            try
            {
                sReplacementXtra.Add("닭골", "닥골");
            }
            catch (Exception svy) { }
            try
            {
                sReplacementXtra.Add("닭사", "닥사");
            }
            catch (Exception svy) { }
            try
            {
                sReplacementXtra.Add("닭알", "닥알");
            }
            catch (Exception svy) { }
            try
            {
                sReplacementXtra.Add("닭의", "닥의");
            }
            catch (Exception svy) { }
            try
            {
                sReplacementXtra.Add("앉이", "안지");
            }
            catch (Exception svy) { }
            try
            {
                sReplacementXtra.Add("맑은", "말근");
            }
            catch (Exception svy) { }
            try
            {
                sReplacementXtra.Add("붉은", "불근");
            }
            catch (Exception svy) { }
            try
            {
                sReplacementXtra.Add("삵고", "삭고");
            }
            catch (Exception svy) { }
            try
            {
                sReplacementXtra.Add("앉으", "안즈");
            }
            catch (Exception svy) { }
            try
            {
                sReplacementXtra.Add("짧은", "짤븐");
            }
            catch (Exception svy) { }
            try
            {
                sReplacementXtra.Add("칡골", "칙골");
            }
            catch (Exception svy) { }
            try
            {
                sReplacementXtra.Add("칡덕", "칙덕");
            }
            catch (Exception svy) { }
            try
            {
                sReplacementXtra.Add("칡덮", "칙덮");
            }
            catch (Exception svy) { }
            try
            {
                sReplacementXtra.Add("칡밭", "칙밭");
            }
            catch (Exception svy) { }

            try
            {
                sReplacementXtra.Add("닭공", "닥공");
            }
            catch (Exception svy) { }
            try
            {
                sReplacementXtra.Add("많은", "만흔");
            }
            catch (Exception svy) { }
            try
            {
                sReplacementXtra.Add("앉은", "안즌");
            }
            catch (Exception svy) { }
            try
            {
                sReplacementXtra.Add("핡데", "학데");
            }
            catch (Exception svy) { }
            try
            {
                sReplacementXtra.Add("핥아", "할타");
            }
            catch (Exception svy) { }
            try
            {
                sReplacementXtra.Add("흙", "흑");
            }
            catch (Exception svy) { }
            try
            {
                sReplacementXtra.Add("흙우", "흘구");
            }
            catch (Exception svy) { }





            
            // Stays empty unless a rule matches, and that empty value is what the caller tests
            // for.
            string strReturn = "";

            
            word = word.Trim();

            bool hasReplaced = false;
            for (int i = 0; i < sLook.Count; i++)
            {
                // Only the last character is replaced, which relies on every key in sLook being
                // one character long. For example, "흙" alone becomes Substring(0, 0) + "흑" = "흑".
                if (word.EndsWith(sLook[i]))
                {
                    hasReplaced = true;
                    strReturn = word.Substring(0, word.Length - 1) + sReplacement[sLook[i]];
                    // Setting i to Count ends the loop after the first matching key.
                    i = sLook.Count;
                }
            }

            if (!hasReplaced)
            {
                for (int i = 0; i < sLookXtra.Count; i++)
                {
                    // IndexOf finds the key anywhere in the word. Example: "소칡산" does not end with
                    // a single-character key, and the first listed key it contains is "칡산", so it
                    // becomes "소칙산".
                    if (word.IndexOf(sLookXtra[i]) > -1)
                    {
                        hasReplaced = true;
                        // Replace swaps every occurrence of the key, not just the first. The
                        // indexer returns null for a key with no entry, and Replace with null
                        // deletes the key from the word, so each searched key needs a replacement
                        // added above.
                        strReturn = word.Replace(sLookXtra[i], sReplacementXtra[sLookXtra[i]]);
                        i = sLookXtra.Count;
                    }
                }
            }

            return strReturn;

        }//End of CheckSpecialCaseWord

        /// <summary>
        /// First looks up the whole word in a fixed rewrite table and, on a hit, logs the swap in
        /// the given proof. Otherwise it checks each character: if any gives exactly four letters
        /// from GetLetterList, the word goes to CheckSpecialCaseWord. A non-empty rewrite is
        /// returned; an empty one sends the word to specialcases.txt and returns it unchanged.
        /// Words without such a character come back as they went in. Example: "소칡산" is a key, so it
        /// returns "소칙산" without the letter check.
        /// </summary>
        public string CheckSpecialCaseDoubleConsonantAtBottom(string word, Proof m_Proof)
        {

            StringCollection sLook = new StringCollection();
            // These Adds are not wrapped in try, and StringDictionary.Add throws ArgumentException
            // on a repeated key, so a duplicate key in this table would make every call throw.
            StringDictionary sReplacement = new StringDictionary();

            sReplacement.Add("성기슭", "성기슥");
            sReplacement.Add("신파닭", "신파닥");
            sReplacement.Add("싫은", "실흔");
            sReplacement.Add("싫은재", "실흔재");
            sReplacement.Add("얹은", "언즌");
            sReplacement.Add("얽은전", "얼근전");
            sReplacement.Add("여덟마지기", "여덜마지기");
            sReplacement.Add("여덟집메", "여덜찝메");
            sReplacement.Add("여덟재", "여덜째");
            sReplacement.Add("역슭", "역슥");
            sReplacement.Add("오닭개", "오닥캐");
            sReplacement.Add("요지흙", "요지흑");
            sReplacement.Add("웃기슭", "웃기슥");
            sReplacement.Add("웃넓은등", "웃널븐등");
            sReplacement.Add("여덟째", "여덜째");
            sReplacement.Add("성기슭늪", "성기슥늪");
            sReplacement.Add("아가리넓은골", "아가리널븐골");
            sReplacement.Add("아래기슭골", "아래기슥골");
            sReplacement.Add("암닭바위", "암닥바위");
            sReplacement.Add("암탉바위", "암탁바위");
            sReplacement.Add("앞흙다리", "앞흑다리");
            sReplacement.Add("야밝음이", "야발금이");
            sReplacement.Add("얇은잎동의나물", "얄븐잎동의나물");
            sReplacement.Add("얇은잎싱아", "얄븐잎싱아");
            sReplacement.Add("양밝골", "양발꼴");
            sReplacement.Add("어귀넓은골", "어귀널븐골");
            sReplacement.Add("어귀없는골", "어귀업는골");
            sReplacement.Add("어귀없는 골안", "어귀업는골안");
            sReplacement.Add("어귀없는등벌", "어귀업는등벌");
            sReplacement.Add("얹은바위", "언즌바위");
            sReplacement.Add("여덟마지기골", "여덜마지기골"); 
            sReplacement.Add("여덟째골", "여덜째골");
            sReplacement.Add("역슭골", "역슥골");
            sReplacement.Add("요지흙골", "요지흑골");
            sReplacement.Add("웃기슭골", "웃기슥골");
            sReplacement.Add("웃드러앉은골", "웃드러안즌골");
            sReplacement.Add("웃붉은재", "웃불근재");
            sReplacement.Add("재목옮기는소리", "재목옴기는소리");
            sReplacement.Add("젊은산", "절믄산");
            sReplacement.Add("소칡산", "소칙산");
            sReplacement.Add("솔기슭몰", "솔기슥몰");
            sReplacement.Add("솔기슭", "솔기슥");
            sReplacement.Add("솔기슭목", "솔기슥목");
            sReplacement.Add("수닭바위", "수닥바위");
            sReplacement.Add("수자읽기", "수자익기");
            sReplacement.Add("수탉골", "수탁골");
            sReplacement.Add("수탉목골", "수탁목골");
            sReplacement.Add("수탉바위", "수탁바위");
            sReplacement.Add("수탉바위봉", "수탁바위봉");
            sReplacement.Add("수탉봉", "수탁봉");
            sReplacement.Add("수탉산", "수탁산");
            sReplacement.Add("수탉이마", "수탁이마");
            sReplacement.Add("얇은잎능쟁이", "얄븐잎능쟁이");
            sReplacement.Add("어귀없는골안", "어귀업는골안");
            sReplacement.Add("중앉은골", "중안즌골");
            sReplacement.Add("지르밟이", "지르발비");
            sReplacement.Add("소칡", "소칙");
            sReplacement.Add("수닭", "수닥");
            sReplacement.Add("수탉", "수탁");
            sReplacement.Add("수탉목", "수탁목");
            sReplacement.Add("아가리넓은", "아가리널븐");
            sReplacement.Add("아래기슭", "아래기슥");
            sReplacement.Add("암닭", "암닥");
            sReplacement.Add("암탉", "암탁");
            sReplacement.Add("앞흙", "앞흑");
            sReplacement.Add("양밝", "양박");
            sReplacement.Add("어귀넓은", "어귀널븐");
            sReplacement.Add("어귀없는", "어귀업는");
            sReplacement.Add("어귀없는등", "어귀업는등");
            sReplacement.Add("웃드러앉은", "웃드러안즌");
            sReplacement.Add("웃붉은", "웃불근");
            sReplacement.Add("재목옮기는", "재목옴기는");
            sReplacement.Add("젊은", "절믄");
            sReplacement.Add("중앉은", "중안즌");

            sLook.Add("성기슭");
            sLook.Add("신파닭");
            sLook.Add("싫은");
            sLook.Add("싫은재");
            sLook.Add("얹은");
            sLook.Add("얽은전");
            sLook.Add("여덟마지기");
            sLook.Add("여덟집메");
            sLook.Add("여덟재");
            sLook.Add("역슭");
            sLook.Add("오닭개");
            sLook.Add("요지흙");
            sLook.Add("웃기슭");
            sLook.Add("웃넓은등");

            sLook.Add("성기슭늪");
            sLook.Add("아가리넓은골");
            sLook.Add("아래기슭골");
            sLook.Add("암닭바위");
            sLook.Add("암탉바위");
            sLook.Add("앞흙다리");
            sLook.Add("야밝음이");
            sLook.Add("얇은잎동의나물");
            sLook.Add("얇은잎싱아");
            sLook.Add("양밝골");
            sLook.Add("어귀넓은골");
            sLook.Add("어귀없는골");
            sLook.Add("어귀없는 골안");
            sLook.Add("어귀없는등벌");
            sLook.Add("얹은바위");



            sLook.Add("여덟마지기골");
            sLook.Add("여덟째골");
            sLook.Add("역슭골");
            sLook.Add("요지흙골");
            sLook.Add("웃기슭골");
            sLook.Add("웃드러앉은골");
            sLook.Add("웃붉은재");
            sLook.Add("재목옮기는소리");
            sLook.Add("젊은산");
            sLook.Add("소칡산");
            sLook.Add("솔기슭몰");
            sLook.Add("솔기슭");
            sLook.Add("솔기슭목");
            sLook.Add("수닭바위");
            sLook.Add("수자읽기");
            sLook.Add("수탉골");
            sLook.Add("수탉목골");
            sLook.Add("수탉바위");
            sLook.Add("수탉바위봉");
            sLook.Add("수탉봉");
            sLook.Add("수탉산");
            sLook.Add("수탉이마");
            sLook.Add("얇은잎능쟁이");
            sLook.Add("어귀없는골안");
            sLook.Add("중앉은골");
            sLook.Add("지르밟이");
            sLook.Add("소칡");
            sLook.Add("수닭");
            sLook.Add("수탉");
            sLook.Add("수탉목");
            sLook.Add("아가리넓은");
            sLook.Add("아래기슭");
            sLook.Add("암닭");
            sLook.Add("암탉");
            sLook.Add("앞흙");
            sLook.Add("양밝");
            sLook.Add("어귀넓은");
            sLook.Add("어귀없는");
            sLook.Add("어귀없는등");
            sLook.Add("웃드러앉은");
            sLook.Add("웃붉은");
            sLook.Add("재목옮기는");
            sLook.Add("젊은");
            sLook.Add("중앉은");
            

            // Starts as the input, so a word that matches no rule is returned unchanged.
            string strReturn = word;

            // Only the whole trimmed word is matched; a longer word that merely contains a key,
            // such as "소칡산골", goes to the letter check instead.
            if (sReplacement.ContainsKey(word))
            {
                strReturn = sReplacement[word];
                // Only this branch writes to the proof; a rewrite that comes from
                // CheckSpecialCaseWord below adds no proof line.
                m_Proof.proofDetails.Add("Special Case : " + word + " sounds like : " + strReturn);
            }
            else
            {
                //Lastly Need to check exactness
                List<CharFinder> m_sylables = GetInitialWordList(word);


                bool FoundException = false;
                for (int j = 0; j < m_sylables.Count; j++)
                {

                    // Each character is wrapped in its own one-item list so that GetLetterList
                    // counts that character's letters alone.
                    List<CharFinder> m_sylables2 = new List<CharFinder>();
                    m_sylables2.Add(m_sylables[j]);

                    List<SingleLetter> sl2 = GetLetterList(m_sylables2);

                    // Exactly four letters means that character's charList had four entries; one
                    // such character is enough to flag the whole word.
                    if (sl2.Count == 4)
                    {
                        FoundException = true;
                    }

                }


                if (FoundException)
                {
                    string strReturn2 = CheckSpecialCaseWord(word);
                    // CheckSpecialCaseWord returns an empty string when none of its keys apply;
                    // the word is then kept as it is and logged to the special-case file.
                    if (strReturn2.Length > 0)
                        strReturn = strReturn2;
                    else
                        RecordSpecialCases(word);
                }

            }
            
            return strReturn;

        }//End of CheckSpecialCaseDoubleConsonantAtBottom


        /// <summary>
        /// Produces the Latin spelling of one word and rebuilds m_Proof with one line per rule
        /// applied. After the whole-word rewrite, the letters are walked left to right. The first
        /// letter may get a word-initial rule, a consonant before a vowel may get a fixed spelling,
        /// vowels go through SoundTwo, and other consonants go through GetSound, where a final
        /// consonant and the next initial are spelled together. Two whole words get fixed outputs
        /// instead. The result keeps its first character as produced and lowercases the rest.
        /// </summary>
        public string Transliterate(string Kword)
        {
        
            string InitialWord = Kword.Trim();
             // Replaces the shared Proof so this word's lines start clean;
             // TransliterateWithNumbers reads this object as soon as the call returns.
             m_Proof = new Proof();
            m_Proof.SetFromWord(InitialWord);

         
            m_Proof.proofDetails.Add("_________________");

            // The rewrite runs before splitting, so everything below, the two fixed-word checks
            // included, sees the rewritten word.
            InitialWord = CheckSpecialCaseDoubleConsonantAtBottom(InitialWord, m_Proof);


            List<CharFinder> m_sylables = GetInitialWordList(InitialWord);

            List<SingleLetter> sl = GetLetterList(m_sylables);

            
            // Collects the spelling piece by piece in letter order; the case pass at the end works
            // on the whole string.
            StringBuilder XtraData = new StringBuilder();


            SoundTwo Soundz = new SoundTwo();
            

            // Compared after the special-case rewrite; a match skips the letter walk, and the
            // fixed spelling becomes the whole output.
            if (InitialWord == "평양")
            {
                XtraData.Append("Pyongyang");
                m_Proof.proofDetails.Add("Rule : Transliterate '평양' as Pyongyang.");
            }
            
            else if (InitialWord == "서울")
            {
                XtraData.Append("Seoul");
                m_Proof.proofDetails.Add("Rule : Transliterate '서울' as Seoul.");
            }
            else
            {
            
                    // Two branches below also advance j to consume the following letter, so a
                    // letter already spelled as part of a pair is not visited again.
                    for (int j = 0; j < sl.Count; j++)
                    {
                        bool NotUsed = true;
                        if (j == 0)
                        {
                            // Word-initial rule for the first letter only. It reads sl[j + 1], so
                            // a one-letter word whose letter number is 6 or 3 throws
                            // ArgumentOutOfRangeException. For number 6 the next letter decides
                            // the result: one set of numbers gives N, another gives nothing (or R
                            // when the whole word is the single listed syllable), and 19 gives R.
                            if (sl[j].LetterNumber == 6)
                            {
                                //#ㄹ for the following Initial Syllables Case#
                                int nextnumber = sl[j + 1].LetterNumber;
                                string str111 = m_Proof.GetHangukLetter(sl[j].LetterNumber, false);
                                string str222 = m_Proof.GetHangukLetter(nextnumber, true);
                                m_Proof.proofDetails.Add(str111 + " => *" + "   '리을' or '니은' in the initial position in place names should either be dropped or modified in accordance with the renderings on the BGN website.");

                                // GetLetterList tags position 1 as the vowel, so nextnumber is the
                                // first character's vowel whenever that character has two or more
                                // letters.
                                if (nextnumber == 1 || nextnumber == 2 || nextnumber == 5 || nextnumber == 9 || nextnumber == 14)
                                {
                                    XtraData.Append("N");
                                    m_Proof.proofDetails.Add("case : " + str111 + " + " + str222 + " => " + str111 + " pronounced as N.");
                                }
                                else if (nextnumber == 21 || nextnumber == 3 || nextnumber == 7 || nextnumber == 13 || nextnumber == 18) //오 니 시 히 ㅣ
                                {
                                    // Compares the whole rewritten word, not just this character,
                                    // so R is used only when the word is exactly this one
                                    // syllable.
                                    if (InitialWord == "리")
                                    {
                                        XtraData.Append("R");
                                        m_Proof.proofDetails.Add("Special case : " + InitialWord + " is an Adminitrative Unit.");
                                    }
                                    else
                                    {
                                        XtraData.Append("");
                                        m_Proof.proofDetails.Add("case : " + str111 + " + " + str222 + " => " + str111 + " Not pronounced.");
                                    }
                                }
                                else if (nextnumber == 19) //ㅓ
                                {
                                    XtraData.Append("R");
                                    m_Proof.proofDetails.Add("case : " + str111 + " + " + str222 + " => " + str111 + " pronounced as R.");
                                }
                                else
                                {

                                    // A next letter outside the listed numbers only raises a
                                    // message box; nothing is appended, and NotUsed is still
                                    // cleared below, so this first letter adds no text.
                                    MessageBox.Show("It happened r+" + nextnumber + " :class 2 " + Kword);
                                }

                                // Clearing NotUsed keeps the general rules below from spelling
                                // this first letter a second time; the next pass then spells the
                                // vowel.
                                NotUsed = false;
                            }
                            else if (sl[j].LetterNumber == 3)
                            {
                                //#리 for the following Initial Syllables Case#
                                int nextnumber = sl[j + 1].LetterNumber;
                                string str111 = m_Proof.GetHangukLetter(sl[j].LetterNumber, false);
                                string str222 = m_Proof.GetHangukLetter(nextnumber, true);
                                m_Proof.proofDetails.Add(str111 + " => *" + "   '리을' or '니은' in the initial position in place names should either be dropped or modified in accordance with the renderings on the BGN website.");
                                // Uses the same set of next-letter numbers as the silent case
                                // above; every other next letter gives N, and this branch has no R
                                // case and no error path.
                                if (nextnumber == 21 || nextnumber == 3 || nextnumber == 7 || nextnumber == 13 || nextnumber == 18)
                                {

                                    XtraData.Append("");
                                    m_Proof.proofDetails.Add("case : " + str111 + " + " + str222 + " => " + str111 + " Not pronounced.");
                                }
                                else
                                {
                                    XtraData.Append("N");
                                    m_Proof.proofDetails.Add("case : " + str111 + " + " + str222 + " => " + str111 + " pronounced as N.");

                                }
                                NotUsed = false;
                            }

                        }

                        if (NotUsed)
                        {

                            bool NotSpecialCase = true;


                            // Only a consonant directly followed by a vowel can get a fixed
                            // spelling here, and the j + 1 < sl.Count test keeps sl[j + 1] in
                            // range when j is the last letter.
                            if (j + 1 < sl.Count && !sl[j].IsVowel && sl[j + 1].IsVowel)
                            {

                                //ㅈ+ㅞ=SHWI
                                if (sl[j].LetterNumber == 10 && sl[j + 1].LetterNumber == 17)
                                {
                                    string strLetterJ111 = m_Proof.GetHangukLetter(sl[j].LetterNumber, false);
                                    string strLetterJ222 = m_Proof.GetHangukLetter(sl[j + 1].LetterNumber, true);
                                    m_Proof.proofDetails.Add(strLetterJ111 + " + " + strLetterJ222 + " => SHWI" + " " + "  (See NOTE on QUAROLIX TRANSLITERATION CHART.)");

                                    // Appended in lower case; if it is the first character of the
                                    // output, the case pass at the end leaves it lower case.
                                    XtraData.Append("shwi");
                                    NotSpecialCase = false;
                                    // Skips the vowel, because "shwi" already spells both letters.
                                    j++;
                                }
                                else if (j > 0 && sl[j - 1].IsVowel && !sl[j].IsVowel && sl[j + 1].IsVowel)
                                {
                                    // This branch is reached only when the previous letter is also
                                    // a vowel, which means the consonant starts a character whose
                                    // previous character had no final letter. Letter numbers 1, 4,
                                    // 8 and 13 give G, D, B and J; any other number keeps
                                    // NotSpecialCase true and falls through to the general rules.
                                    // The following vowel is not skipped and is spelled on the
                                    // next pass.
                                    if (sl[j].LetterNumber == 1)
                                    {
                                        XtraData.Append("G");
                                        NotSpecialCase = false;
                                        string strLetterJ111 = m_Proof.GetHangukLetter(sl[j].LetterNumber, false);
                                        m_Proof.proofDetails.Add(strLetterJ111 + " => " + "G" + "     Case : Vowel Consonant Vowel" + " (See NOTE on QUAROLIX TRANSLITERATION CHART.)");

                                    }
                                    else if (sl[j].LetterNumber == 4)
                                    {
                                        XtraData.Append("D");
                                        NotSpecialCase = false;

                                        string strLetterJ111 = m_Proof.GetHangukLetter(sl[j].LetterNumber, false);
                                        m_Proof.proofDetails.Add(strLetterJ111 + " => " + "D" + "     Case : Vowel Consonant Vowel" + " (See NOTE on QUAROLIX TRANSLITERATION CHART.)");
                                    }
                                    else if (sl[j].LetterNumber == 8)
                                    {
                                        XtraData.Append("B");
                                        NotSpecialCase = false;

                                        string strLetterJ111 = m_Proof.GetHangukLetter(sl[j].LetterNumber, false);
                                        m_Proof.proofDetails.Add(strLetterJ111 + " => " + "B" + "     Case : Vowel Consonant Vowel" + " (See NOTE on QUAROLIX TRANSLITERATION CHART.)");
                                    }
                                    else if (sl[j].LetterNumber == 13)
                                    {
                                        XtraData.Append("J");
                                        NotSpecialCase = false;

                                        string strLetterJ111 = m_Proof.GetHangukLetter(sl[j].LetterNumber, false);
                                        m_Proof.proofDetails.Add(strLetterJ111 + " => " + "J" + "     Case : Vowel Consonant Vowel" + " (See NOTE on QUAROLIX TRANSLITERATION CHART.)");
                                    }

                                }



                            }

                            // General rules, tried in this order: vowel, last letter of the word,
                            // final consonant, initial consonant, then any other consonant. The
                            // order matters because GetLetterList can tag one letter as both vowel
                            // and final, and the vowel test has to win.
                            if (NotSpecialCase)
                            {
                                if (sl[j].IsVowel)
                                {
                                    // Vowels are spelled by SoundTwo from the letter number alone;
                                    // the chart is used only for consonants.
                                    string strTest = Soundz.GetSound(sl[j].LetterNumber);
                                    XtraData.Append(strTest);

                                    string strLetterJ111 = m_Proof.GetHangukLetter(sl[j].LetterNumber, true);
                                    m_Proof.proofDetails.Add(strLetterJ111 + " => " + strTest + "     Case : Vowel" + " (QUAROLIX TRANSLITERATION CHART.)");
                                    

                                }
                                else if (j + 1 == sl.Count)
                                {
                                    // A consonant that ends the word has no initial after it, so
                                    // column 0 is used. For example, letter 1 reads
                                    // chart[FinalconsonantMap[1], 0] = chart[1, 0] = "K".
                                    string strTest = GetSound(0, sl[j].LetterNumber);
                                    XtraData.Append(strTest);
                                    // "Nothing" is substituted after the Append, so it changes
                                    // only the proof text, never the output.
                                    if (strTest.Trim().Length == 0)
                                        strTest = "Nothing";
                                    string strLetterJ111 = m_Proof.GetHangukLetter(sl[j].LetterNumber, false);
                                    m_Proof.proofDetails.Add(strLetterJ111 + " => " + strTest + "     Case : Final Consonant with no Initial Consonant following." + " (QUAROLIX TRANSLITERATION CHART.)");
                                }
                                else if (sl[j].IsFinal)
                                {

                                    // The final consonant and the next letter, the initial of the
                                    // next character, come from one chart cell; for example, final
                                    // 1 before initial 3 gives "NGN". The j++ below consumes that
                                    // initial so it is not spelled a second time.
                                    string strTest = GetSound(sl[j + 1].LetterNumber, sl[j].LetterNumber);
                                    XtraData.Append(strTest);
                                    if (strTest.Trim().Length == 0)
                                        strTest = "Nothing";
                                    string strLetterJ111 = m_Proof.GetHangukLetter(sl[j].LetterNumber, false);
                                    string strLetterJ222 = m_Proof.GetHangukLetter(sl[j + 1].LetterNumber, false);
                                    m_Proof.proofDetails.Add(strLetterJ111 + " + " + strLetterJ222 + " => " + strTest + "     Case : Final Consonant followed by Initial Consonant" + " (QUAROLIX TRANSLITERATION CHART.)");
                                    j++;

                                }
                                else if (sl[j].IsInitial)
                                {

                                    // An initial reached here has no final consonant before it,
                                    // because the final branch consumes any initial that follows a
                                    // final. So row 0 is used; for example, letter 1 gives
                                    // chart[0, 2] = "K".
                                    string strTest = GetSound(sl[j].LetterNumber, 0);
                                    XtraData.Append(strTest);
                                    if (strTest.Trim().Length == 0)
                                        strTest = "Nothing";
                                    string strLetterJ111 = m_Proof.GetHangukLetter(sl[j].LetterNumber, false);
                                    m_Proof.proofDetails.Add(strLetterJ111 + " => " + strTest + "     Case : Initial Consonant Not Proceeded by a Consonant" + " (QUAROLIX TRANSLITERATION CHART.)");


                                }
                                else
                                {
                                    // The only letters GetLetterList leaves untagged are the third
                                    // entries of four-entry lists, so those are what reach here;
                                    // each is spelled as an initial with no final before it.
                                    string strTest = GetSound(sl[j].LetterNumber, 0);
                                    XtraData.Append(strTest);
                                    if (strTest.Trim().Length == 0)
                                        strTest = "Nothing";
                                    string strLetterJ111 = m_Proof.GetHangukLetter(sl[j].LetterNumber, false);
                                    m_Proof.proofDetails.Add(strLetterJ111 + " => " + strTest + "     Case : Medial Consonant" + "  (QUAROLIX TRANSLITERATION CHART.)");


                                }
                            }

                        }

                    }

                

            }//End of null else

            // Case pass: everything after the first character is lowercased, and the first keeps
            // the case it was appended with, so "KKAN" would become "Kkan".
            string Output1 = XtraData.ToString();
        
            string Output2 = Output1.ToLower();

            string Output3 = "";
            // Indexing [0] needs a non-empty result. If the word was empty or every letter spelled
            // as empty text, this throws IndexOutOfRangeException, which TransliterateWithNumbers
            // reports in a message box.
            Output3 += Output1[0];
            Output2 = Output2.Substring(1);
            Output1 = Output3 + Output2;

            m_Proof.proofDetails.Add("_________________");
            // The closing proof line pairs the untrimmed input with the final spelling.
            m_Proof.proofDetails.Add(Kword + " => " + Output1);

            return Output1;

        }//End of Transliterate

    }//End of Transliterator class
}//End of Namespace
