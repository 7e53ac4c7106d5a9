#pragma warning disable 1591

namespace www.Models
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.DatabaseAttribute(Name="RELAX")]
	public class RelaxDataContext : System.Data.Linq.DataContext
	{
		
		private static System.Data.Linq.Mapping.MappingSource mappingSource = new AttributeMappingSource();
		
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public RelaxDataContext() : 
				base(global::System.Configuration.ConfigurationManager.ConnectionStrings["RELAXConnectionString"].ConnectionString, mappingSource)
		{
		}
		
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public RelaxDataContext(string connection) : 
				base(connection, mappingSource)
		{
		}
		
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public RelaxDataContext(System.Data.IDbConnection connection) : 
				base(connection, mappingSource)
		{
		}
		
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public RelaxDataContext(string connection, System.Data.Linq.Mapping.MappingSource mappingSource) : 
				base(connection, mappingSource)
		{
		}
		
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public RelaxDataContext(System.Data.IDbConnection connection, System.Data.Linq.Mapping.MappingSource mappingSource) : 
				base(connection, mappingSource)
		{
		}
		
		public global::System.Data.Linq.Table<ADVERTISE_REF> ADVERTISE_REFs
		{
			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			get
			{
				return this.GetTable<ADVERTISE_REF>();
			}
		}
		
		public global::System.Data.Linq.Table<VIDEO_VALUE> VIDEO_VALUEs
		{
			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			get
			{
				return this.GetTable<VIDEO_VALUE>();
			}
		}
		
		public global::System.Data.Linq.Table<ADVERTISE_VALUE> ADVERTISE_VALUEs
		{
			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			get
			{
				return this.GetTable<ADVERTISE_VALUE>();
			}
		}
		
		public global::System.Data.Linq.Table<CATEGORY_REF> CATEGORY_REFs
		{
			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			get
			{
				return this.GetTable<CATEGORY_REF>();
			}
		}
		
		public global::System.Data.Linq.Table<CATEGORY_VALUE> CATEGORY_VALUEs
		{
			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			get
			{
				return this.GetTable<CATEGORY_VALUE>();
			}
		}
		
		public global::System.Data.Linq.Table<CONTACT> CONTACTs
		{
			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			get
			{
				return this.GetTable<CONTACT>();
			}
		}
		
		public global::System.Data.Linq.Table<LANGUAGE_REF> LANGUAGE_REFs
		{
			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			get
			{
				return this.GetTable<LANGUAGE_REF>();
			}
		}
		
		public global::System.Data.Linq.Table<LANGUAGE_VALUE> LANGUAGE_VALUEs
		{
			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			get
			{
				return this.GetTable<LANGUAGE_VALUE>();
			}
		}
		
		public global::System.Data.Linq.Table<LINK_REF> LINK_REFs
		{
			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			get
			{
				return this.GetTable<LINK_REF>();
			}
		}
		
		public global::System.Data.Linq.Table<LINK_VALUE> LINK_VALUEs
		{
			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			get
			{
				return this.GetTable<LINK_VALUE>();
			}
		}
		
		public global::System.Data.Linq.Table<MEME_RAGCOMIC> MEME_RAGCOMICs
		{
			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			get
			{
				return this.GetTable<MEME_RAGCOMIC>();
			}
		}
		
		public global::System.Data.Linq.Table<MENU_REF> MENU_REFs
		{
			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			get
			{
				return this.GetTable<MENU_REF>();
			}
		}
		
		public global::System.Data.Linq.Table<MENU_VALUE> MENU_VALUEs
		{
			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			get
			{
				return this.GetTable<MENU_VALUE>();
			}
		}
		
		public global::System.Data.Linq.Table<NEWS_REF> NEWS_REFs
		{
			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			get
			{
				return this.GetTable<NEWS_REF>();
			}
		}
		
		public global::System.Data.Linq.Table<NEWS_VALUE> NEWS_VALUEs
		{
			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			get
			{
				return this.GetTable<NEWS_VALUE>();
			}
		}
		
		public global::System.Data.Linq.Table<PHOTO_REF> PHOTO_REFs
		{
			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			get
			{
				return this.GetTable<PHOTO_REF>();
			}
		}
		
		public global::System.Data.Linq.Table<PHOTO_VALUE> PHOTO_VALUEs
		{
			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			get
			{
				return this.GetTable<PHOTO_VALUE>();
			}
		}
		
		public global::System.Data.Linq.Table<RelaxLogin> RelaxLogins
		{
			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			get
			{
				return this.GetTable<RelaxLogin>();
			}
		}
		
		public global::System.Data.Linq.Table<RelaxManagerMember> RelaxManagerMembers
		{
			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			get
			{
				return this.GetTable<RelaxManagerMember>();
			}
		}
		
		public global::System.Data.Linq.Table<RelaxMember> RelaxMembers
		{
			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			get
			{
				return this.GetTable<RelaxMember>();
			}
		}
		
		public global::System.Data.Linq.Table<RelaxMenu_ManagerMember> RelaxMenu_ManagerMembers
		{
			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			get
			{
				return this.GetTable<RelaxMenu_ManagerMember>();
			}
		}
		
		public global::System.Data.Linq.Table<TYPE_REF> TYPE_REFs
		{
			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			get
			{
				return this.GetTable<TYPE_REF>();
			}
		}
		
		public global::System.Data.Linq.Table<TYPE_VALUE> TYPE_VALUEs
		{
			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			get
			{
				return this.GetTable<TYPE_VALUE>();
			}
		}
		
		public global::System.Data.Linq.Table<VIDEO_REF> VIDEO_REFs
		{
			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			get
			{
				return this.GetTable<VIDEO_REF>();
			}
		}
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.ADVERTISE_REF")]
	public partial class ADVERTISE_REF : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private decimal _id;
		
		private System.Nullable<decimal> _ord;
		
		private System.Nullable<decimal> _type;
		
		private EntitySet<ADVERTISE_VALUE> _ADVERTISE_VALUEs;
		
    #region Extensibility Method Definitions
    partial void OnLoaded();
    partial void OnValidate(System.Data.Linq.ChangeAction action);
    partial void OnCreated();
    partial void OnidChanging(decimal value);
    partial void OnidChanged();
    partial void OnordChanging(System.Nullable<decimal> value);
    partial void OnordChanged();
    partial void OntypeChanging(System.Nullable<decimal> value);
    partial void OntypeChanged();
    #endregion
		
		public ADVERTISE_REF()
		{
			this._ADVERTISE_VALUEs = new EntitySet<ADVERTISE_VALUE>(new Action<ADVERTISE_VALUE>(this.attach_ADVERTISE_VALUEs), new Action<ADVERTISE_VALUE>(this.detach_ADVERTISE_VALUEs));
			OnCreated();
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_id", AutoSync=AutoSync.OnInsert, DbType="Decimal(18,0) NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public decimal id
		{
			get
			{
				return this._id;
			}
			set
			{
				if ((this._id != value))
				{
					this.OnidChanging(value);
					this.SendPropertyChanging();
					this._id = value;
					this.SendPropertyChanged("id");
					this.OnidChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ord", DbType="Decimal(18,0)")]
		public System.Nullable<decimal> ord
		{
			get
			{
				return this._ord;
			}
			set
			{
				if ((this._ord != value))
				{
					this.OnordChanging(value);
					this.SendPropertyChanging();
					this._ord = value;
					this.SendPropertyChanged("ord");
					this.OnordChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_type", DbType="Decimal(18,0)")]
		public System.Nullable<decimal> type
		{
			get
			{
				return this._type;
			}
			set
			{
				if ((this._type != value))
				{
					this.OntypeChanging(value);
					this.SendPropertyChanging();
					this._type = value;
					this.SendPropertyChanged("type");
					this.OntypeChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="ADVERTISE_REF_ADVERTISE_VALUE", Storage="_ADVERTISE_VALUEs", ThisKey="id", OtherKey="advertiseid")]
		public EntitySet<ADVERTISE_VALUE> ADVERTISE_VALUEs
		{
			get
			{
				return this._ADVERTISE_VALUEs;
			}
			set
			{
				this._ADVERTISE_VALUEs.Assign(value);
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
		
		private void attach_ADVERTISE_VALUEs(ADVERTISE_VALUE entity)
		{
			this.SendPropertyChanging();
			entity.ADVERTISE_REF = this;
		}
		
		private void detach_ADVERTISE_VALUEs(ADVERTISE_VALUE entity)
		{
			this.SendPropertyChanging();
			entity.ADVERTISE_REF = null;
		}
	}
}
#pragma warning restore 1591
