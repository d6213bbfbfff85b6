using System;
using System.Collections.Generic;
using System.Linq;

namespace AnimeVision.Entities
{
    /// <summary>
    /// Struttura per l'elaborazione dei dati riguardanti gli studi di produzione
    /// </summary>
    public class Studios
    {
        #region Public Functions

        /// <summary>
        /// Aggiunge uno studio di produzione
        /// </summary>
        /// <param name="Name">Nome dello studio di produzione da aggiungere</param>
        /// <returns>Funzionamento</returns>
        public Studio Add(string Name)
        {
            // The name is stored as given and submitted immediately. No lookup for an existing
            // studio with the same name is made.
            Studio st = new Studio();
            st.Studios = Name;
            App.DB.Studios.InsertOnSubmit(st);
            App.DB.SubmitChanges();
            return st;
        }

        /// <summary>
        /// Assegna uno studio a un anime
        /// </summary>
        /// <param name="a">Anime dalla quale associare lo studio</param>
        /// <param name="s">Studio da associare a un anime</param>
        /// <returns>Funzionamento</returns>
        public Anime_Studio AddAnime(Anime a, Studio s)
        {
            Anime_Studio a_s = new Anime_Studio();
            a_s.ID_Anime = a.ID;
            a_s.ID_Studio = s.ID;
            // Inserting at Count appends the link. It is submitted immediately.
            a.Anime_Studios.Insert(a.Anime_Studios.Count, a_s);
            App.DB.SubmitChanges();

            return a_s;
        }

        /// <summary>
        /// Rimuove l'associazione tra uno studio a un anime
        /// </summary>
        /// <param name="a">Anime da cui rimuovere l'associazione allo studio</param>
        /// <param name="s">Studio tolto dall'anime</param>
        /// <returns>Funzionamento</returns>
        public bool DeleteAnime(Anime a, Studio s)
        {
            // The matching links are only queued for deletion. Nothing is submitted here, so the
            // caller must call SubmitChanges. Returns false when the anime has no link to s.
            IEnumerable<Anime_Studio> legami = a.Anime_Studios.Where(ast => s.ID == ast.ID_Studio).AsParallel();

            if (legami.Count() > 0)
            {
                App.DB.Anime_Studios.DeleteAllOnSubmit(legami);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Rimuove uno studio di produzione
        /// </summary>
        /// <param name="st">Studio di produzione da rimuovere</param>
        /// <returns>Funzionamento</returns>
        public bool Delete(Studio st)
        {
            // A null studio returns false and touches nothing.
            if (st != null)
            {
                App.DB.Studios.DeleteOnSubmit(st);
                App.DB.SubmitChanges();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Cerca uno studio di produzione
        /// </summary>
        /// <param name="Name">Nome dello studio da cercare</param>
        /// <returns>Studio cercato, null altrimenti</returns>
        public Studio Search(string Name)
        {
            IEnumerable<Studio> studi = App.DB.Studios.Where(st => st.Studios == Name).AsParallel();

            // Returns null when no row matches. Single throws if more than one studio has this
            // name.
            return (studi.Count() > 0) ? studi.Single() : null;
        }

        #endregion
    }
}
