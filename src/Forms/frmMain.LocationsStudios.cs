/*
 * Lets the user edit the selected anime's locations and studios from the main window. Location
 * checkboxes in treeLocation add or remove link rows and commit at once. The location buttons edit
 * the shared location list and then reload it. AggiornaStudios fills lstStudio with the anime's
 * linked studios and cmbStudio with the rest. When chkDBChangeS is checked, the studio buttons can
 * also create or remove the studio records themselves; each studio change ends in
 * ReloadAnimeAfterSChange, which commits and reopens the anime.
 */
namespace AnimeVision.Forms
{
	using System;
	using System.Data.SqlClient;
	using System.Linq;
	using System.Windows.Controls;
	using System.Windows;
	using System.Windows.Input;

	using AnimeVision;
	using AnimeVision.Entities;



	public partial class frmMain : System.Windows.Window
	{
		// Location

		#region Locazione

		private void chk_Unchecked(object sender, RoutedEventArgs e)
		{
			// The checkbox Content holds the location name, which is the only key used to find the
			// link row to remove.
			var chk = (CheckBox)sender;

			// The link row is found by matching the location name and the selected anime's ID;
			// Single throws if there is no such row or more than one.
			Anime_Location ris =
				(from g in App.DB.Locations
				 from r in App.DB.Anime_Locations
				 where r.IDAnime == App.Animes.Search(SelectedAnime).ID && g.ID == r.IDLocation && g.Locazione == chk.Content.ToString()
				 select r).Single();


			// The delete is queued on the context and written straight away by SubmitChanges, so
			// unchecking takes effect immediately.
			App.DB.Anime_Locations.DeleteOnSubmit(ris);
			App.DB.SubmitChanges();
		}

		private void chk_Checked(object sender, RoutedEventArgs e)
		{
			var ris = App.Animes.Search(SelectedAnime);
			var chk = (CheckBox)sender;

			Anime_Location newLocation = new Anime_Location();
			newLocation.IDAnime = ris.ID;

			// Single throws unless exactly one location has the checkbox's name.
			newLocation.IDLocation =
				(from g in App.DB.Locations
				 where g.Locazione == chk.Content.ToString()
				 select g.ID).Single();

			// Inserting at Count appends the link to the anime's collection, so the following
			// SubmitChanges writes the new row.
			ris.Anime_Locations.Insert(ris.Anime_Locations.Count, newLocation);

			App.DB.SubmitChanges();
		}

