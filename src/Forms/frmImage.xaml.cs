/*
 * Shows an anime's main image and its extra images in one window. ShowImage builds the form and
 * calls Window_Loaded by hand to tie each thumbnail label to its Image control. SetImages then
 * fills lstImg and opens the first image large. Thumbnails page four at a time from Index.
 * Clicking a filled slot enlarges it at the saved Zoom, while an empty slot opens a file picker.
 * Adds, removals and resizes are written to App.DB at once, and each Image's Tag carries its
 * IDImage, with -1 marking the anime's main image.
 */
namespace AnimeVision.Forms
{
    using System;
    using System.Collections.Generic;
	using System.Windows;
	using System.Windows.Input;
	using System.Windows.Controls;
	using System.Windows.Media;
	using System.Windows.Media.Imaging;
	using System.Linq;
	using Microsoft.Win32;
	using AnimeVision.Properties;

	/// <summary>
	/// Logica di interazione per frmImage.xaml
	/// </summary>
	public partial class frmImage : Window
	{
		#region Variabili globali
		/// <summary>
		/// Position 0 is the main image and the extra images follow in query order. Each entry's
		/// Tag holds the IDImage, or -1 for the main image.
		/// </summary>
		List<System.Windows.Controls.Image> lstImg;

		/// <summary>
		/// List position shown in the first thumbnail slot, set by Activate.
		/// </summary>
		private int Index = -1;
		#endregion

		#region Costruttori
		public frmImage()
		{
			InitializeComponent();
		}
		#endregion

		#region Gestione Eventi
		private void img_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Needs Window_Loaded to have run first, because ApriPreview reads cmdimg1.Tag as an
		/// Image.
		/// </summary>
		public void SetImages(System.Data.Linq.Binary MainImg, List<Anime_Image> imgs)
		{
			lstImg = new List<System.Windows.Controls.Image>();
            lstImg.Add(Generic.Functions.SetImage(MainImg.ToArray(), -1));

			foreach (Anime_Image i in imgs)
			{
				lstImg.Add(Generic.Functions.SetImage(i.Image.ToArray(), i.IDImage));
			}

			Activate(0);
			// A synthetic left click on the first thumbnail opens the main image large straight
			// away.
			ApriPreview(cmdimg1, new MouseButtonEventArgs(Mouse.PrimaryDevice, 0, MouseButton.Left));
		}
		#endregion

		#region Gestione Immagini
		/// <summary>
		/// A position past the end of the list leaves the slot with a null Source, which
		/// ApriPreview and ApriMenu treat as an empty slot.
		/// </summary>
		private void LoadImage(int Index, System.Windows.Controls.Image Dest, Label cmd)
		{
			if (lstImg.Count > Index)
			{
				Dest.Source = lstImg[Index].Source;
				Dest.Tag = lstImg[Index].Tag;
			}
			else
			{
				Dest.Source = null;
			}
		}

		private void Activate(int IndexBase)
		{
			if (lstImg.Count > IndexBase)
			{
				// Example: with 6 images, IndexBase 0 gives "Image 1/4 on 6" and IndexBase 4 gives
				// "Image 5/6 on 6".
				lblTitolo.Content = "Image " + (IndexBase + 1)
					+ "/"
					+ ((lstImg.Count > (IndexBase + 4)) ? (IndexBase + 4).ToString() : lstImg.Count.ToString())
					+ " on "
					+ lstImg.Count();
			}
			else
			{
				// Reached when a page starts at or past the end. For example, 8 images with
				// IndexBase 8 give "Image 8/8 on 8".
				lblTitolo.Content = "Image " + IndexBase
					+ "/"
					+ IndexBase
					+ " on "
					+ lstImg.Count();
			}

			LoadImage(IndexBase, img1, cmdimg1);
			LoadImage(IndexBase + 1, img2, cmdimg2);
			LoadImage(IndexBase + 2, img3, cmdimg3);
			LoadImage(IndexBase + 3, img4, cmdimg4);

			Index = IndexBase;
			if (Index == 0)
			{
				cmdPrev.IsEnabled = false;
			}
			else
			{
				cmdPrev.IsEnabled = true;
			}

			// Next depends only on the fourth slot being filled, so a full last page still lets
			// the user move on to a page of empty slots.
			if (img4.Source == null)
			{
				cmdNext.IsEnabled = false;
			}
			else
			{
				cmdNext.IsEnabled = true;
			}
		}
		#endregion

