/*
 * Maps a row of dbo.Demographic, a named entry that many Anime rows can point to through their
 * Demographic key. The Animes collection holds those rows, and its attach and detach callbacks set
 * each Anime's Demographic1 reference, which in turn rewrites that Anime's key. Setters use the
 * same hook and event order as Anime.
 */
#pragma warning disable 1591

namespace AnimeVision
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Demographic")]
	public partial class Demographic : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ID;
		
		private string _Name;
		
		/// <summary>
		/// Anime rows whose Demographic column equals this ID; filled on load or by Add, and
		/// replaced only through Assign so the callbacks wired in the constructor remain.
		/// </summary>
		private EntitySet<Anime> _Animes;

		
		#region Extensibility Method Declarations
		partial void OnCreated();
		partial void OnIDChanging(int value);
		partial void OnIDChanged();
		partial void OnNameChanging(string value);
		partial void OnNameChanged();
		#endregion

		public Demographic()
		{
			_Animes = new EntitySet<Anime>(new Action<Anime>(this.attach_Animes), new Action<Anime>(this.detach_Animes));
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Name", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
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
					this.OnNameChanging(value);
					this.SendPropertyChanging();
					this._Name = value;
					this.SendPropertyChanged("Name");
					this.OnNameChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Demographic_Anime", Storage="_Animes", OtherKey="Demographic", DeleteRule="CASCADE")]
		public EntitySet<Anime> Animes
		{
			get
			{
				return this._Animes;
			}
			set
			{
				this._Animes.Assign(value);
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
		
		private void attach_Animes(Anime entity)
		{
			this.SendPropertyChanging();
			// Runs on Animes.Add: assigning Demographic1 copies this ID into the Anime's
			// Demographic key.
			entity.Demographic1 = this;
		}
		
		private void detach_Animes(Anime entity)
		{
			this.SendPropertyChanging();
			// Runs on Animes.Remove: clearing Demographic1 sets that Anime's Demographic key to
			// null.
			entity.Demographic1 = null;
		}
	}
}
#pragma warning restore 1591
