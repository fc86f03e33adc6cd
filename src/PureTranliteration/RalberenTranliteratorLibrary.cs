/*
 * Splits Korean text into numbered letters and turns them into readable proofs and romanized
 * pieces. Proof.SetFromWord drives the path: each character goes through CharFinder.Set, which
 * uses arithmetic to get initial, vowel and final numbers, then through GetLetterList, which
 * flattens them into SingleLetter objects with position flags, and then through GetHangulLetters,
 * which maps each number back to a displayable character through tables padded at index 0. Letter
 * numbers are 1-based throughout, so index 0 of each lookup array is never a real letter. SoundTwo
 * romanizes vowel numbers, TranslitorateResult joins words and proofs, and GlossaryEntry orders
 * glossary entries by their length without dashes.
 */
using System;
using System.Text;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows.Forms;

namespace PureTranliteration
{
    /// <summary>
    /// This is the pure transliteration class.
    /// </summary>
    public class PureTransliterationClass
    {
        public PureTransliterationClass()
        {
        }
        /// <summary>
        /// This is the main transliteration method of this class.
        /// </summary>
        /// <param name="KoreanWord">This is the Korean word to be transliterated.</param>
        /// <returns>This returns the final transliteration result.</returns>
        public TranslitorateResult PureTransliteration(string KoreanWord)
        {
            // A new Transliterator is built on every call, so no state carries over between words,
            // and its result is returned unchanged.
            Transliterator m_translit = new Transliterator();
            TranslitorateResult m_result = m_translit.TransliterateWithNumbers(KoreanWord);
            return m_result;

        }
    }

   /// <summary>
   /// This class represents the entire transliteration process for a single word.
   /// </summary>
    public class Proof
    {
        /// <summary>
        /// Lookup tables from the 1-based letter numbers to code points passed to
        /// char.ConvertFromUtf32; consonant numbers 1 to 19 and vowel numbers 1 to 21 are valid
        /// indexes.
        /// </summary>
        public int[] ConsonantConversion;
        public int[] VowelConversion;
        /// <summary>
        /// Filled by SetFromWord; it stays empty until that method runs, so GetHangulLetters
        /// returns "" on a new Proof.
        /// </summary>
        public List<SingleLetter> word = new List<SingleLetter>();
        /// <summary>
        /// This is the word to transliterate.
        /// </summary>
        public string OriginalWord;
        /// <summary>
        /// Each proof is broken into smaller proof details.
        /// </summary>
        public List<string> proofDetails = new List<string>();

        public Proof()
        {
            // Both arrays are one slot larger than the letter count so a 1-based number indexes
            // them directly; slot 0 holds 0x20 as filler.
            this.ConsonantConversion = new int[20];
            this.VowelConversion = new int[22];
            this.ConsonantConversion[0] = 0x20;
            this.ConsonantConversion[1] = 0x3131;
            this.ConsonantConversion[2] = 0x3132;
            this.ConsonantConversion[3] = 0x3134;
            this.ConsonantConversion[4] = 0x3137;
            this.ConsonantConversion[5] = 0x3138;
            this.ConsonantConversion[6] = 0x3139;
            this.ConsonantConversion[7] = 0x3141;
            this.ConsonantConversion[8] = 0x3142;
            this.ConsonantConversion[9] = 0x3143;
            this.ConsonantConversion[10] = 0x3145;
            this.ConsonantConversion[11] = 0x3146;
            this.ConsonantConversion[12] = 0x3147;
            this.ConsonantConversion[13] = 0x3148;
            this.ConsonantConversion[14] = 0x3149;
            this.ConsonantConversion[15] = 0x314a;
            this.ConsonantConversion[0x10] = 0x314b;
            this.ConsonantConversion[0x11] = 0x314c;
            this.ConsonantConversion[0x12] = 0x314d;
            this.ConsonantConversion[0x13] = 0x314e;
            this.VowelConversion[0] = 0x20;
            this.VowelConversion[1] = 0x314f;
            this.VowelConversion[2] = 0x3150;
            this.VowelConversion[3] = 0x3151;
            this.VowelConversion[4] = 0x3152;
            this.VowelConversion[5] = 0x3153;
            this.VowelConversion[6] = 0x3154;
            this.VowelConversion[7] = 0x3155;
            this.VowelConversion[8] = 0x3156;
            this.VowelConversion[9] = 0x3157;
            this.VowelConversion[10] = 0x3158;
            this.VowelConversion[11] = 0x3159;
            this.VowelConversion[12] = 0x315a;
            this.VowelConversion[13] = 0x315b;
            this.VowelConversion[14] = 0x315c;
            this.VowelConversion[15] = 0x315d;
            this.VowelConversion[0x10] = 0x315e;
            this.VowelConversion[0x11] = 0x315f;
            this.VowelConversion[0x12] = 0x3160;
            this.VowelConversion[0x13] = 0x3161;
            this.VowelConversion[20] = 0x3162;
            this.VowelConversion[0x15] = 0x3163;
            OriginalWord = "";
            proofDetails = new List<string>();
        }

