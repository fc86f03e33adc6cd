/*
 * Breaks a Korean word into jamo letter numbers and renders them back as Hangul compatibility
 * letters for a step-by-step proof. SetFromWord runs the path: GetInitialWordList splits each
 * character into a CharFinder, and GetLetterList flattens their number lists into SingleLetter
 * objects tagged vowel, initial or final. proofDetails is then reset to the original word plus the
 * letter breakdown. GetProof joins those lines, while GetHangulLetters and GetHangukLetter map
 * numbers through the two tables.
 */
using System;

using System.Windows.Forms;
using System.Collections.Generic;
namespace PureTranliteration2
{
	public class Proof
	{
		public int[] ConsonantConversion ;
		public int[] VowelConversion;

		public List<SingleLetter> word;

		public string OriginalWord;

		public List<string> proofDetails;

		public Proof()
		{
		
			word = new List<SingleLetter>();

			// Index 0 of each table is a space. Indexes 1 to 19 for consonants and 1 to 21 for
			// vowels follow the 1-based numbers CharFinder produces.
			ConsonantConversion = new int[20];
			VowelConversion = new int[22];

			ConsonantConversion[0] = 0x0020; //Space
			ConsonantConversion[1] = 0x3131; //g
			ConsonantConversion[2] = 0x3132; //gg
			ConsonantConversion[3] = 0x3134; //n
			ConsonantConversion[4] = 0x3137; //d
			ConsonantConversion[5] = 0x3138; //dd
			ConsonantConversion[6] = 0x3139; //r/l
			ConsonantConversion[7] = 0x3141; //m
			ConsonantConversion[8] = 0x3142; //b
			ConsonantConversion[9] = 0x3143; //bb
			ConsonantConversion[10]  = 0x3145; //s
			ConsonantConversion[11] = 0x3146; //ss
			ConsonantConversion[12] = 0x3147; //ng
			ConsonantConversion[13] = 0x3148; //j
			ConsonantConversion[14] = 0x3149; //jj
			ConsonantConversion[15] = 0x314a; //ch
			ConsonantConversion[16] = 0x314b; //k
			ConsonantConversion[17] = 0x314c; //t
			ConsonantConversion[18] = 0x314d; //p
			ConsonantConversion[19] = 0x314e; //h
			
			VowelConversion[0] = 0x0020;
			VowelConversion[1] = 0x314f; //a
			VowelConversion[2] = 0x3150; //ae
			VowelConversion[3] = 0x3151; //ya
			VowelConversion[4] = 0x3152; //yae
			VowelConversion[5] = 0x3153; //uh
			VowelConversion[6] = 0x3154; //e
			VowelConversion[7] = 0x3155; //yuh
			VowelConversion[8] = 0x3156; //ye
			VowelConversion[9] = 0x3157; //oh
			VowelConversion[10] = 0x3158;//wa
			VowelConversion[11] = 0x3159;//wae
			VowelConversion[12] = 0x315a;//oe
			VowelConversion[13] = 0x315b;//yo
			VowelConversion[14] = 0x315c;//u
			VowelConversion[15] = 0x315d;//wuh
			VowelConversion[16] = 0x315e;//we
			VowelConversion[17] = 0x315f;//wi
			VowelConversion[18] = 0x3160;//yu
			VowelConversion[19] = 0x3161;//u'
			VowelConversion[20] = 0x3162;//u'i
			VowelConversion[21] = 0x3163;//i

			OriginalWord = "";
            proofDetails = new List<string>();
		}

