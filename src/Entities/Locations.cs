namespace AnimeVision.Entities {
	using System;
	using System.Linq;
	using System.Windows;
	using System.Windows.Controls;

	public class Locations {
		/// <summary>
		/// Inserisce una locazione del database
		/// </summary>
		/// <param name="Name">Nome della locazione</param>
		/// <returns>restituisce l'item nuovo</returns>
		public Location Add(string Name, string Descrizione) {
			var a = new Location();
			a.Locazione = Name;
			a.Descrizione = Descrizione;
			App.DB.Locations.InsertOnSubmit(a);
			App.DB.SubmitChanges();
			return a;
		}

		/// <summary>
		/// Rimuove la locazione dal database
		/// </summary>
		/// <param name="Name">Locazione</param>
		/// <returns>bool di riuscita dell'operazione</returns>
		public bool Delete(string Name) {
			// An unknown name gives null from Search, which the overload below turns into false.
			var a = Search(Name);
			return Delete(a);
		}

		/// <summary>
		/// Rimuove la locazione dal database
		/// </summary>
		/// <param name="g">Locazione</param>
		/// <returns>bool di riuscita dell'operazione</returns>
		public bool Delete(Location g) {
			if(g != null) { //rimuove dal database
				App.DB.Locations.DeleteOnSubmit(g);
				App.DB.SubmitChanges();
				return true;
			}
			return false;
		}

		/// <summary>
		/// Aggiorna la locazione nel database
		/// </summary>
		/// <param name="g">Locazione</param>
		/// <returns>bool di riuscita dell'operazione</returns>
		public bool Update(Location g, string Name, string Descrizione) {
			// Both fields are overwritten, even with empty text; a null location returns false and
			// saves nothing.
			if(g != null) {
				g.Locazione = Name;
				g.Descrizione = Descrizione;
				App.DB.SubmitChanges();
				return true;
			}
			return false;
		}

		/// <summary>
		/// Cerca la Locazione nel database
		/// </summary>
		/// <param name="Name">Nome della locazione</param>
		/// <returns>restituisce la Locazione o il null</returns>
		public Location Search(string Name) {
			var be = (from g in App.DB.Locations
					  where g.Locazione == Name
					  select g).AsParallel();
			// Null when no location has this name; Single throws if two share it.
			return be.Count() > 0 ? be.Single() : null;
		}
	}
}
