using Xunit;
using PureTranliteration;

namespace Tests
{
    public class PureTranliterationTests
    {
        [Fact]
        public void TransliterateRomanizesAWord()
        {
            Assert.Equal("Hanguk", new Transliterator().Transliterate("한국"));
        }
    }
}
