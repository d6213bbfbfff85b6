/*
 * Gives the LINQ to SQL entry point for the database, with one queryable table property for each
 * mapped entity class. All five constructors forward a connection, given as a string or an open
 * IDbConnection, and a mapping source to DataContext, then call the partial OnCreated hook.
 * Mapping comes from attributes on the entity classes unless a caller passes its own source. Each
 * table property returns the table that this context tracks for that type, so entities read
 * through one instance are saved by calling SubmitChanges on that same instance.
 */
#pragma warning disable 1591

namespace AnimeVision {
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System;

	[global::System.Data.Linq.Mapping.DatabaseAttribute(Name="Data")]
	public partial class DBDataContext : System.Data.Linq.DataContext
	{
		
		/// <summary>
		/// One attribute-based mapping source shared by all instances. The mapping model is read
		/// from the entity attributes once instead of once per context.
		/// </summary>
		private static System.Data.Linq.Mapping.MappingSource mappingSource = new AttributeMappingSource();

		/// <summary>
		/// If no partial declaration implements OnCreated, the language removes every call to it,
		/// so the constructors only pass their arguments on.
		/// </summary>
		partial void OnCreated();

		/// <summary>
		/// With no arguments, the connection string is taken from the application setting
		/// DataConnectionString.
		/// </summary>
		public DBDataContext() : 
				base(global::AnimeVision.Properties.Settings.Default.DataConnectionString, mappingSource)
		{
			this.OnCreated();
		}
		
		public DBDataContext(string connection) : 
				base(connection, mappingSource)
		{
			this.OnCreated();
		}
		
		public DBDataContext(System.Data.IDbConnection connection) : 
				base(connection, mappingSource)
		{
			this.OnCreated();
		}
		
		/// <summary>
		/// This overload and the next one let a caller replace the attribute mapping, for example
		/// with an XML mapping source.
		/// </summary>
		public DBDataContext(string connection, System.Data.Linq.Mapping.MappingSource mappingSource) : 
				base(connection, mappingSource)
		{
			this.OnCreated();
		}
		
		public DBDataContext(System.Data.IDbConnection connection, System.Data.Linq.Mapping.MappingSource mappingSource) : 
				base(connection, mappingSource)
		{
			this.OnCreated();
		}

		/// <summary>
		/// GetTable returns the table for the type from this context. A query against it runs as
		/// SQL only when it is enumerated, and the entities it returns are tracked for change
		/// detection.
		/// </summary>
		public System.Data.Linq.Table<Generi> Generis
		{
			get
			{
				return this.GetTable<Generi>();
			}
		}
		
		public System.Data.Linq.Table<Anime_Generi> Anime_Generis
		{
			get
			{
				return this.GetTable<Anime_Generi>();
			}
		}
		
		public System.Data.Linq.Table<Anime_Image> Anime_Images
		{
			get
			{
				return this.GetTable<Anime_Image>();
			}
		}
		
		public System.Data.Linq.Table<Anime_Location> Anime_Locations
		{
			get
			{
				return this.GetTable<Anime_Location>();
			}
		}
		
		public System.Data.Linq.Table<Location> Locations
		{
			get
			{
				return this.GetTable<Location>();
			}
		}
		
		public System.Data.Linq.Table<Website> Websites
		{
			get
			{
				return this.GetTable<Website>();
			}
		}
		
		public System.Data.Linq.Table<Anime_Director> Anime_Directors
		{
			get
			{
				return this.GetTable<Anime_Director>();
			}
		}
		
		public System.Data.Linq.Table<Anime_Studio> Anime_Studios
		{
			get
			{
				return this.GetTable<Anime_Studio>();
			}
		}
		
		public System.Data.Linq.Table<Director> Directors
		{
			get
			{
				return this.GetTable<Director>();
			}
		}
		
		public System.Data.Linq.Table<Studio> Studios
		{
			get
			{
				return this.GetTable<Studio>();
			}
		}
		
		public System.Data.Linq.Table<Anime_Visioni> Anime_Visionis
		{
			get
			{
				return this.GetTable<Anime_Visioni>();
			}
		}
		
		public System.Data.Linq.Table<Anime_Visioni_Puntate> Anime_Visioni_Puntates
		{
			get
			{
				return this.GetTable<Anime_Visioni_Puntate>();
			}
		}
		
		public System.Data.Linq.Table<Anime_Fansubber> Anime_Fansubbers
		{
			get
			{
				return this.GetTable<Anime_Fansubber>();
			}
		}
		
		public System.Data.Linq.Table<Fansubber> Fansubbers
		{
			get
			{
				return this.GetTable<Fansubber>();
			}
		}
		
		public System.Data.Linq.Table<IRCServer> IRCServers
		{
			get
			{
				return this.GetTable<IRCServer>();
			}
		}
		
		public System.Data.Linq.Table<Demographic> Demographics
		{
			get
			{
				return this.GetTable<Demographic>();
			}
		}
		
		public System.Data.Linq.Table<Anime_Website> Anime_Websites
		{
			get
			{
				return this.GetTable<Anime_Website>();
			}
		}
		
		public System.Data.Linq.Table<Version> Versions
		{
			get
			{
				return this.GetTable<Version>();
			}
		}
		
		/// <summary>
		/// Anime and the other entity types exposed below are mapped in other parts of the program.
		/// </summary>
		public System.Data.Linq.Table<Anime> Animes
		{
			get
			{
				return this.GetTable<Anime>();
			}
		}
		
		public System.Data.Linq.Table<Anime_Songs_Author> Anime_Songs_Authors
		{
			get
			{
				return this.GetTable<Anime_Songs_Author>();
			}
		}
		
		public System.Data.Linq.Table<SongAuthor> SongAuthors
		{
			get
			{
				return this.GetTable<SongAuthor>();
			}
		}
		
		public System.Data.Linq.Table<Anime_Song> Anime_Songs
		{
			get
			{
				return this.GetTable<Anime_Song>();
			}
		}
	}
}
#pragma warning restore 1591
