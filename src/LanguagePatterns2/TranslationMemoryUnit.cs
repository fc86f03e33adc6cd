/*
 * Holds a source string with its English and Korean text and a frequency. GetText picks one
 * language by flag, and Clone copies all four fields into a new unit. Sorting orders units by
 * English text length only, so units of equal length compare as equal.
 */
using System;
using System.Xml.Serialization;
using System.Windows.Forms;

namespace LanguagePatterns2
{
    public class TranslationMemoryUnit : IComparable
    {
        public string Source;
        public string English;
        public string Korean;
        public int Frequency;

        public TranslationMemoryUnit()
        {
            English = "";
            Korean = "";
            Source = "";
            Frequency = 0;
        }

        public string GetText(bool GetEnglishText)
        {
            string result = "";
            if (GetEnglishText)
            {
                result = English;
            }
            else
            {
                result = Korean;
            }
            return result;
        }


        public override string ToString()
        {
            // Source is left out; English "hi", Korean "x" and frequency 3 give "hi : x : 3".
            return English + " : " + Korean + " : " + Frequency;
        }


        int IComparable.CompareTo(object obj)
        {
            TranslationMemoryUnit m_unit = (TranslationMemoryUnit)obj;

            int result;
            result = this.English.Length.CompareTo(m_unit.English.Length);
            return result;
        }

        public TranslationMemoryUnit Clone()
        {
            TranslationMemoryUnit m_unit = new TranslationMemoryUnit();
            m_unit.English = this.English;
            m_unit.Korean = this.Korean;
            m_unit.Source = this.Source;
            m_unit.Frequency = this.Frequency;
            return m_unit;
        }
    }
}
