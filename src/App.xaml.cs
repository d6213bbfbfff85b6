/*
 * Starts the application as a single instance per session and loads the whole program into shared
 * static state. Application_Startup checks a named mutex, warns about small screens, clears the
 * Temp folder, builds the window icon and then calls AvviaAnimeVision. AvviaAnimeVision opens or
 * creates the database, creates the entity managers and the forms, loads the addon scripts, starts
 * a background update check, loads the anime list and shows the main window. Any exception during
 * loading ends with a modal instance selection dialog.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Drawing;
using System.IO;
using System.Windows.Controls;
using System.Xml.Serialization;
using AnimeVision.Forms;
using AnimeVision.Generic;
using AnimeVision.Script;
using AnimeVision.SQL;
using System.Data.Linq;
using AnimeVision.Entities;
using System.Threading;

namespace AnimeVision
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// Entity managers shared by the whole program; they stay null until AvviaAnimeVision
        /// creates them after the database is open.
        /// </summary>
        public static Directors Direttori;
        public static Studios Studi;
        public static Genres AGenres;
        public static Locations Locazioni;
        public static Visions Visioni;
        public static Songs Canzoni;
        public static Singers Cantanti;
        public static IRCServers IRCS;
        public static FansubberTeams Fansubs;
        public static AnimeCs Animes;
        public static DemographicT Demo;
        public static Websites SitiWebs;

        /// <summary>
        /// Windows shared by the whole program; each one is created once in AvviaAnimeVision and
        /// reused.
        /// </summary>
        public static frmMain frmBase;
        public static frmStatistiche frmStats;
        public static frmImage frmImagesSubwindow;
        public static frmFansubs frmUsefulLinks;
        public static frmSplashScreen frmSplash;
        public static frmFilters frmFiltri;
        public static frmScheduler frmSchedule;
        public static frmUpdate frmAggiornamenti;
        public static AnimeVision.Source.Forms.frmMobile frmMobileSynchro;

        /// <summary>
        /// Built in Application_Startup from the Hat resource and assigned as Icon to every window
        /// that AvviaAnimeVision creates.
        /// </summary>
        public static System.Windows.Media.ImageSource icona;
        /// <summary>
        /// Made visible after TrayIcon.CreateTrayIcon runs, and only when the Trayicon setting is
        /// on.
        /// </summary>
        public static System.Windows.Forms.NotifyIcon nf;
        /// <summary>
        /// Rev of the first row of the Versions table; UpdateCheck compares it with the first line
        /// of the downloaded update file.
        /// </summary>
        public static int DBVer;
        public static ScriptManager sc;
        /// <summary>
        /// Single data context shared by the program; the entity managers insert, delete and submit
        /// through it.
        /// </summary>
        public static DBDataContext DB;
        /// <summary>
        /// Held in a static field so the named mutex stays referenced for as long as the process
        /// runs.
        /// </summary>
        public static Mutex mutex;
        public static string AppPath
        {
            // Callers append paths directly to this value, for example AppPath + "Temp\", and the
            // database path code trims its trailing backslash.
            get { return AppDomain.CurrentDomain.BaseDirectory; }
        }

        public static string AppURL
        {
            get { return AnimeVision.Properties.Settings.Default.AppURL; }
        }

        /// <summary>
        /// Runs only the first instance in the session; a second instance warns the user and shuts
        /// down without loading anything.
        /// </summary>
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            bool IsNewMutex;
            // The mutex is not owned or waited on; only IsNewMutex matters, and it is false when
            // another process in the same session already created the Local name.
            mutex = new Mutex(false, @"Local\AnimeVisionM", out IsNewMutex);
            if (IsNewMutex)
            {
                int altezza, larghezza;
                altezza = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height;
                larghezza = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width;
                // Only a warning, and loading continues; for example 1280x720 triggers it because
                // the height is below 800.
                if (larghezza < 1152 || altezza < 800)
                {
                    MessageBox.Show("Your current resolution is too low to run correctly AnimeVision. Please switch to a resolution at least 1152*800.", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                }

                // The Temp folder and its whole content are deleted recursively at every start.
                if (Directory.Exists(AppPath + @"Temp\"))
                {
                    Directory.Delete(AppPath + @"Temp\", true);
                }

                // The Hat resource is converted to a bitmap, saved as PNG into memory and decoded
                // into a WPF image source.
                MemoryStream ms = new MemoryStream();
                AnimeVision.Properties.Resources.Hat.ToBitmap().Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                icona = System.Windows.Media.Imaging.BitmapFrame.Create(ms);

                //Viene chiamata come metodo e non automaticamente per poter dare la possibilità di
                //cambiare l'istanza di database in caso di errori di connessione a quella definita di default
                //nella compilazione.
                AvviaAnimeVision();
            }
            else
            {
                MessageBox.Show("Another instance of AnimeVision is running, close that before starting another one.", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                // Shuts down before AvviaAnimeVision is called, so no form or database connection
                // is ever created here.
                System.Windows.Application.Current.Shutdown();
            }
        }

        /// <summary>
        /// Metodo che effettua il caricamento dei componenti principali di AnimeVision
        /// </summary>
        public static void AvviaAnimeVision()
        {
            // Every loading step is inside this try, so any failure, including a bad instance or
            // database path, leads to the catch block.
            try
            {
                frmSplash = new frmSplashScreen();
                frmSplash.Icon = icona;

                //Imposta il titolo del Splash Screen in base al titolo registrato a livello di Assembly
                System.Version ver = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
                frmSplash.Title = "AnimeVision " + ver;

                //Apertura dello splash screen
                frmSplash.Show();

                // UpdateObjectOnTheFly runs UpdateLayout synchronously at Render priority, so the
                // new label text is drawn before the next long step blocks the thread.
                frmSplash.lblCaricamento.Content = "Opening the connection with the DB...";
                Functions.UpdateObjectOnTheFly(frmSplash.lblCaricamento);

                //Apertura del database
                string DBPath = AnimeVision.Properties.Settings.Default.DBPath.Replace("|DataDirectory|", AppPath.TrimEnd('\\'));
                DB = new DBDataContext();
                // Built from the Instance setting and the resolved DBPath, with integrated
                // security, a 10 second connect timeout and a user instance.
                DB.Connection.ConnectionString = @"Data Source=" + AnimeVision.Properties.Settings.Default.Instance + ";AttachDbFilename=" + DBPath + ";Integrated Security=True;Connect Timeout=10;User Instance=True";

                //Al primo avvio il database viene creato dalla mappatura delle classi Linq-to-Sql
                if (!File.Exists(DBPath))
                {
                    // On first run the folder is created, a separate context with the same
                    // connection string creates the database, and a Version row with Rev 1 is
                    // added so the revision read below finds a row.
                    Directory.CreateDirectory(Path.GetDirectoryName(DBPath));
                    using (DBDataContext Nuovo = new DBDataContext(DB.Connection.ConnectionString))
                    {
                        Nuovo.CreateDatabase();
                    }
                    DB.Versions.InsertOnSubmit(new Version { Rev = 1 });
                    DB.SubmitChanges();
                }
                // The connection is opened explicitly, so later queries run on one open
                // connection.
                DB.Connection.Open();

                //Caricamento della revisione del database
                DBVer = Functions.GetRevisionDB();

                // GetRevisionDB takes Rev from the first Versions row; an empty table makes First
                // throw, which ends in the catch block.
                frmSplash.lblDBRev.Content = "DB Rev. : " + DBVer;
                Functions.UpdateObjectOnTheFly(frmSplash.lblDBRev);

                // Runs at every start; a failed shrink only shows a message.
                ShrinkDB();

                frmSplash.lblCaricamento.Content = "Loading the entity manager...";
                Functions.UpdateObjectOnTheFly(frmSplash.lblCaricamento);

                //Apertura dei gestori dei vari campi
                Studi = new Studios();
                AGenres = new Genres();
                Direttori = new Directors();
                Locazioni = new Locations();
                Visioni = new Visions();
                Cantanti = new Singers();
                // Songs receives the Singers manager, so Cantanti must be created before this
                // line.
                Canzoni = new Songs(Cantanti);
                IRCS = new IRCServers();
                Fansubs = new FansubberTeams();
                Animes = new AnimeCs();
                Demo = new DemographicT();
                SitiWebs = new Websites();

                frmSplash.lblCaricamento.Content = "Loading the forms...";
                Functions.UpdateObjectOnTheFly(frmSplash.lblCaricamento);

                //Impostazione della posizione del form delle statistiche
                frmStats = new frmStatistiche();
                // Each secondary window is placed at the position saved in the settings.
                frmStats.Top = AnimeVision.Properties.Settings.Default.PosStatY;
                frmStats.Left = AnimeVision.Properties.Settings.Default.PosStatX;
                frmStats.Icon = icona;

                frmSchedule = new frmScheduler();
                // Window_Loaded is called by hand with null event arguments because the window is
                // not shown yet, and CaricaConfig runs after it.
                frmSchedule.Window_Loaded(frmSchedule, null);
                frmSchedule.CaricaConfig();
                frmSchedule.Top = AnimeVision.Properties.Settings.Default.PosSchY;
                frmSchedule.Left = AnimeVision.Properties.Settings.Default.PosSchX;
                frmSchedule.Icon = icona;

                //Impostazione della posizione del form dei filtri
                frmFiltri = new frmFilters();
                frmFiltri.Top = AnimeVision.Properties.Settings.Default.PosFilY;
                frmFiltri.Left = AnimeVision.Properties.Settings.Default.PosFilX;
                frmFiltri.Icon = icona;

                //Creazione della finestra di sincronia con il dispositivo mobile
                frmMobileSynchro = new AnimeVision.Source.Forms.frmMobile();
                frmMobileSynchro.Icon = icona;

                //Impostazione della posizione del form dei siti internet utili
                frmUsefulLinks = new frmFansubs();
                frmUsefulLinks.Top = AnimeVision.Properties.Settings.Default.PosSubY;
                frmUsefulLinks.Left = AnimeVision.Properties.Settings.Default.PosSubX;
                frmUsefulLinks.Icon = icona;

                //Impostazione della posizione del frame principale
                frmBase = new frmMain();
                frmBase.Title = "AnimeVision " + ver;
                frmBase.Top = AnimeVision.Properties.Settings.Default.PosMainY;
                frmBase.Left = AnimeVision.Properties.Settings.Default.PosMainX;
                frmBase.Icon = icona;

                //Impostazione della lista dei Moduli
                frmBase.lstModules.ItemsSource = (new List<ListBoxItem>());

                frmAggiornamenti = new frmUpdate();
                frmAggiornamenti.Icon = icona;

                //Apertura dello script manager e caricamento degli script dei moduli
                frmSplash.lblCaricamento.Content = "Loading the addons...";
                Functions.UpdateObjectOnTheFly(frmSplash.lblCaricamento);

                // The same frmFiltri handler receives key presses from the main, links, scheduler
                // and statistics windows.
                frmBase.KeyDown += new System.Windows.Input.KeyEventHandler(frmFiltri.Window_KeyDown);

                frmUsefulLinks.KeyDown += new System.Windows.Input.KeyEventHandler(frmFiltri.Window_KeyDown);

                frmSchedule.KeyDown += new System.Windows.Input.KeyEventHandler(frmFiltri.Window_KeyDown);

                frmStats.KeyDown += new System.Windows.Input.KeyEventHandler(frmFiltri.Window_KeyDown);

                // The script manager is built from the OnLoad setting; it must exist before
                // cmdReload_Click and before Functions.GetRevision(ModuleName), which read App.sc.
                sc = new ScriptManager(AnimeVision.Properties.Settings.Default.OnLoad);

                frmBase.cmdReload_Click(null, null);

                //Thread per il controllo degli aggiornamenti
                Thread t = new Thread(Functions.UpdateCheck);
                // Passing false as Verbose means the user sees a dialog only when a newer database
                // or program revision is found. UpdateCheck posts its dialogs to
                // frmBase.Dispatcher, so frmBase has to exist before this thread starts.
                t.Start(false);

                //Caricamento degli anime
                frmSplash.lblCaricamento.Content = "Loading the animes...";
                Functions.UpdateObjectOnTheFly(frmSplash.lblCaricamento);
                frmBase.LoadAnime(false, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true);

                TrayIcon.CreateTrayIcon();

                //Apertura delle finestre
                frmSplash.lblCaricamento.Content = "Loading complete!";
                Functions.UpdateObjectOnTheFly(frmSplash.lblCaricamento);
                // The splash window is hidden, not closed, because the catch block may still call
                // Hide on it.
                frmSplash.Hide();
                frmBase.Show();
                if (AnimeVision.Properties.Settings.Default.Trayicon)
                {
                    nf.Visible = true;
                }


                //Impostazione degli owner
                frmStats.Owner = frmBase;
                // Owners are assigned only after frmBase.Show, because WPF throws when Owner is
                // set to a window that has never been shown.
                frmUsefulLinks.Owner = frmBase;
                frmFiltri.Owner = frmBase;
                frmSchedule.Owner = frmBase;

            }
            catch (Exception exc)
            {
                // Only the exception message is shown; loading stops at the failing step.
                MessageBox.Show("An error as occurred, please review your configuration" + Environment.NewLine + "The error was : \"" + exc.Message + "\"", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                frmSplash.Hide();
                // Shown modally, so this method returns only after the dialog is closed.
                frmSelectInstance selectInstance = new frmSelectInstance();
                selectInstance.Icon = icona;
                selectInstance.ShowDialog();
            }
        }

        /// <summary>
        /// Shrinks the current database with a target of 0 percent free space. Single quotes in the
        /// name are doubled, so a name a'b becomes 'a''b' in the command. A false result from
        /// Execute only shows a message.
        /// </summary>
        public static void ShrinkDB()
        {
            SQLInstruction s = new SQLInstruction("DBCC SHRINKDATABASE ('" + DB.Connection.Database.Replace("'", "''") + "',0)");

            if (!s.Execute())
            {
                MessageBox.Show("Shrink of the database unsuccessfull. The Shrink will be tried again on the next start", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