		#region Eventi
		private void cmdPrev_Click(object sender, RoutedEventArgs e)
		{
			Activate(Index - 4);
		}

		private void cmdNext_Click(object sender, RoutedEventArgs e)
		{
			Activate(Index + 4);
		}
		#endregion
		/// <summary>
		/// Ori is cast to BitmapImage and its StreamSource length feeds the tooltip, so it must be
		/// a stream-backed BitmapImage. Example: a 640x480 source at Zoom 50 gives grdImg 334x339.
		/// </summary>
		private void VisualizzaImg(ImageSource Ori, int Tag)
		{
			img.Source = Ori;
			BitmapImage bi = (BitmapImage)Ori;
			img.ToolTip = (bi.StreamSource.Length / 1024) + " Kilobytes";

			//Width e Height parametrici allo zoom
			//14 sono i pixel extra dell'immagine, 99 sono i pixel extra delle labels
			//+20px per frmImage, perchè si adatti al meglio
			grdImg.Width = (Ori.Width * Properties.Settings.Default.Zoom / 100) + 14;
			grdImg.Height = (Ori.Height * Properties.Settings.Default.Zoom / 100) + 99;
			Width = grdImg.Width + grdPan.Width + 20;

			// The window height never drops below 453. In the 640x480 at Zoom 50 example,
			// 339+20=359, so the height stays 453.
			if (grdImg.Height + 20 > 453)
			{
				Height = grdImg.Height;
			}
			else
			{
				Height = 453;
			}

			//Width e Height dell'immagine contenuta
			img.Width = (grdImg.Width) - 14;
			img.Height = (grdImg.Height) - 99;
			img.Margin = new Thickness(14, 0, 0, 0);
			img.Stretch = Stretch.Fill;
			img.Tag = Tag;

			//Info
			Top = (SystemParameters.WorkArea.Height - Height) / 2;
			Left = (SystemParameters.WorkArea.Width - Width) / 2;
		}

		/// <summary>
		/// The sender must be a thumbnail Label whose Tag is its slot Image.
		/// </summary>
		private void ApriPreview(object sender, MouseButtonEventArgs e)
		{
			Label cmd = (Label)sender;
			System.Windows.Controls.Image i = (System.Windows.Controls.Image)cmd.Tag;

			if (i.Source != null)
			{
				VisualizzaImg(i.Source, Convert.ToInt32(i.Tag));
			}
			else
			{
				AddNewImg();
			}
		}