        public string GetHangulLetters()
        {
            string m_letterChunks = "";
            string m_progress = "";
            for (int i = 0; i < word.Count; i++)
            {
                try
                {
                    m_progress = m_progress + word[i].LetterNumber.ToString() + " : ";
                    if (word[i].IsVowel)
                    {
                        m_progress += " is vowel ";
                        // An index outside a table throws here, before anything is appended. The
                        // message box shows the trace so far and the loop goes on, so that letter
                        // and its separator are left out.
                        m_letterChunks += char.ConvertFromUtf32(VowelConversion[word[i].LetterNumber]);
                    }
                    else
                    {
                        m_progress += " is consonant ";
                        m_letterChunks += char.ConvertFromUtf32(ConsonantConversion[word[i].LetterNumber]);
                    }
                    if (i + 1 < word.Count)
                    {

                        m_letterChunks += " + ";
                    }
                }
                catch (Exception e)
                {
                    MessageBox.Show(m_progress + " : " + m_letterChunks + " : " + e.ToString());
                }
            }
            return m_letterChunks;
        }

        public string GetHangulWord()
        {
            return OriginalWord;
        }
        /// <summary>
        /// Unlike GetHangulLetters, this does not catch an out-of-range LetterNumber, so it throws
        /// to the caller.
        /// </summary>
        public string GetHangukLetter(int LetterNumber, bool vowel)
        {
            string m_result = "";
            if (vowel)
            {
                m_result += char.ConvertFromUtf32(VowelConversion[LetterNumber]);

            }
            else
            {
                m_result += char.ConvertFromUtf32(ConsonantConversion[LetterNumber]);

            }
            return m_result;
        }
		public string GetProof()
        {
            string NewLine = "\r\n";
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            for (int i = 0; i < this.proofDetails.Count; i++)
            {
                builder.Append(proofDetails[i]);
                builder.Append(NewLine);
            }
            return builder.ToString();
        }

		/// <summary>
		/// Replaces word and proofDetails on each call, so a second call discards the first word's
		/// details.
		/// </summary>
		public void SetFromWord(string koreanword)
		{
		
			OriginalWord = koreanword;
			List<CharFinder> initialWord = GetInitialWordList(koreanword);
			word = GetLetterList(initialWord);
			proofDetails = new List<string>();
			proofDetails.Add(this.OriginalWord);
			proofDetails.Add(this.GetHangulLetters());
			
		}

		
		
		public List<CharFinder> GetInitialWordList(string koreanword)
		{
			List<CharFinder> m_sylables = new List<CharFinder>();
			
			// The word is trimmed here, while OriginalWord keeps the untrimmed input.
			koreanword = koreanword.Trim();

			for (int i=0;i< koreanword.Length;i++)
			{
				// Each UTF-16 character becomes one CharFinder, including spaces and other
				// non-Hangul characters.
				int korNumber = koreanword[i];
		
				CharFinder newSylable = new CharFinder();
				newSylable.Set(korNumber);
				m_sylables.Add(newSylable);
			}
			return m_sylables;
		}

		public List<SingleLetter> GetLetterList(List<CharFinder> m_sylables)
		{
			List<SingleLetter> m_inputLetterList = new List<SingleLetter>();

			for (int j=0;j <m_sylables.Count;j++)
			{
				for (int k=0;k < m_sylables[j].charList.Count;k++)
				{
					bool isVowel = false;
					bool isInitital = false;
					bool isFinal = false;

                    // A CharFinder list holds the initial number, then the vowel number, then
                    // zero, one or two final consonant numbers, so position decides the role.
                    if (k == 1) //some sylables don't have vowels, but they need to be represented
                    {
                        isVowel = true;
                    }

					if(k == 0)
					{
						isInitital = true;
						isFinal = false;
					}
					// The last element is flagged final and not initial. A syllable without a
					// final consonant has only two numbers, so its vowel becomes the final letter.
					// For example, the first Hangul syllable U+AC00 gives numbers 1 and 1: a
					// consonant flagged initial and a vowel flagged final.
					if(k+1 == m_sylables[j].charList.Count)
					{
						isInitital = false;
						isFinal = true;
					}
					
					SingleLetter newLetter = new SingleLetter();
					newLetter.IsVowel = isVowel;
					newLetter.IsFinal = isFinal;
					newLetter.IsInitial = isInitital;

					newLetter.LetterNumber =m_sylables[j].charList[k];
					m_inputLetterList.Add(newLetter);
				}
			}
			return m_inputLetterList;
		}
	}


}
