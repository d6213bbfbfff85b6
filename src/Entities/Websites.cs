using System.Collections.Generic;
using System.Linq;
using LLinq = System.Linq;

namespace AnimeVision.Entities {
    public class Websites {
        public Anime_Website Search(Anime a, string URL) {
            LLinq.ParallelQuery<Anime_Website> ap = (from g in a.Anime_Websites where g.Website == URL select g).AsParallel();
            return (ap.Count() > 0) ? ap.Single() : null;
        }

        public bool Remove(Anime a, string URL) {
            Anime_Website note = Search(a, URL);
            if(note != null) {
                a.Anime_Websites.Remove(note);
                App.DB.SubmitChanges();
                return true;
            }
            return false;
        }

        public Anime_Website Add(Anime a, string URL, string Descrizione) {
            Anime_Website note = new Anime_Website();
            note.Website = URL;
            note.Descrizione = Descrizione;
            a.Anime_Websites.Add(note);
            App.DB.SubmitChanges();
            return note;
        }

        public Anime_Website Edit(Anime a, string OldURL, string URL, string Descrizione) {
            Anime_Website note = Search(a, OldURL);
            note.Website = URL;
            note.Descrizione = Descrizione;
            App.DB.SubmitChanges();
            return note;
        }
    }
}
