/*
 * Describes one update by revision number, description and address, plus a list of revision values
 * it may be applied from. The three AllowedFrom methods keep that list free of duplicates, and
 * each one reports through its bool result whether the list changed.
 */
using System;
using System.Collections.Generic;

namespace AnimeVision.Generic
{
    public class Update
    {
        private int rev;
        private string description;
        private string url;
        /// <summary>
        /// Filled only through InsertAllowedFrom; calling it with 5 twice returns true, then false,
        /// and keeps a single entry.
        /// </summary>
        private List<int> allowedfrom;
        public Update(int Revision, string Descrizione, string Indirizzo)
        {
            this.Rev = Revision;
            this.Description = Descrizione;
            this.URL = Indirizzo;
            this.allowedfrom = new List<int>();
        }
        public int Rev
        {
            get { return rev; }
            set { rev = value; }
        }
        public string Description
        {
            get { return description; }
            set { description = value; }
        }
        public string URL
        {
            get { return url; }
            set { url = value; }
        }
        public bool InsertAllowedFrom(int Value)
        {
            if (!this.SearchAllowedFrom(Value))
            {
                this.allowedfrom.Add(Value);
                return true;
            }
            else return false;
        }
        public bool DeleteAllowedFrom(int Value)
        {
            if (this.SearchAllowedFrom(Value))
            {
                this.allowedfrom.Remove(Value);
                return true;
            }
            else return false;
        }
        public bool SearchAllowedFrom(int Value)
        {
            // IndexOf gives -1 when the value is absent.
            return (this.allowedfrom.IndexOf(Value) != -1);
        }
    }
}
