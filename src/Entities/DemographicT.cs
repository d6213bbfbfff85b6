/*
 * Looks up, adds and prunes Demographic rows in the shared App.DB context. IfNotPresentAdd chains
 * Search and Add to reuse a name's existing row, and each write is submitted immediately.
 */
namespace AnimeVision.Entities
{
	using System.Linq;

	public class DemographicT
	{
		public Demographic Search(string Nome)
		{
			var v = from g in App.DB.Demographics
					where g.Name == Nome
					select g;
			// Counting first makes a missing name return null. Single still throws if the name
			// matches more than one row.
			Demographic res = v.AsParallel().Count() > 0 ? v.AsParallel().Single() : null;
			return res;
		}

		public Demographic IfNotPresentAdd(string Nome)
		{
			// The name "None" maps to null without touching the database.
			if (Nome == "None")
			{
				return null;
			}
			else
			{
				Demographic g = Search(Nome);
				if (g == null)
				{
					g = Add(Nome);
				}
				return g;
			}
		}

		public Demographic Add(string Nome)
		{
			Demographic g = new Demographic();
				g.Name = Nome;
			App.DB.Demographics.InsertOnSubmit(g);
			App.DB.SubmitChanges();
			return g;
		}

		/// <summary>
		/// Elimina le demographic non più usate da alcun anime
		/// </summary>
		public void ClearRecordWithoutLinks()
		{
			App.DB.Demographics.DeleteAllOnSubmit(App.DB.Demographics.Where(d => !d.Animes.Any()));
			App.DB.SubmitChanges();
		}
	}
}
