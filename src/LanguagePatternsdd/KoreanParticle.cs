/*
 * Wraps one MatchUnit as a particle entry; Clone copies the MatchUnit as well, and ToString shows
 * it as "English : Korean" for list display.
 */
namespace LanguagePatternsdd
{
    public class KoreanParticle
    {
        public MatchUnit m_MatchUnit;

        public KoreanParticle()
        {
            m_MatchUnit = new MatchUnit();
        }

        public KoreanParticle Clone()
        {
            KoreanParticle newOne = new KoreanParticle();
            newOne.m_MatchUnit = this.m_MatchUnit.Clone();
            return newOne;
        }

        /// <summary>
        /// This will show up in the listbox.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return this.m_MatchUnit.ToString();
        }

    }
}
