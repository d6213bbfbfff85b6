/*
 * Serializable pair of strings: a location and its description.
 */
using System;

namespace AnimeVision.Libraries.Mobile.Structures
{
    [Serializable]
    public class MobileLocation
    {
        public string Locazione;
        public string Descrizione;
    }
}
