/*
 * Checks that ExportImport.ImportAll reads an archive written the same way ExportAll writes one: a
 * zip entry holding the XML of a MobileAnime list. It also checks that a plain XML file is
 * rejected and that the file is no longer held open after the failed import.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using AnimeVision.Libraries.Mobile;
using AnimeVision.Libraries.Mobile.Structures;
using ICSharpCode.SharpZipLib.Checksum;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;

namespace AnimeVision.Tests
{
    public class ExportImportTests
    {
        /// <summary>
        /// Scrive un archivio .asa come ExportAll: una voce zip con l'XML della lista
        /// </summary>
        static string CreaArchivio(List<MobileAnime> Lista)
        {
            // The list is serialized into memory first, so its length and checksum are known
            // before the zip entry is opened.
            var xml = new MemoryStream();
            new XmlSerializer(typeof(List<MobileAnime>)).Serialize(xml, Lista);
            byte[] buf = xml.ToArray();

            string File = Path.GetTempFileName();
            using (var s = new ZipOutputStream(System.IO.File.Create(File)))
            {
                // Size and Crc are set on the entry up front, so the zip header already carries
                // them when the data is written.
                var crc = new Crc32();
                crc.Update(buf);
                s.SetLevel(9);
                s.PutNextEntry(new ZipEntry("archive.asa") { DateTime = DateTime.Now, Size = buf.Length, Crc = crc.Value });
                s.Write(buf, 0, buf.Length);
            }
            return File;
        }

        [Fact]
        public void ImportReadsTheArchiveThatExportWrites()
        {
            var Visione = new MobileVision { Id = 7, Titolo = "First", Episodi = new List<MobileVisionEpisode> { new MobileVisionEpisode { ID = 1, DataVisione = new DateTime(2026, 12, 1, 21, 0, 0) } } };
            string File = CreaArchivio(new List<MobileAnime> { new MobileAnime { Titolo = "Mushishi", TotaleEpisodi = 26, CurrentVision = 7, Visions = new List<MobileVision> { Visione } } });

            // The import must rebuild the nested visions and their episodes, not only the
            // top-level fields.
            List<MobileAnime> Letti = ExportImport.ImportAll(File);

            var Anime = Assert.Single(Letti);
            Assert.Equal("Mushishi", Anime.Titolo);
            Assert.Equal(7, Anime.CurrentVision);
            Assert.Equal(new DateTime(2026, 12, 1, 21, 0, 0), Assert.Single(Assert.Single(Anime.Visions).Episodi).DataVisione);
        }

        [Fact]
        public void AFileThatIsNoArchiveFails()
        {
            string File = Path.GetTempFileName();
            System.IO.File.WriteAllText(File, "<List>not zipped</List>");

            Assert.ThrowsAny<Exception>(() => ExportImport.ImportAll(File));
            // Opening with FileShare.None throws if ImportAll left its stream open after failing,
            // so this line checks that the handle was released.
            using (new FileStream(File, FileMode.Open, FileAccess.ReadWrite, FileShare.None)) { }
        }
    }
}