        /// <summary>
        /// This get's the hangul letters, and is called inside the SetFromWord method to set what you use to view the transliteration.
        /// </summary>
        /// <returns></returns>
        public string GetHangulLetters()
        {
            string m_letters = "";
            string m_desiredLetters = "";
            for (int i = 0; i < this.word.Count; i++)
            {
                try
                {
                    // m_letters is only a trace for the error message below; the method returns
                    // only m_desiredLetters.
                    m_letters = m_letters + word[i].LetterNumber.ToString() + " : ";

                    if (word[i].IsVowel)
                    {
                        m_letters = m_letters + " is vowel ";
                        // A number outside the array range throws here, and the catch shows the
                        // trace and moves on to the next letter, so the result silently lacks that
                        // letter.
                        m_desiredLetters = m_desiredLetters + char.ConvertFromUtf32(VowelConversion[this.word[i].LetterNumber]);
                    }
                    else
                    {
                        m_letters = m_letters + " is consonant ";
                        m_desiredLetters = m_desiredLetters + char.ConvertFromUtf32(ConsonantConversion[this.word[i].LetterNumber]);
                    }
                    // The separator goes only between letters: three letters give "a + b + c",
                    // with no trailing " + ".
                    if ((i + 1) < word.Count)
                    {
                        m_desiredLetters = m_desiredLetters + " + ";
                    }
                }
                catch (Exception ee)
                {
                    MessageBox.Show(m_letters + " : " + m_desiredLetters + " : " + ee.ToString());
                }

            }
            return m_desiredLetters;
        }

        public string GetHangulWord()
        {
            return this.OriginalWord;
        }
        /// <summary>
        /// This takes a letter number and a vowel, and returns the actual letter.
        /// </summary>
        /// <param name="LetterNumber"></param>
        /// <param name="vowel"></param>
        /// <returns></returns>
        public string GetHangukLetter(int LetterNumber, bool vowel)
        {
            string m_desiredLetters = "";
            if (vowel)
            {
                // Unlike GetHangulLetters there is no catch here, so an out-of-range LetterNumber
                // throws to the caller.
                m_desiredLetters = m_desiredLetters + char.ConvertFromUtf32(VowelConversion[LetterNumber]);
            }
            else
            {
                m_desiredLetters = m_desiredLetters + char.ConvertFromUtf32(ConsonantConversion[LetterNumber]);
            }
            return m_desiredLetters;
        }
        /// <summary>
        /// This concatonates the proof into a string format that is human friendly enough to read and check.
        /// </summary>
        /// <returns></returns>
        public string GetProof()
        {
            string newlineText = "\r\n";
            StringBuilder finalString = new StringBuilder();
            // Each detail is followed by CRLF, including the last, so two details give
            // "x\r\ny\r\n".
            for (int i = 0; i < proofDetails.Count; i++)
            {
                finalString.Append(proofDetails[i]);
                finalString.Append(newlineText);

            }
            return finalString.ToString();
        }
        /// <summary>
        /// This is the method for this class that actually does the transliteration. It calls the other methods necessary to accomplish this feat.
        /// </summary>
        public void SetFromWord(string koreanword)
        {
            // The order matters: word must be rebuilt before GetHangulLetters runs, and
            // proofDetails is reset so a second call does not keep lines from the first word.
            OriginalWord = koreanword;
            List<CharFinder> m_initialWordList = this.GetInitialWordList(koreanword);
            this.word = this.GetLetterList(m_initialWordList);
            this.proofDetails = new List<string>();
            this.proofDetails.Add(this.OriginalWord);
            this.proofDetails.Add(this.GetHangulLetters());
        }
        /// <summary>
        /// This is responsible for decoding the korean word.
        /// </summary>
        /// <param name="koreanword"></param>
        /// <returns></returns>
        public List<CharFinder> GetInitialWordList(string koreanword)
        {
            List<CharFinder> returnList = new List<CharFinder>();
            // Only surrounding whitespace is removed; inner spaces and other non-syllable
            // characters still go through the same CharFinder arithmetic.
            koreanword = koreanword.Trim();
            for (int i = 0; i < koreanword.Length; i++)
            {
                // Convert.ToInt32 on a char gives its UTF-16 code unit, so each char is decoded
                // separately.
                int NewWordChar = System.Convert.ToInt32(koreanword[i]);
                CharFinder m_newWord = new CharFinder();
                m_newWord.Set(NewWordChar);
                returnList.Add(m_newWord);
            }
            return returnList;
        }

