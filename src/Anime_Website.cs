/*
 * Maps a row of dbo.Anime_Websites, a website entry belonging to one Anime, for LINQ to SQL. The
 * row is identified by the pair IDAnime and IDWebsite, and the Anime reference and the IDAnime key
 * describe the same parent link: setting the reference writes the key, and once the reference is
 * in use the key can no longer be set directly. Scalar setters follow the same hook and event
 * order as Anime.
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

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Anime_Websites")]
	public partial class Anime_Website : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _IDAnime;
		
		private int _IDWebsite;
		
		private string _Website;
		
		private string _Descrizione;

		private EntityRef<Anime> _Anime;

		
		#region Extensibility Method Declarations
		partial void OnCreated();
		partial void OnIDAnimeChanging(int value);
		partial void OnIDAnimeChanged();
		partial void OnIDWebsiteChanging(int value);
		partial void OnIDWebsiteChanged();
		partial void OnWebsiteChanging(string value);
		partial void OnWebsiteChanged();
		partial void OnDescrizioneChanging(string value);
		partial void OnDescrizioneChanged();
		#endregion
		
		public Anime_Website()
		{
			this._Anime = default(EntityRef<Anime>);
			OnCreated();
		}
		
		/// <summary>
		/// Part of a two-column primary key with IDWebsite; throws
		/// ForeignKeyReferenceAlreadyHasValueException when Anime is loaded or assigned, so change
		/// the parent through Anime instead.
		/// </summary>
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
		
		/// <summary>
		/// Database identity filled on insert and read back into the field; together with IDAnime
		/// it forms the row's key.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IDWebsite", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int IDWebsite
		{
			get
			{
				return this._IDWebsite;
			}
			set
			{
				if ((this._IDWebsite != value))
				{
					this.OnIDWebsiteChanging(value);
					this.SendPropertyChanging();
					this._IDWebsite = value;
					this.SendPropertyChanged("IDWebsite");
					this.OnIDWebsiteChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Website", DbType="VarChar(255) NOT NULL", CanBeNull=false)]
		public string Website
		{
			get
			{
				return this._Website;
			}
			set
			{
				if ((this._Website != value))
				{
					this.OnWebsiteChanging(value);
					this.SendPropertyChanging();
					this._Website = value;
					this.SendPropertyChanged("Website");
					this.OnWebsiteChanged();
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
		
		/// <summary>
		/// DeleteOnNull means that setting Anime to null, directly or by removing this entry from
		/// Anime.Anime_Websites, marks the row for deletion on submit rather than leaving it
		/// without a parent.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Anime_Anime_Website", Storage="_Anime", ThisKey="IDAnime", IsForeignKey=true, DeleteOnNull=true, DeleteRule="CASCADE")]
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
						// Entity is cleared before Remove and set before Add so the nested calls
						// made by Anime's detach and attach callbacks see no change and return at
						// once.
						this._Anime.Entity = null;
						previousValue.Anime_Websites.Remove(this);
					}
					this._Anime.Entity = value;
					if ((value != null))
					{
						value.Anime_Websites.Add(this);
						this._IDAnime = value.ID;
					}
					else
					{
						// Unlike the nullable key on Anime, this int key falls back to 0 when the
						// parent is removed. Example: an Anime with ID 12 sets IDAnime to 12; null
						// then sets it to 0.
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
}
#pragma warning restore 1591
