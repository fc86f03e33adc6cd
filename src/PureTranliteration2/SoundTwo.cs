/*
 * Maps 1-based vowel numbers to romanized strings, with the table filled once by the constructor
 * through Initialize.
 */
namespace PureTranliteration2
{
	public class SoundTwo
	{
		string[] SecondSound;
		public SoundTwo()
		{
			this.Initialize();
		}

		public void Initialize()
		{
			SecondSound = new string[21];
			SecondSound[0] = "A";
			SecondSound[1] = "AE";
			SecondSound[2] = "YA";
			SecondSound[3] = "YAE";
			SecondSound[4] = "O'";
			SecondSound[5] = "E";
			SecondSound[6] = "YO'";
			SecondSound[7] = "YE";
			SecondSound[8] = "O";
			SecondSound[9] = "WA";
			SecondSound[10] = "WAE";
			SecondSound[11] = "OE";
			SecondSound[12] = "YO";
            SecondSound[13] = "U";
			SecondSound[14] = "WO'";
			SecondSound[15] = "WE";
			SecondSound[16] = "WI";
			SecondSound[17] = "YU";
			SecondSound[18] = "U'";
			SecondSound[19] = "U'I";
			SecondSound[20] = "I";
		}

		public string GetSound(int second)
		{
			// The argument is 1-based: 1 gives "A" and 21 gives "I", while 0 or anything above 21
			// throws IndexOutOfRangeException.
			return SecondSound[second-1];
		}
	}
}