        /// <summary>
        /// This is responsibel for dividing the initial word list into sylables.
        /// </summary>
        /// <param name="m_sylables"></param>
        /// <returns></returns>
        public List<SingleLetter> GetLetterList(List<CharFinder> m_sylables)
        {
            List<SingleLetter> m_returnList = new List<SingleLetter>();
            for (int i = 0; i < m_sylables.Count; i++)
            {
                // charList holds initial and vowel, then zero, one or two final numbers, so j
                // gives the position in the syllable.
                for (int j = 0; j < m_sylables[i].charList.Count; j++)
                {
                    bool m_vowel = false;
                    bool m_initial = false;
                    bool m_final = false;
                    // Position 1 is always treated as the vowel, because SetCharList always puts
                    // the vowel second.
                    if (j == 1)
                    {
                        m_vowel = true;
                    }
                    if (j == 0)
                    {
                        m_initial = true;
                        m_final = false;
                    }
                    // This runs after the j == 0 check so the last entry wins. With no final
                    // consonant, charList has two entries and the vowel at j == 1 is also flagged
                    // final. With a two-number final, the middle entry at j == 2 is neither
                    // initial nor final.
                    if ((j + 1) == m_sylables[i].charList.Count)
                    {
                        m_initial = false;
                        m_final = true;
                    }
                    SingleLetter m_newletter = new SingleLetter();
                    m_newletter.IsVowel = m_vowel;
                    m_newletter.IsFinal = m_final;
                    m_newletter.IsInitial = m_initial;
                    m_newletter.LetterNumber = m_sylables[i].charList[j];
                    m_returnList.Add(m_newletter);
                }
            }
            return m_returnList;
        }
    }
    /// <summary>
    /// This represents a single letter. 
    /// </summary>
    public class SingleLetter
    {
        public bool IsVowel = false;
        public int LetterNumber = 0;
        /// <summary>
        /// This makes the following rule possible : In Korean, the final consonant will always transliterate as 't'.
        /// </summary>
        public bool IsFinal = false;
        public bool IsInitial = false;
        public SingleLetter()
        {
            IsVowel = false;
            LetterNumber = 0;
            IsFinal = false;
            IsInitial = false;
        }
    }
    /// <summary>
    /// This class is used internally by the character finder methods. Don't use it outside of this implementation.
    /// </summary>
    public class mMap
    {
        /// <summary>
        /// One final consonant expands to the letter numbers in this list: zero, one or two
        /// entries.
        /// </summary>
        public List<int> nodes;
        public mMap()
        {
            nodes = new List<int>();
        }
    }
    /// <summary>
    /// This character finder class splits a Unicode Korean syllable into its letter numbers.
    /// </summary>
    public class CharFinder
    {
        /// <summary>
        /// The three parts of the decoded syllable, each 1-based after Set.
        /// </summary>
        private long First = 0L;
        private long Second = 0L;
        private long Third = 0L;
        /// <summary>
        /// These are the number combinations that should be summed to a single Unicode korean character.
        /// </summary>
        private List<mMap> map;
        public List<int> charList = new List<int>();
        public CharFinder()
        {
            First = 0L;
            Second = 0L;
            Third = 0L;
            charList = new List<int>();
            this.map = new List<mMap>();
        }
        /// <summary>
        /// This is the method for decomposing the syllable. It does all the work.
        /// </summary>
        /// <param name="Input"></param>
        public void Set(long Input)
        {
            // Offset from the start of the syllable block, split by 0x24C (588 = 21 × 28) and then
            // by 0x1C (28). Example: an offset of 600 gives First = 600 / 588 + 1 = 2, a remainder
            // of 12, Second = 12 / 28 + 1 = 1 and Third = 12 + 1 = 13.
            long m_return = Input - ((long)0xac00L);
            this.First = (m_return / ((long)0x24cL)) + 1L;
            long m_localvar3 = m_return % ((long)0x24cL);
            this.Second = (m_localvar3 / ((long)0x1cL)) + 1L;
            long m_localvar4 = m_localvar3 % ((long)0x1cL);
            this.Third = m_localvar4 + 1L;
            // SetCharList appends to charList, so calling Set twice on one instance adds a second
            // set of numbers after the first.
            this.SetCharList();
        }
        /// <summary>
        /// addA and addB decide whether A and B go into the entry, so the placeholder call adds an
        /// empty list and single consonants pass 0 as an unused B.
        /// </summary>
        private void AddToMap(int A, int B, bool addA, bool addB)
        {
            mMap m_currentmMap = new mMap();
            if (addA)
            {
                m_currentmMap.nodes.Add(A);
            }
            if (addB)
            {
                m_currentmMap.nodes.Add(B);
            }
            map.Add(m_currentmMap);
        }
        /// <summary>
        /// This prepares the charlist member variable by summing the individual parts.
        /// </summary>
        private void SetCharList()
        {
            // The initial and the vowel are always added; only the final part depends on Third.
            charList.Add((int)this.First);
            charList.Add((int)this.Second);
            // ThirdTemp is zero when there is no final consonant, and negative for inputs below
            // the block offset; in both cases only two numbers are added.
            int ThirdTemp = (int)(this.Third - 1L);
            if (ThirdTemp > 0)
            {
                // The table is rebuilt on every call. Its 28 entries are indexed by ThirdTemp, so
                // entry 0 is a placeholder that is never read. The two-number entries give a final
                // made of two consonant numbers.
                map = new List<mMap>();
                this.AddToMap(0, 0, false, false);
                this.AddToMap(1, 0, true, false);
                this.AddToMap(2, 0, true, false);
                this.AddToMap(1, 10, true, true);
                this.AddToMap(3, 0, true, false);
                this.AddToMap(3, 13, true, true);
                this.AddToMap(3, 0x13, true, true);
                this.AddToMap(4, 0, true, false);
                this.AddToMap(6, 0, true, false);
                this.AddToMap(6, 1, true, true);
                this.AddToMap(6, 7, true, true);
                this.AddToMap(6, 8, true, true);
                this.AddToMap(6, 10, true, true);
                this.AddToMap(6, 0x11, true, true);
                this.AddToMap(6, 0x12, true, true);
                this.AddToMap(6, 0x13, true, true);
                this.AddToMap(7, 0, true, false);
                this.AddToMap(8, 0, true, false);
                this.AddToMap(8, 10, true, true);
                this.AddToMap(10, 0, true, false);
                this.AddToMap(11, 0, true, false);
                this.AddToMap(12, 0, true, false);
                this.AddToMap(13, 0, true, false);
                this.AddToMap(15, 0, true, false);
                this.AddToMap(0x10, 0, true, false);
                this.AddToMap(0x11, 0, true, false);
                this.AddToMap(0x12, 0, true, false);
                this.AddToMap(0x13, 0, true, false);
                try
                {
                    // In the earlier example, ThirdTemp = 12 selects the 13th entry, (6, 0x11), so
                    // charList becomes 2, 1, 6, 17.
                    for (int i = 0; i < map[ThirdTemp].nodes.Count; i++)
                    {
                        this.charList.Add(this.map[ThirdTemp].nodes[i]);
                    }
                }
                catch (Exception ee)
                {
                    // A failure is shown and swallowed, and the letters added before it stay in
                    // charList.
                    MessageBox.Show(ee.ToString());
                }
            }
        }
    }
    /// <summary>
    /// This is the vowel conversion class. It represents volwels.
    /// </summary>
    public class SoundTwo
    {
        private string[] SecondSound;
        public SoundTwo()
        {
            this.Initialize();
        }
        public void Initialize()
        {
            // There are 21 slots, one per vowel number 1 to 21, stored from 0.
            this.SecondSound = new string[0x15];
            this.SecondSound[0] = "A";
            this.SecondSound[1] = "AE";
            this.SecondSound[2] = "YA";
            this.SecondSound[3] = "YAE";
            this.SecondSound[4] = "O'";
            this.SecondSound[5] = "E";
            this.SecondSound[6] = "YO'";
            this.SecondSound[7] = "YE";
            this.SecondSound[8] = "O";
            this.SecondSound[9] = "WA";
            this.SecondSound[10] = "WAE";
            this.SecondSound[11] = "OE";
            this.SecondSound[12] = "YO";
            this.SecondSound[13] = "U";
            this.SecondSound[14] = "WO'";
            this.SecondSound[15] = "WE";
            this.SecondSound[0x10] = "WI";
            this.SecondSound[0x11] = "YU";
            this.SecondSound[0x12] = "U'";
            this.SecondSound[0x13] = "U'I";
            this.SecondSound[20] = "I";
        }
        public string GetSound(int second)
        {
            // The subtraction converts the 1-based vowel number to an index: 1 gives "A" and 21
            // gives "I", while 0 or 22 throws.
            return this.SecondSound[second - 1];
        }
    }
    public class WordorNumber
    {
        public string word = "";
        public bool IsWord = true;
        public WordorNumber()
        {
            this.word = "";
            this.IsWord = true;
        }
    }
    /// <summary>
    /// This holds the final result of the transliteration process.
    /// </summary>
    public class TranslitorateResult
    {
        /// <summary>
        /// This is the proof.
        /// </summary>
        public StringCollection proofs = new StringCollection();
        /// <summary>
        /// The constructor does not fill these collections; callers add to them before
        /// SetFinalData.
        /// </summary>
        public StringCollection BrokenWords = new StringCollection();
        public StringCollection TransliteratedWords = new StringCollection();
        public string OriginalWord = "";
        public string FinialProof = "";
        public string FinalTransliteration = "";
        public TranslitorateResult()
        {
            OriginalWord = "";
            FinialProof = "";
            FinalTransliteration = "";
        }
        public void SetFinalData()
        {
            // Pieces are appended to the current FinalTransliteration without separators; the
            // constructor starts it as "".
            for (int i = 0; i < this.TransliteratedWords.Count; i++)
            {
                this.FinalTransliteration = this.FinalTransliteration + this.TransliteratedWords[i];
            }

            // Exactly one proof is used as it stands. Zero or several proofs get the multiproof
            // layout, whose header, rule lines and final "original => result" line are appended to
            // FinialProof.
            if (proofs.Count == 1)
            {
                FinialProof = proofs[0];
            }
            else
            {
                string myNewLine = "\r\n";
                FinialProof = FinialProof + "Multiproof of : " + OriginalWord;
                FinialProof = FinialProof + myNewLine;
                FinialProof = FinialProof + "_________________";
                FinialProof = FinialProof + myNewLine;
                for (int i = 0; i < proofs.Count; i++)
                {
                    // Each proof is followed by two CRLFs, leaving a blank line between proofs.
                    FinialProof = FinialProof + proofs[i];
                    FinialProof = FinialProof + myNewLine;
                    FinialProof = FinialProof + myNewLine;
                }
                FinialProof = FinialProof + "_________________";
                FinialProof = FinialProof + myNewLine;
                FinialProof = FinialProof + OriginalWord + " => " + FinalTransliteration;
                FinialProof = FinialProof + myNewLine;
                FinialProof = FinialProof + myNewLine;
                FinialProof = FinialProof + myNewLine;
            }
        }
    }
    /// <summary>
    /// This represents a single entry in the glossary.
    /// </summary>
    public class GlossaryEntry : IComparable
    {
        public string Entry;
        /// <summary>
        /// Initialized to true and AddTransliterationOfEntry to false; nothing in this class reads
        /// either flag.
        /// </summary>
        public bool PlaceTranslationAtEndOfTransliteration;
        public string EnglishDefinition;
        public bool AddTransliterationOfEntry;
        public GlossaryEntry()
        {
            Entry = "";
            PlaceTranslationAtEndOfTransliteration = true;
            EnglishDefinition = "";
            AddTransliterationOfEntry = false;
        }
        /// <summary>
        /// This removes the dash from the entry.
        /// </summary>
        /// <returns></returns>
        public string GetBaseEntry()
        {
            // Removes every dash, so "ab-c" gives "abc".
            return Entry.Replace("-", "");
        }
        int IComparable.CompareTo(object obj)
        {
            GlossaryEntry m_GlossaryEntry = (GlossaryEntry)obj;
            // Entries are ordered by the length of the undashed text only, shortest first in an
            // ascending sort. Equal lengths compare as 0, so List.Sort leaves their relative order
            // unspecified. A non-GlossaryEntry argument throws on the cast.
            return Decimal.Compare(Convert.ToDecimal(GetBaseEntry().Length), Convert.ToDecimal(m_GlossaryEntry.GetBaseEntry().Length));
        }
    }
}
