/*
 * A WPF window lets the user build anime filters, keeps them, saves them to application settings
 * and loads them back. Picking a filter type sets which characters the value box accepts, fills it
 * with suggestions from App.DB and chooses the offered operators. Each added filter is stored
 * twice: as an AppFilter in Filtri and as display text in lstFiltri. Deleting and saving parse
 * that display text back apart, so the text format written by AddFiltro must stay in step with
 * EstraiOpEVal, cmdDelete_Click and SalvaFiltri. After most changes App.frmBase.LoadAnime is
 * called with the same flag set.
 */
using AnimeVision.Generic;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
namespace AnimeVision.Forms
{
    /// <summary>
    /// Interaction logic for frmFilters.xaml
    /// </summary>
    public partial class frmFilters
    {
        /// <summary>
        /// Kept one to one with the lstFiltri items: AddFiltro adds to both, cmdDelete_Click
        /// removes from both, and ClearFiltri empties both.
        /// </summary>
        public List<AppFilter> Filtri;
        /// <summary>
        /// Rebuilds both the list and the list box from the Filtri setting. cmdLoad is enabled only
        /// when that setting is non-empty (see CaricaStato), so the parse below always gets at
        /// least one record.
        /// </summary>
        public void LeggiFiltri()
        {
            Filtri = new List<AppFilter>();
            lstFiltri.Items.Clear();
            // Splits the saved string into records, one per filter, as written by SalvaFiltri.
            var Fil = Properties.Settings.Default.Filtri.Split(Functions.sepBarra);
            foreach (var fi in Fil)
            {
                // Each record's fields are name, value, AND flag, NOT flag and operator code.
                // Index 3 is therefore passed as NOT and index 2 as AND, matching the order
                // SalvaFiltri writes.
                var cFil = fi.Split(Functions.sepBackslash);
                // Reload is false here, so the anime list is reloaded only once, after all filters
                // are added, and not once per record.
                AddFiltro(cFil[0], cFil[1].Trim(), false, Convert.ToBoolean(cFil[3]), Convert.ToBoolean(cFil[2]), Convert.ToInt32(cFil[4]));
            }
            App.frmBase.LoadAnime(false, true, false, false, false, false, true, true, true, true, false, false, true, true, true, true, true);
        }
        /// <summary>
        /// Turns every list-box line back into a record and joins them into one string in the
        /// Filtri setting. An empty list shows a warning and leaves the stored setting as it was.
        /// </summary>
        public void SalvaFiltri()
        {
            if (lstFiltri.Items.Count > 0)
            {
                var Fil = "";
                foreach (ListBoxItem lbi in lstFiltri.Items.Cast<ListBoxItem>())
                {
                    var s = lbi.Content.ToString();
                    int op;
                    string[] cFil;
                    // The operator code and the name/value halves come from the display text, not
                    // from the Filtri objects.
                    EstraiOpEVal(s, out cFil, out op);
                    var Val = cFil[1].Split(Functions.sepBarra);
                    // Writes name\value\AND\NOT\op followed by a bar. For example, an item shown
                    // as "Year > 2000 | AND" becomes "Year\...\true\False\1|": AND is taken from
                    // the text after the bar, NOT is true only when the text holds "!=", and op is
                    // 1 per the codes in EstraiOpEVal.
                    Fil += cFil[0].Trim() + "\\" + Val[0] + "\\" + (Val[1].Trim() == "AND" ? "true" : "false") + "\\" + (s.Contains("!=")).ToString() + "\\" + op + "|";
                }
                // Drops the trailing bar left by the loop, so a split on load gives no empty last
                // record.
                Fil = Fil.Substring(0, Fil.Length - 1);
                Properties.Settings.Default.Filtri = Fil;
                Properties.Settings.Default.Save();
            }
            else
                MessageBox.Show("No filters available to save!", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
        }
        /// <summary>
        /// Splits a display line at its operator into the name part and the value part, and reports
        /// the operator code. The checks run in a fixed order: "=" first, so a "!=" line is caught
        /// there, then "&lt;", and anything else is treated as "&gt;".
        /// </summary>
        private static void EstraiOpEVal(string fil, out string[] Val, out int Operatore)
        {
            // 0 =
            // 1 >
            // 2 <
            if (fil.IndexOf("=") != -1)
            {
                // "!=" is turned into "=" so one separator split serves both the plain and the
                // negated equality.
                if (fil.IndexOf("!=") != -1)
                    Val = fil.Replace("!=", "=").Split(Functions.sepUguale);
                else
                    Val = fil.Split(Functions.sepUguale);
                Operatore = ConfrontoOperande.EQUAL;
            }
            else if (fil.IndexOf("<") != -1)
            {
                Val = fil.Split(Functions.sepMinore);
                Operatore = ConfrontoOperande.LOWER;
            }
            else
            {
                Val = fil.Split(Functions.sepMaggiore);
                Operatore = ConfrontoOperande.HIGHER;
            }
        }
        public frmFilters()
        {
            InitializeComponent();
            Filtri = new List<AppFilter>();
        }

        /// <summary>
        /// Closing is always cancelled, so a close request never disposes this window or its filter
        /// state.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            e.Cancel = true;
        }

