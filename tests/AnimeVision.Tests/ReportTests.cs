/*
 * Checks Report.CheckIfValid against each report type's own parameter rules, and checks that
 * UpdateGroup keeps one update per revision.
 */
using AnimeVision.Generic;
using Xunit;

namespace AnimeVision.Tests
{
    public class ReportTests
    {
        [Theory]
        [InlineData(ReportType.DateViewed, "01/12/2026 00:00:00", "10/12/2026 21:30:00", true)]
        [InlineData(ReportType.DateViewed, "01/12/2026 00:00:00", "tomorrow", false)]
        [InlineData(ReportType.AnimeByRating, "6", "9.5", true)]
        [InlineData(ReportType.AnimeByRating, "6", "ten", false)]
        [InlineData(ReportType.AnimeViewingReport, "Mushishi", "", true)]
        public void CheckIfValidChecksTheParametersOfItsType(ReportType Tipo, string Param1, string Param2, bool Valido)
        {
            // Whether Param2 must be a date, a number or may be empty depends on Tipo; for
            // AnimeViewingReport an empty Param2 still passes.
            var r = new Report { Tipo = Tipo, Param1 = Param1, Param2 = Param2 };
            Assert.Equal(Valido, r.CheckIfValid());
        }
    }

    public class UpdateGroupTests
    {
        [Fact]
        public void ASecondUpdateOfTheSameRevisionIsRefused()
        {
            var Gruppo = new UpdateGroup("Modules");
            Assert.True(Gruppo.InsertUpdate(new Update(5, "First", "updates/a.sap")));
            // The second insert for revision 5 returns false and leaves the first description in
            // place.
            Assert.False(Gruppo.InsertUpdate(new Update(5, "Again", "updates/b.sap")));
            Assert.Equal("First", Assert.Single(Gruppo.Updates).Description);
        }

        [Fact]
        public void DeleteRemovesTheUpdateOfThatRevision()
        {
            var Gruppo = new UpdateGroup("Modules");
            Gruppo.InsertUpdate(new Update(5, "First", "updates/a.sap"));
            // A separate Update instance with the same values still deletes the stored one.
            Assert.True(Gruppo.DeleteUpdate(new Update(5, "First", "updates/a.sap")));
            Assert.Empty(Gruppo.Updates);
        }
    }
}
