/*
 * Maps one row of the dbo.Anime table to an object that a LINQ to SQL DataContext can query, track
 * and write back. Each scalar property wraps a private field and, on a real change, runs a fixed
 * sequence: the partial Changing hook, a PropertyChanging event, the assignment, a PropertyChanged
 * event and the partial Changed hook. Nine EntitySet collections hold the child rows whose key
 * points at this ID, and their attach and detach callbacks set each child's Anime reference so
 * both ends of the link stay in step. The Demographic key and the Demographic1 reference describe
 * the same link, so once the reference is in use only it may be written.
 */
#pragma warning disable 1591

namespace AnimeVision
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Anime")]
	public partial class Anime : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One shared instance with an empty property name is passed with every PropertyChanging
		/// event, so raising it costs no allocation; listeners learn that the object is about to
		/// change but not which property.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ID;
		
		private string _Titolo;
		
		private string _Trama;
		
		private System.Nullable<int> _CurrentVisione;
		
		private int _PuntateTotali;
		
		private bool _Ongoing;
		
		private string _NoteMasterizzazione;
		
		private Binary _Image;
		
		private int _Dimensioni;
		
		private System.DateTime _StartRun;
		
		private System.DateTime _EndRun;
		
		private string _Wikipedia;
		
		private bool _Scheduler;
		
		private int _Duration;
		
		private System.Nullable<int> _Sequel;
		
		/// <summary>
		/// Raw foreign key to dbo.Demographic; it mirrors _Demographic1 and is rewritten by the
		/// Demographic1 setter whenever that reference is assigned.
		/// </summary>
		private System.Nullable<int> _Demographic;
		
		private float _Rating;
		
		private bool _IncompleteSubs;
		
		/// <summary>
		/// Each child collection starts empty and is filled when the DataContext loads it or by Add
		/// calls; its contents are replaced through Assign, never the field itself, so the
		/// callbacks wired in the constructor stay in place.
		/// </summary>
		private EntitySet<Anime_Generi> _Anime_Generis;
		
		private EntitySet<Anime_Image> _Anime_Images;
		
		private EntitySet<Anime_Location> _Anime_Locations;
		
		private EntitySet<Anime_Director> _Anime_Directors;
		
		private EntitySet<Anime_Studio> _Anime_Studios;
		
		private EntitySet<Anime_Visioni> _Anime_Visionis;
		
		private EntitySet<Anime_Fansubber> _Anime_Fansubbers;
		
		private EntitySet<Anime_Website> _Anime_Websites;
		
		private EntitySet<Anime_Song> _Anime_Songs;

		/// <summary>
		/// Holds the Demographic entity matching _Demographic; it starts empty, with
		/// HasLoadedOrAssignedValue false, until the DataContext loads it or Demographic1 is set.
		/// </summary>
		private EntityRef<Demographic> _Demographic1;

		
		#region Extensibility Method Declarations
		/// <summary>
		/// Hooks for another part of this partial class; any hook not implemented there does
		/// nothing when called, so the setters below behave the same with or without them.
		/// </summary>
		partial void OnCreated();
		partial void OnIDChanging(int value);
		partial void OnIDChanged();
		partial void OnTitoloChanging(string value);
		partial void OnTitoloChanged();
		partial void OnTramaChanging(string value);
		partial void OnTramaChanged();
		partial void OnCurrentVisioneChanging(System.Nullable<int> value);
		partial void OnCurrentVisioneChanged();
		partial void OnPuntateTotaliChanging(int value);
		partial void OnPuntateTotaliChanged();
		partial void OnOngoingChanging(bool value);
		partial void OnOngoingChanged();
		partial void OnNoteMasterizzazioneChanging(string value);
		partial void OnNoteMasterizzazioneChanged();
		partial void OnImageChanging(Binary value);
		partial void OnImageChanged();
		partial void OnDimensioniChanging(int value);
		partial void OnDimensioniChanged();
		partial void OnStartRunChanging(System.DateTime value);
		partial void OnStartRunChanged();
		partial void OnEndRunChanging(System.DateTime value);
		partial void OnEndRunChanged();
		partial void OnWikipediaChanging(string value);
		partial void OnWikipediaChanged();
		partial void OnSchedulerChanging(bool value);
		partial void OnSchedulerChanged();
		partial void OnDurationChanging(int value);
		partial void OnDurationChanged();
		partial void OnSequelChanging(System.Nullable<int> value);
		partial void OnSequelChanged();
		partial void OnDemographicChanging(System.Nullable<int> value);
		partial void OnDemographicChanged();
		partial void OnRatingChanging(float value);
		partial void OnRatingChanged();
		partial void OnIncompleteSubsChanging(bool value);
		partial void OnIncompleteSubsChanged();
		#endregion
		
		/// <summary>
		/// Wires each child collection to a pair of callbacks: adding an entity runs its attach_
		/// method and removing one runs its detach_ method, which is how a child's back reference
		/// follows the collection. OnCreated runs last, so an implementation already sees every
		/// collection built.
		/// </summary>
		public Anime()
		{
			this._Anime_Generis = new EntitySet<Anime_Generi>(new Action<Anime_Generi>(this.attach_Anime_Generis), new Action<Anime_Generi>(this.detach_Anime_Generis));
			this._Anime_Images = new EntitySet<Anime_Image>(new Action<Anime_Image>(this.attach_Anime_Images), new Action<Anime_Image>(this.detach_Anime_Images));
			this._Anime_Locations = new EntitySet<Anime_Location>(new Action<Anime_Location>(this.attach_Anime_Locations), new Action<Anime_Location>(this.detach_Anime_Locations));
			this._Anime_Directors = new EntitySet<Anime_Director>(new Action<Anime_Director>(this.attach_Anime_Directors), new Action<Anime_Director>(this.detach_Anime_Directors));
			this._Anime_Studios = new EntitySet<Anime_Studio>(new Action<Anime_Studio>(this.attach_Anime_Studios), new Action<Anime_Studio>(this.detach_Anime_Studios));
			this._Anime_Visionis = new EntitySet<Anime_Visioni>(new Action<Anime_Visioni>(this.attach_Anime_Visionis), new Action<Anime_Visioni>(this.detach_Anime_Visionis));
			this._Anime_Fansubbers = new EntitySet<Anime_Fansubber>(new Action<Anime_Fansubber>(this.attach_Anime_Fansubbers), new Action<Anime_Fansubber>(this.detach_Anime_Fansubbers));
			this._Anime_Websites = new EntitySet<Anime_Website>(new Action<Anime_Website>(this.attach_Anime_Websites), new Action<Anime_Website>(this.detach_Anime_Websites));
			this._Anime_Songs = new EntitySet<Anime_Song>(new Action<Anime_Song>(this.attach_Anime_Songs), new Action<Anime_Song>(this.detach_Anime_Songs));
			this._Demographic1 = default(EntityRef<Demographic>);
			OnCreated();
		}
		
		/// <summary>
		/// The database assigns this identity value on insert, and AutoSync.OnInsert reads it back
		/// into _ID once the insert has run, so a value set here beforehand is not the one stored.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ID", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int ID
		{
			get
			{
				return this._ID;
			}
			set
			{
				// Pattern shared by every scalar setter below: an equal value returns at once with
				// no events; otherwise SendPropertyChanging must come before the assignment so a
				// change tracker listening to PropertyChanging can note the entity before its
				// state moves, and PropertyChanged follows with the property name.
				if ((this._ID != value))
				{
					this.OnIDChanging(value);
					this.SendPropertyChanging();
					this._ID = value;
					this.SendPropertyChanged("ID");
					this.OnIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Titolo", DbType="VarChar(100) NOT NULL", CanBeNull=false)]
		public string Titolo
		{
			get
			{
				return this._Titolo;
			}
			set
			{
				// String != compares contents, so assigning an equal string held in another
				// instance raises no events, while null and an empty string count as different
				// values.
				if ((this._Titolo != value))
				{
					this.OnTitoloChanging(value);
					this.SendPropertyChanging();
					this._Titolo = value;
					this.SendPropertyChanged("Titolo");
					this.OnTitoloChanged();
				}
			}
		}
		
		/// <summary>
		/// UpdateCheck.Never leaves this Text column out of the optimistic concurrency comparison
		/// made when the row is updated, so its stored value is not compared.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Trama", DbType="Text", UpdateCheck=UpdateCheck.Never)]
		public string Trama
		{
			get
			{
				return this._Trama;
			}
			set
			{
				if ((this._Trama != value))
				{
					this.OnTramaChanging(value);
					this.SendPropertyChanging();
					this._Trama = value;
					this.SendPropertyChanged("Trama");
					this.OnTramaChanged();
				}
			}
		}
		
		/// <summary>
		/// Lifted comparison on a nullable int: null to null counts as equal and raises nothing,
		/// while null to 0 or 0 to null counts as a change.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CurrentVisione", DbType="Int")]
		public System.Nullable<int> CurrentVisione
		{
			get
			{
				return this._CurrentVisione;
			}
			set
			{
				if ((this._CurrentVisione != value))
				{
					this.OnCurrentVisioneChanging(value);
					this.SendPropertyChanging();
					this._CurrentVisione = value;
					this.SendPropertyChanged("CurrentVisione");
					this.OnCurrentVisioneChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PuntateTotali", DbType="Int NOT NULL")]
		public int PuntateTotali
		{
			get
			{
				return this._PuntateTotali;
			}
			set
			{
				if ((this._PuntateTotali != value))
				{
					this.OnPuntateTotaliChanging(value);
					this.SendPropertyChanging();
					this._PuntateTotali = value;
					this.SendPropertyChanged("PuntateTotali");
					this.OnPuntateTotaliChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Ongoing", DbType="Bit NOT NULL")]
		public bool Ongoing
		{
			get
			{
				return this._Ongoing;
			}
			set
			{
				if ((this._Ongoing != value))
				{
					this.OnOngoingChanging(value);
					this.SendPropertyChanging();
					this._Ongoing = value;
					this.SendPropertyChanged("Ongoing");
					this.OnOngoingChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NoteMasterizzazione", DbType="VarChar(100)")]
		public string NoteMasterizzazione
		{
			get
			{
				return this._NoteMasterizzazione;
			}
			set
			{
				if ((this._NoteMasterizzazione != value))
				{
					this.OnNoteMasterizzazioneChanging(value);
					this.SendPropertyChanging();
					this._NoteMasterizzazione = value;
					this.SendPropertyChanged("NoteMasterizzazione");
					this.OnNoteMasterizzazioneChanged();
				}
			}
		}
		
		/// <summary>
		/// Like Trama, this Image column is left out of the concurrency comparison made on update.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Image", DbType="Image", UpdateCheck=UpdateCheck.Never)]
		public Binary Image
		{
			get
			{
				return this._Image;
			}
			set
			{
				if ((this._Image != value))
				{
					this.OnImageChanging(value);
					this.SendPropertyChanging();
					this._Image = value;
					this.SendPropertyChanged("Image");
					this.OnImageChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Dimensioni", DbType="Int NOT NULL")]
		public int Dimensioni
		{
			get
			{
				return this._Dimensioni;
			}
			set
			{
				if ((this._Dimensioni != value))
				{
					this.OnDimensioniChanging(value);
					this.SendPropertyChanging();
					this._Dimensioni = value;
					this.SendPropertyChanged("Dimensioni");
					this.OnDimensioniChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_StartRun", DbType="DateTime NOT NULL")]
		public System.DateTime StartRun
		{
			get
			{
				return this._StartRun;
			}
			set
			{
				if ((this._StartRun != value))
				{
					this.OnStartRunChanging(value);
					this.SendPropertyChanging();
					this._StartRun = value;
					this.SendPropertyChanged("StartRun");
					this.OnStartRunChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EndRun", DbType="DateTime NOT NULL")]
		public System.DateTime EndRun
		{
			get
			{
				return this._EndRun;
			}
			set
			{
				if ((this._EndRun != value))
				{
					this.OnEndRunChanging(value);
					this.SendPropertyChanging();
					this._EndRun = value;
					this.SendPropertyChanged("EndRun");
					this.OnEndRunChanged();
				}
			}
		}
		
		/// <summary>
		/// CanBeNull=false matches the NOT NULL column, but the setter itself does not reject null.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Wikipedia", DbType="VarChar(255) NOT NULL", CanBeNull=false)]
		public string Wikipedia
		{
			get
			{
				return this._Wikipedia;
			}
			set
			{
				if ((this._Wikipedia != value))
				{
					this.OnWikipediaChanging(value);
					this.SendPropertyChanging();
					this._Wikipedia = value;
					this.SendPropertyChanged("Wikipedia");
					this.OnWikipediaChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Scheduler", DbType="Bit NOT NULL")]
		public bool Scheduler
		{
			get
			{
				return this._Scheduler;
			}
			set
			{
				if ((this._Scheduler != value))
				{
					this.OnSchedulerChanging(value);
					this.SendPropertyChanging();
					this._Scheduler = value;
					this.SendPropertyChanged("Scheduler");
					this.OnSchedulerChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Duration", DbType="Int NOT NULL")]
		public int Duration
		{
			get
			{
				return this._Duration;
			}
			set
			{
				if ((this._Duration != value))
				{
					this.OnDurationChanging(value);
					this.SendPropertyChanging();
					this._Duration = value;
					this.SendPropertyChanged("Duration");
					this.OnDurationChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Sequel", DbType="Int")]
		public System.Nullable<int> Sequel
		{
			get
			{
				return this._Sequel;
			}
			set
			{
				if ((this._Sequel != value))
				{
					this.OnSequelChanging(value);
					this.SendPropertyChanging();
					this._Sequel = value;
					this.SendPropertyChanged("Sequel");
					this.OnSequelChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Demographic", DbType="Int")]
		public System.Nullable<int> Demographic
		{
			get
			{
				return this._Demographic;
			}
			set
			{
				if ((this._Demographic != value))
				{
					// Once Demographic1 has been loaded or assigned, this key may only change
					// through that reference; writing it directly throws
					// ForeignKeyReferenceAlreadyHasValueException so the key and the entity cannot
					// point at different rows. An equal value skips the check, so re-setting the
					// current key never throws.
					if (this._Demographic1.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnDemographicChanging(value);
					this.SendPropertyChanging();
					this._Demographic = value;
					this.SendPropertyChanged("Demographic");
					this.OnDemographicChanged();
				}
			}
		}
		
		/// <summary>
		/// NaN is unequal to every float including itself, so assigning NaN raises both events on
		/// every call even when the field already holds NaN.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Rating", DbType="Real NOT NULL")]
		public float Rating
		{
			get
			{
				return this._Rating;
			}
			set
			{
				if ((this._Rating != value))
				{
					this.OnRatingChanging(value);
					this.SendPropertyChanging();
					this._Rating = value;
					this.SendPropertyChanged("Rating");
					this.OnRatingChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IncompleteSubs", DbType="Bit NOT NULL")]
		public bool IncompleteSubs
		{
			get
			{
				return this._IncompleteSubs;
			}
			set
			{
				if ((this._IncompleteSubs != value))
				{
					this.OnIncompleteSubsChanging(value);
					this.SendPropertyChanging();
					this._IncompleteSubs = value;
					this.SendPropertyChanged("IncompleteSubs");
					this.OnIncompleteSubsChanged();
				}
			}
		}
		
		/// <summary>
		/// Children whose IDAnime equals this ID; the setter copies the given entities into the
		/// existing set through Assign instead of replacing it.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Anime_Anime_Generi", Storage="_Anime_Generis", OtherKey="IDAnime", DeleteRule="CASCADE")]
		public EntitySet<Anime_Generi> Anime_Generis
		{
			get
			{
				return this._Anime_Generis;
			}
			set
			{
				this._Anime_Generis.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Anime_Anime_Image", Storage="_Anime_Images", OtherKey="IDAnime", DeleteRule="CASCADE")]
		public EntitySet<Anime_Image> Anime_Images
		{
			get
			{
				return this._Anime_Images;
			}
			set
			{
				this._Anime_Images.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Anime_Anime_Location", Storage="_Anime_Locations", OtherKey="IDAnime", DeleteRule="CASCADE")]
		public EntitySet<Anime_Location> Anime_Locations
		{
			get
			{
				return this._Anime_Locations;
			}
			set
			{
				this._Anime_Locations.Assign(value);
			}
		}
		
		/// <summary>
		/// The director and studio child tables name their key column ID_Anime, not IDAnime as the
		/// other child tables do.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Anime_Anime_Director", Storage="_Anime_Directors", OtherKey="ID_Anime", DeleteRule="CASCADE")]
		public EntitySet<Anime_Director> Anime_Directors
		{
			get
			{
				return this._Anime_Directors;
			}
			set
			{
				this._Anime_Directors.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Anime_Anime_Studio", Storage="_Anime_Studios", OtherKey="ID_Anime", DeleteRule="CASCADE")]
		public EntitySet<Anime_Studio> Anime_Studios
		{
			get
			{
				return this._Anime_Studios;
			}
			set
			{
				this._Anime_Studios.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Anime_Anime_Visioni", Storage="_Anime_Visionis", OtherKey="IDAnime", DeleteRule="CASCADE")]
		public EntitySet<Anime_Visioni> Anime_Visionis
		{
			get
			{
				return this._Anime_Visionis;
			}
			set
			{
				this._Anime_Visionis.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Anime_Anime_Fansubber", Storage="_Anime_Fansubbers", OtherKey="IDAnime", DeleteRule="CASCADE")]
		public EntitySet<Anime_Fansubber> Anime_Fansubbers
		{
			get
			{
				return this._Anime_Fansubbers;
			}
			set
			{
				this._Anime_Fansubbers.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Anime_Anime_Website", Storage="_Anime_Websites", OtherKey="IDAnime", DeleteRule="CASCADE")]
		public EntitySet<Anime_Website> Anime_Websites
		{
			get
			{
				return this._Anime_Websites;
			}
			set
			{
				this._Anime_Websites.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Anime_Anime_Song", Storage="_Anime_Songs", OtherKey="IDAnime", DeleteRule="CASCADE")]
		public EntitySet<Anime_Song> Anime_Songs
		{
			get
			{
				return this._Anime_Songs;
			}
			set
			{
				this._Anime_Songs.Assign(value);
			}
		}
		
		/// <summary>
		/// ThisKey ties this reference to the Demographic column above, and IsForeignKey marks this
		/// side as the one that holds the key.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Demographic_Anime", Storage="_Demographic1", ThisKey="Demographic", IsForeignKey=true, DeleteRule="CASCADE")]
		public Demographic Demographic1
		{
			get
			{
				return this._Demographic1.Entity;
			}
			set
			{
				Demographic previousValue = this._Demographic1.Entity;
				// The second condition lets the first assignment through even when the value
				// equals the current Entity, for example null on a reference never loaded, so the
				// reference becomes assigned and the key is written.
				if (((previousValue != value) 
							|| (this._Demographic1.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// Entity is cleared before Remove because Remove runs
						// Demographic.detach_Animes, which sets Demographic1 back to null; with
						// Entity already null and the reference assigned, that nested call fails
						// the test above and returns, so no recursion follows.
						this._Demographic1.Entity = null;
						previousValue.Animes.Remove(this);
					}
					// Entity is set before Add for the same reason: Add runs attach_Animes, which
					// assigns Demographic1 to this same value again, and that nested call sees no
					// change and returns.
					this._Demographic1.Entity = value;
					if ((value != null))
					{
						value.Animes.Add(this);
						// The key goes to the field, not through the Demographic property, because
						// that setter would now throw with the reference holding a value. Example:
						// assigning a Demographic with ID 3 sets _Demographic to 3; assigning null
						// sets it to null.
						this._Demographic = value.ID;
					}
					else
					{
						this._Demographic = default(Nullable<int>);
					}
					this.SendPropertyChanged("Demographic1");
				}
			}
		}

		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Every property setter and collection callback calls this before changing state; with no
		/// subscriber it does nothing.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Unlike PropertyChanging, each call allocates new arguments carrying the property name,
		/// so listeners know which property changed.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		/// <summary>
		/// Runs when an entity is added to Anime_Generis: it signals that this Anime is changing,
		/// then points the child's Anime reference at this instance. The callbacks below repeat
		/// this pattern for each child table.
		/// </summary>
		private void attach_Anime_Generis(Anime_Generi entity)
		{
			this.SendPropertyChanging();
			entity.Anime = this;
		}
		
		/// <summary>
		/// Runs when an entity is removed from Anime_Generis and clears the child's Anime
		/// reference.
		/// </summary>
		private void detach_Anime_Generis(Anime_Generi entity)
		{
			this.SendPropertyChanging();
			entity.Anime = null;
		}
		
		private void attach_Anime_Images(Anime_Image entity)
		{
			this.SendPropertyChanging();
			entity.Anime = this;
		}
		
		private void detach_Anime_Images(Anime_Image entity)
		{
			this.SendPropertyChanging();
			entity.Anime = null;
		}
		
		private void attach_Anime_Locations(Anime_Location entity)
		{
			this.SendPropertyChanging();
			entity.Anime = this;
		}
		
		private void detach_Anime_Locations(Anime_Location entity)
		{
			this.SendPropertyChanging();
			entity.Anime = null;
		}
		
		private void attach_Anime_Directors(Anime_Director entity)
		{
			this.SendPropertyChanging();
			entity.Anime = this;
		}
		
		private void detach_Anime_Directors(Anime_Director entity)
		{
			this.SendPropertyChanging();
			entity.Anime = null;
		}
		
		private void attach_Anime_Studios(Anime_Studio entity)
		{
			this.SendPropertyChanging();
			entity.Anime = this;
		}
		
		private void detach_Anime_Studios(Anime_Studio entity)
		{
			this.SendPropertyChanging();
			entity.Anime = null;
		}
		
		private void attach_Anime_Visionis(Anime_Visioni entity)
		{
			this.SendPropertyChanging();
			entity.Anime = this;
		}
		
		private void detach_Anime_Visionis(Anime_Visioni entity)
		{
			this.SendPropertyChanging();
			entity.Anime = null;
		}
		
		private void attach_Anime_Fansubbers(Anime_Fansubber entity)
		{
			this.SendPropertyChanging();
			entity.Anime = this;
		}
		
		private void detach_Anime_Fansubbers(Anime_Fansubber entity)
		{
			this.SendPropertyChanging();
			entity.Anime = null;
		}
		
		/// <summary>
		/// For a website entry this assignment runs the Anime setter of Anime_Website, which copies
		/// this ID into the entry's IDAnime.
		/// </summary>
		private void attach_Anime_Websites(Anime_Website entity)
		{
			this.SendPropertyChanging();
			entity.Anime = this;
		}
		
		/// <summary>
		/// Setting a website entry's Anime to null makes its setter reset IDAnime to 0, and its
		/// DeleteOnNull mapping marks that row for deletion when changes are submitted.
		/// </summary>
		private void detach_Anime_Websites(Anime_Website entity)
		{
			this.SendPropertyChanging();
			entity.Anime = null;
		}
		
		private void attach_Anime_Songs(Anime_Song entity)
		{
			this.SendPropertyChanging();
			entity.Anime = this;
		}
		
		private void detach_Anime_Songs(Anime_Song entity)
		{
			this.SendPropertyChanging();
			entity.Anime = null;
		}
	}
}
#pragma warning restore 1591
