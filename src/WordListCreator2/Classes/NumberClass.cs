/*
 * Generates and checks numeric keys made of digit triples whose third digit is the mod-10 sum of
 * the first two. CreateKey surrounds the triples with two random digits on each side, then AddSalt
 * shifts every digit by the salt digit at the same position. ValidateKey reverses that with
 * RemoveSalt and checks each triple with ValidateThree, so a key only validates against an
 * instance holding the same salt.
 */
using System;
using System.Linq;
using System.Text;

namespace WordListCreator2.Classes
{
    public class NumberClass
    {
        public Random m_rand;
        public string salt;

        public NumberClass()
        {
            m_rand = new Random();
            // AddSalt and RemoveSalt read this string by position, so data longer than it throws
            // IndexOutOfRangeException.
            salt = "0123456789012345678901234567890123456789012345678901" + "0123456789012345678901234567890123456789012345678901234567" + "0123456789012345678901234567890123456789012345678901";
        }

        #region private methods

        /// <summary>
        /// Digit addition wrapped to 0–9, e.g. 7 + 5 gives 2.
        /// </summary>
        private int add(int a, int b)
        {
            int addsum;
            addsum = (a + b) % 10;
            return addsum;
        }

        /// <summary>
        /// C# % keeps the sign of the dividend, so 3 - 7 gives -4, which is shifted to 6.
        /// </summary>
        private int subract(int a, int b)
        {
            int subractnum;
            subractnum = (a - b) % 10;
            if (subractnum < 0)
            {
                subractnum = subractnum + 10;
            }
            return subractnum;
        }

        #endregion

        /// <summary>
        /// Returns 3 * mlength + 4 digits; mlength 0 yields only the four padding digits.
        /// </summary>
        public string CreateKey(int mlength)
        {
            StringBuilder sb = new StringBuilder();
            int i;
            int a;
            int b;
            for (i = 0; i < mlength; i++)
            {
                a = m_rand.Next(0, 10);
                b = m_rand.Next(0, 10);
                sb.Append(CreateThree(a, b));
            }
            int c = m_rand.Next(0, 10);
            int d = m_rand.Next(0, 10);
            int e = m_rand.Next(0, 10);
            int f = m_rand.Next(0, 10);
            // The order is c, e, triples, d, f; ValidateKey skips these four positions, so they
            // are never checked.
            string code = c.ToString() + e.ToString() + sb.ToString() + d.ToString() + f.ToString() + "";
            return AddSalt(code);
        }

        /// <summary>
        /// Each output digit is (salt digit + data digit) mod 10, which RemoveSalt inverts exactly;
        /// a non-digit character makes Convert.ToInt32 throw.
        /// </summary>
        public string AddSalt(string data)
        {
            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < data.Length; i++)
            {
                string temp1 = "";
                string temp2 = "";
                temp1 = temp1 + salt[i];
                temp2 = temp2 + data[i];
                int added = add(Convert.ToInt32(temp1), Convert.ToInt32(temp2));
                sb.Append(added.ToString());
            }
            return sb.ToString();
        }

        public string RemoveSalt(string data)
        {
            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < data.Length; i++)
            {
                string temp1 = "";
                string temp2 = "";
                temp1 = temp1 + salt[i];
                temp2 = temp2 + data[i];
                int subracted = subract(Convert.ToInt32(temp2), Convert.ToInt32(temp1));
                sb.Append(subracted.ToString());
            }
            return sb.ToString();
        }

        public bool ValidateKey(string key)
        {
            bool returnvalue;
            returnvalue = true;
            try
            {
                // A non-digit character, a key shorter than four characters or a key longer than
                // the salt throws here and yields false.
                key = RemoveSalt(key);
                string trimkey = key.Substring(2, key.Length - 4);
                int length;
                int i;
                string temp;
                // Characters left over after the last whole triple are not checked.
                length = trimkey.Length / 3;
                for (i = 0; i < length; i++)
                {
                    temp = trimkey.Substring(i * 3, 3);
                    if (ValidateThree(temp) == false)
                    {
                        returnvalue = false;
                        // Ends the loop at the first bad triple.
                        i = length;
                    }
                }
            }
            catch (Exception ex)
            {
                return false;
            }
            return returnvalue;
        }

        /// <summary>
        /// For 7 and 5 this returns "752".
        /// </summary>
        public string CreateThree(int a, int b)
        {
            int c = add(a, b);
            string triple = a.ToString() + b.ToString() + c.ToString();
            return triple;
        }

        /// <summary>
        /// Needs at least three digit characters; a shorter string throws IndexOutOfRangeException.
        /// </summary>
        public bool ValidateThree(string Three)
        {
            string a = "";
            string b = "";
            string c = "";
            a = a + Three[0];
            b = b + Three[1];
            c = c + Three[2];

            int ia = Convert.ToInt32(a);
            int ib = Convert.ToInt32(b);
            int ic = Convert.ToInt32(c);
            int d = add(ia, ib);
            if (d == ic)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

    }
}
