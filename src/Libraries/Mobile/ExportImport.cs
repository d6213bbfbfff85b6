/*
 * Packs every anime in App.DB into a zip that holds one XML entry, and reads such a zip back.
 * Export converts each Anime to MobileAnime, ordered by Titolo, and serializes the list as XML
 * into the given stream. It then copies those bytes into a single zip entry. Import reads the
 * first entry and deserializes the list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using ICSharpCode.SharpZipLib.Checksum;
using ICSharpCode.SharpZipLib.Zip;
using AnimeVision.Libraries.Mobile.Structures;

namespace AnimeVision.Libraries.Mobile {
    static class ExportImport {
        public static Stream ExportAll(Stream str) {
            List<MobileAnime> mRetAnime = new List<MobileAnime>();

            IEnumerable<Anime> retAnime = from a in App.DB.Animes orderby a.Titolo select a;
            foreach(Anime a in retAnime)
                mRetAnime.Add(MobileAnime.ExportAnime(a));

            XmlSerializer XMLS = new XmlSerializer(typeof(List<MobileAnime>));

            XMLS.Serialize(str, mRetAnime);
            // The caller's stream must be seekable and readable, and should start empty, because
            // everything from position 0 to its length is copied into the archive.
            str.Seek(0, SeekOrigin.Begin);
            
            Byte[] buf = new Byte[str.Length];
            str.Read(buf, 0, Convert.ToInt32(str.Length));

            MemoryStream outputStream = new MemoryStream();
            ZipOutputStream s = new ZipOutputStream(outputStream);
            Crc32 crc = new Crc32();
            s.SetLevel(9);
            ZipEntry entry = new ZipEntry("archive.asa");
            entry.DateTime = System.DateTime.Now;
            entry.Size = buf.Length;
            crc.Reset();
            crc.Update(buf);
            entry.Crc = crc.Value;
            s.PutNextEntry(entry);
            s.Write(buf, 0, buf.Length);
            // Finish ends the archive without closing outputStream, so the returned MemoryStream
            // stays usable with its position left at the end.
            s.Finish();

            return outputStream;
        }

        public static void ExportAll(string Filename) {
            MemoryStream str = new MemoryStream();
            str = (MemoryStream)ExportAll(str);
            FileStream str2 = System.IO.File.Open(Filename, FileMode.Create);
            str2.Write(str.ToArray(), 0, Convert.ToInt32(str.Length));
            str2.Close();
        }

        public static List<MobileAnime> ImportAll(Stream str) {
            ZipInputStream s = new ZipInputStream(str);
            ZipEntry theEntry = s.GetNextEntry();
            MemoryStream str2 = new MemoryStream();
            int BytesToRead = 4096;
            int i = 0;
            // Reads 4096-byte chunks until the byte count equals the entry's Size. For a
            // 10000-byte entry, reads of 4096, 4096 and 1808 bring i to 10000.
            while (i != theEntry.Size) {
                Byte[] buf = new Byte[BytesToRead];
                int read = s.Read(buf, 0, BytesToRead);
                i += read;
                str2.Write(buf, 0, read);
            }
            s.Close();
            str2.Seek(0, SeekOrigin.Begin);
            
            XmlSerializer XMLS = new XmlSerializer(typeof(List<MobileAnime>));

            return (List<MobileAnime>)XMLS.Deserialize(str2);
        }

        public static List<MobileAnime> ImportAll(string Filename) {
            using (FileStream str = File.OpenRead(Filename))
                return ImportAll(str);
        }
    }
}
