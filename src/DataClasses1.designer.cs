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

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Anime_Images")]
	public partial class Anime_Image : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _IDAnime;
		
		private int _IDImage;
		
		private System.Data.Linq.Binary _Image;
		
		private EntityRef<Anime> _Anime;
		
		#region Extensibility Method Definitions
		partial void OnCreated();
		partial void OnIDAnimeChanging(int value);
		partial void OnIDAnimeChanged();
		partial void OnIDImageChanging(int value);
		partial void OnIDImageChanged();
		partial void OnImageChanging(System.Data.Linq.Binary value);
		partial void OnImageChanged();
		#endregion
		
		public Anime_Image()
		{
			this._Anime = default(EntityRef<Anime>);
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IDAnime", DbType="Int NOT NULL", IsPrimaryKey=true)]
		public int IDAnime
		{
			get
			{
				return this._IDAnime;
			}
			set
			{
				if ((this._IDAnime != value))
				{
					if (this._Anime.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnIDAnimeChanging(value);
					this.SendPropertyChanging();
					this._IDAnime = value;
					this.SendPropertyChanged("IDAnime");
					this.OnIDAnimeChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IDImage", DbType="Int NOT NULL", IsPrimaryKey=true)]
		public int IDImage
		{
			get
			{
				return this._IDImage;
			}
			set
			{
				if ((this._IDImage != value))
				{
					this.OnIDImageChanging(value);
					this.SendPropertyChanging();
					this._IDImage = value;
					this.SendPropertyChanged("IDImage");
					this.OnIDImageChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Image", DbType="Image NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
		public System.Data.Linq.Binary Image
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Anime_Anime_Image", Storage="_Anime", ThisKey="IDAnime", IsForeignKey=true, DeleteRule="CASCADE", DeleteOnNull=true)]
		public Anime Anime
		{
			get
			{
				return this._Anime.Entity;
			}
			set
			{
				Anime previousValue = this._Anime.Entity;
				if (((previousValue != value) 
							|| (this._Anime.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Anime.Entity = null;
						previousValue.Anime_Images.Remove(this);
					}
					this._Anime.Entity = value;
					if ((value != null))
					{
						value.Anime_Images.Add(this);
						this._IDAnime = value.ID;
					}
					else
					{
						this._IDAnime = default(int);
					}
					this.SendPropertyChanged("Anime");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Anime_Location")]
	public partial class Anime_Location : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _IDAnime;
		
		private int _IDLocation;
		
		private EntityRef<Location> _Location;
		
		private EntityRef<Anime> _Anime;
		
		#region Extensibility Method Definitions
		partial void OnCreated();
		partial void OnIDAnimeChanging(int value);
		partial void OnIDAnimeChanged();
		partial void OnIDLocationChanging(int value);
		partial void OnIDLocationChanged();
		#endregion
		
		public Anime_Location()
		{
			this._Location = default(EntityRef<Location>);
			this._Anime = default(EntityRef<Anime>);
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IDAnime", DbType="Int NOT NULL", IsPrimaryKey=true)]
		public int IDAnime
		{
			get
			{
				return this._IDAnime;
			}
			set
			{
				if ((this._IDAnime != value))
				{
					if (this._Anime.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnIDAnimeChanging(value);
					this.SendPropertyChanging();
					this._IDAnime = value;
					this.SendPropertyChanged("IDAnime");
					this.OnIDAnimeChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IDLocation", DbType="Int NOT NULL", IsPrimaryKey=true)]
		public int IDLocation
		{
			get
			{
				return this._IDLocation;
			}
			set
			{
				if ((this._IDLocation != value))
				{
					if (this._Location.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnIDLocationChanging(value);
					this.SendPropertyChanging();
					this._IDLocation = value;
					this.SendPropertyChanged("IDLocation");
					this.OnIDLocationChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Location_Anime_Location", Storage="_Location", ThisKey="IDLocation", IsForeignKey=true, DeleteRule="CASCADE", DeleteOnNull=true)]
		public Location Location
		{
			get
			{
				return this._Location.Entity;
			}
			set
			{
				Location previousValue = this._Location.Entity;
				if (((previousValue != value) 
							|| (this._Location.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Location.Entity = null;
						previousValue.Anime_Locations.Remove(this);
					}
					this._Location.Entity = value;
					if ((value != null))
					{
						value.Anime_Locations.Add(this);
						this._IDLocation = value.ID;
					}
					else
					{
						this._IDLocation = default(int);
					}
					this.SendPropertyChanged("Location");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Anime_Anime_Location", Storage="_Anime", ThisKey="IDAnime", IsForeignKey=true, DeleteRule="CASCADE", DeleteOnNull=true)]
		public Anime Anime
		{
			get
			{
				return this._Anime.Entity;
			}
			set
			{
				Anime previousValue = this._Anime.Entity;
				if (((previousValue != value) 
							|| (this._Anime.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Anime.Entity = null;
						previousValue.Anime_Locations.Remove(this);
					}
					this._Anime.Entity = value;
					if ((value != null))
					{
						value.Anime_Locations.Add(this);
						this._IDAnime = value.ID;
					}
					else
					{
						this._IDAnime = default(int);
					}
					this.SendPropertyChanged("Anime");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Location")]
	public partial class Location : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ID;
		
		private string _Locazione;
		
		private string _Descrizione;

		private EntitySet<Anime_Location> _Anime_Locations;

		#region Extensibility Method Definitions
		partial void OnCreated();
		partial void OnIDChanging(int value);
		partial void OnIDChanged();
		partial void OnLocazioneChanging(string value);
		partial void OnLocazioneChanged();
		partial void OnDescrizioneChanging(string value);
		partial void OnDescrizioneChanged();
		#endregion
		
		public Location()
		{
			this._Anime_Locations = new EntitySet<Anime_Location>(new Action<Anime_Location>(this.attach_Anime_Locations), new Action<Anime_Location>(this.detach_Anime_Locations));
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ID", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int ID
		{
			get
			{
				return this._ID;
			}
			set
			{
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Locazione", DbType="VarChar(20) NOT NULL", CanBeNull=false)]
		public string Locazione
		{
			get
			{
				return this._Locazione;
			}
			set
			{
				if ((this._Locazione != value))
				{
					this.OnLocazioneChanging(value);
					this.SendPropertyChanging();
					this._Locazione = value;
					this.SendPropertyChanged("Locazione");
					this.OnLocazioneChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Descrizione", DbType="VarChar(255) NOT NULL", CanBeNull=false)]
		public string Descrizione
		{
			get
			{
				return this._Descrizione;
			}
			set
			{
				if ((this._Descrizione != value))
				{
					this.OnDescrizioneChanging(value);
					this.SendPropertyChanging();
					this._Descrizione = value;
					this.SendPropertyChanged("Descrizione");
					this.OnDescrizioneChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Location_Anime_Location", Storage="_Anime_Locations", OtherKey="IDLocation", DeleteRule="CASCADE")]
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
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		private void attach_Anime_Locations(Anime_Location entity)
		{
			this.SendPropertyChanging();
			entity.Location = this;
		}
		
		private void detach_Anime_Locations(Anime_Location entity)
		{
			this.SendPropertyChanging();
			entity.Location = null;
		}
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Websites")]
	public partial class Website : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ID;
		
		private string _URL;
		
		private string _Titolo;
		
		private string _DescBreve;
		
		#region Extensibility Method Definitions
		partial void OnCreated();
		partial void OnIDChanging(int value);
		partial void OnIDChanged();
		partial void OnURLChanging(string value);
		partial void OnURLChanged();
		partial void OnTitoloChanging(string value);
		partial void OnTitoloChanged();
		partial void OnDescBreveChanging(string value);
		partial void OnDescBreveChanged();
		#endregion
		
		public Website()
		{
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ID", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int ID
		{
			get
			{
				return this._ID;
			}
			set
			{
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_URL", DbType="VarChar(255) NOT NULL", CanBeNull=false)]
		public string URL
		{
			get
			{
				return this._URL;
			}
			set
			{
				if ((this._URL != value))
				{
					this.OnURLChanging(value);
					this.SendPropertyChanging();
					this._URL = value;
					this.SendPropertyChanged("URL");
					this.OnURLChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Titolo", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
		public string Titolo
		{
			get
			{
				return this._Titolo;
			}
			set
			{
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DescBreve", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
		public string DescBreve
		{
			get
			{
				return this._DescBreve;
			}
			set
			{
				if ((this._DescBreve != value))
				{
					this.OnDescBreveChanging(value);
					this.SendPropertyChanging();
					this._DescBreve = value;
					this.SendPropertyChanged("DescBreve");
					this.OnDescBreveChanged();
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Anime_Director")]
	public partial class Anime_Director : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ID_Anime;
		
		private int _ID_Director;
		
		private EntityRef<Director> _Director;
		
		private EntityRef<Anime> _Anime;
		
		#region Extensibility Method Definitions
		partial void OnCreated();
		partial void OnID_AnimeChanging(int value);
		partial void OnID_AnimeChanged();
		partial void OnID_DirectorChanging(int value);
		partial void OnID_DirectorChanged();
		#endregion
		
		public Anime_Director()
		{
			this._Director = default(EntityRef<Director>);
			this._Anime = default(EntityRef<Anime>);
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ID_Anime", DbType="Int NOT NULL", IsPrimaryKey=true)]
		public int ID_Anime
		{
			get
			{
				return this._ID_Anime;
			}
			set
			{
				if ((this._ID_Anime != value))
				{
					if (this._Anime.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnID_AnimeChanging(value);
					this.SendPropertyChanging();
					this._ID_Anime = value;
					this.SendPropertyChanged("ID_Anime");
					this.OnID_AnimeChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ID_Director", DbType="Int NOT NULL", IsPrimaryKey=true)]
		public int ID_Director
		{
			get
			{
				return this._ID_Director;
			}
			set
			{
				if ((this._ID_Director != value))
				{
					if (this._Director.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnID_DirectorChanging(value);
					this.SendPropertyChanging();
					this._ID_Director = value;
					this.SendPropertyChanged("ID_Director");
					this.OnID_DirectorChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Director_Anime_Director", Storage="_Director", ThisKey="ID_Director", IsForeignKey=true, DeleteRule="CASCADE", DeleteOnNull=true)]
		public Director Director
		{
			get
			{
				return this._Director.Entity;
			}
			set
			{
				Director previousValue = this._Director.Entity;
				if (((previousValue != value) 
							|| (this._Director.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Director.Entity = null;
						previousValue.Anime_Directors.Remove(this);
					}
					this._Director.Entity = value;
					if ((value != null))
					{
						value.Anime_Directors.Add(this);
						this._ID_Director = value.ID;
					}
					else
					{
						this._ID_Director = default(int);
					}
					this.SendPropertyChanged("Director");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Anime_Anime_Director", Storage="_Anime", ThisKey="ID_Anime", IsForeignKey=true, DeleteRule="CASCADE", DeleteOnNull=true)]
		public Anime Anime
		{
			get
			{
				return this._Anime.Entity;
			}
			set
			{
				Anime previousValue = this._Anime.Entity;
				if (((previousValue != value) 
							|| (this._Anime.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Anime.Entity = null;
						previousValue.Anime_Directors.Remove(this);
					}
					this._Anime.Entity = value;
					if ((value != null))
					{
						value.Anime_Directors.Add(this);
						this._ID_Anime = value.ID;
					}
					else
					{
						this._ID_Anime = default(int);
					}
					this.SendPropertyChanged("Anime");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Anime_Studio")]
	public partial class Anime_Studio : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ID_Anime;
		
		private int _ID_Studio;
		
		private EntityRef<Studio> _Studio;
		
		private EntityRef<Anime> _Anime;
		
		#region Extensibility Method Definitions
		partial void OnCreated();
		partial void OnID_AnimeChanging(int value);
		partial void OnID_AnimeChanged();
		partial void OnID_StudioChanging(int value);
		partial void OnID_StudioChanged();
		#endregion
		
		public Anime_Studio()
		{
			this._Studio = default(EntityRef<Studio>);
			this._Anime = default(EntityRef<Anime>);
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ID_Anime", DbType="Int NOT NULL", IsPrimaryKey=true)]
		public int ID_Anime
		{
			get
			{
				return this._ID_Anime;
			}
			set
			{
				if ((this._ID_Anime != value))
				{
					if (this._Anime.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnID_AnimeChanging(value);
					this.SendPropertyChanging();
					this._ID_Anime = value;
					this.SendPropertyChanged("ID_Anime");
					this.OnID_AnimeChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ID_Studio", DbType="Int NOT NULL", IsPrimaryKey=true)]
		public int ID_Studio
		{
			get
			{
				return this._ID_Studio;
			}
			set
			{
				if ((this._ID_Studio != value))
				{
					if (this._Studio.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnID_StudioChanging(value);
					this.SendPropertyChanging();
					this._ID_Studio = value;
					this.SendPropertyChanged("ID_Studio");
					this.OnID_StudioChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Studio_Anime_Studio", Storage="_Studio", ThisKey="ID_Studio", IsForeignKey=true, DeleteRule="CASCADE", DeleteOnNull=true)]
		public Studio Studio
		{
			get
			{
				return this._Studio.Entity;
			}
			set
			{
				Studio previousValue = this._Studio.Entity;
				if (((previousValue != value) 
							|| (this._Studio.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Studio.Entity = null;
						previousValue.Anime_Studios.Remove(this);
					}
					this._Studio.Entity = value;
					if ((value != null))
					{
						value.Anime_Studios.Add(this);
						this._ID_Studio = value.ID;
					}
					else
					{
						this._ID_Studio = default(int);
					}
					this.SendPropertyChanged("Studio");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Anime_Anime_Studio", Storage="_Anime", ThisKey="ID_Anime", IsForeignKey=true, DeleteRule="CASCADE", DeleteOnNull=true)]
		public Anime Anime
		{
			get
			{
				return this._Anime.Entity;
			}
			set
			{
				Anime previousValue = this._Anime.Entity;
				if (((previousValue != value) 
							|| (this._Anime.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Anime.Entity = null;
						previousValue.Anime_Studios.Remove(this);
					}
					this._Anime.Entity = value;
					if ((value != null))
					{
						value.Anime_Studios.Add(this);
						this._ID_Anime = value.ID;
					}
					else
					{
						this._ID_Anime = default(int);
					}
					this.SendPropertyChanged("Anime");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Director")]
	public partial class Director : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ID;
		
		private string _Direttore;

		private EntitySet<Anime_Director> _Anime_Directors;

		#region Extensibility Method Definitions
		partial void OnCreated();
		partial void OnIDChanging(int value);
		partial void OnIDChanged();
		partial void OnDirettoreChanging(string value);
		partial void OnDirettoreChanged();
		#endregion
		
		public Director()
		{
			this._Anime_Directors = new EntitySet<Anime_Director>(new Action<Anime_Director>(this.attach_Anime_Directors), new Action<Anime_Director>(this.detach_Anime_Directors));
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ID", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int ID
		{
			get
			{
				return this._ID;
			}
			set
			{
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Direttore", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
		public string Direttore
		{
			get
			{
				return this._Direttore;
			}
			set
			{
				if ((this._Direttore != value))
				{
					this.OnDirettoreChanging(value);
					this.SendPropertyChanging();
					this._Direttore = value;
					this.SendPropertyChanged("Direttore");
					this.OnDirettoreChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Director_Anime_Director", Storage="_Anime_Directors", OtherKey="ID_Director", DeleteRule="CASCADE")]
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
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		private void attach_Anime_Directors(Anime_Director entity)
		{
			this.SendPropertyChanging();
			entity.Director = this;
		}
		
		private void detach_Anime_Directors(Anime_Director entity)
		{
			this.SendPropertyChanging();
			entity.Director = null;
		}
	}
}
#pragma warning restore 1591
