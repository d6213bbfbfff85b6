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

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Studio")]
	public class Studio : INotifyPropertyChanging, INotifyPropertyChanged
	{
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ID;
		
		private string _Studios;
		
		private EntitySet<Anime_Studio> _Anime_Studios;
		
		public Studio()
		{
			this._Anime_Studios = new EntitySet<Anime_Studio>(new Action<Anime_Studio>(this.attach_Anime_Studios), new Action<Anime_Studio>(this.detach_Anime_Studios));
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
					this.SendPropertyChanging();
					this._ID = value;
					this.SendPropertyChanged("ID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Studios", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
		public string Studios
		{
			get
			{
				return this._Studios;
			}
			set
			{
				if ((this._Studios != value))
				{
					this.SendPropertyChanging();
					this._Studios = value;
					this.SendPropertyChanged("Studios");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Studio_Anime_Studio", Storage="_Anime_Studios", OtherKey="ID_Studio", DeleteRule="CASCADE")]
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
		
		private void attach_Anime_Studios(Anime_Studio entity)
		{
			this.SendPropertyChanging();
			entity.Studio = this;
		}
		
		private void detach_Anime_Studios(Anime_Studio entity)
		{
			this.SendPropertyChanging();
			entity.Studio = null;
		}
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Anime_Visioni")]
	public class Anime_Visioni : INotifyPropertyChanging, INotifyPropertyChanged
	{
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _IDAnime;
		
		private int _IDVisione;
		
		private string _Titolo;

		private EntitySet<Anime_Visioni_Puntate> _Anime_Visioni_Puntates;
		
		private EntityRef<Anime> _Anime;
		
		public Anime_Visioni()
		{
			this._Anime_Visioni_Puntates = new EntitySet<Anime_Visioni_Puntate>(new Action<Anime_Visioni_Puntate>(this.attach_Anime_Visioni_Puntates), new Action<Anime_Visioni_Puntate>(this.detach_Anime_Visioni_Puntates));
			this._Anime = default(EntityRef<Anime>);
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
					this.SendPropertyChanging();
					this._IDAnime = value;
					this.SendPropertyChanged("IDAnime");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IDVisione", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int IDVisione
		{
			get
			{
				return this._IDVisione;
			}
			set
			{
				if ((this._IDVisione != value))
				{
					this.SendPropertyChanging();
					this._IDVisione = value;
					this.SendPropertyChanged("IDVisione");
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
				if ((this._Titolo != value))
				{
					this.SendPropertyChanging();
					this._Titolo = value;
					this.SendPropertyChanged("Titolo");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Anime_Visioni_Anime_Visioni_Puntate", Storage="_Anime_Visioni_Puntates", OtherKey="IDAnime,IDVisione", DeleteRule="CASCADE")]
		public EntitySet<Anime_Visioni_Puntate> Anime_Visioni_Puntates
		{
			get
			{
				return this._Anime_Visioni_Puntates;
			}
			set
			{
				this._Anime_Visioni_Puntates.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Anime_Anime_Visioni", Storage="_Anime", ThisKey="IDAnime", IsForeignKey=true, DeleteRule="CASCADE", DeleteOnNull=true)]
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
						previousValue.Anime_Visionis.Remove(this);
					}
					this._Anime.Entity = value;
					if ((value != null))
					{
						value.Anime_Visionis.Add(this);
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
		
		private void attach_Anime_Visioni_Puntates(Anime_Visioni_Puntate entity)
		{
			this.SendPropertyChanging();
			entity.Anime_Visioni = this;
		}
		
		private void detach_Anime_Visioni_Puntates(Anime_Visioni_Puntate entity)
		{
			this.SendPropertyChanging();
			entity.Anime_Visioni = null;
		}
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Anime_Visioni_Puntate")]
	public class Anime_Visioni_Puntate : INotifyPropertyChanging, INotifyPropertyChanged
	{
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _IDAnime;
		
		private int _IDVisione;
		
		private int _IDPuntata;
		
		private System.DateTime _Data;
		
		private EntityRef<Anime_Visioni> _Anime_Visioni;
		
		public Anime_Visioni_Puntate()
		{
			this._Anime_Visioni = default(EntityRef<Anime_Visioni>);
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
					if (this._Anime_Visioni.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._IDAnime = value;
					this.SendPropertyChanged("IDAnime");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IDVisione", DbType="Int NOT NULL", IsPrimaryKey=true)]
		public int IDVisione
		{
			get
			{
				return this._IDVisione;
			}
			set
			{
				if ((this._IDVisione != value))
				{
					if (this._Anime_Visioni.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._IDVisione = value;
					this.SendPropertyChanged("IDVisione");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IDPuntata", DbType="Int NOT NULL", IsPrimaryKey=true)]
		public int IDPuntata
		{
			get
			{
				return this._IDPuntata;
			}
			set
			{
				if ((this._IDPuntata != value))
				{
					this.SendPropertyChanging();
					this._IDPuntata = value;
					this.SendPropertyChanged("IDPuntata");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Data", DbType="DateTime NOT NULL")]
		public System.DateTime Data
		{
			get
			{
				return this._Data;
			}
			set
			{
				if ((this._Data != value))
				{
					this.SendPropertyChanging();
					this._Data = value;
					this.SendPropertyChanged("Data");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Anime_Visioni_Anime_Visioni_Puntate", Storage="_Anime_Visioni", ThisKey="IDAnime,IDVisione", IsForeignKey=true, DeleteRule="CASCADE", DeleteOnNull=true)]
		public Anime_Visioni Anime_Visioni
		{
			get
			{
				return this._Anime_Visioni.Entity;
			}
			set
			{
				Anime_Visioni previousValue = this._Anime_Visioni.Entity;
				if (((previousValue != value) 
							|| (this._Anime_Visioni.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Anime_Visioni.Entity = null;
						previousValue.Anime_Visioni_Puntates.Remove(this);
					}
					this._Anime_Visioni.Entity = value;
					if ((value != null))
					{
						value.Anime_Visioni_Puntates.Add(this);
						this._IDAnime = value.IDAnime;
						this._IDVisione = value.IDVisione;
					}
					else
					{
						this._IDAnime = default(int);
						this._IDVisione = default(int);
					}
					this.SendPropertyChanged("Anime_Visioni");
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
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Anime_Fansubber")]
	public class Anime_Fansubber : INotifyPropertyChanging, INotifyPropertyChanged
	{
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _IDAnime;
		
		private int _IDFansubber;
		
		private EntityRef<Fansubber> _Fansubber;
		
		private EntityRef<Anime> _Anime;
		
		public Anime_Fansubber()
		{
			this._Fansubber = default(EntityRef<Fansubber>);
			this._Anime = default(EntityRef<Anime>);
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
					this.SendPropertyChanging();
					this._IDAnime = value;
					this.SendPropertyChanged("IDAnime");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IDFansubber", DbType="Int NOT NULL", IsPrimaryKey=true)]
		public int IDFansubber
		{
			get
			{
				return this._IDFansubber;
			}
			set
			{
				if ((this._IDFansubber != value))
				{
					if (this._Fansubber.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._IDFansubber = value;
					this.SendPropertyChanged("IDFansubber");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Fansubber_Anime_Fansubber", Storage="_Fansubber", ThisKey="IDFansubber", IsForeignKey=true, DeleteRule="CASCADE", DeleteOnNull=true)]
		public Fansubber Fansubber
		{
			get
			{
				return this._Fansubber.Entity;
			}
			set
			{
				Fansubber previousValue = this._Fansubber.Entity;
				if (((previousValue != value) 
							|| (this._Fansubber.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Fansubber.Entity = null;
						previousValue.Anime_Fansubbers.Remove(this);
					}
					this._Fansubber.Entity = value;
					if ((value != null))
					{
						value.Anime_Fansubbers.Add(this);
						this._IDFansubber = value.ID;
					}
					else
					{
						this._IDFansubber = default(int);
					}
					this.SendPropertyChanged("Fansubber");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Anime_Anime_Fansubber", Storage="_Anime", ThisKey="IDAnime", IsForeignKey=true, DeleteRule="CASCADE", DeleteOnNull=true)]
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
						previousValue.Anime_Fansubbers.Remove(this);
					}
					this._Anime.Entity = value;
					if ((value != null))
					{
						value.Anime_Fansubbers.Add(this);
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
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Fansubber")]
	public class Fansubber : INotifyPropertyChanging, INotifyPropertyChanged
	{
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ID;
		
		private string _Nome;
		
		private string _URL;
		
		private string _IRC;
		
		private System.Nullable<int> _IRCServer;
		
		private EntitySet<Anime_Fansubber> _Anime_Fansubbers;
		
		private EntityRef<IRCServer> _IRCServer1;
		
		public Fansubber()
		{
			this._Anime_Fansubbers = new EntitySet<Anime_Fansubber>(new Action<Anime_Fansubber>(this.attach_Anime_Fansubbers), new Action<Anime_Fansubber>(this.detach_Anime_Fansubbers));
			this._IRCServer1 = default(EntityRef<IRCServer>);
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
					this.SendPropertyChanging();
					this._ID = value;
					this.SendPropertyChanged("ID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Nome", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
		public string Nome
		{
			get
			{
				return this._Nome;
			}
			set
			{
				if ((this._Nome != value))
				{
					this.SendPropertyChanging();
					this._Nome = value;
					this.SendPropertyChanged("Nome");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_URL", DbType="VarChar(255)")]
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
					this.SendPropertyChanging();
					this._URL = value;
					this.SendPropertyChanged("URL");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IRC", DbType="VarChar(50)")]
		public string IRC
		{
			get
			{
				return this._IRC;
			}
			set
			{
				if ((this._IRC != value))
				{
					this.SendPropertyChanging();
					this._IRC = value;
					this.SendPropertyChanged("IRC");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IRCServer", DbType="Int")]
		public System.Nullable<int> IRCServer
		{
			get
			{
				return this._IRCServer;
			}
			set
			{
				if ((this._IRCServer != value))
				{
					if (this._IRCServer1.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._IRCServer = value;
					this.SendPropertyChanged("IRCServer");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Fansubber_Anime_Fansubber", Storage="_Anime_Fansubbers", OtherKey="IDFansubber", DeleteRule="CASCADE")]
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="IRCServer_Fansubber", Storage="_IRCServer1", ThisKey="IRCServer", IsForeignKey=true, DeleteRule="SET NULL")]
		public IRCServer IRCServer1
		{
			get
			{
				return this._IRCServer1.Entity;
			}
			set
			{
				IRCServer previousValue = this._IRCServer1.Entity;
				if (((previousValue != value) 
							|| (this._IRCServer1.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._IRCServer1.Entity = null;
						previousValue.Fansubbers.Remove(this);
					}
					this._IRCServer1.Entity = value;
					if ((value != null))
					{
						value.Fansubbers.Add(this);
						this._IRCServer = value.ID;
					}
					else
					{
						this._IRCServer = default(Nullable<int>);
					}
					this.SendPropertyChanged("IRCServer1");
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
		
		private void attach_Anime_Fansubbers(Anime_Fansubber entity)
		{
			this.SendPropertyChanging();
			entity.Fansubber = this;
		}
		
		private void detach_Anime_Fansubbers(Anime_Fansubber entity)
		{
			this.SendPropertyChanging();
			entity.Fansubber = null;
		}
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.IRCServer")]
	public class IRCServer : INotifyPropertyChanging, INotifyPropertyChanged
	{
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ID;
		
		private string _Server;

		private EntitySet<Fansubber> _Fansubbers;
		
		public IRCServer()
		{
			this._Fansubbers = new EntitySet<Fansubber>(new Action<Fansubber>(this.attach_Fansubbers), new Action<Fansubber>(this.detach_Fansubbers));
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
					this.SendPropertyChanging();
					this._ID = value;
					this.SendPropertyChanged("ID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Server", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
		public string Server
		{
			get
			{
				return this._Server;
			}
			set
			{
				if ((this._Server != value))
				{
					this.SendPropertyChanging();
					this._Server = value;
					this.SendPropertyChanged("Server");
				}
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="IRCServer_Fansubber", Storage="_Fansubbers", OtherKey="IRCServer", DeleteRule="SET NULL")]
		public EntitySet<Fansubber> Fansubbers
		{
			get
			{
				return this._Fansubbers;
			}
			set
			{
				this._Fansubbers.Assign(value);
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
		
		private void attach_Fansubbers(Fansubber entity)
		{
			this.SendPropertyChanging();
			entity.IRCServer1 = this;
		}
		
		private void detach_Fansubbers(Fansubber entity)
		{
			this.SendPropertyChanging();
			entity.IRCServer1 = null;
		}
	}
}
#pragma warning restore 1591
