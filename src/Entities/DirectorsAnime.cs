namespace AnimeVision.Entities {
	using System;
	using System.Linq;

	/// <summary>
	/// Each public method except Search and AddAnime's caller-side checks saves at once with
	/// SubmitChanges.
	/// </summary>
	public class Directors {
		/// <summary>
		/// Inserisce un direttore nel database
		/// </summary>
		/// <param name="Name">Nome del direttore</param>
		/// <returns>restituisce l'item nuovo</returns>
		public Director Add(string Name) {
			var a = new Director();
			a.Direttore = Name;
			App.DB.Directors.InsertOnSubmit(a);
			App.DB.SubmitChanges();
			return a;
		}

		/// <summary>
		/// Inserisce un direttore nell'anime
		/// </summary>
		/// <param name="a">Anime</param>
		/// <param name="g">Direttore</param>
		/// <returns>restituisce l'item nuovo</returns>
		public Anime_Director AddAnime(Anime a, Director g) {
			var ad = new Anime_Director();
			// Both IDs are copied as they stand at call time, so the anime and the director should
			// already be saved.
			ad.ID_Anime = a.ID;
			ad.ID_Director = g.ID;
			// Inserting at Count appends; the link row is inserted through the anime's collection,
			// so no InsertOnSubmit is needed.
			a.Anime_Directors.Insert(a.Anime_Directors.Count, ad);
			App.DB.SubmitChanges();
			return ad;
		}

		/// <summary>
		/// Rimuove un direttore dall'anime
		/// </summary>
		/// <param name="a">Anime</param>
		/// <param name="g">Direttore</param>
		/// <returns>bool di riuscita dell'operazione</returns>
		public bool DeleteAnime(Anime a, Director g) {
			var ads = (from ag in a.Anime_Directors
					   where g.ID == ag.ID_Director
					   select ag).AsParallel();
			// False means the director was not linked to this anime.
			if(ads.Count() > 0) {
				// This only queues the deletes; they reach the database on the next SubmitChanges.
				App.DB.Anime_Directors.DeleteAllOnSubmit(ads);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Rimuove il direttore dal database
		/// </summary>
		/// <param name="g">Direttore</param>
		/// <returns>bool di riuscita dell'operazione</returns>
		public bool Delete(Director g) {
			if(g != null) { //rimuove dal database
				// A null director returns false without touching the database.
				App.DB.Directors.DeleteOnSubmit(g);
				App.DB.SubmitChanges();
				return true;
			}
			return false;
		}

		/// <summary>
		/// Cerca il Direttore nel database
		/// </summary>
		/// <param name="Name">Name del direttore</param>
		/// <returns>restituisce il Direttore o il null</returns>
		public Director Search(string Name) {
			var be = (from g in App.DB.Directors
					  where g.Direttore == Name
					  select g).AsParallel();
			// Null when no director has this name; Single throws if two share it.
			return be.Count() > 0 ? be.Single() : null;
		}
	}
	public class AnimeCs {
		/// <summary>
		/// Cerca un Anime in base al suo titolo
		/// </summary>
		/// <param name="Titolo">Titolo dell'anime</param>
		/// <returns>Restituisce l'anime</returns>
		public Anime Search(string Titolo) {
			var be = (from g in App.DB.Animes
					  where g.Titolo == Titolo
					  select g).AsParallel();
			return be.Count() > 0 ? be.Single() : null;
		}

		/// <summary>
		/// Rimuove un Anime
		/// </summary>
		/// <param name="Titolo">Titolo dell'anime da rimuovere</param>
		/// <returns>Restituisce se lo ha rimosso o no</returns>
		public bool Remove(string Titolo) {
			var a = Search(Titolo);
			if(a != null) { //rimuove dal database
				App.DB.Animes.DeleteOnSubmit(a);
				App.DB.SubmitChanges();
				return true;
			}
			return false;
		}

		/// <summary>
		/// Inserisce un anime nel database
		/// </summary>
		/// <returns>L'anime appena inserito</returns>
		public Anime AddEmpty() {
			// Inserts and saves a placeholder so it gets a stored row at once: title "Noname",
			// start and end both now, 13 episodes, Duration 24.
			var a = new Anime();
			a.Titolo = "Noname";
			a.StartRun = DateTime.Now;
			a.EndRun = DateTime.Now;
			a.Dimensioni = 0;
			a.Duration = 24;
			a.NoteMasterizzazione = "";
			a.Ongoing = false;
			a.PuntateTotali = 13;
			a.Scheduler = true;
			a.Trama = "";
			a.IncompleteSubs = false;
			a.Wikipedia = "http://en.wikipedia.com/";

			App.DB.Animes.InsertOnSubmit(a);
			App.DB.SubmitChanges();
			return a;
		}
	}
}
