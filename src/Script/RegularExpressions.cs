using System;
using System.Globalization;
using System.Text.RegularExpressions;
using AnimeVision.Generic;

namespace AnimeVision.Script
{
    /// <summary>
    /// Controlli di validità dei valori inseriti (e-mail, date, indirizzi web)
    /// </summary>
    public static class RegularExpressions
    {
        public static bool CheckIfEmailValid(string Email)
        {
            return Regex.IsMatch(Email, @"^[\w.+-]+@[\w-]+(\.[\w-]+)+$");
        }

        /// <summary>
        /// Verifica che sia una data senza ora (gg-mm-aaaa o gg/mm/aaaa) valida
        /// </summary>
        public static bool CheckIfDateValid(string Date)
        {
            return Regex.IsMatch(Date, @"^\d{1,2}[-/.]\d{1,2}[-/.]\d{4}$") && CheckIfDateTime(Date);
        }

        /// <summary>
        /// Verifica che sia una data, con o senza ora, leggibile da Functions.ParseDateTime
        /// </summary>
        public static bool CheckIfDateTime(string Date)
        {
            DateTime Data;
            return DateTime.TryParse(Date, CultureInfo.CreateSpecificCulture("it-IT"), DateTimeStyles.None, out Data);
        }

        public static bool CheckIfURLValid(string URL)
        {
            return Functions.IsWebAddress(URL);
        }
    }
}
