/*
 * Fixes the accepted and rejected inputs of each RegularExpressions check, including values that
 * pass one check but fail another.
 */
using AnimeVision.Script;
using Xunit;

namespace AnimeVision.Tests
{
    public class RegularExpressionsTests
    {
        [Theory]
        [InlineData("http://en.wikipedia.org/wiki/Anime", true)]
        [InlineData("en.wikipedia.org/wiki/Anime", false)]
        [InlineData("ftp://example.org/file", false)]
        public void URL(string Valore, bool Valido)
        {
            // The cases accept only an address with an http scheme; a missing scheme or ftp is
            // rejected.
            Assert.Equal(Valido, RegularExpressions.CheckIfURLValid(Valore));
        }

        [Theory]
        [InlineData("10-12-2026", true)]
        [InlineData("10/12/2026", true)]
        [InlineData("31-02-2026", false)]
        [InlineData("10-12-2026 14:30:00", false)]
        [InlineData("yesterday", false)]
        public void Date(string Valore, bool Valida)
        {
            // 31-02 fits the digit pattern but fails the date parse; a trailing time fails the
            // anchored pattern.
            Assert.Equal(Valida, RegularExpressions.CheckIfDateValid(Valore));
        }

        [Theory]
        [InlineData("10/12/2026 14:30:00", true)]
        [InlineData("10-12-2026", true)]
        [InlineData("10/12/2026 25:30:00", false)]
        [InlineData("not a date", false)]
        public void DateTime(string Valore, bool Valida)
        {
            // Under the it-IT culture, a date alone is accepted, while an hour of 25 is rejected
            // by the parse.
            Assert.Equal(Valida, RegularExpressions.CheckIfDateTime(Valore));
        }

        [Theory]
        [InlineData("user.name@example.org", true)]
        [InlineData("user@example", false)]
        [InlineData("user example.org", false)]
        public void Email(string Valore, bool Valida)
        {
            Assert.Equal(Valida, RegularExpressions.CheckIfEmailValid(Valore));
        }
    }
}
