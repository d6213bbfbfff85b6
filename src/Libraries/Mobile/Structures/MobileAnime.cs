/*
 * Converts a desktop Anime record into a MobileAnime, a flat object for the mobile side. Scalar
 * fields are copied directly. Locations, visions with their watched episodes, and songs are
 * rebuilt as new lists. Genre and singer names are resolved by matching link rows against the
 * lookup tables in App.DB, so ExportAnime needs that database context to be reachable.
 */
using System;
using System.Linq;
using System.Collections.Generic;

namespace AnimeVision.Libraries.Mobile
{
    namespace Structures
    {
        [Serializable()]
        public class MobileVisionEpisode
        {
            public int ID;
            public DateTime DataVisione;
        }
        [Serializable()]
        public class MobileAnime
        {
            public string Titolo;
            public int TotaleEpisodi;
            public int EpisodeDuration;
            public string Target;
            public float Rating;
            public List<string> Genres;
            public bool Incomplete;
            public bool Ongoing;
            /// <summary>
            /// Nullable, copied from CurrentVisione, so an anime with no current vision stays null
            /// rather than 0.
            /// </summary>
            public int? CurrentVision;
            public List<MobileVision> Visions;
            public List<MobileLocation> Locations;
            public List<MobileSong> Songs;

            public static MobileAnime ExportAnime(Anime an)
            {
                MobileAnime a = new MobileAnime();
                a.Titolo = an.Titolo;
                a.EpisodeDuration = an.Duration;

                a.Locations = new List<MobileLocation>();
                foreach(Anime_Location an_l in an.Anime_Locations)
                {
                    MobileLocation m_l = new MobileLocation();
                    m_l.Locazione = an_l.Location.Locazione;
                    m_l.Descrizione = an_l.Location.Descrizione;
                    a.Locations.Add(m_l);
                }

                // The cross join filtered on ID equality acts as an inner join. A link row whose
                // IDGenere has no match adds nothing, and order follows Anime_Generis.
                a.Genres = (from an_g in an.Anime_Generis from g in App.DB.Generis where an_g.IDGenere == g.ID select g.Genere).ToList();
                a.CurrentVision = an.CurrentVisione;
                a.Incomplete = an.IncompleteSubs;
                a.Ongoing = an.Ongoing;
                a.Rating = an.Rating;
                // Empty string when Demographic is null. Otherwise it takes the Name of the
                // related Demographic1.
                a.Target = an.Demographic == null ? "" : an.Demographic1.Name;
                a.TotaleEpisodi = an.PuntateTotali;

                a.Visions = new List<MobileVision>();
                foreach (Anime_Visioni an_v in an.Anime_Visionis)
                {
                    MobileVision m_v = new MobileVision();
                    m_v.Id = an_v.IDVisione;
                    m_v.Titolo = an_v.Titolo;
                    m_v.Episodi = new List<MobileVisionEpisode>();
                    // Each vision carries its own episode list, so the same episode ID can appear
                    // under several visions with different dates.
                    foreach(Anime_Visioni_Puntate an_v_p in an_v.Anime_Visioni_Puntates)
                    {
                        MobileVisionEpisode m_v_e = new MobileVisionEpisode();
                        m_v_e.ID = an_v_p.IDPuntata;
                        m_v_e.DataVisione = an_v_p.Data;
                        m_v.Episodi.Add(m_v_e);
                    }
                    a.Visions.Add(m_v);
                }
                a.Songs = new List<MobileSong>();
                foreach(Anime_Song an_s in an.Anime_Songs)
                {
                    MobileSong m_s = new MobileSong();
                    m_s.Titolo = an_s.Titolo;
                    m_s.Tipo = an_s.Tipo;
                    // The same join pattern as for genres: each link row's IDSinger is matched to
                    // a SongAuthors entry, and unmatched IDs are dropped.
                    m_s.Singer = (from an_sa in an_s.Anime_Songs_Authors from s in App.DB.SongAuthors where an_sa.IDSinger == s.ID select s.Name).ToList();
                    a.Songs.Add(m_s);
                }
                return a;
            }
        }
    
    }
}
