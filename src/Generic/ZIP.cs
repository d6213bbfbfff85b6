/*
 * Streams a ZIP archive entry by entry and copies each entry whose file name matches into the Temp
 * folder under App.AppPath.
 */
using System;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Checksum;

namespace AnimeVision.Generic
{
    internal static class ZIP
    {
        internal static void Extract(string zipFile, string FileName)
        {
            ZipInputStream s = new ZipInputStream(File.Open(zipFile,FileMode.Open));
            ZipEntry theEntry;
            while ((theEntry = s.GetNextEntry()) != null)
            {
                // Directory parts are dropped and both sides lowercased, so "docs/Readme.TXT"
                // matches "readme.txt". Every match is written, and a later entry with the same
                // name overwrites the earlier file.
                if (Path.GetFileName(theEntry.Name.ToLower()) == FileName.ToLower())
                {
                    
                    FileStream streamWriter = File.Create(App.AppPath+"Temp\\"+Path.GetFileName(theEntry.Name));
                    long size = theEntry.Size;
                    // The buffer takes the declared entry size when it is known and is otherwise
                    // 4096 bytes. The loop reads until Read returns 0, so an entry of unknown size
                    // is still copied in full.
                    byte[] data = new byte[size > 0 ? size : 4096];
                    while (true)
                    {
                        size = s.Read(data, 0, data.Length);
                        if (size > 0)
                        {
                            streamWriter.Write(data, 0, (int)size);
                        }
                        else
                        {
                            break;
                        }
                    }
                    streamWriter.Close();
                }
            }
            s.Close();
        }
    }
}
