/*
 * Checks that Websites.Search matches an address only among the websites of the given series.
 */
using AnimeVision.Entities;
using Xunit;

namespace AnimeVision.Tests
{
    public class WebsitesTests
    {
        [Fact]
        public void SearchFindsTheAddressOfTheGivenSeries()
        {
            Anime Naruto = new Anime { ID = 1, Titolo = "Naruto" }, Mushishi = new Anime { ID = 2, Titolo = "Mushishi" };
            Naruto.Anime_Websites.Add(new Anime_Website { Website = "http://example.org/anime", Descrizione = "Naruto" });
            Mushishi.Anime_Websites.Add(new Anime_Website { Website = "http://example.org/anime", Descrizione = "Mushishi" });
            // Both series store the same address, so returning the Mushishi description shows that
            // the search is restricted to the series passed in.
            Assert.Equal("Mushishi", new Websites().Search(Mushishi, "http://example.org/anime").Descrizione);
            // An address that the series does not have yields null.
            Assert.Null(new Websites().Search(Naruto, "http://example.org/other"));
        }
    }
}
