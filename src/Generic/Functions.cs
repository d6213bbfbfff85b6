using System;
using System.Linq;
using System.Reflection;
using System.Configuration;
using System.Net;
using System.IO;
using System.Diagnostics;
using System.Windows;
using System.Drawing.Imaging;
using System.Windows.Media.Imaging;
using System.Windows.Controls;
using AnimeVision.Script;
using System.Windows.Threading;

#region SharpZip

using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Checksum;
using ICSharpCode.SharpZipLib.GZip;
using AnimeVision.Entities;

#endregion

namespace AnimeVision.Generic
{
    /// <summary>
    /// Struttura contenenti le funzioni generali utile al programma
    /// </summary>
    static class Functions
    {
        #region declaration
        public static char[] sepBarra = new char[] { '|' };
        public static char[] sepVirgola = new char[] { ',' };
        public static char[] sepBackslash = new char[] { '\\' };
        public static char[] sepUguale = new char[] { '=' };
        public static char[] sepMinore = new char[] { '<' };
        public static char[] sepMaggiore = new char[] { '>' };
        public static string[] sepNewLine = new string[] { Environment.NewLine }; //Per split che richiede string[]
        public static char[] sepPuntoVirgola = new char[] { ';' };
        #endregion

        #region public functions

        /// <summary>
        /// Verifica se ci sono aggiornamenti da effettuare
        /// </summary>
        /// <param name="Verbose">Oggeto da dare in input al thread</param>
        public static void UpdateCheck(object Verbose)
        {
            try
            {
                if (Properties.Settings.Default.UpdateCheck)
                {
                    WebClient myWebClient = new WebClient();
                    MemoryStream byteArray = new MemoryStream(myWebClient.DownloadData(App.AppURL+ "updates/upd4.txt"));
                    TextReader chkInizio = new StreamReader(byteArray);

                    string DBV = chkInizio.ReadLine();
                    string URL = chkInizio.ReadLine();
                    string Aggiornamento = chkInizio.ReadLine();

                    int gui_revision = GetRevision();

                    if (Convert.ToInt32(DBV) > App.DBVer)
                    {
                        // This runs on a worker thread, so the dialog is queued onto frmBase's
                        // dispatcher asynchronously.
                        App.frmBase.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (DispatcherOperationCallback)delegate
                        {
                            // The link is opened only when it parses as an absolute http or https
                            // address.
                            if (IsWebAddress(URL) && MessageBox.Show(App.frmBase, "A new DB has been released, you can't update the current version with the internal updater. Do you want to go to the download page?", "Question", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                            {
                                Process.Start(URL);
                            }
                            return null;
                        }, null);
                    }
                    else if (Convert.ToInt32(Aggiornamento) > gui_revision)
                    {
                        App.frmBase.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (DispatcherOperationCallback)delegate
                        {
                            if (IsWebAddress(URL) && MessageBox.Show(App.frmBase, "A new DB has been released, you can't update the current version with the internal updater. Do you want to go to the download page?", "Question", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                            {
                                Process.Start(URL);
                            }
                            return null;
                        }, null);
                    }
                    else if (Convert.ToBoolean(Verbose))
                    {
                        App.frmBase.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (DispatcherOperationCallback)delegate
                            {
                                MessageBox.Show(App.frmBase, "No new updates are available."
                                    , "Information", MessageBoxButton.OK, MessageBoxImage.Information);
                                return null;
                            }, null);
                    }
                }
            }
            catch (Exception)
            {
                //Viene catturata la mancanza di collegamento ad internet
            }
        }

        /// <summary>
        /// Apre in un browser il link del video
        /// </summary>
        /// <param name="Website">Percorso URL</param>
        public static void OpenWebsite(string Website)
        {
            try
            {
                // An address that fails the check does nothing, silently. Only a failing
                // Process.Start shows the warning.
                if (RegularExpressions.CheckIfURLValid(Website))
                {
                    Process.Start(Website);
                }
            }
            catch (Exception)
            {
                MessageBox.Show("Browser not configured correctly or wrong address in the field", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        internal static bool IsWebAddress(string Url)
        {
            Uri uri;
            return Uri.TryCreate(Url, UriKind.Absolute, out uri)
                && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps);
        }

        /// <summary>
        /// Returns -1 when the module has no script or no "main" procedure.
        /// </summary>
        public static int GetRevision(string ModuleName)
        {
            Script.Script s = App.sc.GetScript(ModuleName);
            int rev = -1;

            Procedure st;
            if (s != null && s.Procedures.TryGetValue("main", out st))
            {
                var revMaster = st.Istruzioni.Find(delegate(Istruzione obj) { return obj.Instruction.Contains("REV "); });
                // Takes the text after the first "REV " and drops the instruction's last
                // character. For example, "REV 12;" has the index at 0, start 4 and length 7 - 0 -
                // 5 = 2, giving 12.
                rev = Convert.ToInt32(revMaster.Instruction.Substring(revMaster.Instruction.IndexOf("REV ") + 4, revMaster.Instruction.Length - revMaster.Instruction.IndexOf("REV ") - 5));
            }
            return rev;
        }

        /// <summary>
        /// Metodo per l'aggiornamento dell'interfaccia all'interno di thread
        /// </summary>
        /// <param name="dis">Oggeto da aggiornare</param>
        public static void UpdateObjectOnTheFly(System.Windows.UIElement dis)
        {
            // Invoke is synchronous at Render priority. It forces a layout pass so a label change
            // shows while the UI thread is still busy with startup work.
            dis.Dispatcher.Invoke(DispatcherPriority.Render, (DispatcherOperationCallback)delegate { dis.UpdateLayout(); return null; }, null);
        }

        /// <summary>
        /// Restituisce le revision of the current application
        /// </summary>
        /// <returns>Revisione dell'applicazione in forma numerica</returns>
        public static int GetRevision()
        {
            System.Version gui_version = Assembly.GetExecutingAssembly().GetName().Version;
            return gui_version.Revision;
        }

        /// <summary>
        /// Restituisce le revision of the database
        /// </summary>
        /// <returns>Revisione del database in forma numerica</returns>
        public static int GetRevisionDB()
        {
            // First throws on an empty Versions table. A fresh database gets its Rev 1 row at
            // startup.
            var qv = App.DB.Versions.Select(v => v.Rev).First();
            return qv;
        }

        /// <summary>
        /// Interpreta una data e la formatta a dovere
        /// </summary>
        /// <param name="Data">Data da interpretare</param>
        /// <returns>Data modificata</returns>
        public static DateTime ParseDateTime(this string Data)
        {
            // Dates are always parsed in Italian format, whatever the system culture. For example,
            // "03/04/2010" is 3 April.
            System.Globalization.CultureInfo MyCultureInfo = System.Globalization.CultureInfo.CreateSpecificCulture("it-IT");
            return DateTime.Parse(Data, MyCultureInfo, System.Globalization.DateTimeStyles.None);
        }

        /// <summary>
        /// Aggiunge un tab a una string
        /// </summary>
        /// <param name="Stringa">Stringa alla quale applicare il tab</param>
        /// <param name="TabL">Lunghezza del tab da applicare</param>
        /// <returns>La stringa alla quale è stato aggiunto il tab</returns>
        public static string CreaTab(string Stringa, int TabL)
        {
            // PadRight never truncates, so a string already TabL long or longer comes back
            // unchanged.
            Stringa = Stringa.PadRight(TabL, ' ');
            return Stringa;
        }

        /// <summary>
        /// Cambia un'impostazione del progetto
        /// </summary>
        /// <param name="Setting">Impostazione da cambiare</param>
        /// <param name="Value">Valore dell'impostazione</param>
        public static void CambiaSetting(string Setting, object Value)
        {
            // The change is saved to disk at once. An unknown setting name throws from the
            // settings indexer.
            Properties.Settings.Default[Setting] = Value;
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Ridimensiona una immagine
        /// </summary>
        /// <param name="orig">Immagine originale</param>
        /// <param name="intWidth">Larghezza</param>
        /// <returns>Immagine ridimensionata</returns>
        public static System.IO.MemoryStream CopyAndResizeImage(System.Drawing.Image orig, int intWidth)
        {
            // orig is disposed before returning, so the caller must not use it afterwards. The
            // returned stream is positioned at its end after Save.
            System.Drawing.Image imgOriginal = orig;
            System.Drawing.Size objSize = CalculateDimensions(imgOriginal.Size, intWidth);

            System.Drawing.Bitmap imgOut = new System.Drawing.Bitmap(objSize.Width, objSize.Height);
            System.Drawing.Graphics objGraphics = System.Drawing.Graphics.FromImage(imgOut);

            // The white fill shows through transparent areas, because JPEG keeps no alpha.
            objGraphics.Clear(System.Drawing.Color.White);
            objGraphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            objGraphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            objGraphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
            objGraphics.DrawImage(imgOriginal, new System.Drawing.Rectangle(new System.Drawing.Point(0, 0), objSize));

            System.IO.MemoryStream output = new System.IO.MemoryStream();
            imgOut.Save(output, ImageFormat.Jpeg);

            objGraphics.Dispose();
            imgOriginal.Dispose();
            imgOut.Dispose();

            return output;
        }

        /// <summary>
        /// Calcola le dimensioni di una immagine in proporzione
        /// </summary>
        /// <param name="oldSize">Vecchie dimensioni</param>
        /// <param name="targetSize">Dimensioni di arrivo</param>
        /// <returns>Dimensione ridotta</returns>
        public static System.Drawing.Size CalculateDimensions(System.Drawing.Size oldSize, int targetSize)
        {
            System.Drawing.Size newSize = new System.Drawing.Size();

            newSize.Width = targetSize;
            // The width is forced to targetSize and the height is scaled by the same ratio, then
            // truncated. For example, 800x600 with target 200 gives 200x150.
            newSize.Height = (int)(oldSize.Height * ((float)targetSize / (float)oldSize.Width));

            return newSize;
        }

        /// <summary>
        /// Crea un controllo immagine a partire dai dati binari
        /// </summary>
        /// <param name="arr">Dati dell'immagine</param>
        /// <param name="Tag">Tag da associare al controllo</param>
        public static Image SetImage(byte[] arr, int Tag)
        {
            BitmapImage image = new BitmapImage();
            image.BeginInit();
            image.StreamSource = new MemoryStream(arr);
            image.EndInit();

            return new Image() { Source = image, Tag = Tag };
        }

        /// <summary>
        /// Effettua lo scroll su un listbox fino all'elemento desiderato
        /// </summary>
        /// <param name="lst">Listbox su cui effettuare lo scroll</param>
        /// <param name="itm">Elemento da selezionare</param>
        public static void SelectAnItem(ListBox lst, ListBoxItem itm)
        {
            lst.ScrollIntoView(itm);
            // IndexOf returns -1 when itm is not in the list, which clears the selection.
            lst.SelectedIndex = lst.Items.IndexOf(itm);
            lst.Focus();
        }
        #endregion
    }
}
