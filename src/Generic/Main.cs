/*
 * Declares shared value types for the namespace: a struct of two integers, enumerations of filter
 * fields and report kinds, and integer constants naming comparison operators.
 */
namespace AnimeVision.Generic
{
    public struct Sequel
    {
        public int Seq;
        public int N;
    }
    public enum Filtro
    {
        /// <summary>
        /// Members take implicit values 0 through 20 in declaration order, so inserting or
        /// reordering one shifts the integer value of every later member.
        /// </summary>
        Titolo, NPuntate, Genere, Dimensioni, Anno, Locazione, Plot, Director, Studio, Fansubs, NSequel, LastDateViewed, Demographic, SongTitle, Singer, Rating, Sequels, Duration, Incomplete, NumberLocations, NumberVisions
    }
    public enum ReportType
    {
        DateViewed,
        AnimeViewingReport,
        AnimeByRating
    }
    /// <summary>
    /// Operatori di confronto dei filtri: indici di cmbOperatore ("=", ">", "<")
    /// </summary>
    public static class ConfrontoOperande
    {
        /// <summary>
        /// These are plain ints rather than an enum, so they compare directly against a combo box's
        /// selected index.
        /// </summary>
        public const int EQUAL = 0;
        public const int HIGHER = 1;
        public const int LOWER = 2;
    }
}
