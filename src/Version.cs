/*
 * Maps the single-column dbo.Version table, a row holding only the integer Rev, with the same
 * change hooks and notification events as the other entities.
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

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Version")]
	public partial class Version : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _Rev;

		
		#region Extensibility Method Declarations
		partial void OnCreated();
		partial void OnRevChanging(int value);
		partial void OnRevChanged();
		#endregion
		
		public Version()
		{
			OnCreated();
		}
		
		/// <summary>
		/// Rev is the primary key but is not database generated, so the caller must set it before
		/// the row is inserted.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Rev", DbType="Int NOT NULL", IsPrimaryKey=true)]
		public int Rev
		{
			get
			{
				return this._Rev;
			}
			set
			{
				if ((this._Rev != value))
				{
					this.OnRevChanging(value);
					this.SendPropertyChanging();
					this._Rev = value;
					this.SendPropertyChanged("Rev");
					this.OnRevChanged();
				}
			}
		}

		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// PropertyChanging always carries the shared empty-name arguments, so listeners are not
		/// told that Rev is the property about to change; PropertyChanged afterwards does name it.
		/// </summary>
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
