using System;

namespace PureTranliteration2
{
	public class mMap
	{
		public System.Collections.Generic.List<int> nodes;
		public mMap()
		{
			nodes = new System.Collections.Generic.List<int>();
		}
	}

	/// <summary>
	/// Splits a precomposed Hangul syllable into 1-based initial, vowel and final numbers in
	/// charList.
	/// </summary>
	public class CharFinder
	{
		long First;
		long Second;
		long Third;
		System.Collections.Generic.List<mMap> map;

		public System.Collections.Generic.List<int> charList;
		public CharFinder()
		{
			First =0;
			Second = 0;
			Third = 0;
            charList = new System.Collections.Generic.List<int>();
            map = new System.Collections.Generic.List<mMap>();
		}

		//This breaks a Korean Character into its individual 3 parts
		//First are the first consonant, second is the vowel and third is the ending consonant
		public void Set(long Input)
		{
			long UNICODEOFFSET = 44032;

			//Here we find out the offset of the glyph's location in relation the Zero Location of 0xAC00
			long shifter = Input-UNICODEOFFSET;

			//Now we check how many Initial Sounds there in relation to a 588 pattern. 
			First = (shifter / 588) + 1;
 
			//Now we find the Sounds of the second associated with this Initial Sound by doing a % of this first
			long pass1 = shifter % 588;
			Second = (pass1 /28) +1;
			long pass2 = pass1 % 28;
			Third =pass2+1;

            SetCharList();
		}

        void AddToMap(int A, int B, bool addA, bool addB)
        {
            mMap m_map = new mMap();
            if (addA)
            {
                m_map.nodes.Add(A);
            }
            if (addB)
            {

                m_map.nodes.Add(B);
            }
            map.Add(m_map);
        }


        void SetCharList()
        {

			this.charList.Add((int)First);
			this.charList.Add((int)Second);
			// NumbAd 0 means no final consonant; otherwise it indexes the map below, where each
			// entry lists one or two consonant numbers.
			int NumbAd = (int)(Third - 1);

			if(NumbAd > 0)
			{
                map = new System.Collections.Generic.List<mMap>();
                // The order of entries is the order of final consonants; index 0 is a placeholder
                // for no final, so inserting or moving entries shifts every later final.
                AddToMap(0, 0, false, false);
                AddToMap(1, 0, true, false);
                AddToMap(2, 0, true, false);
                AddToMap(1, 10, true, true);
                AddToMap(3, 0, true, false);
                AddToMap(3, 13, true, true);
                AddToMap(3, 19, true, true);
                AddToMap(4, 0, true, false);
                AddToMap(6, 0, true, false);
                AddToMap(6, 1, true, true);
                AddToMap(6, 7, true, true);
                AddToMap(6, 8, true, true);
                AddToMap(6, 10, true, true);
                AddToMap(6, 17, true, true);
                AddToMap(6, 18, true, true);
                AddToMap(6, 19, true, true);
                AddToMap(7, 0, true, false);
                AddToMap(8, 0, true, false);
                AddToMap(8, 10, true, true);
                AddToMap(10, 0, true, false);
                AddToMap(11, 0, true, false);
                AddToMap(12, 0, true, false);
                AddToMap(13, 0, true, false);
                AddToMap(15, 0, true, false);
                AddToMap(16, 0, true, false);
                AddToMap(17, 0, true, false);
                AddToMap(18, 0, true, false);
                AddToMap(19, 0, true, false);

                
		   
                try
                {

                    // A NumbAd past the 28 entries throws here and is only reported, leaving
                    // charList with just two items.
                    for (int i = 0; i < map[NumbAd].nodes.Count; i++)
                    {
                        charList.Add(map[NumbAd].nodes[i]);
                    }
                }
                catch (Exception e)
                {
                    System.Windows.Forms.MessageBox.Show(e.ToString());
                }

            }


        }

	}
}
