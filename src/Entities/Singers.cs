using System;
using System.Linq;

namespace AnimeVision.Entities
{
    public class Singers
    {
        public SongAuthor Search(string Nome)
        {
            var q = (from g in App.DB.SongAuthors
                     where g.Name == Nome
                     select g).AsParallel<SongAuthor>();
            SongAuthor r = (q.Count<SongAuthor>() > 0) ? q.Single<SongAuthor>() : null;
            return r;
        }

        /// <summary>
        /// Aggiunge il Cantante se non presente
        /// </summary>
        /// <param name="Nome">Nome del cantante</param>
        /// <returns>
        /// Cantante memorizzato sul db 
        /// </returns>
        public SongAuthor IfNotPresentAdd(string Nome)
        {
            // Unlike the other lookups there is no "None" case: any name is searched and, if
            // missing, added and saved.
            SongAuthor cant = this.Search(Nome);
            if (cant == null) cant = Add(Nome);
            return cant;
        }
        public SongAuthor Add(string Nome)
        {
            SongAuthor sa = new SongAuthor();
            sa.Name = Nome;
            App.DB.SongAuthors.InsertOnSubmit(sa);
            App.DB.SubmitChanges();
            return sa;
        }
        /// <summary>
        /// Collega la Canzone al suo cantante
        /// </summary>
        public Anime_Songs_Author LinkSongToSongAuthor(SongAuthor sg, Anime_Song song)
        {
            Anime_Songs_Author Link = new Anime_Songs_Author();
            // Both ends of the link are set before it joins the song's collection, so the row is
            // inserted with the next SubmitChanges.
            Link.Anime_Song = song; Link.SongAuthor = sg;
            song.Anime_Songs_Authors.Add(Link);
            App.DB.SubmitChanges();
            return Link;
        }
        /// <summary>
        /// Unlink a song with singer
        /// </summary>
        public bool UnlinkSongToSongAuthor(SongAuthor sg, Anime_Song song)
        {
            // The filter runs over this song's links only; Single throws if the same singer is
            // linked twice to it.
            var v = song.Anime_Songs_Authors.Where(i => i.IDSinger == sg.ID);
            if (v.Count<Anime_Songs_Author>() > 0)
            {
                App.DB.Anime_Songs_Authors.DeleteOnSubmit(v.Single<Anime_Songs_Author>()); //elimina il collegamento dal DB
                App.DB.SubmitChanges(); //salva le modifiche dal DB
                return true; //conferma l'eliminazione
            }
            return false;
        }
        /// <summary>
        /// Elimina i cantanti non più collegati ad alcuna canzone
        /// </summary>
        public void ClearSingersWithoutLinks()
        {
            // Removes singers left with no song link, for example after unlinking.
            App.DB.SongAuthors.DeleteAllOnSubmit(App.DB.SongAuthors.Where(s => !s.Anime_Songs_Authors.Any()));
            App.DB.SubmitChanges();
        }
    }
}
