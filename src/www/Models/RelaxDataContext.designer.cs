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
				base(global::SqlServerStandIn.SqlServerConnection.Create(), mappingSource)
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
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.ADVERTISE_VALUE")]
	public partial class ADVERTISE_VALUE : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private decimal _advertiseid;
		
		private decimal _languagecode;
		
		private string _name;
		
		private string _image;
		
		private string _link;
		
		private string _target;
		
		private string _decription;
		
		private System.Nullable<double> _Price;
		
		private System.Nullable<System.DateTime> _FromDate;
		
		private System.Nullable<System.DateTime> _ToDate;
		
		private System.Nullable<decimal> _active;
		
		private EntityRef<ADVERTISE_REF> _ADVERTISE_REF;
		
    #region Extensibility Method Definitions
    partial void OnLoaded();
    partial void OnValidate(System.Data.Linq.ChangeAction action);
    partial void OnCreated();
    partial void OnadvertiseidChanging(decimal value);
    partial void OnadvertiseidChanged();
    partial void OnlanguagecodeChanging(decimal value);
    partial void OnlanguagecodeChanged();
    partial void OnnameChanging(string value);
    partial void OnnameChanged();
    partial void OnimageChanging(string value);
    partial void OnimageChanged();
    partial void OnlinkChanging(string value);
    partial void OnlinkChanged();
    partial void OntargetChanging(string value);
    partial void OntargetChanged();
    partial void OndecriptionChanging(string value);
    partial void OndecriptionChanged();
    partial void OnPriceChanging(System.Nullable<double> value);
    partial void OnPriceChanged();
    partial void OnFromDateChanging(System.Nullable<System.DateTime> value);
    partial void OnFromDateChanged();
    partial void OnToDateChanging(System.Nullable<System.DateTime> value);
    partial void OnToDateChanged();
    partial void OnactiveChanging(System.Nullable<decimal> value);
    partial void OnactiveChanged();
    #endregion
		
		public ADVERTISE_VALUE()
		{
			this._ADVERTISE_REF = default(EntityRef<ADVERTISE_REF>);
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_advertiseid", DbType="Decimal(18,0) NOT NULL", IsPrimaryKey=true)]
		public decimal advertiseid
		{
			get
			{
				return this._advertiseid;
			}
			set
			{
				if ((this._advertiseid != value))
				{
					if (this._ADVERTISE_REF.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnadvertiseidChanging(value);
					this.SendPropertyChanging();
					this._advertiseid = value;
					this.SendPropertyChanged("advertiseid");
					this.OnadvertiseidChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_languagecode", DbType="Decimal(18,0) NOT NULL", IsPrimaryKey=true)]
		public decimal languagecode
		{
			get
			{
				return this._languagecode;
			}
			set
			{
				if ((this._languagecode != value))
				{
					this.OnlanguagecodeChanging(value);
					this.SendPropertyChanging();
					this._languagecode = value;
					this.SendPropertyChanged("languagecode");
					this.OnlanguagecodeChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_name", DbType="NVarChar(250)")]
		public string name
		{
			get
			{
				return this._name;
			}
			set
			{
				if ((this._name != value))
				{
					this.OnnameChanging(value);
					this.SendPropertyChanging();
					this._name = value;
					this.SendPropertyChanged("name");
					this.OnnameChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_image", DbType="NVarChar(250)")]
		public string image
		{
			get
			{
				return this._image;
			}
			set
			{
				if ((this._image != value))
				{
					this.OnimageChanging(value);
					this.SendPropertyChanging();
					this._image = value;
					this.SendPropertyChanged("image");
					this.OnimageChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_link", DbType="NVarChar(250)")]
		public string link
		{
			get
			{
				return this._link;
			}
			set
			{
				if ((this._link != value))
				{
					this.OnlinkChanging(value);
					this.SendPropertyChanging();
					this._link = value;
					this.SendPropertyChanged("link");
					this.OnlinkChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_target", DbType="NVarChar(250)")]
		public string target
		{
			get
			{
				return this._target;
			}
			set
			{
				if ((this._target != value))
				{
					this.OntargetChanging(value);
					this.SendPropertyChanging();
					this._target = value;
					this.SendPropertyChanged("target");
					this.OntargetChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_decription", DbType="NVarChar(MAX)", UpdateCheck=UpdateCheck.Never)]
		public string decription
		{
			get
			{
				return this._decription;
			}
			set
			{
				if ((this._decription != value))
				{
					this.OndecriptionChanging(value);
					this.SendPropertyChanging();
					this._decription = value;
					this.SendPropertyChanged("decription");
					this.OndecriptionChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Price", DbType="Float")]
		public System.Nullable<double> Price
		{
			get
			{
				return this._Price;
			}
			set
			{
				if ((this._Price != value))
				{
					this.OnPriceChanging(value);
					this.SendPropertyChanging();
					this._Price = value;
					this.SendPropertyChanged("Price");
					this.OnPriceChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FromDate", DbType="DateTime")]
		public System.Nullable<System.DateTime> FromDate
		{
			get
			{
				return this._FromDate;
			}
			set
			{
				if ((this._FromDate != value))
				{
					this.OnFromDateChanging(value);
					this.SendPropertyChanging();
					this._FromDate = value;
					this.SendPropertyChanged("FromDate");
					this.OnFromDateChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ToDate", DbType="DateTime")]
		public System.Nullable<System.DateTime> ToDate
		{
			get
			{
				return this._ToDate;
			}
			set
			{
				if ((this._ToDate != value))
				{
					this.OnToDateChanging(value);
					this.SendPropertyChanging();
					this._ToDate = value;
					this.SendPropertyChanged("ToDate");
					this.OnToDateChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_active", DbType="Decimal(18,0)")]
		public System.Nullable<decimal> active
		{
			get
			{
				return this._active;
			}
			set
			{
				if ((this._active != value))
				{
					this.OnactiveChanging(value);
					this.SendPropertyChanging();
					this._active = value;
					this.SendPropertyChanged("active");
					this.OnactiveChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="ADVERTISE_REF_ADVERTISE_VALUE", Storage="_ADVERTISE_REF", ThisKey="advertiseid", OtherKey="id", IsForeignKey=true)]
		public ADVERTISE_REF ADVERTISE_REF
		{
			get
			{
				return this._ADVERTISE_REF.Entity;
			}
			set
			{
				ADVERTISE_REF previousValue = this._ADVERTISE_REF.Entity;
				if (((previousValue != value) 
							|| (this._ADVERTISE_REF.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._ADVERTISE_REF.Entity = null;
						previousValue.ADVERTISE_VALUEs.Remove(this);
					}
					this._ADVERTISE_REF.Entity = value;
					if ((value != null))
					{
						value.ADVERTISE_VALUEs.Add(this);
						this._advertiseid = value.id;
					}
					else
					{
						this._advertiseid = default(decimal);
					}
					this.SendPropertyChanged("ADVERTISE_REF");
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
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.CATEGORY_REF")]
	public partial class CATEGORY_REF : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private decimal _id;
		
		private System.Nullable<decimal> _typeid;
		
		private System.Nullable<decimal> _ord;
		
		private System.Nullable<decimal> _active;
		
    #region Extensibility Method Definitions
    partial void OnLoaded();
    partial void OnValidate(System.Data.Linq.ChangeAction action);
    partial void OnCreated();
    partial void OnidChanging(decimal value);
    partial void OnidChanged();
    partial void OntypeidChanging(System.Nullable<decimal> value);
    partial void OntypeidChanged();
    partial void OnordChanging(System.Nullable<decimal> value);
    partial void OnordChanged();
    partial void OnactiveChanging(System.Nullable<decimal> value);
    partial void OnactiveChanged();
    #endregion
		
		public CATEGORY_REF()
		{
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_typeid", DbType="Decimal(18,0)")]
		public System.Nullable<decimal> typeid
		{
			get
			{
				return this._typeid;
			}
			set
			{
				if ((this._typeid != value))
				{
					this.OntypeidChanging(value);
					this.SendPropertyChanging();
					this._typeid = value;
					this.SendPropertyChanged("typeid");
					this.OntypeidChanged();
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_active", DbType="Decimal(18,0)")]
		public System.Nullable<decimal> active
		{
			get
			{
				return this._active;
			}
			set
			{
				if ((this._active != value))
				{
					this.OnactiveChanging(value);
					this.SendPropertyChanging();
					this._active = value;
					this.SendPropertyChanged("active");
					this.OnactiveChanged();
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
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.CATEGORY_VALUE")]
	public partial class CATEGORY_VALUE : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private decimal _categoryid;
		
		private decimal _languagecode;
		
		private string _name;
		
		private string _tag;
		
		private string _keyword;
		
		private string _decription;
		
    #region Extensibility Method Definitions
    partial void OnLoaded();
    partial void OnValidate(System.Data.Linq.ChangeAction action);
    partial void OnCreated();
    partial void OncategoryidChanging(decimal value);
    partial void OncategoryidChanged();
    partial void OnlanguagecodeChanging(decimal value);
    partial void OnlanguagecodeChanged();
    partial void OnnameChanging(string value);
    partial void OnnameChanged();
    partial void OntagChanging(string value);
    partial void OntagChanged();
    partial void OnkeywordChanging(string value);
    partial void OnkeywordChanged();
    partial void OndecriptionChanging(string value);
    partial void OndecriptionChanged();
    #endregion
		
		public CATEGORY_VALUE()
		{
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_categoryid", DbType="Decimal(18,0) NOT NULL", IsPrimaryKey=true)]
		public decimal categoryid
		{
			get
			{
				return this._categoryid;
			}
			set
			{
				if ((this._categoryid != value))
				{
					this.OncategoryidChanging(value);
					this.SendPropertyChanging();
					this._categoryid = value;
					this.SendPropertyChanged("categoryid");
					this.OncategoryidChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_languagecode", DbType="Decimal(18,0) NOT NULL", IsPrimaryKey=true)]
		public decimal languagecode
		{
			get
			{
				return this._languagecode;
			}
			set
			{
				if ((this._languagecode != value))
				{
					this.OnlanguagecodeChanging(value);
					this.SendPropertyChanging();
					this._languagecode = value;
					this.SendPropertyChanged("languagecode");
					this.OnlanguagecodeChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_name", DbType="NVarChar(250)")]
		public string name
		{
			get
			{
				return this._name;
			}
			set
			{
				if ((this._name != value))
				{
					this.OnnameChanging(value);
					this.SendPropertyChanging();
					this._name = value;
					this.SendPropertyChanged("name");
					this.OnnameChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_tag", DbType="NVarChar(250)")]
		public string tag
		{
			get
			{
				return this._tag;
			}
			set
			{
				if ((this._tag != value))
				{
					this.OntagChanging(value);
					this.SendPropertyChanging();
					this._tag = value;
					this.SendPropertyChanged("tag");
					this.OntagChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_keyword", DbType="NVarChar(250)")]
		public string keyword
		{
			get
			{
				return this._keyword;
			}
			set
			{
				if ((this._keyword != value))
				{
					this.OnkeywordChanging(value);
					this.SendPropertyChanging();
					this._keyword = value;
					this.SendPropertyChanged("keyword");
					this.OnkeywordChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_decription", DbType="NVarChar(MAX)", UpdateCheck=UpdateCheck.Never)]
		public string decription
		{
			get
			{
				return this._decription;
			}
			set
			{
				if ((this._decription != value))
				{
					this.OndecriptionChanging(value);
					this.SendPropertyChanging();
					this._decription = value;
					this.SendPropertyChanged("decription");
					this.OndecriptionChanged();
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
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.CONTACT")]
	public partial class CONTACT : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private decimal _id;
		
		private string _name;
		
		private string _company;
		
		private string _address;
		
		private string _tel;
		
		private string _mail;
		
		private string _title;
		
		private string _detail;
		
		private string _decription;
		
		private System.Nullable<System.DateTime> _date;
		
		private System.Nullable<decimal> _isanswer;
		
		private System.Nullable<decimal> _type;
		
		private System.Nullable<decimal> _active;
		
    #region Extensibility Method Definitions
    partial void OnLoaded();
    partial void OnValidate(System.Data.Linq.ChangeAction action);
    partial void OnCreated();
    partial void OnidChanging(decimal value);
    partial void OnidChanged();
    partial void OnnameChanging(string value);
    partial void OnnameChanged();
    partial void OncompanyChanging(string value);
    partial void OncompanyChanged();
    partial void OnaddressChanging(string value);
    partial void OnaddressChanged();
    partial void OntelChanging(string value);
    partial void OntelChanged();
    partial void OnmailChanging(string value);
    partial void OnmailChanged();
    partial void OntitleChanging(string value);
    partial void OntitleChanged();
    partial void OndetailChanging(string value);
    partial void OndetailChanged();
    partial void OndecriptionChanging(string value);
    partial void OndecriptionChanged();
    partial void OndateChanging(System.Nullable<System.DateTime> value);
    partial void OndateChanged();
    partial void OnisanswerChanging(System.Nullable<decimal> value);
    partial void OnisanswerChanged();
    partial void OntypeChanging(System.Nullable<decimal> value);
    partial void OntypeChanged();
    partial void OnactiveChanging(System.Nullable<decimal> value);
    partial void OnactiveChanged();
    #endregion
		
		public CONTACT()
		{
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_name", DbType="NVarChar(250)")]
		public string name
		{
			get
			{
				return this._name;
			}
			set
			{
				if ((this._name != value))
				{
					this.OnnameChanging(value);
					this.SendPropertyChanging();
					this._name = value;
					this.SendPropertyChanged("name");
					this.OnnameChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_company", DbType="NVarChar(250)")]
		public string company
		{
			get
			{
				return this._company;
			}
			set
			{
				if ((this._company != value))
				{
					this.OncompanyChanging(value);
					this.SendPropertyChanging();
					this._company = value;
					this.SendPropertyChanged("company");
					this.OncompanyChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_address", DbType="NVarChar(250)")]
		public string address
		{
			get
			{
				return this._address;
			}
			set
			{
				if ((this._address != value))
				{
					this.OnaddressChanging(value);
					this.SendPropertyChanging();
					this._address = value;
					this.SendPropertyChanged("address");
					this.OnaddressChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_tel", DbType="NVarChar(250)")]
		public string tel
		{
			get
			{
				return this._tel;
			}
			set
			{
				if ((this._tel != value))
				{
					this.OntelChanging(value);
					this.SendPropertyChanging();
					this._tel = value;
					this.SendPropertyChanged("tel");
					this.OntelChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_mail", DbType="NVarChar(250)")]
		public string mail
		{
			get
			{
				return this._mail;
			}
			set
			{
				if ((this._mail != value))
				{
					this.OnmailChanging(value);
					this.SendPropertyChanging();
					this._mail = value;
					this.SendPropertyChanged("mail");
					this.OnmailChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_title", DbType="NVarChar(250)")]
		public string title
		{
			get
			{
				return this._title;
			}
			set
			{
				if ((this._title != value))
				{
					this.OntitleChanging(value);
					this.SendPropertyChanging();
					this._title = value;
					this.SendPropertyChanged("title");
					this.OntitleChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_detail", DbType="NVarChar(MAX)", UpdateCheck=UpdateCheck.Never)]
		public string detail
		{
			get
			{
				return this._detail;
			}
			set
			{
				if ((this._detail != value))
				{
					this.OndetailChanging(value);
					this.SendPropertyChanging();
					this._detail = value;
					this.SendPropertyChanged("detail");
					this.OndetailChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_decription", DbType="NVarChar(MAX)", UpdateCheck=UpdateCheck.Never)]
		public string decription
		{
			get
			{
				return this._decription;
			}
			set
			{
				if ((this._decription != value))
				{
					this.OndecriptionChanging(value);
					this.SendPropertyChanging();
					this._decription = value;
					this.SendPropertyChanged("decription");
					this.OndecriptionChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_date", DbType="DateTime")]
		public System.Nullable<System.DateTime> date
		{
			get
			{
				return this._date;
			}
			set
			{
				if ((this._date != value))
				{
					this.OndateChanging(value);
					this.SendPropertyChanging();
					this._date = value;
					this.SendPropertyChanged("date");
					this.OndateChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_isanswer", DbType="Decimal(18,0)")]
		public System.Nullable<decimal> isanswer
		{
			get
			{
				return this._isanswer;
			}
			set
			{
				if ((this._isanswer != value))
				{
					this.OnisanswerChanging(value);
					this.SendPropertyChanging();
					this._isanswer = value;
					this.SendPropertyChanged("isanswer");
					this.OnisanswerChanged();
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_active", DbType="Decimal(18,0)")]
		public System.Nullable<decimal> active
		{
			get
			{
				return this._active;
			}
			set
			{
				if ((this._active != value))
				{
					this.OnactiveChanging(value);
					this.SendPropertyChanging();
					this._active = value;
					this.SendPropertyChanged("active");
					this.OnactiveChanged();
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
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.LANGUAGE_REF")]
	public partial class LANGUAGE_REF : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private decimal _id;
		
		private string _image;
		
		private System.Nullable<decimal> _isdefault;
		
		private System.Nullable<decimal> _active;
		
    #region Extensibility Method Definitions
    partial void OnLoaded();
    partial void OnValidate(System.Data.Linq.ChangeAction action);
    partial void OnCreated();
    partial void OnidChanging(decimal value);
    partial void OnidChanged();
    partial void OnimageChanging(string value);
    partial void OnimageChanged();
    partial void OnisdefaultChanging(System.Nullable<decimal> value);
    partial void OnisdefaultChanged();
    partial void OnactiveChanging(System.Nullable<decimal> value);
    partial void OnactiveChanged();
    #endregion
		
		public LANGUAGE_REF()
		{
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_image", DbType="NVarChar(250)")]
		public string image
		{
			get
			{
				return this._image;
			}
			set
			{
				if ((this._image != value))
				{
					this.OnimageChanging(value);
					this.SendPropertyChanging();
					this._image = value;
					this.SendPropertyChanged("image");
					this.OnimageChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_isdefault", DbType="Decimal(18,0)")]
		public System.Nullable<decimal> isdefault
		{
			get
			{
				return this._isdefault;
			}
			set
			{
				if ((this._isdefault != value))
				{
					this.OnisdefaultChanging(value);
					this.SendPropertyChanging();
					this._isdefault = value;
					this.SendPropertyChanged("isdefault");
					this.OnisdefaultChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_active", DbType="Decimal(18,0)")]
		public System.Nullable<decimal> active
		{
			get
			{
				return this._active;
			}
			set
			{
				if ((this._active != value))
				{
					this.OnactiveChanging(value);
					this.SendPropertyChanging();
					this._active = value;
					this.SendPropertyChanged("active");
					this.OnactiveChanged();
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
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.LANGUAGE_VALUE")]
	public partial class LANGUAGE_VALUE : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Nullable<decimal> _languagecode;
		
		private string _name;
		
		private string _short_name;
		
		private System.Nullable<decimal> _type;
		
    #region Extensibility Method Definitions
    partial void OnLoaded();
    partial void OnValidate(System.Data.Linq.ChangeAction action);
    partial void OnCreated();
    partial void OnlanguagecodeChanging(System.Nullable<decimal> value);
    partial void OnlanguagecodeChanged();
    partial void OnnameChanging(string value);
    partial void OnnameChanged();
    partial void Onshort_nameChanging(string value);
    partial void Onshort_nameChanged();
    partial void OntypeChanging(System.Nullable<decimal> value);
    partial void OntypeChanged();
    #endregion
		
		public LANGUAGE_VALUE()
		{
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_languagecode", DbType="Decimal(18,0)")]
		public System.Nullable<decimal> languagecode
		{
			get
			{
				return this._languagecode;
			}
			set
			{
				if ((this._languagecode != value))
				{
					this.OnlanguagecodeChanging(value);
					this.SendPropertyChanging();
					this._languagecode = value;
					this.SendPropertyChanged("languagecode");
					this.OnlanguagecodeChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_name", DbType="NVarChar(250)")]
		public string name
		{
			get
			{
				return this._name;
			}
			set
			{
				if ((this._name != value))
				{
					this.OnnameChanging(value);
					this.SendPropertyChanging();
					this._name = value;
					this.SendPropertyChanged("name");
					this.OnnameChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_short_name", DbType="NVarChar(250)")]
		public string short_name
		{
			get
			{
				return this._short_name;
			}
			set
			{
				if ((this._short_name != value))
				{
					this.Onshort_nameChanging(value);
					this.SendPropertyChanging();
					this._short_name = value;
					this.SendPropertyChanged("short_name");
					this.Onshort_nameChanged();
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
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.LINK_REF")]
	public partial class LINK_REF : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private decimal _id;
		
		private string _link;
		
		private string _target;
		
		private System.Nullable<decimal> _ord;
		
		private System.Nullable<decimal> _active;
		
    #region Extensibility Method Definitions
    partial void OnLoaded();
    partial void OnValidate(System.Data.Linq.ChangeAction action);
    partial void OnCreated();
    partial void OnidChanging(decimal value);
    partial void OnidChanged();
    partial void OnlinkChanging(string value);
    partial void OnlinkChanged();
    partial void OntargetChanging(string value);
    partial void OntargetChanged();
    partial void OnordChanging(System.Nullable<decimal> value);
    partial void OnordChanged();
    partial void OnactiveChanging(System.Nullable<decimal> value);
    partial void OnactiveChanged();
    #endregion
		
		public LINK_REF()
		{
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_link", DbType="NVarChar(250)")]
		public string link
		{
			get
			{
				return this._link;
			}
			set
			{
				if ((this._link != value))
				{
					this.OnlinkChanging(value);
					this.SendPropertyChanging();
					this._link = value;
					this.SendPropertyChanged("link");
					this.OnlinkChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_target", DbType="NVarChar(250)")]
		public string target
		{
			get
			{
				return this._target;
			}
			set
			{
				if ((this._target != value))
				{
					this.OntargetChanging(value);
					this.SendPropertyChanging();
					this._target = value;
					this.SendPropertyChanged("target");
					this.OntargetChanged();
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_active", DbType="Decimal(18,0)")]
		public System.Nullable<decimal> active
		{
			get
			{
				return this._active;
			}
			set
			{
				if ((this._active != value))
				{
					this.OnactiveChanging(value);
					this.SendPropertyChanging();
					this._active = value;
					this.SendPropertyChanged("active");
					this.OnactiveChanged();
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
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.LINK_VALUE")]
	public partial class LINK_VALUE : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private decimal _linkid;
		
		private decimal _languagecode;
		
		private string _name;
		
		private string _keyword;
		
		private string _decription;
		
    #region Extensibility Method Definitions
    partial void OnLoaded();
    partial void OnValidate(System.Data.Linq.ChangeAction action);
    partial void OnCreated();
    partial void OnlinkidChanging(decimal value);
    partial void OnlinkidChanged();
    partial void OnlanguagecodeChanging(decimal value);
    partial void OnlanguagecodeChanged();
    partial void OnnameChanging(string value);
    partial void OnnameChanged();
    partial void OnkeywordChanging(string value);
    partial void OnkeywordChanged();
    partial void OndecriptionChanging(string value);
    partial void OndecriptionChanged();
    #endregion
		
		public LINK_VALUE()
		{
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_linkid", DbType="Decimal(18,0) NOT NULL", IsPrimaryKey=true)]
		public decimal linkid
		{
			get
			{
				return this._linkid;
			}
			set
			{
				if ((this._linkid != value))
				{
					this.OnlinkidChanging(value);
					this.SendPropertyChanging();
					this._linkid = value;
					this.SendPropertyChanged("linkid");
					this.OnlinkidChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_languagecode", DbType="Decimal(18,0) NOT NULL", IsPrimaryKey=true)]
		public decimal languagecode
		{
			get
			{
				return this._languagecode;
			}
			set
			{
				if ((this._languagecode != value))
				{
					this.OnlanguagecodeChanging(value);
					this.SendPropertyChanging();
					this._languagecode = value;
					this.SendPropertyChanged("languagecode");
					this.OnlanguagecodeChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_name", DbType="NVarChar(250)")]
		public string name
		{
			get
			{
				return this._name;
			}
			set
			{
				if ((this._name != value))
				{
					this.OnnameChanging(value);
					this.SendPropertyChanging();
					this._name = value;
					this.SendPropertyChanged("name");
					this.OnnameChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_keyword", DbType="NVarChar(250)")]
		public string keyword
		{
			get
			{
				return this._keyword;
			}
			set
			{
				if ((this._keyword != value))
				{
					this.OnkeywordChanging(value);
					this.SendPropertyChanging();
					this._keyword = value;
					this.SendPropertyChanged("keyword");
					this.OnkeywordChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_decription", DbType="NVarChar(MAX)", UpdateCheck=UpdateCheck.Never)]
		public string decription
		{
			get
			{
				return this._decription;
			}
			set
			{
				if ((this._decription != value))
				{
					this.OndecriptionChanging(value);
					this.SendPropertyChanging();
					this._decription = value;
					this.SendPropertyChanged("decription");
					this.OndecriptionChanged();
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
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.MEME_RAGCOMIC")]
	public partial class MEME_RAGCOMIC : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private decimal _id;
		
		private string _image;
		
		private System.Nullable<decimal> _type;
		
		private System.Nullable<decimal> _active;
		
    #region Extensibility Method Definitions
    partial void OnLoaded();
    partial void OnValidate(System.Data.Linq.ChangeAction action);
    partial void OnCreated();
    partial void OnidChanging(decimal value);
    partial void OnidChanged();
    partial void OnimageChanging(string value);
    partial void OnimageChanged();
    partial void OntypeChanging(System.Nullable<decimal> value);
    partial void OntypeChanged();
    partial void OnactiveChanging(System.Nullable<decimal> value);
    partial void OnactiveChanged();
    #endregion
		
		public MEME_RAGCOMIC()
		{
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_image", DbType="NVarChar(250)")]
		public string image
		{
			get
			{
				return this._image;
			}
			set
			{
				if ((this._image != value))
				{
					this.OnimageChanging(value);
					this.SendPropertyChanging();
					this._image = value;
					this.SendPropertyChanged("image");
					this.OnimageChanged();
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_active", DbType="Decimal(18,0)")]
		public System.Nullable<decimal> active
		{
			get
			{
				return this._active;
			}
			set
			{
				if ((this._active != value))
				{
					this.OnactiveChanging(value);
					this.SendPropertyChanging();
					this._active = value;
					this.SendPropertyChanged("active");
					this.OnactiveChanged();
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
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.MENU_REF")]
	public partial class MENU_REF : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private decimal _id;
		
		private string _parent;
		
		private string _link;
		
		private string _target;
		
		private System.Nullable<decimal> _ord;
		
		private System.Nullable<decimal> _active;
		
		private System.Nullable<decimal> _type;
		
		private System.Nullable<decimal> _categoryid;
		
    #region Extensibility Method Definitions
    partial void OnLoaded();
    partial void OnValidate(System.Data.Linq.ChangeAction action);
    partial void OnCreated();
    partial void OnidChanging(decimal value);
    partial void OnidChanged();
    partial void OnparentChanging(string value);
    partial void OnparentChanged();
    partial void OnlinkChanging(string value);
    partial void OnlinkChanged();
    partial void OntargetChanging(string value);
    partial void OntargetChanged();
    partial void OnordChanging(System.Nullable<decimal> value);
    partial void OnordChanged();
    partial void OnactiveChanging(System.Nullable<decimal> value);
    partial void OnactiveChanged();
    partial void OntypeChanging(System.Nullable<decimal> value);
    partial void OntypeChanged();
    partial void OncategoryidChanging(System.Nullable<decimal> value);
    partial void OncategoryidChanged();
    #endregion
		
		public MENU_REF()
		{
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_parent", DbType="NVarChar(250)")]
		public string parent
		{
			get
			{
				return this._parent;
			}
			set
			{
				if ((this._parent != value))
				{
					this.OnparentChanging(value);
					this.SendPropertyChanging();
					this._parent = value;
					this.SendPropertyChanged("parent");
					this.OnparentChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_link", DbType="NVarChar(250)")]
		public string link
		{
			get
			{
				return this._link;
			}
			set
			{
				if ((this._link != value))
				{
					this.OnlinkChanging(value);
					this.SendPropertyChanging();
					this._link = value;
					this.SendPropertyChanged("link");
					this.OnlinkChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_target", DbType="NVarChar(250)")]
		public string target
		{
			get
			{
				return this._target;
			}
			set
			{
				if ((this._target != value))
				{
					this.OntargetChanging(value);
					this.SendPropertyChanging();
					this._target = value;
					this.SendPropertyChanged("target");
					this.OntargetChanged();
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_active", DbType="Decimal(18,0)")]
		public System.Nullable<decimal> active
		{
			get
			{
				return this._active;
			}
			set
			{
				if ((this._active != value))
				{
					this.OnactiveChanging(value);
					this.SendPropertyChanging();
					this._active = value;
					this.SendPropertyChanged("active");
					this.OnactiveChanged();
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_categoryid", DbType="Decimal(18,0)")]
		public System.Nullable<decimal> categoryid
		{
			get
			{
				return this._categoryid;
			}
			set
			{
				if ((this._categoryid != value))
				{
					this.OncategoryidChanging(value);
					this.SendPropertyChanging();
					this._categoryid = value;
					this.SendPropertyChanged("categoryid");
					this.OncategoryidChanged();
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
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.MENU_VALUE")]
	public partial class MENU_VALUE : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private decimal _menuid;
		
		private decimal _languagecode;
		
		private string _name;
		
		private string _tag;
		
		private string _keyword;
		
		private string _decription;
		
    #region Extensibility Method Definitions
    partial void OnLoaded();
    partial void OnValidate(System.Data.Linq.ChangeAction action);
    partial void OnCreated();
    partial void OnmenuidChanging(decimal value);
    partial void OnmenuidChanged();
    partial void OnlanguagecodeChanging(decimal value);
    partial void OnlanguagecodeChanged();
    partial void OnnameChanging(string value);
    partial void OnnameChanged();
    partial void OntagChanging(string value);
    partial void OntagChanged();
    partial void OnkeywordChanging(string value);
    partial void OnkeywordChanged();
    partial void OndecriptionChanging(string value);
    partial void OndecriptionChanged();
    #endregion
		
		public MENU_VALUE()
		{
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_menuid", DbType="Decimal(18,0) NOT NULL", IsPrimaryKey=true)]
		public decimal menuid
		{
			get
			{
				return this._menuid;
			}
			set
			{
				if ((this._menuid != value))
				{
					this.OnmenuidChanging(value);
					this.SendPropertyChanging();
					this._menuid = value;
					this.SendPropertyChanged("menuid");
					this.OnmenuidChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_languagecode", DbType="Decimal(18,0) NOT NULL", IsPrimaryKey=true)]
		public decimal languagecode
		{
			get
			{
				return this._languagecode;
			}
			set
			{
				if ((this._languagecode != value))
				{
					this.OnlanguagecodeChanging(value);
					this.SendPropertyChanging();
					this._languagecode = value;
					this.SendPropertyChanged("languagecode");
					this.OnlanguagecodeChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_name", DbType="NVarChar(250)")]
		public string name
		{
			get
			{
				return this._name;
			}
			set
			{
				if ((this._name != value))
				{
					this.OnnameChanging(value);
					this.SendPropertyChanging();
					this._name = value;
					this.SendPropertyChanged("name");
					this.OnnameChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_tag", DbType="NVarChar(250)")]
		public string tag
		{
			get
			{
				return this._tag;
			}
			set
			{
				if ((this._tag != value))
				{
					this.OntagChanging(value);
					this.SendPropertyChanging();
					this._tag = value;
					this.SendPropertyChanged("tag");
					this.OntagChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_keyword", DbType="NVarChar(250)")]
		public string keyword
		{
			get
			{
				return this._keyword;
			}
			set
			{
				if ((this._keyword != value))
				{
					this.OnkeywordChanging(value);
					this.SendPropertyChanging();
					this._keyword = value;
					this.SendPropertyChanged("keyword");
					this.OnkeywordChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_decription", DbType="NVarChar(MAX)", UpdateCheck=UpdateCheck.Never)]
		public string decription
		{
			get
			{
				return this._decription;
			}
			set
			{
				if ((this._decription != value))
				{
					this.OndecriptionChanging(value);
					this.SendPropertyChanging();
					this._decription = value;
					this.SendPropertyChanged("decription");
					this.OndecriptionChanged();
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
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.NEWS_REF")]
	public partial class NEWS_REF : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private decimal _id;
		
		private System.Nullable<System.DateTime> _date;
		
		private System.Nullable<decimal> _priority;
		
		private string _image;
		
		private System.Nullable<decimal> _categoryId;
		
		private System.Nullable<decimal> _isdefault;
		
		private System.Nullable<decimal> _active;
		
		private System.Nullable<decimal> _userId;
		
		private System.Nullable<decimal> _userbrower;
		
		private System.Nullable<decimal> _view;
		
    #region Extensibility Method Definitions
    partial void OnLoaded();
    partial void OnValidate(System.Data.Linq.ChangeAction action);
    partial void OnCreated();
    partial void OnidChanging(decimal value);
    partial void OnidChanged();
    partial void OndateChanging(System.Nullable<System.DateTime> value);
    partial void OndateChanged();
    partial void OnpriorityChanging(System.Nullable<decimal> value);
    partial void OnpriorityChanged();
    partial void OnimageChanging(string value);
    partial void OnimageChanged();
    partial void OncategoryIdChanging(System.Nullable<decimal> value);
    partial void OncategoryIdChanged();
    partial void OnisdefaultChanging(System.Nullable<decimal> value);
    partial void OnisdefaultChanged();
    partial void OnactiveChanging(System.Nullable<decimal> value);
    partial void OnactiveChanged();
    partial void OnuserIdChanging(System.Nullable<decimal> value);
    partial void OnuserIdChanged();
    partial void OnuserbrowerChanging(System.Nullable<decimal> value);
    partial void OnuserbrowerChanged();
    partial void OnviewChanging(System.Nullable<decimal> value);
    partial void OnviewChanged();
    #endregion
		
		public NEWS_REF()
		{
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_date", DbType="DateTime")]
		public System.Nullable<System.DateTime> date
		{
			get
			{
				return this._date;
			}
			set
			{
				if ((this._date != value))
				{
					this.OndateChanging(value);
					this.SendPropertyChanging();
					this._date = value;
					this.SendPropertyChanged("date");
					this.OndateChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_priority", DbType="Decimal(18,0)")]
		public System.Nullable<decimal> priority
		{
			get
			{
				return this._priority;
			}
			set
			{
				if ((this._priority != value))
				{
					this.OnpriorityChanging(value);
					this.SendPropertyChanging();
					this._priority = value;
					this.SendPropertyChanged("priority");
					this.OnpriorityChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_image", DbType="NVarChar(250)")]
		public string image
		{
			get
			{
				return this._image;
			}
			set
			{
				if ((this._image != value))
				{
					this.OnimageChanging(value);
					this.SendPropertyChanging();
					this._image = value;
					this.SendPropertyChanged("image");
					this.OnimageChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_categoryId", DbType="Decimal(18,0)")]
		public System.Nullable<decimal> categoryId
		{
			get
			{
				return this._categoryId;
			}
			set
			{
				if ((this._categoryId != value))
				{
					this.OncategoryIdChanging(value);
					this.SendPropertyChanging();
					this._categoryId = value;
					this.SendPropertyChanged("categoryId");
					this.OncategoryIdChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_isdefault", DbType="Decimal(18,0)")]
		public System.Nullable<decimal> isdefault
		{
			get
			{
				return this._isdefault;
			}
			set
			{
				if ((this._isdefault != value))
				{
					this.OnisdefaultChanging(value);
					this.SendPropertyChanging();
					this._isdefault = value;
					this.SendPropertyChanged("isdefault");
					this.OnisdefaultChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_active", DbType="Decimal(18,0)")]
		public System.Nullable<decimal> active
		{
			get
			{
				return this._active;
			}
			set
			{
				if ((this._active != value))
				{
					this.OnactiveChanging(value);
					this.SendPropertyChanging();
					this._active = value;
					this.SendPropertyChanged("active");
					this.OnactiveChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_userId", DbType="Decimal(18,0)")]
		public System.Nullable<decimal> userId
		{
			get
			{
				return this._userId;
			}
			set
			{
				if ((this._userId != value))
				{
					this.OnuserIdChanging(value);
					this.SendPropertyChanging();
					this._userId = value;
					this.SendPropertyChanged("userId");
					this.OnuserIdChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_userbrower", DbType="Decimal(18,0)")]
		public System.Nullable<decimal> userbrower
		{
			get
			{
				return this._userbrower;
			}
			set
			{
				if ((this._userbrower != value))
				{
					this.OnuserbrowerChanging(value);
					this.SendPropertyChanging();
					this._userbrower = value;
					this.SendPropertyChanged("userbrower");
					this.OnuserbrowerChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_view", DbType="Decimal(18,0)")]
		public System.Nullable<decimal> view
		{
			get
			{
				return this._view;
			}
			set
			{
				if ((this._view != value))
				{
					this.OnviewChanging(value);
					this.SendPropertyChanging();
					this._view = value;
					this.SendPropertyChanged("view");
					this.OnviewChanged();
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
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.NEWS_VALUE")]
	public partial class NEWS_VALUE : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private decimal _newid;
		
		private decimal _languagecode;
		
		private string _name;
		
		private string _tag;
		
		private string _keyword;
		
		private string _decription;
		
		private string _detail;
		
		private System.Nullable<decimal> _report;
		
		private System.Nullable<decimal> _like;
		
    #region Extensibility Method Definitions
    partial void OnLoaded();
    partial void OnValidate(System.Data.Linq.ChangeAction action);
    partial void OnCreated();
    partial void OnnewidChanging(decimal value);
    partial void OnnewidChanged();
    partial void OnlanguagecodeChanging(decimal value);
    partial void OnlanguagecodeChanged();
    partial void OnnameChanging(string value);
    partial void OnnameChanged();
    partial void OntagChanging(string value);
    partial void OntagChanged();
    partial void OnkeywordChanging(string value);
    partial void OnkeywordChanged();
    partial void OndecriptionChanging(string value);
    partial void OndecriptionChanged();
    partial void OndetailChanging(string value);
    partial void OndetailChanged();
    partial void OnreportChanging(System.Nullable<decimal> value);
    partial void OnreportChanged();
    partial void OnlikeChanging(System.Nullable<decimal> value);
    partial void OnlikeChanged();
    #endregion
		
		public NEWS_VALUE()
		{
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_newid", DbType="Decimal(18,0) NOT NULL", IsPrimaryKey=true)]
		public decimal newid
		{
			get
			{
				return this._newid;
			}
			set
			{
				if ((this._newid != value))
				{
					this.OnnewidChanging(value);
					this.SendPropertyChanging();
					this._newid = value;
					this.SendPropertyChanged("newid");
					this.OnnewidChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_languagecode", DbType="Decimal(18,0) NOT NULL", IsPrimaryKey=true)]
		public decimal languagecode
		{
			get
			{
				return this._languagecode;
			}
			set
			{
				if ((this._languagecode != value))
				{
					this.OnlanguagecodeChanging(value);
					this.SendPropertyChanging();
					this._languagecode = value;
					this.SendPropertyChanged("languagecode");
					this.OnlanguagecodeChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_name", DbType="NVarChar(250)")]
		public string name
		{
			get
			{
				return this._name;
			}
			set
			{
				if ((this._name != value))
				{
					this.OnnameChanging(value);
					this.SendPropertyChanging();
					this._name = value;
					this.SendPropertyChanged("name");
					this.OnnameChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_tag", DbType="NVarChar(250)")]
		public string tag
		{
			get
			{
				return this._tag;
			}
			set
			{
				if ((this._tag != value))
				{
					this.OntagChanging(value);
					this.SendPropertyChanging();
					this._tag = value;
					this.SendPropertyChanged("tag");
					this.OntagChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_keyword", DbType="NVarChar(250)")]
		public string keyword
		{
			get
			{
				return this._keyword;
			}
			set
			{
				if ((this._keyword != value))
				{
					this.OnkeywordChanging(value);
					this.SendPropertyChanging();
					this._keyword = value;
					this.SendPropertyChanged("keyword");
					this.OnkeywordChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_decription", DbType="NVarChar(MAX)", UpdateCheck=UpdateCheck.Never)]
		public string decription
		{
			get
			{
				return this._decription;
			}
			set
			{
				if ((this._decription != value))
				{
					this.OndecriptionChanging(value);
					this.SendPropertyChanging();
					this._decription = value;
					this.SendPropertyChanged("decription");
					this.OndecriptionChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_detail", DbType="NVarChar(MAX)", UpdateCheck=UpdateCheck.Never)]
		public string detail
		{
			get
			{
				return this._detail;
			}
			set
			{
				if ((this._detail != value))
				{
					this.OndetailChanging(value);
					this.SendPropertyChanging();
					this._detail = value;
					this.SendPropertyChanged("detail");
					this.OndetailChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_report", DbType="Decimal(18,0)")]
		public System.Nullable<decimal> report
		{
			get
			{
				return this._report;
			}
			set
			{
				if ((this._report != value))
				{
					this.OnreportChanging(value);
					this.SendPropertyChanging();
					this._report = value;
					this.SendPropertyChanged("report");
					this.OnreportChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_like", DbType="Decimal(18,0)")]
		public System.Nullable<decimal> like
		{
			get
			{
				return this._like;
			}
			set
			{
				if ((this._like != value))
				{
					this.OnlikeChanging(value);
					this.SendPropertyChanging();
					this._like = value;
					this.SendPropertyChanged("like");
					this.OnlikeChanged();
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
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.PHOTO_REF")]
	public partial class PHOTO_REF : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private decimal _id;
		
		private System.Nullable<System.DateTime> _date;
		
		private System.Nullable<decimal> _priority;
		
		private System.Nullable<decimal> _categoryId;
		
		private System.Nullable<decimal> _isdefault;
		
		private System.Nullable<decimal> _active;
		
		private System.Nullable<decimal> _userId;
		
		private System.Nullable<decimal> _view;
		
		private System.Nullable<decimal> _userbrower;
		
		private System.Nullable<decimal> _type;
		
    #region Extensibility Method Definitions
    partial void OnLoaded();
    partial void OnValidate(System.Data.Linq.ChangeAction action);
    partial void OnCreated();
    partial void OnidChanging(decimal value);
    partial void OnidChanged();
    partial void OndateChanging(System.Nullable<System.DateTime> value);
    partial void OndateChanged();
    partial void OnpriorityChanging(System.Nullable<decimal> value);
    partial void OnpriorityChanged();
    partial void OncategoryIdChanging(System.Nullable<decimal> value);
    partial void OncategoryIdChanged();
    partial void OnisdefaultChanging(System.Nullable<decimal> value);
    partial void OnisdefaultChanged();
    partial void OnactiveChanging(System.Nullable<decimal> value);
    partial void OnactiveChanged();
    partial void OnuserIdChanging(System.Nullable<decimal> value);
    partial void OnuserIdChanged();
    partial void OnviewChanging(System.Nullable<decimal> value);
    partial void OnviewChanged();
    partial void OnuserbrowerChanging(System.Nullable<decimal> value);
    partial void OnuserbrowerChanged();
    partial void OntypeChanging(System.Nullable<decimal> value);
    partial void OntypeChanged();
    #endregion
		
		public PHOTO_REF()
		{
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_date", DbType="DateTime")]
		public System.Nullable<System.DateTime> date
		{
			get
			{
				return this._date;
			}
			set
			{
				if ((this._date != value))
				{
					this.OndateChanging(value);
					this.SendPropertyChanging();
					this._date = value;
					this.SendPropertyChanged("date");
					this.OndateChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_priority", DbType="Decimal(18,0)")]
		public System.Nullable<decimal> priority
		{
			get
			{
				return this._priority;
			}
			set
			{
				if ((this._priority != value))
				{
					this.OnpriorityChanging(value);
					this.SendPropertyChanging();
					this._priority = value;
					this.SendPropertyChanged("priority");
					this.OnpriorityChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_categoryId", DbType="Decimal(18,0)")]
		public System.Nullable<decimal> categoryId
		{
			get
			{
				return this._categoryId;
			}
			set
			{
				if ((this._categoryId != value))
				{
					this.OncategoryIdChanging(value);
					this.SendPropertyChanging();
					this._categoryId = value;
					this.SendPropertyChanged("categoryId");
					this.OncategoryIdChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_isdefault", DbType="Decimal(18,0)")]
		public System.Nullable<decimal> isdefault
		{
			get
			{
				return this._isdefault;
			}
			set
			{
				if ((this._isdefault != value))
				{
					this.OnisdefaultChanging(value);
					this.SendPropertyChanging();
					this._isdefault = value;
					this.SendPropertyChanged("isdefault");
					this.OnisdefaultChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_active", DbType="Decimal(18,0)")]
		public System.Nullable<decimal> active
		{
			get
			{
				return this._active;
			}
			set
			{
				if ((this._active != value))
				{
					this.OnactiveChanging(value);
					this.SendPropertyChanging();
					this._active = value;
					this.SendPropertyChanged("active");
					this.OnactiveChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_userId", DbType="Decimal(18,0)")]
		public System.Nullable<decimal> userId
		{
			get
			{
				return this._userId;
			}
			set
			{
				if ((this._userId != value))
				{
					this.OnuserIdChanging(value);
					this.SendPropertyChanging();
					this._userId = value;
					this.SendPropertyChanged("userId");
					this.OnuserIdChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_view", DbType="Decimal(18,0)")]
		public System.Nullable<decimal> view
		{
			get
			{
				return this._view;
			}
			set
			{
				if ((this._view != value))
				{
					this.OnviewChanging(value);
					this.SendPropertyChanging();
					this._view = value;
					this.SendPropertyChanged("view");
					this.OnviewChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_userbrower", DbType="Decimal(18,0)")]
		public System.Nullable<decimal> userbrower
		{
			get
			{
				return this._userbrower;
			}
			set
			{
				if ((this._userbrower != value))
				{
					this.OnuserbrowerChanging(value);
					this.SendPropertyChanging();
					this._userbrower = value;
					this.SendPropertyChanged("userbrower");
					this.OnuserbrowerChanged();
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
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.PHOTO_VALUE")]
	public partial class PHOTO_VALUE : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private decimal _photoid;
		
		private decimal _languagecode;
		
		private string _name;
		
		private string _tag;
		
		private string _image;
		
		private string _detail;
		
		private System.Nullable<decimal> _report;
		
		private decimal _like;
		
    #region Extensibility Method Definitions
    partial void OnLoaded();
    partial void OnValidate(System.Data.Linq.ChangeAction action);
    partial void OnCreated();
    partial void OnphotoidChanging(decimal value);
    partial void OnphotoidChanged();
    partial void OnlanguagecodeChanging(decimal value);
    partial void OnlanguagecodeChanged();
    partial void OnnameChanging(string value);
    partial void OnnameChanged();
    partial void OntagChanging(string value);
    partial void OntagChanged();
    partial void OnimageChanging(string value);
    partial void OnimageChanged();
    partial void OndetailChanging(string value);
    partial void OndetailChanged();
    partial void OnreportChanging(System.Nullable<decimal> value);
    partial void OnreportChanged();
    partial void OnlikeChanging(decimal value);
    partial void OnlikeChanged();
    #endregion
		
		public PHOTO_VALUE()
		{
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_photoid", DbType="Decimal(18,0) NOT NULL", IsPrimaryKey=true)]
		public decimal photoid
		{
			get
			{
				return this._photoid;
			}
			set
			{
				if ((this._photoid != value))
				{
					this.OnphotoidChanging(value);
					this.SendPropertyChanging();
					this._photoid = value;
					this.SendPropertyChanged("photoid");
					this.OnphotoidChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_languagecode", DbType="Decimal(18,0) NOT NULL", IsPrimaryKey=true)]
		public decimal languagecode
		{
			get
			{
				return this._languagecode;
			}
			set
			{
				if ((this._languagecode != value))
				{
					this.OnlanguagecodeChanging(value);
					this.SendPropertyChanging();
					this._languagecode = value;
					this.SendPropertyChanged("languagecode");
					this.OnlanguagecodeChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_name", DbType="NVarChar(250)")]
		public string name
		{
			get
			{
				return this._name;
			}
			set
			{
				if ((this._name != value))
				{
					this.OnnameChanging(value);
					this.SendPropertyChanging();
					this._name = value;
					this.SendPropertyChanged("name");
					this.OnnameChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_tag", DbType="NVarChar(250)")]
		public string tag
		{
			get
			{
				return this._tag;
			}
			set
			{
				if ((this._tag != value))
				{
					this.OntagChanging(value);
					this.SendPropertyChanging();
					this._tag = value;
					this.SendPropertyChanged("tag");
					this.OntagChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_image", DbType="NVarChar(250)")]
		public string image
		{
			get
			{
				return this._image;
			}
			set
			{
				if ((this._image != value))
				{
					this.OnimageChanging(value);
					this.SendPropertyChanging();
					this._image = value;
					this.SendPropertyChanged("image");
					this.OnimageChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_detail", DbType="NVarChar(MAX)", UpdateCheck=UpdateCheck.Never)]
		public string detail
		{
			get
			{
				return this._detail;
			}
			set
			{
				if ((this._detail != value))
				{
					this.OndetailChanging(value);
					this.SendPropertyChanging();
					this._detail = value;
					this.SendPropertyChanged("detail");
					this.OndetailChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_report", DbType="Decimal(18,0)")]
		public System.Nullable<decimal> report
		{
			get
			{
				return this._report;
			}
			set
			{
				if ((this._report != value))
				{
					this.OnreportChanging(value);
					this.SendPropertyChanging();
					this._report = value;
					this.SendPropertyChanged("report");
					this.OnreportChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_like", DbType="Decimal(18,0) NOT NULL")]
		public decimal like
		{
			get
			{
				return this._like;
			}
			set
			{
				if ((this._like != value))
				{
					this.OnlikeChanging(value);
					this.SendPropertyChanging();
					this._like = value;
					this.SendPropertyChanged("like");
					this.OnlikeChanged();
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
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.RelaxLogin")]
	public partial class RelaxLogin : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private decimal _id;
		
		private string _username;
		
		private string _password;
		
		private string _displayname;
		
		private System.Nullable<decimal> _active;
		
		private System.Nullable<decimal> _role;
		
		private System.Nullable<decimal> _countbrower;
		
		private System.Nullable<decimal> _countdelete;
		
		private System.Nullable<decimal> _countpost;
		
		private System.Nullable<decimal> _Staffid;
		
		private System.Nullable<decimal> _memberid;
		
    #region Extensibility Method Definitions
    partial void OnLoaded();
    partial void OnValidate(System.Data.Linq.ChangeAction action);
    partial void OnCreated();
    partial void OnidChanging(decimal value);
    partial void OnidChanged();
    partial void OnusernameChanging(string value);
    partial void OnusernameChanged();
    partial void OnpasswordChanging(string value);
    partial void OnpasswordChanged();
    partial void OndisplaynameChanging(string value);
    partial void OndisplaynameChanged();
    partial void OnactiveChanging(System.Nullable<decimal> value);
    partial void OnactiveChanged();
    partial void OnroleChanging(System.Nullable<decimal> value);
    partial void OnroleChanged();
    partial void OncountbrowerChanging(System.Nullable<decimal> value);
    partial void OncountbrowerChanged();
    partial void OncountdeleteChanging(System.Nullable<decimal> value);
    partial void OncountdeleteChanged();
    partial void OncountpostChanging(System.Nullable<decimal> value);
    partial void OncountpostChanged();
    partial void OnStaffidChanging(System.Nullable<decimal> value);
    partial void OnStaffidChanged();
    partial void OnmemberidChanging(System.Nullable<decimal> value);
    partial void OnmemberidChanged();
    #endregion
		
		public RelaxLogin()
		{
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_username", DbType="NVarChar(250)")]
		public string username
		{
			get
			{
				return this._username;
			}
			set
			{
				if ((this._username != value))
				{
					this.OnusernameChanging(value);
					this.SendPropertyChanging();
					this._username = value;
					this.SendPropertyChanged("username");
					this.OnusernameChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_password", DbType="NVarChar(250)")]
		public string password
		{
			get
			{
				return this._password;
			}
			set
			{
				if ((this._password != value))
				{
					this.OnpasswordChanging(value);
					this.SendPropertyChanging();
					this._password = value;
					this.SendPropertyChanged("password");
					this.OnpasswordChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_displayname", DbType="NVarChar(250)")]
		public string displayname
		{
			get
			{
				return this._displayname;
			}
			set
			{
				if ((this._displayname != value))
				{
					this.OndisplaynameChanging(value);
					this.SendPropertyChanging();
					this._displayname = value;
					this.SendPropertyChanged("displayname");
					this.OndisplaynameChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_active", DbType="Decimal(18,0)")]
		public System.Nullable<decimal> active
		{
			get
			{
				return this._active;
			}
			set
			{
				if ((this._active != value))
				{
					this.OnactiveChanging(value);
					this.SendPropertyChanging();
					this._active = value;
					this.SendPropertyChanged("active");
					this.OnactiveChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_role", DbType="Decimal(18,0)")]
		public System.Nullable<decimal> role
		{
			get
			{
				return this._role;
			}
			set
			{
				if ((this._role != value))
				{
					this.OnroleChanging(value);
					this.SendPropertyChanging();
					this._role = value;
					this.SendPropertyChanged("role");
					this.OnroleChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_countbrower", DbType="Decimal(18,0)")]
		public System.Nullable<decimal> countbrower
		{
			get
			{
				return this._countbrower;
			}
			set
			{
				if ((this._countbrower != value))
				{
					this.OncountbrowerChanging(value);
					this.SendPropertyChanging();
					this._countbrower = value;
					this.SendPropertyChanged("countbrower");
					this.OncountbrowerChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_countdelete", DbType="Decimal(18,0)")]
		public System.Nullable<decimal> countdelete
		{
			get
			{
				return this._countdelete;
			}
			set
			{
				if ((this._countdelete != value))
				{
					this.OncountdeleteChanging(value);
					this.SendPropertyChanging();
					this._countdelete = value;
					this.SendPropertyChanged("countdelete");
					this.OncountdeleteChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_countpost", DbType="Decimal(18,0)")]
		public System.Nullable<decimal> countpost
		{
			get
			{
				return this._countpost;
			}
			set
			{
				if ((this._countpost != value))
				{
					this.OncountpostChanging(value);
					this.SendPropertyChanging();
					this._countpost = value;
					this.SendPropertyChanged("countpost");
					this.OncountpostChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Staffid", DbType="Decimal(18,0)")]
		public System.Nullable<decimal> Staffid
		{
			get
			{
				return this._Staffid;
			}
			set
			{
				if ((this._Staffid != value))
				{
					this.OnStaffidChanging(value);
					this.SendPropertyChanging();
					this._Staffid = value;
					this.SendPropertyChanged("Staffid");
					this.OnStaffidChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_memberid", DbType="Decimal(18,0)")]
		public System.Nullable<decimal> memberid
		{
			get
			{
				return this._memberid;
			}
			set
			{
				if ((this._memberid != value))
				{
					this.OnmemberidChanging(value);
					this.SendPropertyChanging();
					this._memberid = value;
					this.SendPropertyChanged("memberid");
					this.OnmemberidChanged();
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
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.RelaxManagerMember")]
	public partial class RelaxManagerMember : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private decimal _id;
		
		private string _name;
		
		private System.Nullable<decimal> _gender;
		
		private System.Nullable<System.DateTime> _birthday;
		
		private System.Nullable<decimal> _identification;
		
		private string _tel;
		
		private string _degree;
		
		private string _ministry;
		
		private System.Nullable<double> _salaryratio;
		
		private System.Nullable<double> _salary;
		
		private System.Nullable<double> _allowance;
		
		private string _hometown;
		
		private System.Nullable<System.DateTime> _datebegin;
		
		private System.Nullable<System.DateTime> _dateend;
		
		private string _image;
		
		private string _email;
		
		private System.Nullable<decimal> _active;
		
    #region Extensibility Method Definitions
    partial void OnLoaded();
    partial void OnValidate(System.Data.Linq.ChangeAction action);
    partial void OnCreated();
    partial void OnidChanging(decimal value);
    partial void OnidChanged();
    partial void OnnameChanging(string value);
    partial void OnnameChanged();
    partial void OngenderChanging(System.Nullable<decimal> value);
    partial void OngenderChanged();
    partial void OnbirthdayChanging(System.Nullable<System.DateTime> value);
    partial void OnbirthdayChanged();
    partial void OnidentificationChanging(System.Nullable<decimal> value);
    partial void OnidentificationChanged();
    partial void OntelChanging(string value);
    partial void OntelChanged();
    partial void OndegreeChanging(string value);
    partial void OndegreeChanged();
    partial void OnministryChanging(string value);
    partial void OnministryChanged();
    partial void OnsalaryratioChanging(System.Nullable<double> value);
    partial void OnsalaryratioChanged();
    partial void OnsalaryChanging(System.Nullable<double> value);
    partial void OnsalaryChanged();
    partial void OnallowanceChanging(System.Nullable<double> value);
    partial void OnallowanceChanged();
    partial void OnhometownChanging(string value);
    partial void OnhometownChanged();
    partial void OndatebeginChanging(System.Nullable<System.DateTime> value);
    partial void OndatebeginChanged();
    partial void OndateendChanging(System.Nullable<System.DateTime> value);
    partial void OndateendChanged();
    partial void OnimageChanging(string value);
    partial void OnimageChanged();
    partial void OnemailChanging(string value);
    partial void OnemailChanged();
    partial void OnactiveChanging(System.Nullable<decimal> value);
    partial void OnactiveChanged();
    #endregion
		
		public RelaxManagerMember()
		{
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_name", DbType="NVarChar(250)")]
		public string name
		{
			get
			{
				return this._name;
			}
			set
			{
				if ((this._name != value))
				{
					this.OnnameChanging(value);
					this.SendPropertyChanging();
					this._name = value;
					this.SendPropertyChanged("name");
					this.OnnameChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_gender", DbType="Decimal(18,0)")]
		public System.Nullable<decimal> gender
		{
			get
			{
				return this._gender;
			}
			set
			{
				if ((this._gender != value))
				{
					this.OngenderChanging(value);
					this.SendPropertyChanging();
					this._gender = value;
					this.SendPropertyChanged("gender");
					this.OngenderChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_birthday", DbType="DateTime")]
		public System.Nullable<System.DateTime> birthday
		{
			get
			{
				return this._birthday;
			}
			set
			{
				if ((this._birthday != value))
				{
					this.OnbirthdayChanging(value);
					this.SendPropertyChanging();
					this._birthday = value;
					this.SendPropertyChanged("birthday");
					this.OnbirthdayChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_identification", DbType="Decimal(18,0)")]
		public System.Nullable<decimal> identification
		{
			get
			{
				return this._identification;
			}
			set
			{
				if ((this._identification != value))
				{
					this.OnidentificationChanging(value);
					this.SendPropertyChanging();
					this._identification = value;
					this.SendPropertyChanged("identification");
					this.OnidentificationChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_tel", DbType="NVarChar(250)")]
		public string tel
		{
			get
			{
				return this._tel;
			}
			set
			{
				if ((this._tel != value))
				{
					this.OntelChanging(value);
					this.SendPropertyChanging();
					this._tel = value;
					this.SendPropertyChanged("tel");
					this.OntelChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_degree", DbType="NVarChar(250)")]
		public string degree
		{
			get
			{
				return this._degree;
			}
			set
			{
				if ((this._degree != value))
				{
					this.OndegreeChanging(value);
					this.SendPropertyChanging();
					this._degree = value;
					this.SendPropertyChanged("degree");
					this.OndegreeChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ministry", DbType="NVarChar(250)")]
		public string ministry
		{
			get
			{
				return this._ministry;
			}
			set
			{
				if ((this._ministry != value))
				{
					this.OnministryChanging(value);
					this.SendPropertyChanging();
					this._ministry = value;
					this.SendPropertyChanged("ministry");
					this.OnministryChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_salaryratio", DbType="Float")]
		public System.Nullable<double> salaryratio
		{
			get
			{
				return this._salaryratio;
			}
			set
			{
				if ((this._salaryratio != value))
				{
					this.OnsalaryratioChanging(value);
					this.SendPropertyChanging();
					this._salaryratio = value;
					this.SendPropertyChanged("salaryratio");
					this.OnsalaryratioChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_salary", DbType="Float")]
		public System.Nullable<double> salary
		{
			get
			{
				return this._salary;
			}
			set
			{
				if ((this._salary != value))
				{
					this.OnsalaryChanging(value);
					this.SendPropertyChanging();
					this._salary = value;
					this.SendPropertyChanged("salary");
					this.OnsalaryChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_allowance", DbType="Float")]
		public System.Nullable<double> allowance
		{
			get
			{
				return this._allowance;
			}
			set
			{
				if ((this._allowance != value))
				{
					this.OnallowanceChanging(value);
					this.SendPropertyChanging();
					this._allowance = value;
					this.SendPropertyChanged("allowance");
					this.OnallowanceChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_hometown", DbType="NVarChar(250)")]
		public string hometown
		{
			get
			{
				return this._hometown;
			}
			set
			{
				if ((this._hometown != value))
				{
					this.OnhometownChanging(value);
					this.SendPropertyChanging();
					this._hometown = value;
					this.SendPropertyChanged("hometown");
					this.OnhometownChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_datebegin", DbType="DateTime")]
		public System.Nullable<System.DateTime> datebegin
		{
			get
			{
				return this._datebegin;
			}
			set
			{
				if ((this._datebegin != value))
				{
					this.OndatebeginChanging(value);
					this.SendPropertyChanging();
					this._datebegin = value;
					this.SendPropertyChanged("datebegin");
					this.OndatebeginChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_dateend", DbType="DateTime")]
		public System.Nullable<System.DateTime> dateend
		{
			get
			{
				return this._dateend;
			}
			set
			{
				if ((this._dateend != value))
				{
					this.OndateendChanging(value);
					this.SendPropertyChanging();
					this._dateend = value;
					this.SendPropertyChanged("dateend");
					this.OndateendChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_image", DbType="NVarChar(250)")]
		public string image
		{
			get
			{
				return this._image;
			}
			set
			{
				if ((this._image != value))
				{
					this.OnimageChanging(value);
					this.SendPropertyChanging();
					this._image = value;
					this.SendPropertyChanged("image");
					this.OnimageChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_email", DbType="NVarChar(250)")]
		public string email
		{
			get
			{
				return this._email;
			}
			set
			{
				if ((this._email != value))
				{
					this.OnemailChanging(value);
					this.SendPropertyChanging();
					this._email = value;
					this.SendPropertyChanged("email");
					this.OnemailChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_active", DbType="Decimal(18,0)")]
		public System.Nullable<decimal> active
		{
			get
			{
				return this._active;
			}
			set
			{
				if ((this._active != value))
				{
					this.OnactiveChanging(value);
					this.SendPropertyChanging();
					this._active = value;
					this.SendPropertyChanged("active");
					this.OnactiveChanged();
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
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.RelaxMember")]
	public partial class RelaxMember : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private decimal _id;
		
		private string _name;
		
		private System.Nullable<System.DateTime> _birthday;
		
		private System.Nullable<decimal> _gender;
		
		private string _hometown;
		
		private string _degree;
		
		private string _mail;
		
		private string _tel;
		
		private string _image;
		
		private System.Nullable<decimal> _active;
		
    #region Extensibility Method Definitions
    partial void OnLoaded();
    partial void OnValidate(System.Data.Linq.ChangeAction action);
    partial void OnCreated();
    partial void OnidChanging(decimal value);
    partial void OnidChanged();
    partial void OnnameChanging(string value);
    partial void OnnameChanged();
    partial void OnbirthdayChanging(System.Nullable<System.DateTime> value);
    partial void OnbirthdayChanged();
    partial void OngenderChanging(System.Nullable<decimal> value);
    partial void OngenderChanged();
    partial void OnhometownChanging(string value);
    partial void OnhometownChanged();
    partial void OndegreeChanging(string value);
    partial void OndegreeChanged();
    partial void OnmailChanging(string value);
    partial void OnmailChanged();
    partial void OntelChanging(string value);
    partial void OntelChanged();
    partial void OnimageChanging(string value);
    partial void OnimageChanged();
    partial void OnactiveChanging(System.Nullable<decimal> value);
    partial void OnactiveChanged();
    #endregion
		
		public RelaxMember()
		{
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_name", DbType="NVarChar(250)")]
		public string name
		{
			get
			{
				return this._name;
			}
			set
			{
				if ((this._name != value))
				{
					this.OnnameChanging(value);
					this.SendPropertyChanging();
					this._name = value;
					this.SendPropertyChanged("name");
					this.OnnameChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_birthday", DbType="DateTime")]
		public System.Nullable<System.DateTime> birthday
		{
			get
			{
				return this._birthday;
			}
			set
			{
				if ((this._birthday != value))
				{
					this.OnbirthdayChanging(value);
					this.SendPropertyChanging();
					this._birthday = value;
					this.SendPropertyChanged("birthday");
					this.OnbirthdayChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_gender", DbType="Decimal(18,0)")]
		public System.Nullable<decimal> gender
		{
			get
			{
				return this._gender;
			}
			set
			{
				if ((this._gender != value))
				{
					this.OngenderChanging(value);
					this.SendPropertyChanging();
					this._gender = value;
					this.SendPropertyChanged("gender");
					this.OngenderChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_hometown", DbType="NVarChar(250)")]
		public string hometown
		{
			get
			{
				return this._hometown;
			}
			set
			{
				if ((this._hometown != value))
				{
					this.OnhometownChanging(value);
					this.SendPropertyChanging();
					this._hometown = value;
					this.SendPropertyChanged("hometown");
					this.OnhometownChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_degree", DbType="NVarChar(250)")]
		public string degree
		{
			get
			{
				return this._degree;
			}
			set
			{
				if ((this._degree != value))
				{
					this.OndegreeChanging(value);
					this.SendPropertyChanging();
					this._degree = value;
					this.SendPropertyChanged("degree");
					this.OndegreeChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_mail", DbType="NVarChar(250)")]
		public string mail
		{
			get
			{
				return this._mail;
			}
			set
			{
				if ((this._mail != value))
				{
					this.OnmailChanging(value);
					this.SendPropertyChanging();
					this._mail = value;
					this.SendPropertyChanged("mail");
					this.OnmailChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_tel", DbType="NVarChar(250)")]
		public string tel
		{
			get
			{
				return this._tel;
			}
			set
			{
				if ((this._tel != value))
				{
					this.OntelChanging(value);
					this.SendPropertyChanging();
					this._tel = value;
					this.SendPropertyChanged("tel");
					this.OntelChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_image", DbType="NVarChar(250)")]
		public string image
		{
			get
			{
				return this._image;
			}
			set
			{
				if ((this._image != value))
				{
					this.OnimageChanging(value);
					this.SendPropertyChanging();
					this._image = value;
					this.SendPropertyChanged("image");
					this.OnimageChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_active", DbType="Decimal(18,0)")]
		public System.Nullable<decimal> active
		{
			get
			{
				return this._active;
			}
			set
			{
				if ((this._active != value))
				{
					this.OnactiveChanging(value);
					this.SendPropertyChanging();
					this._active = value;
					this.SendPropertyChanged("active");
					this.OnactiveChanged();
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
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.RelaxMenu_ManagerMember")]
	public partial class RelaxMenu_ManagerMember : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private decimal _id;
		
		private System.Nullable<decimal> _managermemberId;
		
		private System.Nullable<decimal> _menuId;
		
		private System.Nullable<decimal> _active;
		
    #region Extensibility Method Definitions
    partial void OnLoaded();
    partial void OnValidate(System.Data.Linq.ChangeAction action);
    partial void OnCreated();
    partial void OnidChanging(decimal value);
    partial void OnidChanged();
    partial void OnmanagermemberIdChanging(System.Nullable<decimal> value);
    partial void OnmanagermemberIdChanged();
    partial void OnmenuIdChanging(System.Nullable<decimal> value);
    partial void OnmenuIdChanged();
    partial void OnactiveChanging(System.Nullable<decimal> value);
    partial void OnactiveChanged();
    #endregion
		
		public RelaxMenu_ManagerMember()
		{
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_managermemberId", DbType="Decimal(18,0)")]
		public System.Nullable<decimal> managermemberId
		{
			get
			{
				return this._managermemberId;
			}
			set
			{
				if ((this._managermemberId != value))
				{
					this.OnmanagermemberIdChanging(value);
					this.SendPropertyChanging();
					this._managermemberId = value;
					this.SendPropertyChanged("managermemberId");
					this.OnmanagermemberIdChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_menuId", DbType="Decimal(18,0)")]
		public System.Nullable<decimal> menuId
		{
			get
			{
				return this._menuId;
			}
			set
			{
				if ((this._menuId != value))
				{
					this.OnmenuIdChanging(value);
					this.SendPropertyChanging();
					this._menuId = value;
					this.SendPropertyChanged("menuId");
					this.OnmenuIdChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_active", DbType="Decimal(18,0)")]
		public System.Nullable<decimal> active
		{
			get
			{
				return this._active;
			}
			set
			{
				if ((this._active != value))
				{
					this.OnactiveChanging(value);
					this.SendPropertyChanging();
					this._active = value;
					this.SendPropertyChanged("active");
					this.OnactiveChanged();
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
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.TYPE_REF")]
	public partial class TYPE_REF : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private decimal _id;
		
		private System.Nullable<decimal> _ord;
		
		private System.Nullable<decimal> _active;
		
    #region Extensibility Method Definitions
    partial void OnLoaded();
    partial void OnValidate(System.Data.Linq.ChangeAction action);
    partial void OnCreated();
    partial void OnidChanging(decimal value);
    partial void OnidChanged();
    partial void OnordChanging(System.Nullable<decimal> value);
    partial void OnordChanged();
    partial void OnactiveChanging(System.Nullable<decimal> value);
    partial void OnactiveChanged();
    #endregion
		
		public TYPE_REF()
		{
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_active", DbType="Decimal(18,0)")]
		public System.Nullable<decimal> active
		{
			get
			{
				return this._active;
			}
			set
			{
				if ((this._active != value))
				{
					this.OnactiveChanging(value);
					this.SendPropertyChanging();
					this._active = value;
					this.SendPropertyChanged("active");
					this.OnactiveChanged();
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
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.TYPE_VALUE")]
	public partial class TYPE_VALUE : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private decimal _typeid;
		
		private decimal _languagecode;
		
		private string _name;
		
		private string _tag;
		
		private string _decription;
		
    #region Extensibility Method Definitions
    partial void OnLoaded();
    partial void OnValidate(System.Data.Linq.ChangeAction action);
    partial void OnCreated();
    partial void OntypeidChanging(decimal value);
    partial void OntypeidChanged();
    partial void OnlanguagecodeChanging(decimal value);
    partial void OnlanguagecodeChanged();
    partial void OnnameChanging(string value);
    partial void OnnameChanged();
    partial void OntagChanging(string value);
    partial void OntagChanged();
    partial void OndecriptionChanging(string value);
    partial void OndecriptionChanged();
    #endregion
		
		public TYPE_VALUE()
		{
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_typeid", DbType="Decimal(18,0) NOT NULL", IsPrimaryKey=true)]
		public decimal typeid
		{
			get
			{
				return this._typeid;
			}
			set
			{
				if ((this._typeid != value))
				{
					this.OntypeidChanging(value);
					this.SendPropertyChanging();
					this._typeid = value;
					this.SendPropertyChanged("typeid");
					this.OntypeidChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_languagecode", DbType="Decimal(18,0) NOT NULL", IsPrimaryKey=true)]
		public decimal languagecode
		{
			get
			{
				return this._languagecode;
			}
			set
			{
				if ((this._languagecode != value))
				{
					this.OnlanguagecodeChanging(value);
					this.SendPropertyChanging();
					this._languagecode = value;
					this.SendPropertyChanged("languagecode");
					this.OnlanguagecodeChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_name", DbType="NVarChar(250)")]
		public string name
		{
			get
			{
				return this._name;
			}
			set
			{
				if ((this._name != value))
				{
					this.OnnameChanging(value);
					this.SendPropertyChanging();
					this._name = value;
					this.SendPropertyChanged("name");
					this.OnnameChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_tag", DbType="NVarChar(250)")]
		public string tag
		{
			get
			{
				return this._tag;
			}
			set
			{
				if ((this._tag != value))
				{
					this.OntagChanging(value);
					this.SendPropertyChanging();
					this._tag = value;
					this.SendPropertyChanged("tag");
					this.OntagChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_decription", DbType="NVarChar(MAX)", UpdateCheck=UpdateCheck.Never)]
		public string decription
		{
			get
			{
				return this._decription;
			}
			set
			{
				if ((this._decription != value))
				{
					this.OndecriptionChanging(value);
					this.SendPropertyChanging();
					this._decription = value;
					this.SendPropertyChanged("decription");
					this.OndecriptionChanged();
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
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.VIDEO_REF")]
	public partial class VIDEO_REF : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private decimal _id;
		
		private System.Nullable<System.DateTime> _date;
		
		private System.Nullable<decimal> _priority;
		
		private System.Nullable<decimal> _categoryId;
		
		private System.Nullable<decimal> _isdefault;
		
		private System.Nullable<decimal> _active;
		
		private System.Nullable<decimal> _userId;
		
		private System.Nullable<decimal> _view;
		
		private System.Nullable<decimal> _userbrower;
		
    #region Extensibility Method Definitions
    partial void OnLoaded();
    partial void OnValidate(System.Data.Linq.ChangeAction action);
    partial void OnCreated();
    partial void OnidChanging(decimal value);
    partial void OnidChanged();
    partial void OndateChanging(System.Nullable<System.DateTime> value);
    partial void OndateChanged();
    partial void OnpriorityChanging(System.Nullable<decimal> value);
    partial void OnpriorityChanged();
    partial void OncategoryIdChanging(System.Nullable<decimal> value);
    partial void OncategoryIdChanged();
    partial void OnisdefaultChanging(System.Nullable<decimal> value);
    partial void OnisdefaultChanged();
    partial void OnactiveChanging(System.Nullable<decimal> value);
    partial void OnactiveChanged();
    partial void OnuserIdChanging(System.Nullable<decimal> value);
    partial void OnuserIdChanged();
    partial void OnviewChanging(System.Nullable<decimal> value);
    partial void OnviewChanged();
    partial void OnuserbrowerChanging(System.Nullable<decimal> value);
    partial void OnuserbrowerChanged();
    #endregion
		
		public VIDEO_REF()
		{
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_date", DbType="DateTime")]
		public System.Nullable<System.DateTime> date
		{
			get
			{
				return this._date;
			}
			set
			{
				if ((this._date != value))
				{
					this.OndateChanging(value);
					this.SendPropertyChanging();
					this._date = value;
					this.SendPropertyChanged("date");
					this.OndateChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_priority", DbType="Decimal(18,0)")]
		public System.Nullable<decimal> priority
		{
			get
			{
				return this._priority;
			}
			set
			{
				if ((this._priority != value))
				{
					this.OnpriorityChanging(value);
					this.SendPropertyChanging();
					this._priority = value;
					this.SendPropertyChanged("priority");
					this.OnpriorityChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_categoryId", DbType="Decimal(18,0)")]
		public System.Nullable<decimal> categoryId
		{
			get
			{
				return this._categoryId;
			}
			set
			{
				if ((this._categoryId != value))
				{
					this.OncategoryIdChanging(value);
					this.SendPropertyChanging();
					this._categoryId = value;
					this.SendPropertyChanged("categoryId");
					this.OncategoryIdChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_isdefault", DbType="Decimal(18,0)")]
		public System.Nullable<decimal> isdefault
		{
			get
			{
				return this._isdefault;
			}
			set
			{
				if ((this._isdefault != value))
				{
					this.OnisdefaultChanging(value);
					this.SendPropertyChanging();
					this._isdefault = value;
					this.SendPropertyChanged("isdefault");
					this.OnisdefaultChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_active", DbType="Decimal(18,0)")]
		public System.Nullable<decimal> active
		{
			get
			{
				return this._active;
			}
			set
			{
				if ((this._active != value))
				{
					this.OnactiveChanging(value);
					this.SendPropertyChanging();
					this._active = value;
					this.SendPropertyChanged("active");
					this.OnactiveChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_userId", DbType="Decimal(18,0)")]
		public System.Nullable<decimal> userId
		{
			get
			{
				return this._userId;
			}
			set
			{
				if ((this._userId != value))
				{
					this.OnuserIdChanging(value);
					this.SendPropertyChanging();
					this._userId = value;
					this.SendPropertyChanged("userId");
					this.OnuserIdChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_view", DbType="Decimal(18,0)")]
		public System.Nullable<decimal> view
		{
			get
			{
				return this._view;
			}
			set
			{
				if ((this._view != value))
				{
					this.OnviewChanging(value);
					this.SendPropertyChanging();
					this._view = value;
					this.SendPropertyChanged("view");
					this.OnviewChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_userbrower", DbType="Decimal(18,0)")]
		public System.Nullable<decimal> userbrower
		{
			get
			{
				return this._userbrower;
			}
			set
			{
				if ((this._userbrower != value))
				{
					this.OnuserbrowerChanging(value);
					this.SendPropertyChanging();
					this._userbrower = value;
					this.SendPropertyChanged("userbrower");
					this.OnuserbrowerChanged();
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
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.VIDEO_VALUE")]
	public partial class VIDEO_VALUE : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private decimal _videoid;
		
		private decimal _languagecode;
		
		private string _name;
		
		private string _tag;
		
		private string _link;
		
		private string _image;
		
		private System.Nullable<decimal> _report;
		
		private System.Nullable<decimal> _like;
		
    #region Extensibility Method Definitions
    partial void OnLoaded();
    partial void OnValidate(System.Data.Linq.ChangeAction action);
    partial void OnCreated();
    partial void OnvideoidChanging(decimal value);
    partial void OnvideoidChanged();
    partial void OnlanguagecodeChanging(decimal value);
    partial void OnlanguagecodeChanged();
    partial void OnnameChanging(string value);
    partial void OnnameChanged();
    partial void OntagChanging(string value);
    partial void OntagChanged();
    partial void OnlinkChanging(string value);
    partial void OnlinkChanged();
    partial void OnimageChanging(string value);
    partial void OnimageChanged();
    partial void OnreportChanging(System.Nullable<decimal> value);
    partial void OnreportChanged();
    partial void OnlikeChanging(System.Nullable<decimal> value);
    partial void OnlikeChanged();
    #endregion
		
		public VIDEO_VALUE()
		{
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_videoid", DbType="Decimal(18,0) NOT NULL", IsPrimaryKey=true)]
		public decimal videoid
		{
			get
			{
				return this._videoid;
			}
			set
			{
				if ((this._videoid != value))
				{
					this.OnvideoidChanging(value);
					this.SendPropertyChanging();
					this._videoid = value;
					this.SendPropertyChanged("videoid");
					this.OnvideoidChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_languagecode", DbType="Decimal(18,0) NOT NULL", IsPrimaryKey=true)]
		public decimal languagecode
		{
			get
			{
				return this._languagecode;
			}
			set
			{
				if ((this._languagecode != value))
				{
					this.OnlanguagecodeChanging(value);
					this.SendPropertyChanging();
					this._languagecode = value;
					this.SendPropertyChanged("languagecode");
					this.OnlanguagecodeChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_name", DbType="NVarChar(250)")]
		public string name
		{
			get
			{
				return this._name;
			}
			set
			{
				if ((this._name != value))
				{
					this.OnnameChanging(value);
					this.SendPropertyChanging();
					this._name = value;
					this.SendPropertyChanged("name");
					this.OnnameChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_tag", DbType="NVarChar(250)")]
		public string tag
		{
			get
			{
				return this._tag;
			}
			set
			{
				if ((this._tag != value))
				{
					this.OntagChanging(value);
					this.SendPropertyChanging();
					this._tag = value;
					this.SendPropertyChanged("tag");
					this.OntagChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_link", DbType="NVarChar(250)")]
		public string link
		{
			get
			{
				return this._link;
			}
			set
			{
				if ((this._link != value))
				{
					this.OnlinkChanging(value);
					this.SendPropertyChanging();
					this._link = value;
					this.SendPropertyChanged("link");
					this.OnlinkChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_image", DbType="NVarChar(250)")]
		public string image
		{
			get
			{
				return this._image;
			}
			set
			{
				if ((this._image != value))
				{
					this.OnimageChanging(value);
					this.SendPropertyChanging();
					this._image = value;
					this.SendPropertyChanged("image");
					this.OnimageChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_report", DbType="Decimal(18,0)")]
		public System.Nullable<decimal> report
		{
			get
			{
				return this._report;
			}
			set
			{
				if ((this._report != value))
				{
					this.OnreportChanging(value);
					this.SendPropertyChanging();
					this._report = value;
					this.SendPropertyChanged("report");
					this.OnreportChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_like", DbType="Decimal(18,0)")]
		public System.Nullable<decimal> like
		{
			get
			{
				return this._like;
			}
			set
			{
				if ((this._like != value))
				{
					this.OnlikeChanging(value);
					this.SendPropertyChanging();
					this._like = value;
					this.SendPropertyChanged("like");
					this.OnlikeChanged();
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