        /// <summary>
        /// Saves the window position on every move event, so the setting always holds the latest
        /// location.
        /// </summary>
        private void Window_LocationChanged(object sender, EventArgs e)
        {
            Properties.Settings.Default.PosFilY = Top;
            Properties.Settings.Default.PosFilX = Left;
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Clears the value, then sets up input rules, suggestions and operators for the newly
        /// picked filter type. With no selection, adding a filter is disabled.
        /// </summary>
        private void cmbTipoFiltro_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            txtValoreFiltro.Text = "";
            if (cmbTipoFiltro.SelectedIndex != -1)
            {
                cmdAdd.IsEnabled = true;
                // The combo index is parsed as the numeric value of Filtro. The item order added
                // in Window_Loaded must therefore match the enum's numeric order.
                Filtro ty = (Filtro)Enum.Parse(typeof(Filtro), cmbTipoFiltro.SelectedIndex.ToString());
                switch (ty)
                {
                    case Filtro.Titolo:
                    case Filtro.Genere:
                    case Filtro.Locazione:
                    case Filtro.Plot:
                    case Filtro.Director:
                    case Filtro.Studio:
                    case Filtro.Fansubs:
                    case Filtro.LastDateViewed:
                    case Filtro.Demographic:
                    case Filtro.SongTitle:
                    case Filtro.Singer:
                        // All three preview handlers are removed before one is added. Removing one
                        // that is not attached does nothing, so after this case exactly one input
                        // rule is active on the box.
                        txtValoreFiltro.PreviewTextInput -= new TextCompositionEventHandler(Numeric_Preview);
                        txtValoreFiltro.PreviewTextInput -= new TextCompositionEventHandler(AlphaNumeric_Preview);
                        txtValoreFiltro.PreviewTextInput -= new TextCompositionEventHandler(FloatNumeric_Preview);
                        txtValoreFiltro.PreviewTextInput += new TextCompositionEventHandler(AlphaNumeric_Preview);
                        break;
                    case Filtro.NPuntate:
                    case Filtro.Dimensioni:
                    case Filtro.Anno:
                    case Filtro.NSequel:
                    case Filtro.Sequels:
                    case Filtro.Duration:
                    case Filtro.NumberLocations:
                    case Filtro.NumberVisions:
                        txtValoreFiltro.PreviewTextInput -= new TextCompositionEventHandler(Numeric_Preview);
                        txtValoreFiltro.PreviewTextInput -= new TextCompositionEventHandler(AlphaNumeric_Preview);
                        txtValoreFiltro.PreviewTextInput -= new TextCompositionEventHandler(FloatNumeric_Preview);
                        txtValoreFiltro.PreviewTextInput += new TextCompositionEventHandler(Numeric_Preview);
                        break;
                    case Filtro.Rating:
                        txtValoreFiltro.PreviewTextInput -= new TextCompositionEventHandler(Numeric_Preview);
                        txtValoreFiltro.PreviewTextInput -= new TextCompositionEventHandler(AlphaNumeric_Preview);
                        txtValoreFiltro.PreviewTextInput -= new TextCompositionEventHandler(FloatNumeric_Preview);
                        txtValoreFiltro.PreviewTextInput += new TextCompositionEventHandler(FloatNumeric_Preview);
                        break;
                }
                // Suggestions are rebuilt for each type, and the box is editable unless a case
                // below turns that off.
                txtValoreFiltro.Items.Clear();
                txtValoreFiltro.IsEditable = true;
                switch (ty)
                {
                    // Incomplete offers only True/False as a fixed, non-editable choice with
                    // equality alone.
                    case Filtro.Incomplete:
                        txtValoreFiltro.IsEditable = false;
                        txtValoreFiltro.Items.Add("True");
                        txtValoreFiltro.Items.Add("False");
                        ImpostaOperatori(true);
                        break;
                    // These types take free input but only allow "=".
                    case Filtro.Plot:
                    case Filtro.NSequel:
                    case Filtro.Sequels:
                        ImpostaOperatori(true);
                        break;
                    // Numeric types get all three operators: =, > and <.
                    case Filtro.Dimensioni:
                    case Filtro.Anno:
                    case Filtro.Rating:
                    case Filtro.Duration:
                    case Filtro.NumberLocations:
                    case Filtro.NumberVisions:
                        ImpostaOperatori(false);
                        break;
                    case Filtro.LastDateViewed:
                        // Pre-fills today's date as dd-MM-yyyy. cmdAdd_Click validates this type
                        // with CheckIfDateValid.
                        txtValoreFiltro.Text = DateTime.Today.ToString("dd-MM-yyyy");
                        ImpostaOperatori(false);
                        break;
                    case Filtro.Titolo:
                        // Suggestion lists come from the matching App.DB table, sorted ascending
                        // by the shown column.
                        var Titles = from a in App.DB.Animes.AsParallel()
                                     select new { a.Titolo };
                        var Title = from a in Titles.AsParallel()
                                    orderby a.Titolo ascending
                                    select new { a.Titolo };
                        foreach (var g in Title)
                            txtValoreFiltro.Items.Add(g.Titolo);
                        ImpostaOperatori(true);
                        break;
                    case Filtro.Genere:
                        var Genres = from g in App.DB.Generis.AsParallel()
                                     select new { g.Genere };
                        var Genre = from g in Genres.AsParallel()
                                    orderby g.Genere ascending
                                    select new { g.Genere };
                        foreach (var g in Genre)
                            txtValoreFiltro.Items.Add(g.Genere);
                        ImpostaOperatori(true);
                        break;
                    case Filtro.Fansubs:
                        var Fans = from g in App.DB.Fansubbers.AsParallel()
                                   select new { g.Nome };
                        var Fan = from g in Fans.AsParallel()
                                  orderby g.Nome ascending
                                  select new { g.Nome };
                        foreach (var g in Fan)
                            txtValoreFiltro.Items.Add(g.Nome);
                        ImpostaOperatori(true);
                        break;

                    // Episode counts get a few fixed suggestions; the user can still type any
                    // number.
                    case Filtro.NPuntate:
                        txtValoreFiltro.Items.Add("12");
                        txtValoreFiltro.Items.Add("13");
                        txtValoreFiltro.Items.Add("24");
                        txtValoreFiltro.Items.Add("26");
                        ImpostaOperatori(false);
                        break;
                    case Filtro.Locazione:
                        var Locazioni = from g in App.DB.Locations.AsParallel()
                                        select new { g.Locazione };
                        var Loc = from g in Locazioni.AsParallel()
                                  orderby g.Locazione ascending
                                  select new { g.Locazione };
                        foreach (var g in Loc)
                            txtValoreFiltro.Items.Add(g.Locazione);
                        ImpostaOperatori(true);
                        break;
                    case Filtro.Director:
                        var Directors = from g in App.DB.Directors.AsParallel()
                                        select new { g.Direttore };
                        var Direc = from g in Directors.AsParallel()
                                    orderby g.Direttore ascending
                                    select new { g.Direttore };
                        foreach (var g in Direc)
                            txtValoreFiltro.Items.Add(g.Direttore);
                        ImpostaOperatori(true);
                        break;
                    case Filtro.Studio:
                        var Studios = from g in App.DB.Studios.AsParallel()
                                      select new { g.Studios };
                        var Studi = from g in Studios.AsParallel()
                                    orderby g.Studios ascending
                                    select new { g.Studios };
                        foreach (var g in Studi)
                            txtValoreFiltro.Items.Add(g.Studios);
                        ImpostaOperatori(true);
                        break;
                    case Filtro.Demographic:
                        var Demographics = from g in App.DB.Demographics.AsParallel()
                                           select new { g.Name };
                        var Demo = from g in Demographics.AsParallel()
                                   orderby g.Name ascending
                                   select new { g.Name };
                        foreach (var g in Demo)
                            txtValoreFiltro.Items.Add(g.Name);
                        ImpostaOperatori(true);
                        break;
                    case Filtro.Singer:
                        var Singers = from g in App.DB.SongAuthors.AsParallel()
                                      select new { g.Name };
                        var Sing = from g in Singers.AsParallel()
                                   orderby g.Name ascending
                                   select new { g.Name };
                        foreach (var g in Sing)
                            txtValoreFiltro.Items.Add(g.Name);
                        ImpostaOperatori(true);
                        break;
                    case Filtro.SongTitle:
                        var Songs = from g in App.DB.Anime_Songs.AsParallel()
                                    select new { Name = g.Titolo };
                        // Distinct is applied before sorting, so a song title held by several rows
                        // is listed once.
                        var SongNames = from g in Songs.Distinct().AsParallel()
                                    orderby g.Name ascending
                                    select new { g.Name };
                        foreach (var g in SongNames)
                            txtValoreFiltro.Items.Add(g.Name);
                        ImpostaOperatori(true);
                        break;
                }
            }
            else
                cmdAdd.IsEnabled = false;
        }
        /// <summary>
        /// Fills the operator combo with "=" and, unless OnlyEqual is set, "&gt;" and "&lt;", in
        /// that order, then selects "=". The index of that order (0, 1, 2) is passed straight on as
        /// the operator code by cmdAdd_Click.
        /// </summary>
        private void ImpostaOperatori(bool OnlyEqual)
        {
            cmbOperatore.Items.Clear();
            cmbOperatore.Items.Add("=");
            if (!OnlyEqual)
            {
                cmbOperatore.Items.Add(">");
                cmbOperatore.Items.Add("<");
            }
            cmbOperatore.SelectedIndex = 0;
        }
        /// <summary>
        /// Allows digits plus one decimal separator, taken from the installed UI culture. Typing
        /// the separator is blocked once the text already holds one: with "4.5" in the box, a
        /// second "." is rejected.
        /// </summary>
        private void FloatNumeric_Preview(object sender, TextCompositionEventArgs e)
        {
            var ci = System.Globalization.CultureInfo.InstalledUICulture;
            ComboBox cb = (ComboBox)sender;
            if (e.Text == ci.NumberFormat.NumberDecimalSeparator)
            {
                if (cb.Text.IndexOf(ci.NumberFormat.NumberDecimalSeparator) != -1)
                    e.Handled = true;
                else
                    e.Handled = false;
            }
            else
                e.Handled = !AreAllValidNumericChars(e.Text);
            base.OnPreviewTextInput(e);
        }
        /// <summary>
        /// Blocks any input that is not all digits.
        /// </summary>
        private void Numeric_Preview(object sender, TextCompositionEventArgs e)
        {
            e.Handled = !AreAllValidNumericChars(e.Text);
            base.OnPreviewTextInput(e);
        }
        /// <summary>
        /// Blocks the bar and the backslash, the characters SalvaFiltri writes as separators, so a
        /// typed value can't split a saved record apart.
        /// </summary>
        private void AlphaNumeric_Preview(object sender, TextCompositionEventArgs e)
        {
            if (e.Text.Contains('|') || e.Text.Contains('\\'))
                e.Handled = true;
            base.OnPreviewTextInput(e);
        }
        /// <summary>
        /// Checks each character with Char.IsDigit and ANDs the results. An empty string returns
        /// true, and "1a" returns false.
        /// </summary>
        public static Boolean AreAllValidNumericChars(String str)
        {
            Boolean ret = true;
            int tL = str.Length;
            for (int s = 0; s < tL; s++)
            {
                char c = str[s];
                ret &= Char.IsDigit(c);
            }
            return ret;
        }

