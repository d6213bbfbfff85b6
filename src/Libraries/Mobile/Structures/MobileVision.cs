/*
 * Serializable record holding one vision's id, title and episode list.
 */
using System;
using System.Collections.Generic;

namespace AnimeVision.Libraries.Mobile.Structures
{
    [Serializable]
    public class MobileVision
    {
        public int Id;
        public string Titolo;
        public List<MobileVisionEpisode> Episodi;
    }
}
