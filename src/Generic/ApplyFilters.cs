/*
 * Filters an in-memory list of Anime against an ordered list of AppFilter criteria. ApplyFilters
 * walks the filters and dispatches on each Filtro kind to one predicate method, which returns the
 * matching subset of the current list. It passes that subset to ApplyORAND, which first inverts it
 * through ApplyNOT when the filter is negated. ApplyORAND then either narrows the running list
 * (AND) or merges the subset into an accumulated union (OR). Numeric and date criteria parse
 * fil.Valore and go through Confronto, text criteria follow the CaseSensitive setting, and sequel
 * criteria recurse over Sequel ID links.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace AnimeVision.Generic
{
    /// <summary>
    /// Has no fields and only static methods; the only outside state read is App.DB and
    /// Properties.Settings.Default.CaseSensitive.
    /// </summary>
    class Filtri
    {
        /// <summary>
        /// Turns a filter's match set into its final set: for a negated filter, the complement
        /// within lst, otherwise the matches themselves.
        /// </summary>
        static List<Anime> ApplyNOT(List<Anime> lst, AppFilter fil, List<Anime> man)
        {
            // Example: lst {A,B,C}, man {B}, NOT set gives {A,C}; Except also collapses any
            // duplicates in lst.
            if (fil.NOT)
                lst = lst.Except(man).ToList();
            else
                lst = man;
            return lst;
        }
        /// <summary>
        /// lst, OR and man are all ref so the caller's running list, union and match set are
        /// updated in place across successive calls.
        /// </summary>
        static void ApplyORAND(ref List<Anime> lst, ref List<Anime> OR,AppFilter fil, ref List<Anime> man)
        {
            // man is overwritten with the post-NOT set so the AND and OR branches both see
            // negation already applied.
            man = ApplyNOT(lst, fil, man);
            // AND replaces the running list, so later filters only search what survived; OR leaves
            // lst untouched and only grows the union.
            if (fil.AND)
                lst = man;
            else
                OR.AddRange(man.Except(OR));
        }
        /// <summary>
        /// Returns either the narrowed list or the OR union depending on OREnabled, ignoring
        /// whichever of the two the filters did not build.
        /// </summary>
        public static List<Anime> ApplyFilters(List<Anime> lst, List<AppFilter> Filtri, bool OREnabled)
        {
            // Union built up by every filter whose AND flag is false; starts empty, so an
            // OR-enabled call with no OR filters returns an empty list.
            var OR = new List<Anime>();
            
            // Filters run in list order, and order matters for AND: each one searches only the
            // list left by the previous AND filters.
            foreach (var f in Filtri)
            {
                // Split for every filter, but only the Fansubs, Studio, Director, Genere and
                // Locazione cases use the pieces; the others read the whole fil.Valore.
                var valori = f.Valore.Split(Functions.sepVirgola);
                switch (f.Filter)
                {
                    case Filtro.LastDateViewed:
                        // man is declared in this case but is in scope for the whole switch, so
                        // the later cases reuse it.
                        var man = ApplyLastDateViewed(lst, f);
                        ApplyORAND(ref lst, ref OR, f, ref man);
                        break;
                    case Filtro.Fansubs:
                        // Each value is applied as its own step: with AND, "Action,Comedy" under
                        // Genere first keeps Action titles, then keeps those also tagged Comedy;
                        // with OR, the union gets both sets.
                        foreach (var i in valori)
                        {
                            man = ApplyFansubs(lst, i);
                            ApplyORAND(ref lst, ref OR, f, ref man);
                        }
                        break;
                    case Filtro.Studio:
                        foreach (var i in valori)
                        {
                            man = ApplyStudio(lst, i);
                            ApplyORAND(ref lst, ref OR, f, ref man);
                        }
                        break;
                    case Filtro.Director:
                        foreach (var i in valori)
                        {
                            man = ApplyDirector(lst, i);
                            ApplyORAND(ref lst, ref OR, f, ref man);
                        }
                        break;
                    case Filtro.Titolo:
                        man = ApplyTitolo(lst, f);
                        ApplyORAND(ref lst, ref OR, f, ref man);
                        break;
                    case Filtro.NPuntate:
                        man = ApplyNPuntate(lst, f);
                        ApplyORAND(ref lst, ref OR, f, ref man);
                        break;
                    case Filtro.Genere:
                        foreach (var i in valori)
                        {
                            man = ApplyGenere(lst, i);
                            ApplyORAND(ref lst, ref OR, f, ref man);
                        }
                        break;
                    case Filtro.Dimensioni:
                        man = ApplyDimensioni(lst,f);
                        ApplyORAND(ref lst, ref OR, f, ref man);
                        break;
                    case Filtro.Anno:
                        man = ApplyAnno(lst, f);
                        ApplyORAND(ref lst, ref OR, f, ref man);
                        break;
                    case Filtro.NSequel:
                        man = ApplyNSequel(lst, f);
                        ApplyORAND(ref lst, ref OR, f, ref man);
                        break;
                    case Filtro.Locazione:
                        foreach (var i in valori)
                        {
                            man = ApplyLocazione(lst, i);
                            ApplyORAND(ref lst, ref OR, f, ref man);
                        }
                        break;
                    case Filtro.Plot:
                        man = ApplyPlot(lst, f);
                        ApplyORAND(ref lst, ref OR, f, ref man);
                        break;
                    case Filtro.Demographic:
                        man = ApplyDemographic(lst, f);
                        ApplyORAND(ref lst, ref OR, f, ref man);
                        break;
                    case Filtro.SongTitle:
                        man = ApplySongTitle(lst, f);
                        ApplyORAND(ref lst, ref OR, f, ref man);
                        break;
                    case Filtro.Singer:
                        man = ApplySinger(lst, f);
                        ApplyORAND(ref lst, ref OR, f, ref man);
                        break;
                    case Filtro.Rating:
                        man = ApplyRating(lst, f);
                        ApplyORAND(ref lst, ref OR, f, ref man);
                        break;
                    case Filtro.Sequels: man = ApplySequels(lst, f); ApplyORAND(ref lst, ref OR, f, ref man); break;
                    case Filtro.Duration: man = ApplyDuration(lst, f); ApplyORAND(ref lst, ref OR, f, ref man); break;
                    case Filtro.Incomplete: man = ApplyIncomplete(lst, f); ApplyORAND(ref lst, ref OR, f, ref man); break;
                    case Filtro.NumberLocations: man = ApplyNumberLocations(lst, f); ApplyORAND(ref lst, ref OR, f, ref man); break;
                    case Filtro.NumberVisions: man = ApplyNumberVisions(lst, f); ApplyORAND(ref lst, ref OR, f, ref man); break;
                }
            }
            // A Filtro value with no case here changes neither list and is silently skipped.
            if (OREnabled)
                return OR;
            return lst;
        }

        static List<Anime> ApplyNumberVisions(List<Anime> lst, AppFilter fil)
        {
            // Convert.ToInt32 runs once per anime inside the lambda and throws FormatException if
            // fil.Valore is not an integer.
            return lst.FindAll(a => Confronto(a.Anime_Visionis.Count.CompareTo(Convert.ToInt32(fil.Valore)), fil)).AsParallel().ToList();
        }

        static List<Anime> ApplyNumberLocations(List<Anime> lst, AppFilter fil)
        {
            return lst.FindAll(a => Confronto(a.Anime_Locations.Count.CompareTo(Convert.ToInt32(fil.Valore)), fil)).AsParallel().ToList();
        }

        /// <summary>
        /// Convert.ToBoolean accepts "True"/"False" in any letter case and throws on other text.
        /// </summary>
        static List<Anime> ApplyIncomplete(List<Anime> lst, AppFilter fil)
        {
            return lst.FindAll(a => a.IncompleteSubs == Convert.ToBoolean(fil.Valore)).AsParallel().ToList();
        }

        static List<Anime> ApplyDuration(List<Anime> lst, AppFilter fil)
        {
            return lst.FindAll(a => Confronto(a.Duration.CompareTo(Convert.ToInt32(fil.Valore)), fil)).AsParallel().ToList();
        }

        static List<Anime> ApplyRating(List<Anime> lst, AppFilter fil)
        {
            // Rating is compared as a float; Convert.ToSingle parses with the current culture's
            // decimal separator.
            return lst.FindAll(a => Confronto(a.Rating.CompareTo(Convert.ToSingle(fil.Valore)),fil)).AsParallel().ToList();
        }

        /// <summary>
        /// Matches a singer by exact name rather than substring; the join through
        /// App.DB.SongAuthors links each song author's ID to the author record whose Name is
        /// tested.
        /// </summary>
        static List<Anime> ApplySinger(List<Anime> lst, AppFilter fil)
        {
            if (Properties.Settings.Default.CaseSensitive)
            return lst.SelectMany(a => a.Anime_Songs, (a, ag) => new { a, ag })
                .SelectMany(a => a.ag.Anime_Songs_Authors, (a, asa) => new { a, asa })
                .SelectMany(a => App.DB.SongAuthors, (a, ags) => new { a, ags })
                .Where(a => a.a.asa.SongAuthor.ID == a.ags.ID && a.ags.Name == fil.Valore)
                .Select(a => a.a.a.a)
                .AsParallel()
                .Distinct()
                .ToList();
            // Case-insensitive branch lowers both sides before the exact comparison.
            return lst.SelectMany(a => a.Anime_Songs, (a, ag) => new { a, ag })
                .SelectMany(a => a.ag.Anime_Songs_Authors, (a, asa) => new { a, asa })
                .SelectMany(a => App.DB.SongAuthors, (a, ags) => new { a, ags })
                .Where(a => a.a.asa.SongAuthor.ID == a.ags.ID && a.ags.Name.ToLower()==fil.Valore.ToLower())
                .Select(a => a.a.a.a)
                .AsParallel()
                .Distinct()
                .ToList();
        }

        /// <summary>
        /// Keeps an anime if any of its songs' titles contains fil.Valore as a substring; Distinct
        /// removes repeats from multiple matching songs.
        /// </summary>
        static List<Anime> ApplySongTitle(List<Anime> lst, AppFilter fil)
        {
            if (Properties.Settings.Default.CaseSensitive)
                return lst
               .SelectMany(a => a.Anime_Songs, (a, ag) => new { a, ag })
               .Where(a => a.ag.Titolo.Contains(fil.Valore))
               .Select(a => a.a)
               .AsParallel()
               .Distinct()
               .ToList();
            return lst
               .SelectMany(a => a.Anime_Songs, (a, ag) => new { a, ag })
               .Where(a => a.ag.Titolo.ToLower().Contains(fil.Valore.ToLower()))
               .Select(a => a.a)
               .AsParallel()
               .Distinct()
               .ToList();
        }

        /// <summary>
        /// The null check drops anime with no Demographic1 before Name is read; the match is
        /// whole-name equality, not substring.
        /// </summary>
        static List<Anime> ApplyDemographic(List<Anime> lst, AppFilter fil)
        {
            if (Properties.Settings.Default.CaseSensitive)
                return lst.FindAll(a => a.Demographic1 != null && a.Demographic1.Name == fil.Valore).AsParallel().ToList();
            return lst.FindAll(a => a.Demographic1 != null && a.Demographic1.Name.ToLower() == fil.Valore.ToLower()).AsParallel().ToList();
        }

        static List<Anime> ApplyPlot(List<Anime> lst, AppFilter fil)
        {
            // Substring search in the plot text, Trama.
            if (Properties.Settings.Default.CaseSensitive)
                return lst.FindAll(a => a.Trama.Contains(fil.Valore)).AsParallel().ToList();
            return lst.FindAll(a => a.Trama.ToLower().Contains(fil.Valore.ToLower())).AsParallel().ToList();
        }

        static List<Anime> ApplyLocazione(List<Anime> lst, String val)
        {
            // Location names must equal the trimmed value exactly, unlike Studio, Director and
            // Fansubs, which test containment.
            return lst.SelectMany(a => a.Anime_Locations, (a, al) => new { a, al })
                .Where(a => a.al.Location.Locazione == val.Trim())
                .Select(a => a.a)
                .AsParallel()
                .ToList();
        }

        static List<Anime> ApplyNSequel(List<Anime> lst, AppFilter fil)
        {
            // Starts SequelRico at depth 1, so fil.Valore is the number of sequel links required
            // within lst; 0 returns lst unchanged.
            return SequelRico(lst, Convert.ToInt32(fil.Valore), 1).ToList();
        }
        static List<Anime> ApplyAnno(List<Anime> lst, AppFilter fil)
        {
            // Only the year of StartRun is compared, so EQUAL 2005 keeps anything that began at
            // any time in 2005.
            return lst.FindAll(a => Confronto(a.StartRun.Year.CompareTo(Convert.ToInt32(fil.Valore)),fil)).AsParallel().ToList();
        }
        static List<Anime> ApplyDimensioni(List<Anime> lst, AppFilter fil)
        {
            return lst.FindAll(a => Confronto(a.Dimensioni.CompareTo(Convert.ToInt32(fil.Valore)),fil)).AsParallel().ToList();
        }
        static List<Anime> ApplyGenere(List<Anime> lst, String val)
        {
            // Genre names must equal the trimmed value exactly; Distinct covers an anime linked to
            // the same genre more than once.
            return lst.SelectMany(a => a.Anime_Generis, (a, ag) => new { a, ag })
                .Where(a => a.ag.Generi.Genere == val.Trim())
                .Select(a => a.a)
                .AsParallel()
                .Distinct()
                .ToList();
        }
        static List<Anime> ApplyNPuntate(List<Anime> lst, AppFilter fil)
        {
            return lst.FindAll(a => Confronto(a.PuntateTotali.CompareTo(Convert.ToInt32(fil.Valore)),fil)).AsParallel().ToList();
        }
        static List<Anime> ApplyTitolo(List<Anime> lst, AppFilter fil)
        {
            if (Properties.Settings.Default.CaseSensitive)
                return lst.FindAll(a => a.Titolo.Contains(fil.Valore)).AsParallel().ToList();
            else
                return lst.FindAll(a => a.Titolo.ToLower().Contains(fil.Valore.ToLower())).AsParallel().ToList();
        }
        static List<Anime> ApplyDirector(List<Anime> lst, String val)
        {
            // Director, Studio and Fansubs filters test whether the name contains the trimmed
            // value, so "Mi" matches any name containing it.
            if (Properties.Settings.Default.CaseSensitive)
                return lst.SelectMany(a => a.Anime_Directors, (a, ag) => new { a, ag })
                .Where(a => a.ag.Director.Direttore.Contains(val.Trim()))
                .Select(a => a.a)
                .AsParallel()
                .Distinct()
                .ToList();
            return lst.SelectMany(a => a.Anime_Directors, (a, ag) => new { a, ag })
                .Where(a => a.ag.Director.Direttore.ToLower().Contains(val.Trim().ToLower()))
                .Select(a => a.a)
                .AsParallel()
                .Distinct()
                .ToList();
        }
        static List<Anime> ApplyStudio(List<Anime> lst, String val)
        {
            if (Properties.Settings.Default.CaseSensitive)
                return lst.SelectMany(a => a.Anime_Studios, (a, ag) => new { a, ag })
                .Where(a => a.ag.Studio.Studios.Contains(val.Trim()))
                .Select(a => a.a)
                .AsParallel()
                .Distinct()
                .ToList();
            return lst.SelectMany(a => a.Anime_Studios, (a, ag) => new { a, ag })
                .Where(a => a.ag.Studio.Studios.ToLower().Contains(val.Trim().ToLower()))
                .Select(a => a.a)
                .AsParallel()
                .Distinct()
                .ToList();
        }
        static List<Anime> ApplyFansubs(List<Anime> lst, String val)
        {
            if (Properties.Settings.Default.CaseSensitive)
                return lst.SelectMany(a => a.Anime_Fansubbers, (a, ag) => new { a, ag })
                    .Where(a => a.ag.Fansubber.Nome.Contains(val.Trim()))
                    .Select(a => a.a)
                    .AsParallel()
                    .Distinct()
                    .ToList();
            return lst.SelectMany(a => a.Anime_Fansubbers, (a, ag) => new { a, ag })
                .Where(a => a.ag.Fansubber.Nome.ToLower().Contains(val.Trim().ToLower()))
                .Select(a => a.a)
                .AsParallel()
                .Distinct()
                .ToList();
        }
        /// <summary>
        /// Keeps an anime if any episode of any of its viewings satisfies the date comparison with
        /// fil.Valore.
        /// </summary>
        static List<Anime> ApplyLastDateViewed(List<Anime> lst, AppFilter fil)
        {
            return lst.SelectMany(a => a.Anime_Visionis, (a, ag) => new { a, ag })
                .SelectMany(a => a.ag.Anime_Visioni_Puntates, (a, agg) => new { a, agg })
                .Where(a => Confronto(Functions.ParseDateTime(a.agg.Data.ToString("dd-MM-yyyy")).CompareTo(Functions.ParseDateTime(fil.Valore)), fil))
                .Select(a => a.a.a)
                .AsParallel()
                .Distinct()
                .ToList();
        }


        /// <summary>
        /// Maps a CompareTo result (negative, zero, positive) onto the filter's operator, e.g.
        /// Duration 30 against Valore 24 gives p&gt;0, so HIGHER passes and EQUAL and LOWER fail.
        /// </summary>
        private static bool Confronto(int p, AppFilter fil)
        {
            switch (fil.Op)
            {
                case ConfrontoOperande.EQUAL: if (p == 0) return true; break;
                case ConfrontoOperande.HIGHER: if (p > 0) return true; break;
                case ConfrontoOperande.LOWER: if (p < 0) return true; break;
            }
            // Any operator other than EQUAL, HIGHER or LOWER rejects every item.
            return false;
        }

        static List<Anime> ApplySequels(List<Anime> lst,AppFilter fil)
        {
            // Starts NSequels at depth 0, so fil.Valore counts how many sequel links must follow
            // each kept anime, looked up in the whole database.
            return NSequels(lst,Convert.ToInt32(fil.Valore),0).ToList();
        }
        /// <summary>
        /// Keeps each anime in Actual that has a chain of at least MaxProf sequels in
        /// App.DB.Animes. It gets the result by recursing forward along Sequel IDs and then keeping
        /// only items whose sequel survived the deeper level.
        /// </summary>
        public static IEnumerable<Anime> NSequels(IEnumerable<Anime> Actual,Int32 MaxProf,Int32 Prof)
        {
            // Base case: at full depth every remaining item counts as reached; MaxProf 0 keeps
            // everything.
            if (MaxProf == 0||MaxProf==Prof)
                return Actual;
            var seqs = Actual.Where(a => a.Sequel != null);
            // The whole Animes table is materialised by ToList before the join, so each recursion
            // level loads every anime.
            var ss = from a in App.DB.Animes select a;
            // Example with DB chain A->B->C, Actual {A}, MaxProf 2: level 0 finds {B}, level 1
            // finds {C}, level 2 returns {C}; B is kept since its Sequel is C, then A since its
            // Sequel is B. With MaxProf 3, C has no sequel, so the chain empties and A is dropped.
            var mp = ss
                .ToList()
                .SelectMany(a => seqs, (a, i) => new { a, i })
                .Where(a => a.a.ID == a.i.Sequel)
                .Select(a => a.a);
            var res = NSequels(mp.ToList(), MaxProf, Prof + 1);
            // Intersect with Actual also yields each kept anime once, even if several res items
            // matched.
            Actual = Actual.Intersect(Actual.SelectMany(i => res, (i, rr) => new { i, rr })
                .Where(a => a.i.Sequel == a.rr.ID)
                .Select(a => a.i));
            return Actual;
        }

        /// <summary>
        /// Works only inside Actual: each pass keeps the anime that are the Sequel of some other
        /// anime in the current set, and passes repeat for depths Prof through MaxProf.
        /// </summary>
        public static IEnumerable<Anime> SequelRico(IEnumerable<Anime> Actual, Int32 MaxProf, Int32 Prof)
        {
            // MaxProf 0 disables the filter and returns the input unchanged.
            if (MaxProf == 0)
                return Actual;
            var res = Actual;
            // Example with A->B->C (A.Sequel is B's ID, B.Sequel is C's ID), MaxProf 2, Prof 1:
            // pass 1 keeps {B,C}, pass 2 keeps {C}, so only anime at least two links down a chain
            // remain.
            if (Prof <= MaxProf)
                res = Actual.SelectMany(an => Actual.Where(a => a.Sequel != null), (an, m) => new { an, m })
                .Where(a => a.an.ID == a.m.Sequel)
                .Select(a => a.an)
                .AsParallel()
                .ToList()
                .AsEnumerable();
            // Recursion stops once Prof reaches MaxProf, so exactly MaxProf passes run when
            // starting from 1.
            if (Prof < MaxProf)
                return SequelRico(res, MaxProf, Prof + 1);
            return res;
        }
    }
}
