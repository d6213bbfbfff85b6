/*
 * Finds, adds, renames and removes the songs of one Anime through its Anime_Songs association,
 * saving each change with App.DB.SubmitChanges. Search looks only at songs already attached to the
 * given anime, so two anime can share a title without clashing.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace AnimeVision.Entities
{
    public class Songs
    {
        private Singers Cantanti;
        public Songs(Singers s)
        {
            this.Cantanti = s;
        }
        public Anime_Song Search(Anime a, string Titolo)
        {
            var q = (from g in a.Anime_Songs
                     where g.Titolo == Titolo
                     select g).AsParallel<Anime_Song>();
            // Null when the anime has no song with this title; Single throws if the title appears
            // twice in that anime's list.
            Anime_Song r = (q.Count<Anime_Song>() > 0) ? q.Single<Anime_Song>() : null;
            return r;
        }
        public bool Remove(Anime a, string Titolo)
        {
            Anime_Song song = this.Search(a, Titolo);
            if (song != null)
            {
                a.Anime_Songs.Remove(song); //elimino il collegamento
                App.DB.SubmitChanges();
                return true;
            }
            else return false;
        }
        public bool Modifica(Anime_Song aso, string Titolo, string Tipo)
        {
            if (aso != null)
            {
                aso.Titolo = Titolo;
                aso.Tipo = Tipo;
                App.DB.SubmitChanges();
                return true;
            }
            else return false;
        }
        /// <summary>
        /// Aggiunge una nuova Canzone ad un anime ( creando anche il collegamento )
        /// </summary>
        public Anime_Song Add(Anime a, string Titolo, string Tipo)
        {
            Anime_Song s = new Anime_Song();
            s.IDAnime = a.ID; s.Tipo = Tipo; s.Titolo = Titolo;
            // Inserting at index Count appends the song at the end of the list; IDAnime is also
            // set directly on the new row.
            a.Anime_Songs.Insert(a.Anime_Songs.Count, s);
            App.DB.SubmitChanges();
            return s;
        }
    }
}