		private void AddNewImg()
		{
			try
			{
				// Only NotSupportedException is caught below, so other read or database errors
				// propagate.
				OpenFileDialog ofd = new OpenFileDialog();
				ofd.Title = "Select the image to load inside this anime...";
				ofd.Filter = "Joint Photographic Experts Group - JPEG (*.JPEG, *.JPG)| *.jpg; *.jpeg";
				ofd.Multiselect = false;
                bool? result = ofd.ShowDialog();
                if (Convert.ToBoolean(result))
				{
					System.IO.FileStream fs = System.IO.File.Open(ofd.FileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
					byte[] img = new byte[fs.Length];
					fs.Read(img, 0, (int)fs.Length);
					fs.Close();

					System.Windows.Controls.Image i = Generic.Functions.SetImage(img, -1);
					// Resizing is offered only when both sides exceed the limits, so an 800x400
					// image is kept as is. A Yes re-reads the file from disk and scales it to
					// width 640.
					if (i.Source.Width > 640 && i.Source.Height > 480)
					{
						if (MessageBox.Show("Your image is very big, do you want to automatically resize to an appropriate size?", "Question", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
						{
							System.IO.MemoryStream ridotta = Generic.Functions.CopyAndResizeImage(System.Drawing.Image.FromFile(ofd.FileName), 640);
							img = ridotta.ToArray();
							i = Generic.Functions.SetImage(img, -1);
						}
					}
					System.Data.Linq.Binary data = new System.Data.Linq.Binary(img);

					// The new IDImage is one past this anime's highest, or 0 when it has none. For
					// example, existing IDs 0 and 3 give 4.
					Anime a = App.Animes.Search(App.frmBase.SelectedAnime);
					Anime_Image nuova = new Anime_Image();
						nuova.IDAnime = a.ID;
					if (a.Anime_Images.Count > 0)
					{
						nuova.IDImage = (a.Anime_Images.Max(aa => aa.IDImage)) + 1;
					}
					else
					{
						nuova.IDImage = 0;
					}
					nuova.Image = data;

					a.Anime_Images.Add(nuova);
					App.DB.SubmitChanges();

					i.Tag = nuova.IDImage;
					// The image is appended after saving, and Activate(Index) redraws the current
					// page so the new image shows if it falls within it.
					lstImg.Add(i);

					Activate(Index);
				}
			}
			catch (System.NotSupportedException)
			{
				MessageBox.Show("The file selected is not an image. Please select an image.", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
			}
		}

		private void ImpostaMenu(object sender, MouseButtonEventArgs e)
		{
			Label cmd = (Label)sender;
			System.Windows.Controls.Image i = (System.Windows.Controls.Image)cmd.Tag;
			cmd.ContextMenu = ApriMenu(i);
		}

		private void img_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
		{
			img.ContextMenu = ApriZoomMenu();
		}

		private void Window_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
		{
			if (e.Key == Key.Enter)
			{
				Close();
			}
		}

		/// <summary>
		/// An empty slot offers "Insert Image", and a filled slot offers "Remove Image". Removal is
		/// disabled for the main image, which sits in the first slot of the first page.
		/// </summary>
		private System.Windows.Controls.ContextMenu ApriMenu(System.Windows.Controls.Image img)
		{
			System.Windows.Controls.ContextMenu main = new System.Windows.Controls.ContextMenu();
			System.Windows.Controls.MenuItem Imposta = new System.Windows.Controls.MenuItem();
			Imposta.Tag = img;

			if (img.Source == null)
			{
				Imposta.Header = "Insert Image";
				Imposta.Click += new RoutedEventHandler(Imposta_Click);
			}
			else
			{
				Imposta.Header = "Remove Image";
				Imposta.Click += new RoutedEventHandler(Elimina_Click);

				if (Index == 0 && img == img1)
				{
					Imposta.IsEnabled = false;
				}
			}

			main.Items.Add(Imposta);
			return main;
		}

		private void Elimina_Click(object sender, RoutedEventArgs e)
		{
			if (MessageBox.Show("Are you sure you want to delete this image?", "Question", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
			{
				System.Windows.Controls.MenuItem mi = ((System.Windows.Controls.MenuItem)sender);
				System.Windows.Controls.Image selezionata = (System.Windows.Controls.Image)mi.Tag;

				// A Tag of -1 marks the main image, so it is never deleted here.
				if (Convert.ToInt32(selezionata.Tag) != -1)
				{
					var v = from i in App.DB.Anime_Images
							where i.IDAnime == App.Animes.Search(App.frmBase.SelectedAnime).ID &&
										i.IDImage == Convert.ToInt32(selezionata.Tag)
							select i;

					App.DB.Anime_Images.DeleteAllOnSubmit(v);
					App.DB.SubmitChanges();

					// The Tags are compared by reference. They match because LoadImage copied the
					// same boxed object from lstImg into the slot.
					lstImg.Remove(lstImg.Find(a => a.Source == selezionata.Source && a.Tag == selezionata.Tag));
					Activate(Index);
				}
			}
		}

		private void Imposta_Click(object sender, RoutedEventArgs e)
		{
			AddNewImg();
		}

		/// <summary>
		/// The menu is rebuilt on each right click and checks the item matching the saved Zoom.
		/// Headers are padded to three characters because ZoomAction parses the first three.
		/// </summary>
		private System.Windows.Controls.ContextMenu ApriZoomMenu()
		{
			System.Windows.Controls.MenuItem _50 = new System.Windows.Controls.MenuItem();
			_50.Header = " 50%";
			_50.IsCheckable = true;
			_50.Click += new RoutedEventHandler(ZoomAction);
			System.Windows.Controls.MenuItem _75 = new System.Windows.Controls.MenuItem();
			_75.Header = " 75%";
			_75.IsCheckable = true;
			_75.Click += new RoutedEventHandler(ZoomAction);
			System.Windows.Controls.MenuItem _100 = new System.Windows.Controls.MenuItem();
			_100.Header = "100%";
			_100.IsCheckable = true;
			_100.Click += new RoutedEventHandler(ZoomAction);
			System.Windows.Controls.MenuItem _150 = new System.Windows.Controls.MenuItem();
			_150.Header = "150%";
			_150.IsCheckable = true;
			_150.Click += new RoutedEventHandler(ZoomAction);
			System.Windows.Controls.MenuItem _200 = new System.Windows.Controls.MenuItem();
			_200.Header = "200%";
			_200.IsCheckable = true;
			_200.Click += new RoutedEventHandler(ZoomAction);

			//Zoom Items
			System.Windows.Controls.MenuItem zoom = new System.Windows.Controls.MenuItem();
			zoom.Header = "Zoom";

            switch (Settings.Default.Zoom)
            {
                case 50:
                    _50.IsChecked = true;
                    break;
                case 75:
                    _75.IsChecked = true;
                    break;
                case 100:
                    _100.IsChecked = true;
                    break;
                case 150:
                    _150.IsChecked = true;
                    break;
                case 200:
                    _200.IsChecked = true;
                    break;
            }

            //Crea il menu per salvare
			System.Windows.Controls.MenuItem save = new System.Windows.Controls.MenuItem();
			save.Header = "Save as...";
			save.Click += new RoutedEventHandler(SalvaImmagine_Click);
			System.Windows.Controls.MenuItem resize = new System.Windows.Controls.MenuItem();
			resize.Header = "Resize...";
			resize.Click += new RoutedEventHandler(Resize_Click);

			System.Windows.Controls.ContextMenu main = new System.Windows.Controls.ContextMenu();
			main.Items.Add(save);
			main.Items.Add(resize);
			zoom.Items.Add(_50);
			zoom.Items.Add(_75);
			zoom.Items.Add(_100);
			zoom.Items.Add(_150);
			zoom.Items.Add(_200);
			main.Items.Add(zoom);

			return main;
		}

		/// <summary>
		/// frmAddEditVision is reused as a width prompt. It accepts digits only, up to four
		/// characters, and is prefilled with the current width.
		/// </summary>
		private void Resize_Click(object sender, RoutedEventArgs e)
		{
			frmAddEditVision ch = new frmAddEditVision();
			ch.Title = "Insert Width";
			ch.Icon = App.icona;
			ch.lblTitoloVisione.Content = "Width (Height is automatic)";
			ch.cmdEditAdd.Content = "Resize";
			ch.txtTitoloVisione.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(SoloNumeri);
			ch.txtTitoloVisione.MaxLength = 4;
			ch.txtTitoloVisione.Text = Convert.ToInt32(img.Source.Width).ToString();
			ch.ShowDialog();

			if (ch.Action)
			{
				//Prendi immagine
					BitmapImage src = (BitmapImage)img.Source;
					// The cast needs the shown image's StreamSource to be a MemoryStream.
					System.IO.MemoryStream stream = (System.IO.MemoryStream)src.StreamSource;

				//Converti da System.Windows.Controls.Image a System.Drawing.Image
					System.Drawing.Image originale = System.Drawing.Image.FromStream(stream);

				//Resize
					System.IO.MemoryStream resized = Generic.Functions.CopyAndResizeImage(originale, Convert.ToInt32(ch.txtTitoloVisione.Text));

				//Imposta
					if (Convert.ToInt32(img.Tag) != -1)
					{
						Anime_Image i = App.Animes.Search(App.frmBase.SelectedAnime).Anime_Images.Where(il => il.IDImage == Convert.ToInt32(img.Tag)).First();
						i.Image = new System.Data.Linq.Binary(resized.ToArray());
					}
					else
					{
						Anime a = App.Animes.Search(App.frmBase.SelectedAnime);
						a.Image = new System.Data.Linq.Binary(resized.ToArray());
					}

				App.DB.SubmitChanges();
				// This window closes, and a fresh one reloads every image from the database.
				Close();
				ShowImage(App.frmBase.SelectedAnime);
			}
		}

		private void SoloNumeri(object sender, TextCompositionEventArgs e)
		{
			// Input that fails the numeric check is marked handled, so it never reaches the text
			// box.
			e.Handled = !frmFilters.AreAllValidNumericChars(e.Text);
			base.OnPreviewTextInput(e);
		}

		/// <summary>
		/// Writes the shown image's stream bytes unchanged to the chosen file.
		/// </summary>
		private void SalvaImmagine_Click(object sender, RoutedEventArgs e)
		{
			SaveFileDialog sfd = new SaveFileDialog();
			sfd.Title = "Save the selected image as...";
            sfd.Filter = "Joint Photographic Experts Group - JPEG (*.JPEG, *.JPG)| *.jpg; *.jpeg";
            bool? result = sfd.ShowDialog();

            if (Convert.ToBoolean(result))
			{
				//Prendi immagine
					BitmapImage src = (BitmapImage)img.Source;
					System.IO.MemoryStream stream = (System.IO.MemoryStream)src.StreamSource;

				//Salva su file

				System.IO.FileStream fs = new System.IO.FileStream(sfd.FileName, System.IO.FileMode.Create);
					fs.Write(stream.ToArray(), 0, (int)stream.Length);
					fs.Close();
			}
		}

		private void ZoomAction(object sender, RoutedEventArgs e)
		{
			System.Windows.Controls.MenuItem mi = (System.Windows.Controls.MenuItem)sender;
			if (mi.IsChecked)
			{
				mi.IsChecked = false;
			}
			else
			{
				mi.IsChecked = true;
			}

			// The first three header characters are parsed, so " 50%" gives 50 and "150%" gives
			// 150. Convert.ToInt32 accepts the leading space.
			Properties.Settings.Default.Zoom = Convert.ToInt32(mi.Header.ToString().Substring(0, 3));
			Properties.Settings.Default.Save();
			// Redrawing the current image applies the new zoom at once.
			VisualizzaImg(img.Source, Convert.ToInt32(img.Tag));
		}

		/// <summary>
		/// Replaces App.frmImagesSubwindow with a new window for the anime titled Titolo.
		/// </summary>
		public static void ShowImage(string Titolo)
		{
			App.frmImagesSubwindow = new frmImage();
			App.frmImagesSubwindow.Icon = App.icona;
			App.frmImagesSubwindow.Title = Titolo;
			App.frmImagesSubwindow.lblAnimeTitle.Content = Titolo;

			Anime a = App.Animes.Search(Titolo);
			// Loaded has not fired before Show, so the label Tags are set directly here because
			// SetImages needs them.
			App.frmImagesSubwindow.Window_Loaded(App.frmImagesSubwindow, null);
			App.frmImagesSubwindow.SetImages(a.Image, a.Anime_Images.ToList());

			App.frmImagesSubwindow.Show();
		}

		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			// Each thumbnail label's Tag points to its slot Image, which ApriPreview and
			// ImpostaMenu read back.
			cmdimg1.Tag = img1;
			cmdimg2.Tag = img2;
			cmdimg3.Tag = img3;
			cmdimg4.Tag = img4;
		}
	}
}
