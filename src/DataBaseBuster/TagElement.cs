/*
 * Holds one inline tag cut out of a paragraph by Atom.Load: its raw text, its id, its offset in
 * the plain text and its offset in the rebuilt tagged text. SetData decodes its data attribute
 * into bytes, a UTF-16LE string and hex. CompareTo orders elements by Position, so a list of them
 * can be sorted before the tags are put back.
 */
using System;
using System.Text;

namespace DataBaseBuster
{
    public class TagElement : IComparable
    {
        public string       Text;
        public string       ID;
        /// <summary>
        /// Character offset into the plain text (Atom.Text) where the tag sat.
        /// </summary>
        public int          Position;
        /// <summary>
        /// Offset in the output of Atom.GetTaggedText; -1 until that method runs.
        /// </summary>
        public int          FinialStartPosition;

        public string       data;
        public byte[]       dataBytes;
        public string       dataHex;
        public string       dataDecoded;

        public TagElement()
        {
            // general
            this.Text                   = "";
            this.ID                     = "";
            this.Position               = -1;
            this.FinialStartPosition    = -1;

            // xml stuff
            this.data                   = "";
            this.dataBytes              = new byte[0];
            this.dataHex                = "";
            this.dataDecoded            = "";
        }

        public string EncodeTo64(string toEncode)
        {
            byte[] toEncodeAsBytes  = System.Text.Encoding.Unicode.GetBytes(toEncode);
            string returnValue      = System.Convert.ToBase64String(toEncodeAsBytes);

            return returnValue;
        }

        public string DecodeFrom64(string encodedData)
        {
            byte[] encodedDataAsBytes   = System.Convert.FromBase64String(encodedData);
            string returnValue          = System.Text.Encoding.Unicode.GetString(encodedDataAsBytes);

            return returnValue;
        }

        public string ConvertPlainTextToHexString(string PlainText)
        {
            byte[] PlainByteArray   = System.Text.Encoding.Unicode.GetBytes(PlainText);
            string HexData          = System.BitConverter.ToString(PlainByteArray);

            HexData                 = HexData.Replace("-", "");

            return HexData;
        }

        public string ConvertBinaryToHexString(byte[] ByteArray)
        {
            string HexData      = System.BitConverter.ToString(ByteArray);
            HexData             = HexData.Replace("-", "");

            return HexData;
        }

        /// <summary>
        /// Fills the three derived fields from data, which must already hold base64; otherwise
        /// FormatException is thrown and all three keep their earlier values.
        /// </summary>
        public void SetData()
        {
            this.dataBytes              = System.Convert.FromBase64String(this.data);
            this.dataDecoded            = System.Text.Encoding.Unicode.GetString(this.dataBytes);

            string HexData              = System.BitConverter.ToString(this.dataBytes);
            this.dataHex                = HexData.Replace("-", "");
        }

        /// <summary>
        /// Compares by Position only; an argument that is not a TagElement throws
        /// InvalidCastException.
        /// </summary>
        public int CompareTo(object CurrentObject)
        {
            TagElement tempObject1          = (TagElement)CurrentObject;
            int        returnValue          = 0;

            returnValue                     = this.Position.CompareTo(tempObject1.Position);

            return returnValue;
        }
    }

   
}
