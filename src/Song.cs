/*
 * LINQ to SQL entity classes, mapped to tables by attributes, for song authors, anime songs and
 * the join rows that link them through a composite key of anime, song and singer IDs. The join
 * row's two reference properties keep the parents' EntitySet collections in step. Assigning a
 * parent adds the row to that parent's set and copies the parent's keys; adding a row to a set, or
 * removing one, calls back into the row's reference setter. Every setter raises PropertyChanging
 * before a real change and PropertyChanged after it.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Data;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.ComponentModel;

namespace AnimeVision
{
	/// <summary>
	/// Cantanti delle canzoni di un anime
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Anime_Songs_Authors")]
	public class Anime_Songs_Author : INotifyPropertyChanging, INotifyPropertyChanged
	{

		/// <summary>
		/// A single shared instance is reused for every PropertyChanging event, so the event
		/// carries an empty property name instead of the changed one.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		private int _IDAnime;

		private int _IDSong;

		private int _IDSinger;

		private EntityRef<SongAuthor> _SongAuthor;

        private EntityRef<Anime_Song> _Anime_Song;
        /// <summary>
        /// Both references start empty, with no loaded or assigned value, so the key setters can be
        /// written freely until a parent is assigned or loaded.
        /// </summary>
        public Anime_Songs_Author()
		{
			this._SongAuthor = default(EntityRef<SongAuthor>);
			this._Anime_Song = default(EntityRef<Anime_Song>);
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
					// Once Anime_Song is loaded or assigned, key changes are refused and must go
					// through that reference, so the key and the reference never disagree.
					if (this._Anime_Song.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._IDAnime = value;
					this.SendPropertyChanged("IDAnime");
				}
			}
		}


		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IDSong", DbType="Int NOT NULL", IsPrimaryKey=true)]
		public int IDSong
		{
			get
			{
				return this._IDSong;
			}
			set
			{
				if ((this._IDSong != value))
				{
					if (this._Anime_Song.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._IDSong = value;
					this.SendPropertyChanged("IDSong");
				}
			}
		}


		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IDSinger", DbType="Int NOT NULL", IsPrimaryKey=true)]
		public int IDSinger
		{
			get
			{
				return this._IDSinger;
			}
			set
			{
				if ((this._IDSinger != value))
				{
					// IDSinger is tied to SongAuthor, not to Anime_Song, so only the author
					// reference locks it.
					if (this._SongAuthor.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._IDSinger = value;
					this.SendPropertyChanged("IDSinger");
				}
			}
		}


		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="SongAuthor_Anime_Songs_Author", Storage="_SongAuthor", ThisKey="IDSinger", IsForeignKey=true)]
		public SongAuthor SongAuthor
		{
			get
			{
				return this._SongAuthor.Entity;
			}
			set
			{
				SongAuthor previousValue = this._SongAuthor.Entity;
				// An empty reference is accepted even when the value is unchanged, so a first
				// assignment of null still marks it as assigned. After that, assigning the same
				// author again does nothing, which ends the loop when the set's attach callback
				// assigns this author back during Add.
				if (((previousValue != value) 
							|| (this._SongAuthor.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared before removal, so when the old set's detach
						// callback assigns null back it sees no change and returns at once.
						this._SongAuthor.Entity = null;
						previousValue.Anime_Songs_Authors.Remove(this);
					}
					this._SongAuthor.Entity = value;
					if ((value != null))
					{
						value.Anime_Songs_Authors.Add(this);
						// The key is copied from the author: an author with ID 7 leaves IDSinger
						// at 7, and a null author leaves it at 0. The field is written directly
						// because the property setter would throw now that the reference is
						// assigned.
						this._IDSinger = value.ID;
					}
					else
					{
						this._IDSinger = default(int);
					}
					this.SendPropertyChanged("SongAuthor");
				}
			}
		}


		/// <summary>
		/// IDAnime and IDSong together point at one Anime_Song. Because of DeleteOnNull, setting
		/// this reference to null marks the join row for deletion on the next SubmitChanges.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Anime_Song_Anime_Songs_Author", Storage="_Anime_Song", ThisKey="IDAnime,IDSong", IsForeignKey=true, DeleteOnNull=true, DeleteRule="CASCADE")]
		public Anime_Song Anime_Song
		{
			get
			{
				return this._Anime_Song.Entity;
			}
			set
			{
				Anime_Song previousValue = this._Anime_Song.Entity;
				if (((previousValue != value) 
							|| (this._Anime_Song.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Anime_Song.Entity = null;
						previousValue.Anime_Songs_Authors.Remove(this);
					}
					this._Anime_Song.Entity = value;
					if ((value != null))
					{
						value.Anime_Songs_Authors.Add(this);
						// IDSong takes the song's IDMusica, so a song with IDAnime 3 and IDMusica
						// 12 gives this row the keys 3 and 12; a null song resets both to 0.
						this._IDAnime = value.IDAnime;
						this._IDSong = value.IDMusica;
					}
					else
					{
						this._IDAnime = default(int);
						this._IDSong = default(int);
					}
					this.SendPropertyChanged("Anime_Song");
				}
			}
		}

		public event PropertyChangingEventHandler PropertyChanging;

		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// Raised before any field is written, always with the shared empty-name arguments.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}

		/// <summary>
		/// Raised after the write with the changed property's name; nothing happens when no handler
		/// is attached.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}

    [global::System.Data.Linq.Mapping.TableAttribute(Name = "dbo.SongAuthors")]
    public class SongAuthor : INotifyPropertyChanging, INotifyPropertyChanged
    {

        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

        private int _ID;

        private string _Name;

        private EntitySet<Anime_Songs_Author> _Anime_Songs_Authors;

        public SongAuthor()
        {
            // The set gets attach and detach callbacks, so adding a join row to
            // Anime_Songs_Authors points that row at this author and removing one clears it.
            this._Anime_Songs_Authors = new EntitySet<Anime_Songs_Author>(new Action<Anime_Songs_Author>(this.attach_Anime_Songs_Authors), new Action<Anime_Songs_Author>(this.detach_Anime_Songs_Authors));
        }

        /// <summary>
        /// ID is an identity column filled in by the database, and AutoSync.OnInsert copies the
        /// generated value back into the object after an insert.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_ID", AutoSync = AutoSync.OnInsert, DbType = "Int NOT NULL IDENTITY", IsPrimaryKey = true, IsDbGenerated = true)]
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

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Name", DbType = "VarChar(255) NOT NULL", CanBeNull = false)]
        public string Name
        {
            get
            {
                return this._Name;
            }
            set
            {
                if ((this._Name != value))
                {
                    this.SendPropertyChanging();
                    this._Name = value;
                    this.SendPropertyChanged("Name");
                }
            }
        }


        /// <summary>
        /// OtherKey matches the join rows whose IDSinger equals this author's ID.
        /// </summary>
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name = "SongAuthor_Anime_Songs_Author", Storage = "_Anime_Songs_Authors", OtherKey = "IDSinger")]
        public EntitySet<Anime_Songs_Author> Anime_Songs_Authors
        {
            get
            {
                return this._Anime_Songs_Authors;
            }
            set
            {
                // Assign replaces the set's contents, not the set object, so the attach and detach
                // callbacks stay in place.
                this._Anime_Songs_Authors.Assign(value);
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

        /// <summary>
        /// Called by the set on each added row so that the row's reference also points here,
        /// whichever side started the link.
        /// </summary>
        private void attach_Anime_Songs_Authors(Anime_Songs_Author entity)
        {
            this.SendPropertyChanging();
            entity.SongAuthor = this;
        }

        /// <summary>
        /// Called by the set on each removed row so that its reference no longer points here. A
        /// removal started by the row's own setter finds the reference already cleared, so this
        /// changes nothing.
        /// </summary>
        private void detach_Anime_Songs_Authors(Anime_Songs_Author entity)
        {
            this.SendPropertyChanging();
            entity.SongAuthor = null;
        }
    }
    /// <summary>
    /// Canzoni di un anime
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name = "dbo.Anime_Songs")]
    public class Anime_Song : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

        private int _IDAnime;

        private int _IDMusica;

        private string _Titolo;

        private string _Tipo;

        private EntitySet<Anime_Songs_Author> _Anime_Songs_Authors;

        private EntityRef<Anime> _Anime;
        public Anime_Song()
        {
            // The authors' set gets callbacks that tie join rows back to this song. The Anime
            // reference starts empty, so IDAnime can be set until a parent is assigned.
            this._Anime_Songs_Authors = new EntitySet<Anime_Songs_Author>(new Action<Anime_Songs_Author>(this.attach_Anime_Songs_Authors), new Action<Anime_Songs_Author>(this.detach_Anime_Songs_Authors));
            this._Anime = default(EntityRef<Anime>);
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_IDAnime", DbType = "Int NOT NULL", IsPrimaryKey = true)]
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
                    // As on the join row, IDAnime is locked once the Anime reference is loaded or
                    // assigned.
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

        /// <summary>
        /// IDMusica is generated by the database and copied back on insert. Together with IDAnime
        /// it forms the key that join rows copy into their IDAnime and IDSong.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_IDMusica", AutoSync = AutoSync.OnInsert, DbType = "Int NOT NULL IDENTITY", IsPrimaryKey = true, IsDbGenerated = true)]
        public int IDMusica
        {
            get
            {
                return this._IDMusica;
            }
            set
            {
                if ((this._IDMusica != value))
                {
                    this.SendPropertyChanging();
                    this._IDMusica = value;
                    this.SendPropertyChanged("IDMusica");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Titolo", DbType = "VarChar(255) NOT NULL", CanBeNull = false)]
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

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Tipo", DbType = "VarChar(10) NOT NULL", CanBeNull = false)]
        public string Tipo
        {
            get
            {
                return this._Tipo;
            }
            set
            {
                if ((this._Tipo != value))
                {
                    this.SendPropertyChanging();
                    this._Tipo = value;
                    this.SendPropertyChanged("Tipo");
                }
            }
        }

        /// <summary>
        /// This set holds the join rows whose IDAnime and IDSong both equal this song's keys, and
        /// deleting the song cascades to them in the database.
        /// </summary>
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name = "Anime_Song_Anime_Songs_Author", Storage = "_Anime_Songs_Authors", OtherKey = "IDAnime,IDSong", DeleteRule = "CASCADE")]
        public EntitySet<Anime_Songs_Author> Anime_Songs_Authors
        {
            get
            {
                return this._Anime_Songs_Authors;
            }
            set
            {
                this._Anime_Songs_Authors.Assign(value);
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name = "Anime_Anime_Song", Storage = "_Anime", ThisKey = "IDAnime", IsForeignKey = true, DeleteOnNull = true, DeleteRule = "CASCADE")]
        public Anime Anime
        {
            get
            {
                return this._Anime.Entity;
            }
            set
            {
                Anime previousValue = this._Anime.Entity;
                // The same guard as on the join row: a value that is unchanged and already
                // assigned returns at once.
                if (((previousValue != value)
                            || (this._Anime.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._Anime.Entity = null;
                        // The reference is cleared before the song is removed from the old anime's
                        // Anime_Songs, in the same order as on the join row.
                        previousValue.Anime_Songs.Remove(this);
                    }
                    this._Anime.Entity = value;
                    if ((value != null))
                    {
                        value.Anime_Songs.Add(this);
                        // IDAnime follows the anime's ID, and becomes 0 when the reference is set
                        // to null.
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

        private void attach_Anime_Songs_Authors(Anime_Songs_Author entity)
        {
            this.SendPropertyChanging();
            // Assigning this song to the row makes the row copy IDAnime and IDMusica into its
            // IDAnime and IDSong keys.
            entity.Anime_Song = this;
        }

        private void detach_Anime_Songs_Authors(Anime_Songs_Author entity)
        {
            this.SendPropertyChanging();
            // When this nulls the row's reference, DeleteOnNull on that association marks the row
            // for deletion on submit.
            entity.Anime_Song = null;
        }
    }
}
