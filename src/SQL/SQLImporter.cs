/*
 * Reads a whole file of SQL text at construction and splits it on Functions.sepPuntoVirgola into
 * one SQLInstruction per piece; Import later runs them in file order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using AnimeVision.Generic;

namespace AnimeVision.SQL
{
    class SQLImporter
    {
        private string filename;
        private List<SQLInstruction> istruzioni;

        public string FileName
        {
            get { return filename; }
        }

        public List<SQLInstruction> Istruzioni
        {
            get { return istruzioni; }
        }

        public SQLImporter(string FileName)
        {
            this.filename = FileName;
            istruzioni = new List<SQLInstruction>();

            TextReader tr;

            tr = new StreamReader(File.Open(FileName, FileMode.Open, FileAccess.Read));

            // Qui leggo il file e tiro fuori le istruzioni :)
            string[] v = tr.ReadToEnd().Split(Functions.sepPuntoVirgola);
            tr.Close();

            SQLInstruction sql;

            // Aggiungo alla lista
            foreach (string s in v)
            {
                sql = new SQLInstruction(s);
                istruzioni.Add(sql);
            }
        }

        /// <summary>
        /// Returns how many Execute calls returned false, continuing past failures; 0 means all
        /// succeeded.
        /// </summary>
        public int Import()
        {
            int Contatore = 0;

            foreach (SQLInstruction i in istruzioni)
            {
                if (!i.Execute()) Contatore++;
            }

            return Contatore;
        }

    }
}