		private void txtLocazione_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Enter && (cmdAddL.IsEnabled))
			{
				// Null event args are passed because cmdAddL_Click never reads them.
				cmdAddL_Click(sender, null);
			}
		}

		private void treeLocation_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (treeLocation.SelectedIndex != -1)
			{
				// Tree items are checkboxes, so the selected item's Content is the location name
				// used for the lookup.
				CheckBox chk = (CheckBox)treeLocation.SelectedItem;

				Location ris = App.Locazioni.Search(chk.Content.ToString());

				txtDescrizioneLocation.Text = ris.Descrizione;
				txtLocazione.Text = ris.Locazione;

				cmdDeleteL.IsEnabled = true;
				cmdSave.IsEnabled = true;
			}
			else
			{
				cmdDeleteL.IsEnabled = false;
				cmdSave.IsEnabled = false;
			}
		}

		private void cmdDeleteL_Click(object sender, RoutedEventArgs e)
		{
			if (MessageBox.Show("Are you sure you want to delete this location? (This operation is DB wide and will affect every anime!!!)", "Question", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
			{
				CheckBox chk = (CheckBox)treeLocation.SelectedItem;

				// Deleting by name removes the location for every anime, not only the selected
				// one.
				App.Locazioni.Delete(chk.Content.ToString());

				ReloadLocazioni();

				txtLocazione.Text = "";
				txtDescrizioneLocation.Text = "";
			}
		}

		private void ReloadLocazioni()
		{
			// The list is reloaded before AggiornaLocazioni so the selected anime's checks are
			// applied to the fresh items.
			LoadLocazioni();
			AggiornaLocazioni(App.Animes.Search(SelectedAnime));
		}

		private void cmdSave_Click(object sender, RoutedEventArgs e)
		{
			if ((!string.IsNullOrEmpty(txtLocazione.Text)) && (!string.IsNullOrEmpty(txtDescrizioneLocation.Text)))
			{
				CheckBox chk = (CheckBox)treeLocation.SelectedItem;

				var omonima = App.Locazioni.Search(txtLocazione.Text);

				// A name clash is ignored when the typed name equals the selected one. For
				// example, with "Tokyo" selected and "Tokyo" typed, Search finds it but the names
				// match, so only the description is updated.
				if ((omonima != null) && (chk.Content.ToString() != txtLocazione.Text))
				{
					MessageBox.Show("There is already a location with that name, please select another name", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);

					return;
				}

				var selezionata = App.Locazioni.Search(chk.Content.ToString());


				App.Locazioni.Update(selezionata, txtLocazione.Text, txtDescrizioneLocation.Text);

				ReloadLocazioni();

				txtLocazione.Text = "";
				txtDescrizioneLocation.Text = "";
			}
			else
			{
				MessageBox.Show("Please insert all the informations needed!!!", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
			}
		}

		private void cmdAddL_Click(object sender, RoutedEventArgs e)
		{
			// Trimming rejects input that is only whitespace, but the untrimmed text is what gets
			// searched and stored.
			if ((!string.IsNullOrEmpty(txtDescrizioneLocation.Text.Trim())) && (!string.IsNullOrEmpty(txtLocazione.Text.Trim())))
			{
				var ris = App.Locazioni.Search(txtLocazione.Text);

				if (ris != null)
				{
					MessageBox.Show("There is already a location with that name, please select another name", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);

					return;
				}

				App.Locazioni.Add(txtLocazione.Text, txtDescrizioneLocation.Text);

				ReloadLocazioni();

				txtLocazione.Text = "";
				txtDescrizioneLocation.Text = "";
			}
			else
			{
				MessageBox.Show("Please insert all the informations needed!!!", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
			}
		}

		#endregion

		#region Studios

		private void AggiornaStudios(Anime ris)
		{
			// This query is deferred and runs again later when Except enumerates it.
			var studio = from g in App.DB.Studios
									 from r in App.DB.Anime_Studios
									 where r.ID_Anime == ris.ID && g.ID == r.ID_Studio
									 select g.Studios;

			var studioP = from g in studio
										orderby g
										select g;


			lstStudio.Items.Clear();


			foreach (string item in studioP)
			{
				ListBoxItem newItem = new ListBoxItem();

				newItem.Content = item;

				// Double-clicking a studio runs ApplicaFiltro on it, with the Tag set to "Studio".
				newItem.MouseDoubleClick += new MouseButtonEventHandler(ApplicaFiltro);

				newItem.Tag = "Studio";

				newItem.ToolTip = item;

				newItem.ContextMenu = CreaStudiosContextMenu(newItem);

				lstStudio.Items.Add(newItem);
			}

			var Studi = from g in App.DB.Studios select g.Studios;

			var StudiP = from g in Studi
									 orderby g
									 select g;

			// Except drops the linked names and any duplicates, and AsOrdered keeps the
			// alphabetical order. With all studios {A, B, C} and B linked, the combo gets A and C.
			var StudiDisponibili = StudiP.AsParallel().AsOrdered().Except(studio.AsParallel());

			cmbStudio.Items.Clear();

			foreach (string item in StudiDisponibili)
			{
				cmbStudio.Items.Add(item);
			}
		}

		private void cmbStudio_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Enter && (cmbStudio.IsEditable))
			{
				cmdSAdd_Click(sender, null);
			}
		}

		private void chkDBChangeS_Checked(object sender, RoutedEventArgs e)
		{
			// Typing a new studio name is allowed only while DB-wide changes are enabled, and the
			// warning label shows for that mode.
			cmbStudio.IsEditable = chkDBChangeS.IsChecked.Value;
			cmdSAdd.IsEnabled = chkDBChangeS.IsChecked.Value;

			if (chkDBChangeS.IsChecked.Value)
			{
				lblAvvisoStudio.Visibility = Visibility.Visible;
			}
			else
			{
				lblAvvisoStudio.Visibility = Visibility.Hidden;
			}
		}

		private void cmbStudio_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			cmbStudio.ToolTip = (e.AddedItems.Count > 0) ? e.AddedItems[0].ToString() : null;

			if (cmbStudio.SelectedIndex != -1)
			{
				cmdSAdd.IsEnabled = true;
			}
			else
			{
				// With DB changes off, adding needs an existing studio picked from the list; with
				// them on, typed text is enough.
				if (chkDBChangeS.IsChecked == false)
				{
					cmdSAdd.IsEnabled = false;
				}
				else
				{
					cmdSAdd.IsEnabled = true;
				}
			}
		}

		private void lstStudio_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (lstStudio.SelectedIndex != -1)
			{
				cmdSDel.IsEnabled = true;
			}
			else
			{
				cmdSDel.IsEnabled = false;
			}
		}

		private void cmdSAdd_Click(object sender, RoutedEventArgs e)
		{
			if (!string.IsNullOrEmpty(cmbStudio.Text.Trim()))
			{
				var ris = App.Animes.Search(SelectedAnime);

				var StudioRis = App.Studi.Search(cmbStudio.Text);

				// A new studio record is created only when the typed name is unknown and DB-wide
				// changes are on.
				if (StudioRis == null && Convert.ToBoolean(chkDBChangeS.IsChecked))
				{
					StudioRis = App.Studi.Add(cmbStudio.Text);
				}

				App.Studi.AddAnime(ris, StudioRis);


				ReloadAnimeAfterSChange();
			}
			else
			{
				MessageBox.Show("Select something or write something before trying to add a new studio", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
			}
		}

		private void cmdSDel_Click(object sender, RoutedEventArgs e)
		{
			// Defaults to Yes so that, outside DB-change mode, the link is removed without a
			// prompt.
			MessageBoxResult res = MessageBoxResult.Yes;

			if (Convert.ToBoolean(chkDBChangeS.IsChecked))
			{
				res = MessageBox.Show("Are you sure you want to delete this Studio?", "Question", MessageBoxButton.YesNo, MessageBoxImage.Question);
			}

			if (res == MessageBoxResult.Yes)
			{
				ListBoxItem selezionato = (ListBoxItem)lstStudio.SelectedItem;

				var Anime = App.Animes.Search(SelectedAnime);

				var Studio = App.Studi.Search(selezionato.Content.ToString());

				App.Studi.DeleteAnime(Anime, Studio);

				// The link is removed first, and the studio record itself is deleted only in
				// DB-change mode.
				if (Convert.ToBoolean(chkDBChangeS.IsChecked))
				{
					App.Studi.Delete(Studio);
				}

				ReloadAnimeAfterSChange();
			}
		}

		private void ReloadAnimeAfterSChange()
		{
			// Resets to link-only mode before committing the queued studio and link changes.
			chkDBChangeS.IsChecked = false;
			App.DB.SubmitChanges();

			LoadAnime(false, false, false, false, false, false, false, false, true, false, false, false, false, false, false, false, false);

			// If the anime can't be reopened, SelectAnAnime is called instead.
			if (!ApriAnime(SelectedAnime))
			{
				SelectAnAnime();
			}
		}

		#endregion
	}
}
