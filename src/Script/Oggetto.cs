namespace AnimeVision.Script {
	using System.Collections.Generic;
	using System.Windows;
	using System.Windows.Controls;
    using System.Xml.Serialization;

	/// <summary>
	/// Rappresenta un oggetto all'interno dell'ambiente di uno script
	/// </summary>
	public class Oggetto {
		private string id;
		private object data;
		private bool deletable; //Se l'oggetto è cancellabile se è un controllo da form

		/// <summary>
		/// Se il controllo è cancellabile
		/// </summary>
		public bool Deletable { get { return deletable; } set { deletable = value; } }
		/// <summary>
		/// L'ID dell'oggetto da associare alla form come LogicalTree
		/// </summary>
		public string ID { get { return id; } set { id = value; } }
		/// <summary>
		/// I dati dell'oggetto
		/// </summary>
		public object Data { get { return data; } set { data = value; } }

		/// <summary>
		/// Inizializza l'oggetto
		/// </summary>
		public Oggetto() {
			ID = "";
			Data = null;
            // Off by default, so DeleteFromForms leaves the control in place until Deletable is
            // set.
            Deletable = false;
		}

		/// <summary>
		/// Ti consente di rimuovere dalla finestra
		/// </summary>
		public void DeleteFromForms() {
			// Only data whose type derives from Control is handled; null or any other data is
			// ignored.
			if(Data != null && Data.GetType().IsSubclassOf(typeof(Control))) {
				Control c = (Control)Data;

				if(Deletable) {
					// Requires the control's direct parent to be a Panel.
					Panel p = (Panel)c.Parent;
					p.Children.Remove(c);
				}
			}
		}
	}
}
