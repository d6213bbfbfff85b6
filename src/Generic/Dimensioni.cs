/*
 * Plain property holder that groups an ID, a WebClient, current and total sizes and an UpdateGroup
 * into one object. It has no logic of its own.
 */
using System.Net;

namespace AnimeVision.Generic {
    public class Dimensioni {
        private int id;
        public int ID {
            get { return id; }
            set { id = value; }
        }

        private WebClient webClient;
        public WebClient wb {
            get { return webClient; }
            set { webClient = value; }
        }

        /// <summary>
        /// Nothing here keeps CurrentSize within TotalSize or non-negative, so callers must set
        /// both.
        /// </summary>
        private int currentSize;
        public int CurrentSize {
            get { return currentSize; }
            set { currentSize = value; }
        }

        private int totalSize;
        public int TotalSize {
            get { return totalSize; }
            set { totalSize = value; }
        }

        private UpdateGroup updg;
        public UpdateGroup Updg {
            get { return updg; }
            set { updg = value; }
        }
    }
}
