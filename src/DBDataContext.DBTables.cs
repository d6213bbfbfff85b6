/*
 * Maps two database tables, dbo.Generi and dbo.Anime_Generi, onto entity classes that LINQ to SQL
 * can query, track and save. Each Generi holds an EntitySet of its Anime_Generi rows. Each
 * Anime_Generi holds EntityRefs back to one Generi and one Anime, and the ID columns of those two
 * rows form its key. Setting either side of a link also updates the other side and copies the
 * parent's ID into the foreign-key field. Every column setter raises PropertyChanging before it
 * writes and PropertyChanged after it, so a DataContext watching these events can record which
 * entities changed before SubmitChanges. Warning 1591 (missing XML comment) is switched off for
 * the file and restored at its end.
 */
#pragma warning disable 1591

namespace AnimeVision {
	using System.Data.Linq.Mapping;
	using System.Data.Linq;
	using System.Linq.Expressions;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System;
	
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Generi")]
	public partial class Generi : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// A single shared instance with an empty property name is passed on every PropertyChanging
		/// call, so no new object is allocated for each change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		private int _ID;
		
		private string _Genere;
		
		/// <summary>
		/// Holds the link rows whose IDGenere equals this row's ID. The set fills when it is first
		/// read through a DataContext, or when rows are added to it in code.
		/// </summary>
		private EntitySet<Anime_Generi> _Anime_Generis;

		partial void OnCreated();
		partial void OnIDChanging(int value);
		partial void OnIDChanged();
		partial void OnGenereChanging(string value);
		partial void OnGenereChanged();

		public Generi()
		{
			// The two callbacks run whenever an item is added to or removed from the set. This
			// keeps each child's Generi reference in step with the collection.
			this._Anime_Generis = new EntitySet<Anime_Generi>(new Action<Anime_Generi>(this.attach_Anime_Generis), new Action<Anime_Generi>(this.detach_Anime_Generis));
			OnCreated();
		}
		
		/// <summary>
		/// The database assigns the identity value. AutoSync.OnInsert copies it back into _ID after
		/// the insert, so a new Generi reads 0 until SubmitChanges.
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
				// The events and partial hooks fire only on a real change. Assigning the same
				// value leaves the entity unmodified.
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Genere", DbType="VarChar(50)")]
		public string Genere
		{
			get
			{
				return this._Genere;
			}
			set
			{
				if ((this._Genere != value))
				{
					this.OnGenereChanging(value);
					this.SendPropertyChanging();
					this._Genere = value;
					this.SendPropertyChanged("Genere");
					this.OnGenereChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Generi_Anime_Generi", Storage="_Anime_Generis", OtherKey="IDGenere", DeleteRule="CASCADE")]
		public EntitySet<Anime_Generi> Anime_Generis
		{
			get
			{
				return this._Anime_Generis;
			}
			set
			{
				// Assign copies the items of the given sequence into the existing set rather than
				// replacing the set object, so the attach and detach callbacks still run.
				this._Anime_Generis.Assign(value);
			}
		}

		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void SendPropertyChanging()
		{
			if ((PropertyChanging != null))
			{
				PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((PropertyChanged != null))
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		/// <summary>
		/// Raises PropertyChanging on the parent first, then points the child at this row. The
		/// child's Generi setter then sees that it already belongs to this set and does nothing
		/// further.
		/// </summary>
		private void attach_Anime_Generis(Anime_Generi entity)
		{
			this.SendPropertyChanging();
			entity.Generi = this;
		}
		
		private void detach_Anime_Generis(Anime_Generi entity)
		{
			this.SendPropertyChanging();
			// Clears the child's back-reference. Because the association has DeleteOnNull, a link
			// row left with no Generi is deleted when changes are submitted.
			entity.Generi = null;
		}
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Anime_Generi")]
	public partial class Anime_Generi : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _IDAnime;
		
		private int _IDGenere;

		/// <summary>
		/// Both references start empty and unloaded. That is what the key setters test to decide
		/// whether the key may still be written directly.
		/// </summary>
		private EntityRef<Generi> _Generi;
		
		private EntityRef<Anime> _Anime;

		partial void OnCreated();
		partial void OnIDAnimeChanging(int value);
		partial void OnIDAnimeChanged();
		partial void OnIDGenereChanging(int value);
		partial void OnIDGenereChanged();

		public Anime_Generi()
		{
			this._Generi = default(EntityRef<Generi>);
			this._Anime = default(EntityRef<Anime>);
			OnCreated();
		}
		
		/// <summary>
		/// IDAnime and IDGenere together form the primary key, so one anime can be linked to a
		/// given genre only once.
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
					// Once the Anime reference has been loaded or assigned, writing the key
					// directly would let it disagree with the reference. It must be changed
					// through the Anime property instead.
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IDGenere", DbType="Int NOT NULL", IsPrimaryKey=true)]
		public int IDGenere
		{
			get
			{
				return this._IDGenere;
			}
			set
			{
				if ((this._IDGenere != value))
				{
					// Same rule as for IDAnime: after the Generi reference is set, change the
					// genre through the Generi property.
					if (this._Generi.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnIDGenereChanging(value);
					this.SendPropertyChanging();
					this._IDGenere = value;
					this.SendPropertyChanged("IDGenere");
					this.OnIDGenereChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Generi_Anime_Generi", Storage="_Generi", ThisKey="IDGenere", IsForeignKey=true, DeleteOnNull=true, DeleteRule="CASCADE")]
		public Generi Generi
		{
			get
			{
				return this._Generi.Entity;
			}
			set
			{
				Generi previousValue = this._Generi.Entity;
				// The second test lets the first assignment go through even when the value is
				// null, so that the reference is marked as assigned.
				if (((previousValue != value) 
							|| (this._Generi.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared before the row is removed from the old parent's
						// set. When detach then sets Generi to null, this setter sees no previous
						// value, and the assigned null counts as loaded, so it returns without
						// recursing.
						this._Generi.Entity = null;
						previousValue.Anime_Generis.Remove(this);
					}
					this._Generi.Entity = value;
					if ((value != null))
					{
						value.Anime_Generis.Add(this);
						// The key is written to the field, not through IDGenere, because that
						// setter would throw now that the reference is assigned. For example,
						// assigning a Generi whose ID is 7 stores 7 here.
						this._IDGenere = value.ID;
					}
					else
					{
						// Clearing the reference resets the key to 0.
						this._IDGenere = default(int);
					}
					this.SendPropertyChanged("Generi");
				}
			}
		}
		
		/// <summary>
		/// Works exactly like Generi, but for the Anime parent and the IDAnime key.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Anime_Anime_Generi", Storage="_Anime", ThisKey="IDAnime", IsForeignKey=true, DeleteOnNull=true, DeleteRule="CASCADE")]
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
						previousValue.Anime_Generis.Remove(this);
					}
					this._Anime.Entity = value;
					if ((value != null))
					{
						value.Anime_Generis.Add(this);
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
			if ((PropertyChanging != null))
			{
				PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((PropertyChanged != null))
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
#pragma warning restore 1591
