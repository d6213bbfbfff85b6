/*
 * Creates, looks up and deletes genres (Generi) and the links (Anime_Generi) between a genre and
 * an anime, through the shared App.DB context. Add, AddAnime and Delete submit at once, but
 * DeleteAnime only queues its deletions.
 */
using System.Linq;

namespace AnimeVision.Entities {
    public class Genres {
        public Generi Add(string Name) {
            Generi ret = new Generi();
            ret.Genere = Name;
            App.DB.Generis.InsertOnSubmit(ret);
            App.DB.SubmitChanges();
            return ret;
        }

        public Anime_Generi AddAnime(Anime a, Generi g) {
            Anime_Generi retAniGen = new Anime_Generi();
            retAniGen.IDAnime = a.ID;
            retAniGen.IDGenere = g.ID;
            // Appending at index Count puts the link in the anime's association set, so the
            // context inserts the row on the SubmitChanges that follows.
            a.Anime_Generis.Insert(a.Anime_Generis.Count, retAniGen);
            App.DB.SubmitChanges();
            return retAniGen;
        }

        public bool DeleteAnime(Anime a, Generi g) {
            ParallelQuery<Anime_Generi> tdel = (from ag in a.Anime_Generis where ag.IDGenere == g.ID select ag).AsParallel();

            if (tdel.Count() > 0) {
                // The deletions are only queued here and reach the database with the next
                // SubmitChanges call on App.DB.
                App.DB.Anime_Generis.DeleteAllOnSubmit(tdel);
                return true;
            }
            return false;
        }

        public bool Delete(Generi g) {
            if (g != null) {
                App.DB.Generis.DeleteOnSubmit(g);
                App.DB.SubmitChanges();
                return true;
            }
            else
                return false;
        }

        public Generi Search(string Name) {
            ParallelQuery<Generi> G = from g in App.DB.Generis.AsParallel() where g.Genere == Name select g;
            return (G.Count() > 0) ? G.Single() : null;
        }
    }
}
