namespace AnimeVision.Libraries.Mobile.Structures {
	using System;
	using System.Collections.Generic;
	using AnimeVision.Generic;
    using System.Xml.Serialization;

    /// <summary>
    /// Song comprensivo dei cantanti
    /// </summary>
    [Serializable]
    public class MobileSong {
        /// <summary>
        /// Titolo canzone
        /// </summary>
        public string Titolo;
        /// <summary>
        /// Tipo di canzone (OP/ED/ST)
        /// </summary>
        public string Tipo;
        /// <summary>
        /// Lista di cantanti
        /// </summary>
        public List<string> Singer;
    }
}
