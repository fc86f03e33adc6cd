/*
 * Turns one paragraph of XML into plain text plus a list of TagElement objects placed by character
 * offset, and rebuilds the marked-up text from them; GetTaggedText relies on Text and
 * TagElementList already holding matching offsets, as Load leaves them. The rest of the class
 * works on binary data and hex strings that are split by the three-byte marker FF FE FF. These
 * helpers find the marker, cut out the data between markers and count markers. They also splice a
 * new length-prefixed UTF-16LE string into bytes taken from two other arrays. The byte and hex
 * helpers read and write none of the fields.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.OleDb;
using System.Data;
using System.Text.RegularExpressions;

namespace DataBaseBuster 
{
    public class Atom
    {
       /// <summary>
       /// Inline tags taken out of Text, each holding its offset into Text; GetTaggedText sorts
       /// this list in place.
       /// </summary>
       public List<TagElement>      TagElementList;
       public string                Text;
       /// <summary>
       /// The XML most recently passed to Load, kept exactly as given.
       /// </summary>
       public string                XmlData;
       /// <summary>
       /// Paragraph number read from the PIndex attribute; -1 when the attribute is absent or
       /// before Load runs.
       /// </summary>
       public int                   PIndex;

       public Atom()
        {
            this.TagElementList     = new List<TagElement>();

            this.XmlData            = "";
            this.Text               = "";
            this.PIndex             = -1;
        }

        /// <summary>
        /// Reads a paragraph in the form
        /// &lt;paragraph PIndex="3"&gt;&lt;text&gt;Click &lt;tag id="1" data="..."/&gt; here&lt;/text&gt;&lt;/paragraph&gt;:
        /// Text is the unescaped content of &lt;text&gt; without its inline tags (&amp;amp; reads &amp;),
        /// and each tag becomes a TagElement at its offset in Text, keeping the tag as it stood,
        /// so GetTaggedText gives the content back unescaped. data is base64 of UTF-16LE bytes.
        /// </summary>
        public void Load(string XmlText)
        {
            this.XmlData            = XmlText;
            this.TagElementList     = new List<TagElement>();
            // Greedy and Singleline, so the content runs from the first <text> to the last </text>
            // across line breaks; with no match, Groups[1].Value is empty and Text ends up empty.
            Match textMatch         = Regex.Match(XmlText, "<text>(.*)</text>", RegexOptions.Singleline);
            // Only the part before <text> is searched, so a PIndex written inside the text content
            // is never taken as the paragraph number.
            Match indexMatch        = Regex.Match(XmlText.Substring(0, textMatch.Success ? textMatch.Index : XmlText.Length), "PIndex=\"(-?\\d+)\"");
            this.PIndex             = indexMatch.Success ? int.Parse(indexMatch.Groups[1].Value) : -1;

            string content          = textMatch.Groups[1].Value;
            StringBuilder plainText = new StringBuilder();
            int afterLastTag        = 0;
            // Every <...> inside the content counts as a tag, closing tags included; the text
            // between tags is HTML-decoded before it is appended, so positions count decoded
            // characters.
            foreach (Match tag in Regex.Matches(content, "<[^>]*>"))
            {
                plainText.Append(System.Net.WebUtility.HtmlDecode(content.Substring(afterLastTag, tag.Index - afterLastTag)));
                TagElement element  = new TagElement();
                // Position is the length of decoded text so far. Example: content "Click <tag
                // id="1"/> here" gives Position 6 and Text "Click  here" with two spaces.
                element.Position    = plainText.Length;
                element.Text        = tag.Value;
                // An attribute missing from the tag leaves ID or data as an empty string; empty
                // data decodes to no bytes in SetData, while data that is not valid base64 makes
                // SetData throw.
                element.ID          = Regex.Match(tag.Value, "\\bid=\"([^\"]*)\"").Groups[1].Value;
                element.data        = Regex.Match(tag.Value, "\\bdata=\"([^\"]*)\"").Groups[1].Value;
                element.SetData();
                this.TagElementList.Add(element);
                afterLastTag        = tag.Index + tag.Length;
            }
            // Appends the text after the last tag, or all of the content when there are no tags.
            plainText.Append(System.Net.WebUtility.HtmlDecode(content.Substring(afterLastTag)));
            this.Text               = plainText.ToString();
        }

        /// <summary>
        /// Walks the tags in Position order, appending the slice of Text before each tag and then
        /// the tag's raw text; with the Load example it gives back "Click &lt;tag id="1"/&gt;
        /// here". Tags sharing a Position come out one after another with nothing between them.
        /// </summary>
        public StringBuilder GetTaggedText()
        {
            // will put the tag elements back into the text for viewing.
            this.TagElementList.Sort();
            StringBuilder taggedText = new StringBuilder();

            int     IndexTextLastTagPosition    = 0;
            int     LengthTextFragment          = 0;

            // run through the list of tags and put them in the proper place within the text.
            for (int i = 0; i < this.TagElementList.Count; i++)
            {
                // Position values are offsets into Text, not into the output, so each slice is the
                // gap since the previous tag's Position; a Position past Text.Length makes
                // Substring throw.
                LengthTextFragment = this.TagElementList[i].Position - IndexTextLastTagPosition;
                taggedText.Append(this.Text.Substring(IndexTextLastTagPosition, LengthTextFragment));

                // make sure you mark where the final tag starts in the tagged text for text search and replacement.
                this.TagElementList[i].FinialStartPosition = taggedText.ToString().Length;

                // Each earlier tag's text shifts later tags, so FinialStartPosition ends up as
                // Position plus the total length of the tag texts before it.
                taggedText.Append(this.TagElementList[i].Text);

                // then we do stuff to set up the next run.
                IndexTextLastTagPosition = this.TagElementList[i].Position;
            }

            // Appends the tail after the last tag; with no tags this is all of Text.
            LengthTextFragment = this.Text.Length - IndexTextLastTagPosition;
            taggedText.Append(this.Text.Substring(IndexTextLastTagPosition, LengthTextFragment));

            return taggedText;
        }

        /// <summary>
        /// Encodes the text as UTF-16LE (Encoding.Unicode) before base64, the same encoding
        /// TagElement.SetData expects for data.
        /// </summary>
        public string EncodeTo64(string toEncode)
        {
            byte[] toEncodeAsBytes = System.Text.Encoding.Unicode.GetBytes(toEncode);
            string returnValue = System.Convert.ToBase64String(toEncodeAsBytes);

            return returnValue;
        }

        /// <summary>
        /// Inverse of EncodeTo64; throws FormatException when the input is not valid base64.
        /// </summary>
        public string DecodeFrom64(string encodedData)
        {
            byte[] encodedDataAsBytes = System.Convert.FromBase64String(encodedData);
            string returnValue = System.Text.Encoding.Unicode.GetString(encodedDataAsBytes);

            return returnValue;
        }

        /// <summary>
        /// Gives the hex of the UTF-16LE bytes, two uppercase digits per byte with no separators;
        /// "A" gives "4100".
        /// </summary>
        public string ConvertPlainTextToHexString(string PlainText)
        {
            byte[] PlainByteArray   = System.Text.Encoding.Unicode.GetBytes(PlainText);
            string HexData          = System.BitConverter.ToString(PlainByteArray);

            HexData                 = HexData.Replace("-", "");

            return HexData;
        }

        /// <summary>
        /// BitConverter.ToString joins bytes as "FF-FE-FF"; removing the dashes gives "FFFEFF", the
        /// form the hex cutting methods search for.
        /// </summary>
        public string ConvertBinaryToHexString(byte[] ByteArray)
        {
            string HexData      = System.BitConverter.ToString(ByteArray);
            HexData             = HexData.Replace("-", "");

            return HexData;
        }

        /// <summary>
        /// Drops the characters between the end of the first "FFFEFF" and the start of the third,
        /// keeping both of those markers. Example: "AAFFFEFFBBFFFEFFCCFFFEFFDD" gives
        /// "AAFFFEFFFFFEFFDD". The string needs at least three markers.
        /// </summary>
        public string CutFirstFFFEFF_FFFEFF_FFFEFFSegment(string HexString)
        {
            string ffFEff           = "FFFEFF";

            int firstFF             = HexString.IndexOf(ffFEff, 0);
            int secondFF            = HexString.IndexOf(ffFEff, firstFF + 1);
            int thirdFF             = HexString.IndexOf(ffFEff, secondFF + 1);

            int LengthOfDataToKeep  = firstFF + ffFEff.Length;
            string KeepData         = HexString.Substring(0, LengthOfDataToKeep) + HexString.Substring(thirdFF);

            return KeepData;
        }

        /// <summary>
        /// Makes the same cut between the first and second markers: "AAFFFEFFBBFFFEFFCC" gives
        /// "AAFFFEFFFFFEFFCC".
        /// </summary>
        public string CutFirstFFFEFF_FFFEFFSegment(string HexString)
        {
            string ffFEff           = "FFFEFF";

            int firstFF             = HexString.IndexOf(ffFEff, 0);
            int secondFF            = HexString.IndexOf(ffFEff, firstFF + 1);

            int LengthOfDataToKeep  = firstFF + ffFEff.Length;
            string KeepData         = HexString.Substring(0, LengthOfDataToKeep) + HexString.Substring(secondFF);

            return KeepData;
        }

        /// <summary>
        /// Returns only the characters before the first "FFFEFF", without the marker; "AAFFFEFFBB"
        /// gives "AA". With no marker IndexOf returns -1 and Substring throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public string CutFirstFFFEFFSegment(string HexString)
        {
            string ffFEff = "FFFEFF";

            int firstFF             = HexString.IndexOf(ffFEff, 0);
            string KeepData         = HexString.Substring(0, firstFF);

            return KeepData;
        }

        /// <summary>
        /// Scans for the bytes 255, 254, 255 and returns the value of the byte right after the
        /// first such run; [0x01, 0xFF, 0xFE, 0xFF, 0x07] gives 7. The data must hold the run
        /// followed by at least one byte, otherwise an array read throws IndexOutOfRangeException.
        /// </summary>
        public long GetFirstByteAfterFirstFEFFByte(byte[] BinData)
        {
            int FirstDataByte = -1;
            
            for (int i = 0; i < BinData.Length; i++)
            {
                long CurrentByte = Convert.ToInt64(BinData[i]);

                if (CurrentByte == 255)
                {
                    long NextByte = Convert.ToInt64(BinData[i + 1]);
                    if (NextByte == 254)
                    {
                        long ByteAfternextData = Convert.ToInt64(BinData[i+2]);
                        if (ByteAfternextData == 255)
                        {
                            FirstDataByte = i + 3;
                            // Setting i to the length stops the scan at the first run.
                            i = BinData.Length;
                        }
                    }
                }
            }
            
            long returnValue = Convert.ToInt64(BinData[FirstDataByte]);
            return returnValue;
        }

        /// <summary>
        /// Searches byte by byte from StartSearchIndex and returns the start of the first match or
        /// -1. Example: searching [0x00, 0xFF, 0xFE, 0xFF] for FF FE FF from 0 returns 1, from 2
        /// returns -1.
        /// </summary>
        public int GetIndexOfFirstByteSequence(byte[] ByteData, byte[] SequenceToFind, int StartSearchIndex)
        {
            int returnValue = -1;

            for (int i = StartSearchIndex; i < ByteData.Length+1; i++)
            {
                // Skips start positions where the sequence would run past the end, so the inner
                // loop never reads outside ByteData.
                if ((i + SequenceToFind.Length) <= ByteData.Length)
                {
                    bool ItIsThisSequence = true;
                    for (int j = 0; j < SequenceToFind.Length; j++)
                    {
                        if (ByteData[i + j] != SequenceToFind[j])
                        {
                            ItIsThisSequence = false;
                            j = SequenceToFind.Length;
                        }
                    }
                    if (ItIsThisSequence == true)
                    {
                        returnValue = i;
                        // Forcing the counter to its limit ends the outer loop at the first match.
                        i = ByteData.Length;
                    }
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Copies Length bytes from StartIndex; a range that would run past the end yields an empty
        /// array instead of a partial copy.
        /// </summary>
        public byte[] GetSubArrayOfByteArray(byte[] ByteData, int StartIndex, int Length)
        {
            if (StartIndex + Length > ByteData.Length)
            {
                return new byte[0];
            }

            byte[] returnValue = new byte[Length];
            int CurrentPosition = 0;
            for (int i = StartIndex; i < Length + StartIndex; i++)
            {
                returnValue[CurrentPosition] = ByteData[i];
                CurrentPosition++;
            }
            return returnValue;

        }

        /// <summary>
        /// Builds the three-byte marker as a new array on each call, so no two callers share one.
        /// </summary>
        public byte[] GetByteFlagA()
        {
            byte[] returnValue      = new byte[3];

            returnValue[0] = 0xff;
            returnValue[1] = 0xfe;
            returnValue[2] = 0xff;

            return returnValue;
        }

        /// <summary>
        /// Returns a new list holding m_list followed by ByteArray; m_list itself is left
        /// unchanged, which is why callers assign the result back.
        /// </summary>
        public List<Byte> AppendByteArrayToList(List<Byte> m_list, byte[] ByteArray)
        {
            List<Byte> returnValue = new List<byte>();

            for (int i = 0; i < m_list.Count; i++)
            {
                returnValue.Add(m_list[i]);
            }
            for (int i = 0; i < ByteArray.Length; i++)
            {
                returnValue.Add(ByteArray[i]);
            }
            return returnValue;
        }

        /// <summary>
        /// Copies the list into an array of the same length, in order.
        /// </summary>
        public byte[] AppendByteArrayToList(List<Byte> m_list)
        {
            byte[] returnValue = new byte[m_list.Count];

            for (int i = 0; i < m_list.Count; i++)
            {
                returnValue[i] = m_list[i];
            }
            return returnValue;
        }

        /// <summary>
        /// Produces, in order: the English bytes before its first marker, the marker, one length
        /// byte, the UTF-16LE bytes of TranslationText, and the marker again. Example: English
        /// starting 01 02 FF FE FF and text "Hi" give 01 02 FF FE FF 02 48 00 69 00 FF FE FF.
        /// EnglishBinData must contain the marker.
        /// </summary>
        public byte[] CreateFirstPartOfTranslationBinData(string TranslationText, byte[] EnglishBinData)
        {
            // what we need this for is to replace what is in the translation file with what the contents of the English
            // translation file have.

            List<Byte> m_list = new List<byte>();

            // add the first English segment, which should be everything up to and including the first flag a.
            byte[] flagABytes = GetByteFlagA();

            int index = GetIndexOfFirstByteSequence(EnglishBinData, flagABytes, 0);
            byte[] FirstSegment = GetSubArrayOfByteArray(EnglishBinData, 0, index);
            m_list = AppendByteArrayToList(m_list, FirstSegment);
            m_list = AppendByteArrayToList(m_list, flagABytes);

            // toss the length of the string we are going to put into the data so we know how much we are
            // going to read later on in the first hack test.

            int Length = TranslationText.Length;

            // The length byte counts UTF-16 characters, not bytes, and is held to 255 so
            // Convert.ToByte does not overflow; the text bytes that follow are written in full
            // either way.
            if (Length > 255)
            {
                Length = 255;
            }

            byte LengthByte = System.Convert.ToByte(Length);
            m_list.Add(LengthByte);

            // tag the unicode text in.
            byte[] TextData = Encoding.Unicode.GetBytes(TranslationText);
            m_list = AppendByteArrayToList(m_list, TextData);
            m_list = AppendByteArrayToList(m_list, flagABytes);


            return AppendByteArrayToList(m_list);
        }

        /// <summary>
        /// Puts the output of CreateFirstPartOfTranslationBinData in front of everything in
        /// TranslationBinData after its second marker, so the translation's bytes up to and
        /// including that marker are replaced. Example: translation P M X M R, with M the marker,
        /// gives the English-built first part followed by R. TranslationBinData needs at least two
        /// markers.
        /// </summary>
        public byte[] CreateHackTranslationBinData(string TranslationText, byte[] EnglishBinData, byte[] TranslationBinData)
        {
            byte[] returnValue      = CreateFirstPartOfTranslationBinData(TranslationText, EnglishBinData);

            List<byte> m_list       = new List<byte>();

            // add the first data segment in the translation data.
            byte[] flagABytes       = GetByteFlagA();
            int index               = GetIndexOfFirstByteSequence(TranslationBinData, flagABytes, 0);
            byte[] FirstSegment     = GetSubArrayOfByteArray(TranslationBinData, 0, index);

            // move the index to avoid double counting the same flag.
            int secondIndex         = GetIndexOfFirstByteSequence(TranslationBinData, flagABytes, index + flagABytes.Length);
            // Starts after the second marker's three bytes, so that marker is not copied; the
            // first part already ends with one.
            byte[] otherData        = GetSubArrayOfByteArray(TranslationBinData, secondIndex + flagABytes.Length, TranslationBinData.Length - (secondIndex + flagABytes.Length));

            m_list                  = AppendByteArrayToList(m_list, returnValue);
            m_list                  = AppendByteArrayToList(m_list, otherData);

            return AppendByteArrayToList(m_list);
        }

        /// <summary>
        /// Returns the bytes between the second and third markers. Example: 00 M AA M BB M CC M,
        /// with M the marker, gives BB, and GetSegmentThree gives CC. Each search starts after the
        /// previous marker's three bytes.
        /// </summary>
        public byte[] GetSegmentTwo(byte[] ByteArray)
        {
            byte[]  GetFlag         = GetByteFlagA();
            int     index           = GetIndexOfFirstByteSequence(ByteArray, GetFlag, 0);
            int     secondIndex     = GetIndexOfFirstByteSequence(ByteArray, GetFlag, index + GetFlag.Length);
            int     thirdIndex      = GetIndexOfFirstByteSequence(ByteArray, GetFlag, secondIndex + GetFlag.Length);
            // Length is the gap between the end of the second marker and the start of the third;
            // adjacent markers give an empty array.
            byte[]  returnValue     = GetSubArrayOfByteArray(ByteArray, secondIndex + GetFlag.Length, thirdIndex - secondIndex - GetFlag.Length);

            return returnValue;
        }

        /// <summary>
        /// Returns the bytes between the third and fourth markers, found the same way as in
        /// GetSegmentTwo.
        /// </summary>
        public byte[] GetSegmentThree(byte[] ByteArray)
        {
            byte[]  GetFlag         = GetByteFlagA();
            int     index           = GetIndexOfFirstByteSequence(ByteArray, GetFlag, 0);
            int     secondIndex     = GetIndexOfFirstByteSequence(ByteArray, GetFlag, index + GetFlag.Length);
            int     thirdIndex      = GetIndexOfFirstByteSequence(ByteArray, GetFlag, secondIndex + GetFlag.Length);
            int     fourthIndex     = GetIndexOfFirstByteSequence(ByteArray, GetFlag, thirdIndex + GetFlag.Length);
            byte[]  returnValue     = GetSubArrayOfByteArray(ByteArray, thirdIndex + GetFlag.Length, fourthIndex - thirdIndex - GetFlag.Length);

            return returnValue;
        }

        /// <summary>
        /// Returns the hex string of every byte after the second marker, in the form made by
        /// ConvertBinaryToHexString.
        /// </summary>
        public string CutFirstFirstMainSegmentAndGetLastSegment(byte[] ByteArray)
        {
            byte[] GetFlag          = GetByteFlagA();
            int index               = GetIndexOfFirstByteSequence(ByteArray, GetFlag, 0);
            int secondIndex         = GetIndexOfFirstByteSequence(ByteArray, GetFlag, index + GetFlag.Length);
            byte[] m_list           = GetSubArrayOfByteArray(ByteArray, secondIndex + GetFlag.Length, ByteArray.Length - (secondIndex + GetFlag.Length));
            string returnValue      = ConvertBinaryToHexString(m_list);

            return returnValue;
        }

        /// <summary>
        /// Counts marker occurrences, not the segments between them.
        /// </summary>
        public int GetNumberOfSegments(byte[] ByteArray)
        {
            byte[]  Flag            = GetByteFlagA();
            int     ReturnValue     = 0;
            int     Index           = 0;
            bool    Done            = false;

            while(Done == false)
            {
                Index = GetIndexOfFirstByteSequence(ByteArray, Flag, Index);
                if (Index < 0)
                {
                    Done = true;
                }
                else
                {
                    ReturnValue++;
                    // Advancing by one rather than by the marker length lets overlapping markers
                    // count separately: FF FE FF FE FF counts 2.
                    Index++;
                }
            }
            return ReturnValue;
        }
    }
}
