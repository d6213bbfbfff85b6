/*
 * Writes a plain-text report of the anime collection to anime.txt in the user's Documents folder,
 * replacing any existing file. ExportAnime writes a header, then one section per status list in a
 * fixed order, then statistics copied from the labels of the App.frmStats window, so that window
 * must already hold computed values. Each anime line combines its title and progress with fixed
 * widths and appends its storage locations and notes.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.IO;
using System.Linq;
using System.Windows.Controls;

namespace AnimeVision.Generic
{
    class TXTExportation
    {
        public static void ExportAnime(List<Anime> Anime, List<Anime> AnimeFiniti, List<Anime> AnimeOngoing, List<Anime> AnimeInVisione, List<Anime> AnimeDaVedere)
        {
            // FileMode.Create overwrites any earlier export rather than appending.
            TextWriter tw = new StreamWriter(File.Open(System.Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "\\anime.txt", FileMode.Create));
            tw.WriteLine("Anime List Exported");

            ScriviAnimeList(AnimeFiniti, tw, "Viewed Series");
            ScriviAnimeList(AnimeOngoing, tw, "Serie Ongoing");
            ScriviAnimeList(AnimeInVisione, tw, "Series Currently Viewing");
            ScriviAnimeList(AnimeDaVedere, tw, "Series to watch");

            ScriviStatistiche(Anime, tw);

            tw.Close();
        }

        private static void ScriviStatistiche(List<Anime> Anime, TextWriter tw)
        {
            // Every value is read from displayed label Content, so the text matches what the stats
            // window shows; a null Content would throw here.
            tw.WriteLine(Environment.NewLine + "Total Episodes : " + App.frmStats.txtSTotalePuntate.Content.ToString());
            tw.WriteLine("Episodes Watched : " + App.frmStats.txtSPuntateViste.Content.ToString());
            tw.WriteLine("Episodes to watch : " + App.frmStats.txtSPuntateRimanenti.Content.ToString()+Environment.NewLine);
            tw.WriteLine("All Series : " + App.frmStats.txtSSerieTotali.Content.ToString());
            tw.WriteLine("Viewed Series : " + App.frmStats.txtSSerieViste.Content.ToString());
            tw.WriteLine("Series Currently Viewing : " + App.frmStats.txtSSerieInVisione.Content.ToString());
            tw.WriteLine("Series to watch : " + App.frmStats.txtSSerieDaVedere.Content.ToString()+Environment.NewLine);
            tw.WriteLine("Total Duration : " + App.frmStats.txtTotalDuration.Content.ToString());
            tw.WriteLine("Average Duration : " + App.frmStats.txtAvarageDuration.Content.ToString());
            tw.WriteLine("Maximum Duration : " + App.frmStats.txtMaxDuration.Content.ToString() + Environment.NewLine);
          
            // These four lines pair each year label's own text with its count, so the heading
            // wording comes from the stats window.
            tw.WriteLine(App.frmStats.lblSerieThisYear.Content.ToString() + " " + App.frmStats.txtThis.Content.ToString());
            tw.WriteLine(App.frmStats.lblSerieLastYear.Content.ToString() + " " + App.frmStats.txtLast.Content.ToString());
            tw.WriteLine(App.frmStats.lblSerieTwoYearsAgo.Content.ToString() + " " + App.frmStats.txtTwoLast.Content.ToString());
            tw.WriteLine(App.frmStats.lblAltreSerie.Content.ToString() + " " + App.frmStats.txtPrevious.Content.ToString());
            
        }

        private static void ScriviAnimeList(List<Anime> Lista, TextWriter tw, String Titolo)
        {
            tw.WriteLine(Environment.NewLine +Titolo + Environment.NewLine);

            foreach (Anime a in Lista)
            {
                // Counts only episodes belonging to the anime's current viewing (CurrentVisione);
                // episodes of earlier viewings of the same series are excluded.
                var PuntateViste =(from anmp in a.Anime_Visionis
                        from anmpun in anmp.Anime_Visioni_Puntates
                        select new 
                        {
                            anmp,
                            anmpun
                        }).Where(x=> x.anmp.IDVisione == a.CurrentVisione).Select(x=> x.anmpun);

                int Viste = PuntateViste.Count();

                // Progress reads as watched over total, e.g. 5 of 12 gives "5/12".
                String Progresso = Viste.ToString() + "/" + a.PuntateTotali;

                // Title and progress are combined through Functions.CreaTab with width 45; the
                // result is combined again with width 55 before locations are appended.
                String TitoloProgresso = Functions.CreaTab(a.Titolo, 45) + Progresso;

                var query = from g in App.DB.Locations//ritorna tutte le location 
                            from r in App.DB.Anime_Locations//con tutti i riferimenti anime_locations.
                            where r.IDAnime == a.ID && g.ID == r.IDLocation//poi per ogni elemento della selezione, si controlla se il riferimento locazione alla locazione è giusto e se l'id dell'anime è lo stesso
                            select g.Locazione;//se sì, ritorna la locazione con quel riferimento.


                // Locations are joined with a trailing space each, then the mastering notes
                // follow; an anime with no locations gets just the notes.
                String s = "";

                foreach (String s2 in query)
                {
                    s += s2 + " ";

                }
                s += a.NoteMasterizzazione;
                String Riga = Functions.CreaTab(TitoloProgresso, 55) + s;

                tw.WriteLine(Riga);

            }

        }


    }
}
