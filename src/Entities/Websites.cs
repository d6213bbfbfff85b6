/*
 * Manages the web sites attached to one anime, each matched by URL inside that anime's
 * Anime_Websites set. Search finds a site, Remove and Edit build on it, and every change is
 * submitted at once through App.DB.
 */
using System.Collections.Generic;
using System.Linq;

namespace AnimeVision.Entities {
    public class Websites {
        public Anime_Website Search(Anime a, string URL) {
            ParallelQuery<Anime_Website> ap = (from g in a.Anime_Websites where g.Website == URL select g).AsParallel();
            // Returns null when no site of this anime has the URL, and Single throws if two sites
            // share it.
            return (ap.Count() > 0) ? ap.Single() : null;
        }

        public bool Remove(Anime a, string URL) {
            Anime_Website sito = Search(a, URL);
            if(sito != null) {
                a.Anime_Websites.Remove(sito);
                App.DB.SubmitChanges();
                return true;
            }
            return false;
        }

        public Anime_Website Add(Anime a, string URL, string Descrizione) {
            Anime_Website sito = new Anime_Website();
            sito.Website = URL;
            sito.Descrizione = Descrizione;
            a.Anime_Websites.Add(sito);
            App.DB.SubmitChanges();
            return sito;
        }

        public Anime_Website Edit(Anime a, string OldURL, string URL, string Descrizione) {
            // OldURL must name an existing site of this anime, because Search returns null
            // otherwise.
            Anime_Website sito = Search(a, OldURL);
            sito.Website = URL;
            sito.Descrizione = Descrizione;
            App.DB.SubmitChanges();
            return sito;
        }
    }
}
