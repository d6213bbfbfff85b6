/*
 * Checks Filtri.ApplyFilters on a fixed four-series catalog: case-insensitive title matching, NOT,
 * AND narrowing, OR joining, and comparison operators on the episode count. Two tests skip the
 * Distinct step of Applica to prove that a series matched several times is still returned once.
 */
using System.Collections.Generic;
using System.Linq;
using AnimeVision.Generic;
using Xunit;

namespace AnimeVision.Tests
{
    public class FiltriTests
    {
        /// <summary>
        /// The titles are chosen so that "naruto" matches IDs 1 and 2, and "mushi" matches only 4.
        /// </summary>
        static readonly List<Anime> Catalogo = new List<Anime>
        {
            new Anime { ID = 1, Titolo = "Naruto", PuntateTotali = 220 },
            new Anime { ID = 2, Titolo = "Naruto Shippuden", PuntateTotali = 500 },
            new Anime { ID = 3, Titolo = "Haibane Renmei", PuntateTotali = 13 },
            new Anime { ID = 4, Titolo = "Mushishi", PuntateTotali = 26 },
        };

        static AppFilter Filtro(Filtro Tipo, string Valore, bool NOT = false, bool AND = true, int Op = ConfrontoOperande.EQUAL)
        {
            return new AppFilter { Filter = Tipo, Valore = Valore, NOT = NOT, AND = AND, Op = Op };
        }

        static int[] Applica(bool OREnabled, params AppFilter[] Filtri)
        {
            // Distinct and sorting make the comparisons independent of order, but they would also
            // hide duplicates, which is why the duplicate tests call ApplyFilters directly.
            return AnimeVision.Generic.Filtri.ApplyFilters(Catalogo, Filtri.ToList(), OREnabled).Select(a => a.ID).Distinct().OrderBy(i => i).ToArray();
        }

        [Fact]
        public void TitleFilterIgnoresCaseByDefault()
        {
            Assert.Equal(new[] { 1, 2 }, Applica(false, Filtro(Generic.Filtro.Titolo, "naruto")));
        }

        [Fact]
        public void NotFilterKeepsTheOthers()
        {
            // NOT inverts the match: everything without "naruto" leaves IDs 3 and 4.
            Assert.Equal(new[] { 3, 4 }, Applica(false, Filtro(Generic.Filtro.Titolo, "naruto", NOT: true)));
        }

        [Fact]
        public void AndNarrowsWhileOrJoins()
        {
            // With AND, both filters must hold, so only "Naruto Shippuden" (ID 2) contains both
            // words.
            Assert.Equal(new[] { 2 }, Applica(false, Filtro(Generic.Filtro.Titolo, "naruto"), Filtro(Generic.Filtro.Titolo, "shippuden")));
            // With OR enabled, "naruto" gives 1 and 2 and "mushi" gives 4; "Haibane Renmei"
            // matches neither.
            Assert.Equal(new[] { 1, 2, 4 }, Applica(true, Filtro(Generic.Filtro.Titolo, "naruto", AND: false), Filtro(Generic.Filtro.Titolo, "mushi", AND: false)));
        }

        [Fact]
        public void OrListsASeriesMatchedTwiceOnce()
        {
            // ID 2 matches both OR filters, yet the expected array lists it only once, and no
            // Distinct is applied here.
            var Trovati = AnimeVision.Generic.Filtri.ApplyFilters(Catalogo, new List<AppFilter> { Filtro(Generic.Filtro.Titolo, "naruto", AND: false), Filtro(Generic.Filtro.Titolo, "shippuden", AND: false) }, true);
            Assert.Equal(new[] { 1, 2 }, Trovati.Select(a => a.ID).OrderBy(i => i).ToArray());
        }

        [Fact]
        public void DirectorAndStudioListASeriesWithSeveralMatchesOnce()
        {
            var Film = new Anime { ID = 5, Titolo = "Spirited Away" };
            Film.Anime_Directors.Add(new Anime_Director { Director = new Director { Direttore = "Hayao Miyazaki" } });
            Film.Anime_Directors.Add(new Anime_Director { Director = new Director { Direttore = "Goro Miyazaki" } });
            Film.Anime_Studios.Add(new Anime_Studio { Studio = new Studio { Studios = "Studio Ghibli" } });
            Film.Anime_Studios.Add(new Anime_Studio { Studio = new Studio { Studios = "Studio Ponoc" } });
            var Lista = new List<Anime> { Film };
            // Both directors contain "miyazaki" and both studios contain "studio", so Single fails
            // if each matching link adds the film again.
            Assert.Single(AnimeVision.Generic.Filtri.ApplyFilters(Lista, new List<AppFilter> { Filtro(Generic.Filtro.Director, "miyazaki") }, false));
            Assert.Single(AnimeVision.Generic.Filtri.ApplyFilters(Lista, new List<AppFilter> { Filtro(Generic.Filtro.Studio, "studio") }, false));
        }

        [Theory]
        [InlineData(ConfrontoOperande.EQUAL, new[] { 4 })]
        [InlineData(ConfrontoOperande.HIGHER, new[] { 1, 2 })]
        [InlineData(ConfrontoOperande.LOWER, new[] { 3 })]
        public void EpisodesFilterComparesWithItsOperator(int Op, int[] Attesi)
        {
            // Compared with 26 episodes: EQUAL keeps Mushishi (4); HIGHER keeps 220 and 500 (1,
            // 2); LOWER keeps 13 (3).
            Assert.Equal(Attesi, Applica(false, Filtro(Generic.Filtro.NPuntate, "26", Op: Op)));
        }
    }
}
