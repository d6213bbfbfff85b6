/*
 * Manages viewing records (Anime_Visioni) of an Anime and their per-episode entries
 * (Anime_Visioni_Puntate) through the shared App.DB context. Each method that changes data calls
 * SubmitChanges straight away, so every call is saved on its own. Search and SearchEpisode look up
 * children by key inside the in-memory collections. DeleteEpisode relies on SearchEpisode to find
 * the entry it removes.
 */
using System;
using System.Linq;

namespace AnimeVision.Entities
{
    public class Visions
    {
        #region Entita Visioni
        /// <summary>
        /// Appends the new viewing at the end of a.Anime_Visionis and saves it before g.IDVisione
        /// is read. Any key filled in on insert is then already set when it becomes the anime's
        /// CurrentVisione, and that second change needs its own submit.
        /// </summary>
        public Anime_Visioni Add(Anime a, string Name,bool SetAsScheduled)
        {


            Anime_Visioni g = new Anime_Visioni();
            g.IDAnime = a.ID;
            g.Titolo = Name;
            a.Anime_Visionis.Insert(a.Anime_Visionis.Count, g);
                
            App.DB.SubmitChanges();
            if(SetAsScheduled) {
                a.CurrentVisione = g.IDVisione;
                App.DB.SubmitChanges();
            }

            return g;

        }

        public bool Delete(Anime_Visioni g)
        {

            if (g != null)
            {
                App.DB.Anime_Visionis.DeleteOnSubmit(g);
                App.DB.SubmitChanges();
                return true;
            }
            return false;
        }

        public bool UpdateVisionEpisode(Anime_Visioni_Puntate v, DateTime Data)
        {
            if (v != null)
            {
                v.Data = Data;
                App.DB.SubmitChanges();
                return true;

            }
            return false;
        }
        #endregion

        #region Entita Puntata
        public Anime_Visioni Search(Anime a, int ID)
        {
            // Filters the anime's loaded viewings by key: no match gives null, and more than one
            // match makes Single throw.
            System.Linq.ParallelQuery<Anime_Visioni> vis = (from Anime_Visioni g in a.Anime_Visionis where g.IDVisione == ID select g).AsParallel();
            
            Anime_Visioni r;
            
            if (vis.Count() > 0)
                r = vis.Single();
            else r = null;

            return r;
        }

        public Anime_Visioni_Puntate SearchEpisode(Anime_Visioni v, int IDP)
        {
            System.Linq.ParallelQuery<Anime_Visioni_Puntate> vis = (from Anime_Visioni_Puntate avv in v.Anime_Visioni_Puntates where avv.IDPuntata == IDP select avv).AsParallel();

            if (vis.Count() > 0)
                    return vis.Single();
                else return null;


        }

        /// <summary>
        /// The new entry copies both parent keys from v and is dated with the local current time.
        /// When v is null it returns false and adds nothing.
        /// </summary>
        public bool AddEpisode(Anime_Visioni v, int IDP)
        {
            if (v != null)
            {
                Anime_Visioni_Puntate avp = new Anime_Visioni_Puntate();
                avp.IDAnime = v.IDAnime;
                avp.IDVisione = v.IDVisione;
                avp.IDPuntata = IDP;
                avp.Data = System.DateTime.Now;
                v.Anime_Visioni_Puntates.Insert(v.Anime_Visioni_Puntates.Count, avp);

                App.DB.SubmitChanges();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns false when no entry with IDP exists; otherwise the entry is removed from v's
        /// collection and the change is saved.
        /// </summary>
        public bool DeleteEpisode(Anime_Visioni v, int IDP)
        {
            Anime_Visioni_Puntate a = this.SearchEpisode(v, IDP);
            
            if (a != null)
            {
                v.Anime_Visioni_Puntates.Remove(a);
                App.DB.SubmitChanges();
                return true;
            }
            return false;
        }

        #endregion

    }
}
