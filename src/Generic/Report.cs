/*
 * Builds an HTML report page from the data in App.DB, choosing one of three report kinds by Tipo.
 * The caller sets Tipo and the string parameters, can call CheckIfValid to test that they parse
 * for that kind, then calls GeneraReport. GeneraReport writes a shared header and style block into
 * one StringBuilder, passes it to the matching Execute method, which appends a table, and closes
 * the page. Parameters go into the HTML text as given.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;

namespace AnimeVision.Generic
{
    public class Report
    {
        private int id;
        private ReportType tipo;
        /// <summary>
        /// Depends on Tipo: the anime title for the viewing report, the start date for the date
        /// report, and the minimum rating for the rating report.
        /// </summary>
        private string param1;
        /// <summary>
        /// The end date for the date report and the maximum rating for the rating report; both
        /// bounds are inclusive.
        /// </summary>
        private string param2;
        /// <summary>
        /// The sort order for the rating report: exactly "Ascending" sorts upward, and any other
        /// value, null included, sorts downward.
        /// </summary>
        private string param3;
        private string param4;

        public int ID
        {
            get { return id; }
            set { id = value; }
        }

        public ReportType Tipo
        {
            get { return tipo; }
            set { tipo = value; }
        }

        public string Param1
        {
            get { return param1; }
            set { param1 = value; }
        }

        public string Param2
        {
            get { return param2; }
            set { param2 = value; }
        }

        public string Param3
        {
            get { return param3; }
            set { param3 = value; }
        }

        public string Param4
        {
            get { return param4; }
            set { param4 = value; }
        }

        /// <summary>
        /// Only the date and rating reports are checked, and any other Tipo returns true. For
        /// ratings, both params must parse as double; only the success flags count.
        /// </summary>
        public bool CheckIfValid()
        {
            bool Ret = true;

            switch (tipo)
            {
                case ReportType.DateViewed:
                    if (!Script.RegularExpressions.CheckIfDateTime(Param1) ||
                        !Script.RegularExpressions.CheckIfDateTime(Param2))
                        Ret = false;
                    break;
                case ReportType.AnimeByRating:
                    double d;
                    bool b = double.TryParse(Param1, out d), b1 = double.TryParse(Param2, out d);
                    if (!b || !b1) Ret = false;
                    break;
            }

            return Ret;
        }

        /// <summary>
        /// An unmatched Tipo yields a page with only the header and the closing tags.
        /// </summary>
        public string GeneraReport()
        {
            StringBuilder sb = new StringBuilder(2000);

            // Header
            sb.Append("<html xmlns=\"http://www.w3.org/1999/xhtml\" ><head>");
            sb.Append("<style type=\"text/css\"> table { border-width:thin; border-style:solid; border-color:Black; }");
            sb.Append("table.maint { width:50% }");
            sb.Append("table.Internal { width:90% }");
            sb.Append("td { border-width:thin; border-style:solid; border-color:Black; }");
            sb.Append("div { text-align:center; } div.animes { text-align:center; color:#000080; }");
            sb.Append("div.titles { text-align:center; color:#0000AA; }</style>");
            sb.Append("<title>Report Page</title> </head><body>");

            switch (Tipo)
            {
                case ReportType.AnimeViewingReport:
                    ExecuteAnimeViewingReport(ref sb);
                    break;
                case ReportType.DateViewed:
                    ExecuteDateViewed(ref sb);
                    break;
                case ReportType.AnimeByRating:
                    ExecuteAnimeRating(ref sb);
                    break;
            }

            sb.Append("</body></html>");

            return sb.ToString();
        }

        /// <summary>
        /// One row of title and rating for each anime rated from Param1 to Param2; ties are ordered
        /// by title. Convert.ToSingle throws on text that is not a number.
        /// </summary>
        private void ExecuteAnimeRating(ref StringBuilder s)
        {
            s.Append("<table class=\"maint\"><tr><td colspan=\"3\"><div>Anime by Rating Report</div></td></tr>");
            s.Append("<tr><td colspan=\"3\"><div>");
            s.Append("Minimum " + Param1 + " - Maximum " + Param2 + "</div></td></tr>");

            var animes = App.DB.Animes.Where(a => a.Rating >= Convert.ToSingle(Param1) && a.Rating <= Convert.ToSingle(Param2)).AsParallel();

            if (Param3 == "Ascending") animes = animes.OrderBy(i => i.Rating).ThenBy(i => i.Titolo);
            else animes = animes.OrderByDescending(i => i.Rating).ThenBy(i => i.Titolo);

            foreach (Anime an in animes)
            {
                s.Append("<tr><td><div class=\"animes\">" + an.Titolo + "</div></td><td><div>" + an.Rating + "</div></tr>");
            }

            s.Append("</table>");
        }

        /// <summary>
        /// Lists each anime that has an episode dated in the range, sorted by title, with the
        /// episode count and minutes, then a totals row.
        /// </summary>
        private void ExecuteDateViewed(ref StringBuilder s)
        {
            s.Append("<table class=\"maint\"><tr><td colspan=\"3\"><div>Anime by Date Range Report</div></td></tr>");
            s.Append("<tr><td colspan=\"3\"><div>");
            s.Append("From " + Param1 + " To " + Param2 + "</div></td></tr>");

            DateTime D1 = Functions.ParseDateTime(this.Param1);
            DateTime D2 = Functions.ParseDateTime(this.Param2);

            // Distinct keeps an anime once even when several of its episodes fall in the range.
            var animeViste = (from visus in App.DB.Anime_Visioni_Puntates
                   where visus.Data >= D1 && visus.Data <= D2
                   select visus.Anime_Visioni.Anime).AsEnumerable().Distinct();

            // Counts only episodes of the anime's current viewing (IDVisione equal to
            // CurrentVisione), so an anime found through another viewing can show 0.
            var animes = (from anim in animeViste
                         select new { anime = anim, punt = anim.Anime_Visionis.SelectMany(aniv => aniv.Anime_Visioni_Puntates, (aniv, anivv) => new { aniv, anivv }).Where(b => (b.aniv.IDVisione == anim.CurrentVisione) && (b.anivv.Data >= D1) && (b.anivv.Data <= D2)).Select(i => i.anivv).Count() }).AsEnumerable();

            animes = animes.OrderBy(a => a.anime.Titolo);

            foreach (var an in animes)
            {
                // Minutes are Duration times the count; 24 minutes and 5 episodes give 120
                // Minutes.
                s.Append("<tr><td><div class=\"animes\">" + an.anime.Titolo + "</div></td><td><div>" + an.punt + "</div></td><td><div>" + an.anime.Duration * an.punt + " Minutes</div></tr>");
            }

            // With no matching anime, only the header rows remain.
            if (animes.Count() > 0)
                s.Append("<tr><td colspan=\"2\"><div>Total Number of Episodes : " + animes.Sum(a => a.punt).ToString() + "</div></td><td>" + animes.Sum(a => a.punt * a.anime.Duration).ToString() + " Minutes</td></tr>");

            s.Append("</table>");
        }

        /// <summary>
        /// One nested table per viewing of the anime titled Param1. Single throws unless exactly
        /// one anime has that title.
        /// </summary>
        private void ExecuteAnimeViewingReport(ref StringBuilder s)
        {
            var visioni = App.DB.Animes.Where(a => a.Titolo == this.Param1).Select(a => a.Anime_Visionis).Single();

            s.Append("<table class=\"maint\"><tr><td colspan=\"3\"><div>Anime Viewing Report</div></td></tr>");
            s.Append("<tr><td colspan=\"3\"><div>");
            s.Append("Anime : " + Param1 + "</div></td></tr>");

            foreach (Anime_Visioni a in visioni)
            {
                s.Append("<tr><td colspan=\"3\"><div><br /><table class=\"Internal\"><tr><td colspan=\"3\"><div class=\"titles\">" + a.Titolo + " Vision</div></td></tr>");

                // Groups episodes by calendar day, dropping the time of day.
                var vis = a.Anime_Visioni_Puntates.GroupBy(P => P.Data.Date).Select(g => new { Key = g.Key, Num = g.Count() });

                foreach (var da in vis)
                {
                    // Remaining is cumulative: with 12 total, 3 watched the first day and 2 the
                    // second, it shows 9 then 7.
                    s.Append("<tr><td><div>" + da.Key.Date.ToString("dd/MM/yyyy") + "</div></td><td><div>" + da.Num.ToString() + " Episodes Viewed</div></td><td><div>" + (a.Anime.PuntateTotali - a.Anime_Visioni_Puntates.Where(av => av.Data.Date <= da.Key.Date).Select(av => av.IDPuntata).Count()) + " Episodes Remaining</div></td></tr>");
                }

                s.Append("<tr><td colspan=\"3\"><div class=\"titles\">Statistics</div></td></tr>");
                // The first episode on the 1st and the last on the 3rd gives 3 Days; .Days drops
                // part days. It is skipped when there are no episodes, since Max and Min would
                // throw.
                if (a.Anime_Visioni_Puntates.Count > 0)
                    s.Append("<tr><td colspan=\"3\"><div>TimeFrame : " + ((a.Anime_Visioni_Puntates.Max(a1 => a1.Data) - a.Anime_Visioni_Puntates.Min(a1 => a1.Data)).Days + 1) + " Days</div></td></tr>");

                s.Append("</table><br /></div></td></tr>");
            }
            s.Append("</table>");
        }
    }
}
