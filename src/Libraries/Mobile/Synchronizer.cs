using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using AnimeVision.Libraries.Mobile.Structures;
using AnimeVision.Forms;
using System.Windows.Threading;
using System.Windows;
using System.Net;

namespace AnimeVision.Libraries.Mobile
{
    public static class Synchronizer
    {
        /// <summary>
        /// Metodo di sincronizzazione da file.
        /// </summary>
        /// <param name="Filename">Percorso del file da cui importare la sincronizzazione.</param>
        public static void SynchronizeFromFile(string Filename)
        {
            List<MobileAnime> lst = ExportImport.ImportAll(Filename);
            SynchronizeFrom(lst);
        }

        /// <summary>
        /// Metodo che applica i dati ricevuti dall'esterno.
        /// </summary>
        /// <param name="lst">Lista degli anime ricevuta da applicare.</param>
        private static void SynchronizeFrom(List<MobileAnime> lst)
        {
            // Every stored vision is queued for deletion and then rebuilt from lst. With an empty
            // list no SubmitChanges runs here, so the deletion stays pending on App.DB.
            App.DB.Anime_Visionis.DeleteAllOnSubmit(App.DB.Anime_Visionis);

            Anime An;
            Anime_Visioni visione;
            Anime_Visioni_Puntate puntata;

            foreach (MobileAnime an in lst)
            {
                An = App.Animes.Search(an.Titolo);

                foreach (MobileVision dsp in an.Visions)
                {
                    visione = new Anime_Visioni();
                    visione.Titolo = dsp.Titolo;

                    foreach (MobileVisionEpisode d in dsp.Episodi)
                    {
                        puntata = new Anime_Visioni_Puntate();
                        puntata.IDPuntata = d.ID;
                        puntata.Data = d.DataVisione;
                        visione.Anime_Visioni_Puntates.Add(puntata);
                    }

                    An.Anime_Visionis.Add(visione);

                    // Submitting first lets the database assign IDVisione before it is copied into
                    // CurrentVisione.
                    App.DB.SubmitChanges();

                    if (dsp.Id == an.CurrentVision && an.CurrentVision.HasValue)
                    {
                        An.CurrentVisione = visione.IDVisione;
                        App.DB.SubmitChanges();
                    }
                }
            }

            //Aggiungo al windows dispatcher lo stato di reload che è originalmente ricevuto da un link di rete
            //e non nel thread principale
            App.frmBase.Dispatcher.Invoke(DispatcherPriority.Render, ricaricaAnime, null);
        }

        #region Dispatcher calls
        private static DispatcherOperationCallback ricaricaAnime = delegate { App.frmBase.LoadAnime(false, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true); return null; };
        #endregion // Dispatcher calls

        /// <summary>
        /// Metodo di sincronizzazione su file.
        /// </summary>
        /// <param name="Filename">Percorso completo del file su cui sincronizzare le informazioni.</param>
        public static void SynchronizeToFile(string Filename)
        {
            ExportImport.ExportAll(Filename);
        }

        public static void SynchronizeFromNet(string Url, string Username, string Password)
        {
            WebClient myWebClient = new WebClient();

            // An empty username sends the request without credentials.
            if (Username != "")
            {
                myWebClient.Credentials = new NetworkCredential(Username, Password);
            }

            MemoryStream byteArray = new MemoryStream(myWebClient.DownloadData(Url));

            List<MobileAnime> lst = ExportImport.ImportAll(byteArray);
            SynchronizeFrom(lst);
        }

        public static void SynchronizeToNet(string Url, string Username, string Password)
        {
            WebClient myWebClient = new WebClient();

            if (Username != "")
            {
                myWebClient.Credentials = new NetworkCredential(Username, Password);
            }

            MemoryStream ms = new MemoryStream();
            ms = (MemoryStream)ExportImport.ExportAll(ms);

            // UploadFile takes a file path, so the export goes through a temporary file. The
            // finally block deletes it even when the upload throws.
            using (FileStream fs = File.Open(App.AppPath + @"\net.asa", FileMode.Create))
                fs.Write(ms.ToArray(), 0, Convert.ToInt32(ms.Length));

            try
            {
                myWebClient.UploadFile(Url, App.AppPath + @"\net.asa");
            }
            finally
            {
                File.Delete(App.AppPath + @"\net.asa");
            }
        }
    }
}
