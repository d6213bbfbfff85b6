/*
 * Script commands for text files, each taking the command's parameters and the running Script.
 * Open registers a reader or writer as an Oggetto under a script name in s.Ambiente, and the read,
 * write and EOF commands look that object up by name. Results go onto s.Stack, and close shuts the
 * stream and drops the name. The other commands expect the name to have been opened first.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.IO;
namespace AnimeVision.Script
{
    static class FileOp
    {

        internal static void InterpretaWriteFile(string[] Parametri, Script s)
        {


            // Parametri[1] may be an expression and is evaluated first; the text is written
            // followed by a line break, unlike the WriteN command.
            string testo = s.ExecuteIfOperation(Parametri[1]).ToString();

            TextWriter tw;
 
            tw = (TextWriter)s.FindObject(Parametri[0]).Data;

            tw.WriteLine(testo);

        }


        internal static void InterpretaCloseFile(string[] Parametri, Script s)
        {

            Oggetto o;
            
            o = s.FindObject(Parametri[0]); 
                // Only an exact StreamWriter is closed as a writer; anything else is treated as a
                // TextReader.
                if (o.Data.GetType() == typeof(StreamWriter))
                {

                    
                    TextWriter tw;


                    tw = (TextWriter)o.Data;

                    tw.Close();
                }
                else
                {

                    
                    TextReader tr;


                    tr = (TextReader)o.Data;

                    tr.Close();
                }
        

            // Removing the entry frees the name for a later open.
            s.Ambiente.Remove(o.ID);

        }


       internal static void InterpretaReadFile(string[] Parametri,Script s)
       {


           TextReader tr;

           tr = (TextReader)s.FindObject(Parametri[0]).Data;


           // ReadLine gives null once the end is reached, and that null is what gets pushed.
           s.Stack.Push(tr.ReadLine());


       }


       internal static void InterpretaOpenFile(string[] Parametri, Script s)
       {

           string nome = Parametri[0];

           string path = s.ExecuteIfOperation(Parametri[1]).ToString();

           string mode = Parametri[2];

           Oggetto o = new Oggetto();

           o.ID = nome;

           // Mode r needs an existing file, w creates or truncates, and a appends or creates; any
           // other mode registers the object without a stream.
           switch (mode)
           {
               case "r":
                   TextReader tr = new StreamReader(File.Open(path, FileMode.Open, FileAccess.Read));
                   o.Data = tr;
                   break;

               case "w":
                   TextWriter tw = new StreamWriter(File.Open(path, FileMode.Create, FileAccess.Write));
                   o.Data = tw;

                   break;

               case "a":
                   TextWriter tw2 = new StreamWriter(File.Open(path, FileMode.Append, FileAccess.Write));
                   o.Data = tw2;

                   break;

           }


           s.Ambiente.Add(nome, o);
       }


       internal static void InterpretaEOF(string[] Parametri, Script s)
       {
           TextReader tr = (TextReader)s.FindObject(Parametri[0]).Data;
           // Peek returns -1 when no more characters are available, which is pushed as true.
           if (tr.Peek() == -1)
           {
               s.Stack.Push(true);

           }
           else s.Stack.Push(false);
       }

       internal static void InterpretaReadWholeFile(string[] Parametri, Script s)
       {

           TextReader tr = (TextReader)s.FindObject(Parametri[0]).Data;
           
           s.Stack.Push(tr.ReadToEnd());



       }

       internal static void InterpretaFileExist(string[] Parametri, Script s)
       {

           // The path is used as written, without evaluation through ExecuteIfOperation.
           string Path = Parametri[0];

           s.Stack.Push(File.Exists(Path));

       }


       internal static void InterpretaWriteNFile(string[] Parametri, Script s)
       {


           string testo = s.ExecuteIfOperation(Parametri[1]).ToString();

           TextWriter tw;

           tw = (TextWriter)s.FindObject(Parametri[0]).Data;

           tw.Write(testo);

       }
    }
}
