/*
 * Attaches every event handler of the main window and its tabs to the named controls in one pass,
 * so the window only reacts to input after this method has run. Several controls share a single
 * handler, so such a handler must work out from its sender which control raised the event. Many
 * check boxes send both Checked and Unchecked to the same handler, which must therefore read the
 * current state rather than assume one. Each += adds another subscription, so calling this method
 * a second time would make every handler run twice per event.
 */
using System.Windows;
using System.Windows.Controls;

namespace AnimeVision.Forms {

    public partial class frmMain : Window {
        private void InitializeControls() {
            // Loaded is only caught if this runs before the window is shown; attached later,
            // Window_Loaded would never run.
            Loaded += Window_Loaded;
            Closing += Window_Closing;
            LocationChanged += Window_LocationChanged;

            // The four series lists share ListSelectionChanged and ListGotFocus, so a change to
            // either handler affects all four lists at once.
            lstSerieInVisione.SelectionChanged += ListSelectionChanged;
            lstSerieInVisione.GotFocus += ListGotFocus;
            lstSerieOngoing.SelectionChanged += ListSelectionChanged;
            lstSerieOngoing.GotFocus += ListGotFocus;
            lstSerieViste.SelectionChanged += ListSelectionChanged;
            lstSerieViste.GotFocus += ListGotFocus;
            lstSerieDaVedere.SelectionChanged += ListSelectionChanged;
            lstSerieDaVedere.GotFocus += ListGotFocus;

            cmdEdit.Click += cmdEdit_Click;
            cmdDelete.Click += cmdDelete_Click;
            cmdExport.Click += cmdExport_Click;
            cmdChangeImage.Click += cmdChangeImage_Click;

            // The episode-count, size and episode-duration boxes all filter typed text through
            // txtDimensioni_PreviewTextInput, so tightening that filter changes all three.
            txtPuntateTotali.PreviewTextInput += txtDimensioni_PreviewTextInput;
            imgAnime.MouseLeftButtonDown += imgAnime_MouseLeftButtonDown;
            txtDimensioni.PreviewTextInput += txtDimensioni_PreviewTextInput;
            txtEpDuration.PreviewTextInput += txtDimensioni_PreviewTextInput;
            // The duration box also reacts to finished edits, which PreviewTextInput does not
            // cover, for example pasted text.
            txtEpDuration.TextChanged += txtEpDuration_TextChanged;
            cmdCalc.Click += cmdCalc_Click;
            cmdPiuEp.Click += cmdPiuEp_Click;
            cmdMenoEp.Click += cmdMenoEp_Click;
            cmbSequel.SelectionChanged += cmbSequel_SelectionChanged;
            cmdOpen.Click += cmdOpen_Click;
            cmdNextVisione.Click += cmdNextVisione_Click;
            cmdPrevVisione.Click += cmdPrevVisione_Click;
            cmdAddVisione.Click += cmdAddVisione_Click;
            cmdpiu.Click += cmdpiu_Click;
            cmdMeno.Click += cmdMeno_Click;
            cmdDeleteVision.Click += cmdDeleteVision_Click;
            cmdEditVision.Click += cmdEditVision_Click;
            // The scheduled check box, unlike most check boxes here, has separate handlers for
            // each state.
            chkScheduled.Checked += chkScheduled_Checked;
            chkScheduled.Unchecked += chkScheduled_Unchecked;
            cmdViewP.Click += cmdViewP_Click;

            cmbStudio.SelectionChanged += cmbStudio_SelectionChanged;
            cmbStudio.KeyDown += cmbStudio_KeyDown;
            lstStudio.SelectionChanged += lstStudio_SelectionChanged;
            // The studio, director and genre lists all share ListBoxKeyDown.
            lstStudio.KeyDown += ListBoxKeyDown;
            cmdSAdd.Click += cmdSAdd_Click;
            cmdSDel.Click += cmdSDel_Click;
            cmbDirector.SelectionChanged += cmbDirector_SelectionChanged;
            cmbDirector.KeyDown += cmbDirector_KeyDown;
            lstDirector.SelectionChanged += lstDirector_SelectionChanged;
            lstDirector.KeyDown += ListBoxKeyDown;
            cmdDAdd.Click += cmdDAdd_Click;
            cmdDDel.Click += cmdDDel_Click;
            // Both states reach chkDBChangeS_Checked; the same pattern repeats for the director,
            // song, genre and settings check boxes below.
            chkDBChangeS.Checked += chkDBChangeS_Checked;
            chkDBChangeS.Unchecked += chkDBChangeS_Checked;
            chkDBChangeD.Checked += chkDBChangeD_Checked;
            chkDBChangeD.Unchecked += chkDBChangeD_Checked;

            treeLocation.SelectionChanged += treeLocation_SelectionChanged;
            // Both location text boxes share one key handler.
            txtDescrizioneLocation.KeyDown += txtLocazione_KeyDown;
            txtLocazione.KeyDown += txtLocazione_KeyDown;
            cmdSave.Click += cmdSave_Click;
            cmdDeleteL.Click += cmdDeleteL_Click;
            cmdAddL.Click += cmdAddL_Click;

            lstSongs.SelectionChanged += lstSongs_SelectionChanged;
            lstSongs.KeyDown += lstSongs_KeyDown;
            // Title, singer and song-type fields share txtSTitle_KeyDown, so a key rule added
            // there applies to all three.
            txtSTitle.KeyDown += txtSTitle_KeyDown;
            cmdEditSongs.Click += cmdEditSongs_Click;
            cmdDeleteSongs.Click += cmdDeleteSongs_Click;
            cmdAddSongs.Click += cmdAddSongs_Click;
            cmbSinger.KeyDown += txtSTitle_KeyDown;
            cmbSinger.SelectionChanged += cmbSinger_SelectionChanged;
            chkDBChangeSong.Checked += chkDBChangeSong_Checked;
            chkDBChangeSong.Unchecked += chkDBChangeSong_Checked;
            txtSongType.KeyDown += txtSTitle_KeyDown;
            lstSingers.SelectionChanged += lstSingers_SelectionChanged;
            cmdAddS.Click += cmdAddS_Click;
            cmdDelS.Click += cmdDelS_Click;

            lstModules.SelectionChanged += lstModules_SelectionChanged;
            cmdImport.Click += cmdImport_Click;
            cmdDeleteModule.Click += cmdDeleteModule_Click;
            cmdEditModule.Click += cmdEditModule_Click;
            cmdRunModule.Click += cmdRunModule_Click;
            cmdReload.Click += cmdReload_Click;
            lstReport.SelectionChanged += lstReport_SelectionChanged;
            cmbTipoReport.SelectionChanged += cmbTipoReport_SelectionChanged;
            cmdRAdd.Click += cmdRAdd_Click;
            cmdREdit.Click += cmdREdit_Click;
            cmdRDel.Click += cmdRDel_Click;
            cmdPublish.Click += cmdPublish_Click;
            // chkLoad sends both states to one handler, like the other toggles.
            chkLoad.Checked += chkLoad_Checked;
            chkLoad.Unchecked += chkLoad_Checked;
            cmdReset.Click += cmdReset_Click;

            cmbGenere.SelectionChanged += cmbGenere_SelectionChanged;
            cmbGenere.KeyDown += cmbGenere_KeyDown;
            lstGeneri.SelectionChanged += lstGeneri_SelectionChanged;
            lstGeneri.KeyDown += ListBoxKeyDown;
            cmdAdd.Click += cmdAdd_Click;
            cmdDel.Click += cmdDel_Click;
            chkDBChange.Checked += chkDBChange_Checked;
            chkDBChange.Unchecked += chkDBChange_Checked;
            lblWikiLink.MouseLeftButtonDown += lblWikiLink_MouseLeftButtonDown;
            txtNotice.MouseLeftButtonDown += txtNotice_MouseLeftButtonDown;
            chkAddDemo.Checked += chkAddDemo_Checked;
            chkAddDemo.Unchecked += chkAddDemo_Checked;
            // The rating box has its own input filter, separate from the numeric filter used for
            // episodes and sizes.
            txtRating.PreviewTextInput += txtRating_PreviewTextInput;

            lstFansubbers.SelectionChanged += lstFansubbers_SelectionChanged;
            cmdEditFan.Click += cmdEditFan_Click;
            cmdDelFan.Click += cmdDelFan_Click;
            cmdAddFan.Click += cmdAddFan_Click;
            cmbIRCServer.SelectionChanged += cmbIRCServer_SelectionChanged;
            cmdOpenIRC.Click += cmdOpenIRC_Click;

            lstWebsites.SelectionChanged += lstWebsites_SelectionChanged;
            cmdEditW.Click += cmdEditW_Click;
            cmdDelW.Click += cmdDelW_Click;
            cmdAddW.Click += cmdAddW_Click;

            cmdOpenConfig.Click += cmdOpenConfig_Click;
            chkLock.Checked += chkLock_Checked;
            chkLock.Unchecked += chkLock_Checked;
            // Only Checked is subscribed on the two radio buttons, so each handler runs only when
            // its button becomes selected.
            radID.Checked += radID_Checked;
            radTitle.Checked += radTitle_Checked;
            chkTooltip.Checked += chkTooltip_Checked;
            chkTooltip.Unchecked += chkTooltip_Checked;
            chkUpdateCheck.Checked += chkUpdateCheck_Checked;
            chkUpdateCheck.Unchecked += chkUpdateCheck_Checked;
            cmdCheck.Click += cmdCheck_Click;
            chkTrayIcon.Checked += chkTrayIcon_Checked;
            chkTrayIcon.Unchecked += chkTrayIcon_Checked;
            cmdShrinkDB.Click += cmdShrinkDB_Click;
            chkUseful.Checked += chkUseful_Checked;
            chkUseful.Unchecked += chkUseful_Checked;
            chkFilters.Checked += chkFilters_Checked;
            chkFilters.Unchecked += chkFilters_Checked;
            chkScheduler.Checked += chkScheduler_Checked;
            chkScheduler.Unchecked += chkScheduler_Checked;
            chkStatistics.Checked += chkStatistics_Checked;
            chkStatistics.Unchecked += chkStatistics_Checked;
            chkStatisticsEn.Checked += chkStatisticsEn_Checked;
            chkStatisticsEn.Unchecked += chkStatisticsEn_Checked;
            chkSchedulerEn.Checked += chkSchedulerEn_Checked;
            chkSchedulerEn.Unchecked += chkSchedulerEn_Checked;

            // The window-wide buttons follow last; their order among these lines does not matter,
            // since each subscription is independent.
            cmdAddAnime.Click += cmdAddAnime_Click;
            cmdAbout.Click += cmdAbout_Click;
            cmdBugreport.Click += cmdBugreport_Click;
            cmdUpdate.Click += cmdUpdate_Click;
            cmdMobile.Click += cmdMobile_Click;
        }
    }
}
