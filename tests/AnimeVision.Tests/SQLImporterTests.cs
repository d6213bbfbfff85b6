/*
 * Checks that SQLImporter splits a script into statements at semicolons and no longer holds the
 * file afterwards.
 */
using System.IO;
using System.Linq;
using AnimeVision.SQL;
using Xunit;

namespace AnimeVision.Tests
{
    public class SQLImporterTests
    {
        [Fact]
        public void TheImporterSplitsTheFileAtSemicolonsAndReleasesIt()
        {
            string File = Path.GetTempFileName();
            System.IO.File.WriteAllText(File, "CREATE TABLE Prova (ID int);INSERT INTO Prova VALUES (1)");

            var Importer = new SQLImporter(File);

            // The last statement has no trailing semicolon and must still be returned, with the
            // separators removed.
            Assert.Equal(new[] { "CREATE TABLE Prova (ID int)", "INSERT INTO Prova VALUES (1)" }, Importer.Istruzioni.Select(i => i.SQL).ToArray());
            // This open fails if the importer left the file locked.
            using (new FileStream(File, FileMode.Open, FileAccess.ReadWrite, FileShare.None)) { }
        }
    }
}