        /// <summary>
        /// Delete is enabled only while a filter is selected, which cmdDelete_Click relies on.
        /// </summary>
        private void lstFiltri_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (lstFiltri.SelectedIndex != -1)
                cmdDelete.IsEnabled = true;
            else
                cmdDelete.IsEnabled = false;
        }
        /// <summary>
        /// Adds one filter to Filtri and lstFiltri. ft must be one of the cmbTipoFiltro item texts,
        /// since its index there picks the Filtro value. Blank values are ignored without a
        /// message.
        /// </summary>
        public void AddFiltro(string ft, string Valore, Boolean Reload, Boolean NOT, Boolean AND, int Operatore = ConfrontoOperande.EQUAL)
        {
            if (!string.IsNullOrEmpty(Valore.Trim()))
            {
                var Sel = (Filtro)Enum.Parse(typeof(Filtro), cmbTipoFiltro.Items.IndexOf(ft).ToString());
                // A Rating value that float.Parse rejects ends the add without a message.
                if (Sel == Filtro.Rating)
                    try
                    {
                        var rat = float.Parse(Valore);
                    }
                    catch (Exception)
                    {
                        return;
                    }

                // Duplicates are detected by filter type and value only. A second filter on the
                // same type and value is refused even if its operator, NOT or AND/OR differ.
                if (Filtri.FindAll(delegate(AppFilter a) { return a.Filter == (Filtro)Enum.Parse(typeof(Filtro), cmbTipoFiltro.Items.IndexOf(ft).ToString()) && a.Valore == Valore; }).Count == 0)
                {
                    AppFilter Filtro = new AppFilter();
                    Filtro.Filter = Sel;
                    Filtro.Valore = Valore;
                    Filtro.NOT = NOT;
                    Filtro.AND = AND;
                    Filtro.Op = Operatore;
                    Filtri.Add(Filtro);
                    string Op = "";
                    // NOT is shown by flipping the operator: "=" becomes "!=", ">" becomes "<" and
                    // "<" becomes ">". With NOT set, HIGHER on 2000 is displayed as "< 2000".
                    switch (Operatore)
                    {
                        case ConfrontoOperande.EQUAL:
                            if (!NOT)
                                Op = " = ";
                            else
                                Op = " != ";
                            break;
                        case ConfrontoOperande.HIGHER:
                            if (!NOT)
                                Op = " > ";
                            else
                                Op = " < ";
                            break;
                        case ConfrontoOperande.LOWER:
                            if (!NOT)
                                Op = " < ";
                            else
                                Op = " > ";
                            break;
                    }
                    ListBoxItem lbi = new ListBoxItem();
                    // This display text is what EstraiOpEVal, cmdDelete_Click and SalvaFiltri
                    // parse later, so its shape (name, spaced operator, value, " | ", AND/OR) must
                    // stay as it is.
                    lbi.Content = ft + Op + Valore + " | " + (AND ? "AND" : "OR");
                    lbi.ContextMenu = CreaFilterContextMenu();
                    lstFiltri.Items.Add(lbi);
                    // Callers adding many filters pass false and reload once themselves.
                    if (Reload)
                        App.frmBase.LoadAnime(false, true, false, false, false, false, true, true, true, true, false, false, true, true, true, true, true);
                    cmdClearFilters.IsEnabled = true;
                }
                else
                    MessageBox.Show("A filter with the same parameters already exist!!!", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Each list item gets its own menu, whose entries act on the current list selection.
        /// </summary>
        private ContextMenu CreaFilterContextMenu()
        {
            MenuItem deleteSelectionItem = new MenuItem();
            deleteSelectionItem.Header = "Delete selection";
            deleteSelectionItem.Click += new RoutedEventHandler(cmdDelete_Click);

            MenuItem cropSelectionItem = new MenuItem();
            cropSelectionItem.Header = "Crop selection";
            cropSelectionItem.Click += new RoutedEventHandler(CropClick);

            ContextMenu filterContextMenu = new ContextMenu();
            filterContextMenu.Items.Add(deleteSelectionItem);
            filterContextMenu.Items.Add(cropSelectionItem);

            return filterContextMenu;
        }

        /// <summary>
        /// Keeps only the selected filter. Every other item is selected in turn and removed through
        /// cmdDelete_Click, so both lists stay in step. Each removal also triggers its own anime
        /// reload.
        /// </summary>
        private void CropClick(object sender, RoutedEventArgs e)
        {
            var selezionato = (ListBoxItem)lstFiltri.SelectedItem;
            for (int i = 0; i < lstFiltri.Items.Count; i++)
            {
                lstFiltri.SelectedIndex = i;
                if (lstFiltri.Items[i] != selezionato)
                {
                    cmdDelete_Click(sender, e);
                    // Steps the index back after a removal, because the next item has shifted into
                    // position i.
                    i--;
                }
            }
        }

        /// <summary>
        /// Checks the typed value against the chosen filter type before calling AddFiltro. Types
        /// are matched by their display text from Window_Loaded. The first AndOr entry means AND,
        /// and the operator index serves as the operator code.
        /// </summary>
        private void cmdAdd_Click(object sender, RoutedEventArgs e)
        {
            // Both a non-blank value and an AND/OR choice are required; otherwise a warning is
            // shown.
            if (!string.IsNullOrEmpty(txtValoreFiltro.Text.Trim()) && cmbAndOr.SelectedIndex != -1)
            {
                int a;
                float b;
                switch (cmbTipoFiltro.SelectedItem.ToString())
                {
                    case "Last Date Viewed":
                        if (AnimeVision.Script.RegularExpressions.CheckIfDateValid(txtValoreFiltro.Text))
                            AddFiltro((cmbTipoFiltro.SelectedItem).ToString(), txtValoreFiltro.Text, true, (bool)chkNot.IsChecked, cmbAndOr.SelectedIndex == 0, cmbOperatore.SelectedIndex);
                        else
                            MessageBox.Show("Please insert a VALID date to filter!", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                        break;
                    case "Number of locations":
                    case "Number of visions":
                    case "Size":
                    case "Year":
                    case "Min Sequel Position":
                    case "Sequels":
                        // Integer types must parse with Int32.TryParse after trimming. The
                        // untrimmed text is what gets stored.
                        if (Int32.TryParse(txtValoreFiltro.Text.Trim(), out a))
                            AddFiltro((cmbTipoFiltro.SelectedItem).ToString(), txtValoreFiltro.Text, true, (bool)chkNot.IsChecked, cmbAndOr.SelectedIndex == 0, cmbOperatore.SelectedIndex);
                        else
                            MessageBox.Show("The number you inserted is invalid!", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                        break;
                    case "Rating":
                        // Rating must parse as a float here, and AddFiltro parses it again.
                        if (float.TryParse(txtValoreFiltro.Text.Trim(), out b))
                            AddFiltro((cmbTipoFiltro.SelectedItem).ToString(), txtValoreFiltro.Text, true, (bool)chkNot.IsChecked, cmbAndOr.SelectedIndex == 0, cmbOperatore.SelectedIndex);
                        else
                            MessageBox.Show("The number you inserted is invalid!", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                        break;
                    default:
                        AddFiltro((cmbTipoFiltro.SelectedItem).ToString(), txtValoreFiltro.Text, true, (bool)chkNot.IsChecked, cmbAndOr.SelectedIndex == 0, cmbOperatore.SelectedIndex);
                        break;
                }
            }
            else
                MessageBox.Show("Insert a constraint before trying to filter.", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
        }
        /// <summary>
        /// Empties both filter stores. It does not reload the anime list or change buttons; callers
        /// do that.
        /// </summary>
        public void ClearFiltri()
        {
            lstFiltri.Items.Clear();
            Filtri = new List<AppFilter>();
        }
        /// <summary>
        /// Fills the type combo in the order the Filtro values follow, restores the lookup and case
        /// settings, shows the saved-filter status and presets AND with all three operators.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // These texts are also the keys matched in cmdAdd_Click and stored as filter names, so
            // renaming one changes how saved filters are found.
            cmbTipoFiltro.Items.Add("Title");
            cmbTipoFiltro.Items.Add("Episodes Nr.");
            cmbTipoFiltro.Items.Add("Genre");
            cmbTipoFiltro.Items.Add("Size");
            cmbTipoFiltro.Items.Add("Year");
            cmbTipoFiltro.Items.Add("Location");
            cmbTipoFiltro.Items.Add("Plot");
            cmbTipoFiltro.Items.Add("Director");
            cmbTipoFiltro.Items.Add("Studio");
            cmbTipoFiltro.Items.Add("Fansubbers");
            cmbTipoFiltro.Items.Add("Min Sequel Position");
            cmbTipoFiltro.Items.Add("Last Date Viewed");
            cmbTipoFiltro.Items.Add("Demographic");
            cmbTipoFiltro.Items.Add("Song Title");
            cmbTipoFiltro.Items.Add("Singer");
            cmbTipoFiltro.Items.Add("Rating");
            cmbTipoFiltro.Items.Add("Sequels");
            cmbTipoFiltro.Items.Add("Duration");
            cmbTipoFiltro.Items.Add("Incomplete Subs");
            cmbTipoFiltro.Items.Add("Number of locations");
            cmbTipoFiltro.Items.Add("Number of visions");
            chkLookUp.IsChecked = Properties.Settings.Default.Lookup;
            chkCaseSensitive.IsChecked = Properties.Settings.Default.CaseSensitive;
            LookupAct();
            CaricaStato();
            cmbAndOr.Items.Add("AND");
            cmbAndOr.Items.Add("OR");
            cmbAndOr.SelectedIndex = 0;
            ImpostaOperatori(false);
        }

        /// <summary>
        /// Removes the selected filter. It expects a selection: the button is enabled only with
        /// one, and the Delete-key path checks SelectedIndex first.
        /// </summary>
        private void cmdDelete_Click(object sender, RoutedEventArgs e)
        {
            var Selez = (ListBoxItem)lstFiltri.SelectedItem;
            var s = Selez.Content.ToString();
            string[] cFil;
            int op;
            EstraiOpEVal(s, out cFil, out op);
            // Recovers the name and value from the display text: the value is the part before the
            // bar, trimmed.
            string Filtr = cFil[0].Trim();
            string Valore = cFil[1].Split(Functions.sepBarra)[0].Trim();
            Filtro ty = (Filtro)Enum.Parse(typeof(Filtro), cmbTipoFiltro.Items.IndexOf(Filtr).ToString());
            // Matches on type and value, the same pair AddFiltro uses to reject duplicates, so at
            // most one entry fits.
            Filtri.Remove(Filtri.Find(delegate(AppFilter a) { return a.Filter == ty && a.Valore == Valore; }));
            lstFiltri.Items.RemoveAt(lstFiltri.SelectedIndex);
            if (lstFiltri.Items.Count == 0)
                cmdClearFilters.IsEnabled = false;
            App.frmBase.LoadAnime(false, true, false, false, false, false, true, true, true, true, false, false, true, true, true, true, true);
        }

        /// <summary>
        /// Enables Load and Clear and shows a yellow "available" label when a saved string exists;
        /// otherwise disables them and shows red.
        /// </summary>
        private void CaricaStato()
        {
            if (String.IsNullOrEmpty(Properties.Settings.Default.Filtri))
            {
                cmdLoad.IsEnabled = false;
                cmdClear.IsEnabled = false;
                lblSaved.Content = "No Filters Saved!";
                lblSaved.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(255, 0, 0));
            }
            else
            {
                cmdLoad.IsEnabled = true;
                cmdClear.IsEnabled = true;
                lblSaved.Content = "Filters available!";
                lblSaved.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(255, 255, 0));
            }
        }

        /// <summary>
        /// Replaces the current filters with the saved ones.
        /// </summary>
        private void cmdLoad_Click(object sender, RoutedEventArgs e)
        {
            LeggiFiltri();
        }

        /// <summary>
        /// Refreshes the saved-state label after saving, since an empty list saves nothing.
        /// </summary>
        private void cmdSave_Click(object sender, RoutedEventArgs e)
        {
            SalvaFiltri();
            CaricaStato();
        }

        /// <summary>
        /// Setting the saved string to null makes CaricaStato report that no filters are saved and
        /// disable Load and Clear.
        /// </summary>
        private void cmdClear_Click(object sender, RoutedEventArgs e)
        {
            Properties.Settings.Default.Filtri = null;
            Properties.Settings.Default.Save();
            CaricaStato();
        }

        /// <summary>
        /// Stores the case-sensitivity choice through Functions.CambiaSetting, then reloads the
        /// anime list so current filters are applied under it.
        /// </summary>
        private void SetCaseSensitiveSetting(object sender, RoutedEventArgs e)
        {
            if ((bool)chkCaseSensitive.IsChecked)
                Functions.CambiaSetting("CaseSensitive", true);
            else
                Functions.CambiaSetting("CaseSensitive", false);
            App.frmBase.LoadAnime(false, true, false, false, false, false, true, true, true, true, false, false, true, true, true, true, true);
        }

        /// <summary>
        /// Stores the lookup choice; only the value box's text search changes, so there is no
        /// reload.
        /// </summary>
        private void SetLookupSetting(object sender, RoutedEventArgs e)
        {
            if ((bool)chkLookUp.IsChecked)
                Functions.CambiaSetting("Lookup", true);
            else
                Functions.CambiaSetting("Lookup", false);
            LookupAct();
        }

        /// <summary>
        /// Turns the value combo's text search on or off to follow the Lookup setting.
        /// </summary>
        private void LookupAct()
        {
            if (Properties.Settings.Default.Lookup)
                txtValoreFiltro.IsTextSearchEnabled = true;
            else
                txtValoreFiltro.IsTextSearchEnabled = false;
        }

        /// <summary>
        /// Enter in the value box acts as the Add button. cmdAdd_Click does not use its event
        /// argument, so passing null is fine there.
        /// </summary>
        private void txtValoreFiltro_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
                cmdAdd_Click(sender, null);
        }

        /// <summary>
        /// Shift+Escape removes all filters and reloads the anime list.
        /// </summary>
        public void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if ((e.Key == Key.Escape) && (e.KeyboardDevice.Modifiers == ModifierKeys.Shift))
            {
                ClearFiltri();
                App.frmBase.LoadAnime(false, true, false, false, false, false, true, true, true, true, false, false, true, true, true, true, true);
            }
        }
        /// <summary>
        /// The Delete key removes the selected filter only when one is selected.
        /// </summary>
        private void lstFiltri_KeyDown(object sender, KeyEventArgs e)
        {
            if (lstFiltri.SelectedIndex != -1 && e.Key == Key.Delete)
                cmdDelete_Click(sender, null);
        }
        /// <summary>
        /// Removes all filters, disables this button until a filter is added again, then reloads
        /// the anime list.
        /// </summary>
        private void cmdClearFilters_Click(object sender, RoutedEventArgs e)
        {
            ClearFiltri();
            cmdClearFilters.IsEnabled = false;
            lstFiltri.Items.Clear();
            
            App.frmBase.LoadAnime(false, true, false, false, false, false, true, true, true, true, false, false, true, true, true, true, true);
        }
    }
}
