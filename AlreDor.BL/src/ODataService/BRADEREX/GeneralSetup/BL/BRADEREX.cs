/*
 * Client-side types for an OData service: entity classes for organization addresses, net
 * addresses, employee file stores, contact phones and net addresses, a plain contact class holding
 * two child collections, and query wrappers that each stand for one entity at a service path. A
 * caller starts from a Single wrapper built with a DataServiceContext and a path. Reading a
 * navigation property such as Owner or Type on it yields another Single wrapper whose path extends
 * the parent's by that segment. Running such a query materializes the matching entity class. Every
 * wrapper caches its navigation wrappers after the first read and throws NotSupportedException if
 * it is not composable. Entity instances made in code come from the static Create methods, which
 * set only Main and Id.
 */
namespace AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL
{
    /// <summary>
    /// Service access for single entities.
    /// </summary>
	[global::Microsoft.OData.Client.OriginalNameAttribute("TOrganizationAddressSingle")]
	public class TOrganizationAddressSingle :  global::Microsoft.OData.Client.DataServiceQuerySingle<AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.TOrganizationAddress>
	{

        /// <summary>
        /// Cached query object for the Owner navigation. It stays null until Owner is first read
        /// and is never reset afterwards, so every later read returns this same wrapper and shares
        /// its Context and path.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.TPartySingle _Owner;

        /// <summary>
        /// Initialize a new TOrganizationAddressSingle object.
        /// </summary>
        public TOrganizationAddressSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path)
        {
        }
        /// <summary>
        /// Initialize a new TOrganizationAddressSingle object.
        /// </summary>
        public TOrganizationAddressSingle(global::Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable)
        {
        }
        /// <summary>
        /// Initialize a new TOrganizationAddressSingle object.
        /// </summary>
        public TOrganizationAddressSingle(global::Microsoft.OData.Client.DataServiceQuerySingle<AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.TOrganizationAddress> query) : 
                base(query)
        {
        }

        /// <summary>
        /// There are no comments for Owner in the schema.
        /// </summary>

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Owner")]
        public AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.TPartySingle Owner
        {
            // Builds a query for the party that owns this address without contacting the service;
            // the request is only sent when the returned wrapper is executed or enumerated.
            get
            {
                // The composability test comes before the cache lookup, so it runs on every read,
                // not only on the first one. A wrapper created with isComposable set to false
                // therefore throws on each access instead of handing out a path it cannot extend.
                if ((this.IsComposable == false))
                {
                    // A non-composable wrapper stands for a result that cannot take further path
                    // segments, so appending "/Owner" to it would produce a request the service
                    // does not accept; failing here surfaces that before any request is built.
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                // Lazy creation: the child wrapper is built only on first use, so wrappers whose
                // Owner is never read cost nothing extra.
                if ((this._Owner == null))
                {
                    // GetPath("Owner") appends the Owner segment to this wrapper's own path.
                    // Passing this.Context keeps the child query on the same context as the
                    // parent, so results it materializes are tracked by that context too.
                    this._Owner = new AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.TPartySingle(this.Context, this.GetPath("Owner"));
                }
                // Returns the cached instance, so two reads of Owner on the same wrapper compare
                // equal by reference.
                return this._Owner;
            }
        }
	}
    /// <summary>
    /// There are no comments for TOrganizationAddress in the schema.
    /// </summary>
    /// <KeyProperties>
    /// Id
    /// </KeyProperties>
	[global::Microsoft.OData.Client.KeyAttribute("Id")]
	[global::Microsoft.OData.Client.OriginalNameAttribute("TOrganizationAddress")]
	public class TOrganizationAddress : global::Microsoft.OData.Client.BaseEntityType
	{
		/// <summary>
		/// Create a new TOrganizationAddress object.
		/// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		public static AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.TOrganizationAddress CreateTOrganizationAddress(bool main, int ID)
		{
			// Starts from a new instance in which every field holds its default: Comment and Addr
			// are null, Owner is null and Main is false.
			AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.TOrganizationAddress tOrganizationAddress = new AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.TOrganizationAddress();
			// Main is one of the two values this factory requires; callers that need a non-false
			// value must pass it here or set it later.
			tOrganizationAddress.Main = main;
			// The key is stored as given. Id is the property named in the KeyAttribute, so
			// instances sharing one Id stand for the same service entity once the context tracks
			// them.
			tOrganizationAddress.Id = ID;
			// The new object is not attached to any context; it must be added, for example with
			// AddObject, before SaveChanges will send it.
			return tOrganizationAddress;
		}
        /// <summary>
        /// Backing field for Main; a plain bool, so it defaults to false until the factory or the
        /// setter assigns it.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private bool _Main;
        /// <summary>
        /// There are no comments for Main in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("Main")]
		public bool Main
		{
			get
			{
				return this._Main;
			}
			set
			{
				// Setters here only store the value. A tracked entity's change is sent to the
				// service only after the context is told about it, for example through
				// UpdateObject.
				this._Main = value;
			}
		}

        /// <summary>
        /// Backing field for Comment; null unless set in code or filled from a service response.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _Comment;
        /// <summary>
        /// There are no comments for Comment in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("Comment")]
		public string Comment
		{
			get
			{
				return this._Comment;
			}
			set
			{
				this._Comment = value;
			}
		}

        /// <summary>
        /// Holds an Address object by reference. The getter returns this same object, so changing
        /// its members changes this entity's value without calling the Addr setter.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Address _Addr;
        /// <summary>
        /// There are no comments for Addr in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("Addr")]
		public global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Address Addr
		{
			get
			{
				return this._Addr;
			}
			set
			{
				// Replacing Addr swaps the whole object; the old instance is no longer referenced
				// by this entity.
				this._Addr = value;
			}
		}

        /// <summary>
        /// The key field is an int here, while the other entity types in this namespace use long
        /// keys; the factory above takes an int to match.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private int _Id;
        /// <summary>
        /// There are no comments for Id in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("Id")]
		public int Id
		{
			get
			{
				return this._Id;
			}
			set
			{
				// The key should not change once the context tracks the entity, because the
				// context identifies tracked entities by this value.
				this._Id = value;
			}
		}

        /// <summary>
        /// Reference to the owning party entity. After a plain query it stays null unless the
        /// response included it, for example through an expand, or it was loaded separately with
        /// LoadProperty.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.TParty _Owner;
        /// <summary>
        /// There are no comments for Owner in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("Owner")]
		public global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.TParty Owner
		{
			get
			{
				// Returns whatever object was stored; no request is made on read, so a null here
				// means "not loaded or not set", not necessarily "no owner".
				return this._Owner;
			}
			set
			{
				this._Owner = value;
			}
		}
    }
    /// <summary>
    /// Service access for single entities.
    /// </summary>
	[global::Microsoft.OData.Client.OriginalNameAttribute("TNetAddressSingle")]
	public class TNetAddressSingle :  global::Microsoft.OData.Client.DataServiceQuerySingle<AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.TNetAddress>
	{

        /// <summary>
        /// Cached query for the Type navigation of a net address. Like _Owner below, it is filled
        /// on the first read of its property and then reused.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.NetAddressTypeSingle _Type;

        /// <summary>
        /// Cached query for the owning party; separate from _Type, so reading one navigation never
        /// creates the other.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.TPartySingle _Owner;

        /// <summary>
        /// Initialize a new TNetAddressSingle object.
        /// </summary>
        public TNetAddressSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path)
        {
        }
        /// <summary>
        /// Initialize a new TNetAddressSingle object.
        /// </summary>
        public TNetAddressSingle(global::Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable)
        {
        }
        /// <summary>
        /// Initialize a new TNetAddressSingle object.
        /// </summary>
        public TNetAddressSingle(global::Microsoft.OData.Client.DataServiceQuerySingle<AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.TNetAddress> query) : 
                base(query)
        {
        }

        /// <summary>
        /// There are no comments for Type in the schema.
        /// </summary>

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Type")]
        public AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.NetAddressTypeSingle Type
        {
            // Composes a query for the net address type without sending a request.
            get
            {
                // Checked on every access, before the cache, so the outcome never depends on
                // whether Type was read before.
                if ((this.IsComposable == false))
                {
                    // Raised for wrappers that cannot take further path segments; the Type segment
                    // cannot be added to them.
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                // Only the first successful read constructs the wrapper; later reads skip to the
                // return.
                if ((this._Type == null))
                {
                    // The child path is this wrapper's path plus the Type segment, and the child
                    // shares this wrapper's Context.
                    this._Type = new AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.NetAddressTypeSingle(this.Context, this.GetPath("Type"));
                }
                // Same instance on every read of this wrapper.
                return this._Type;
            }
        }

        /// <summary>
        /// There are no comments for Owner in the schema.
        /// </summary>

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Owner")]
        public AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.TPartySingle Owner
        {
            // Works the same way as Type above, but appends the Owner segment and yields a query
            // for a TPartySingle.
            get
            {
                // Repeated on each read; a non-composable wrapper throws here whether or not Type
                // was read first.
                if ((this.IsComposable == false))
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                // First read creates and stores the Owner wrapper.
                if ((this._Owner == null))
                {
                    // Owner of a net address points at the same TPartySingle wrapper type used by
                    // TOrganizationAddressSingle, so both resolve to the same kind of party
                    // entity.
                    this._Owner = new AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.TPartySingle(this.Context, this.GetPath("Owner"));
                }
                // Returns the cached wrapper.
                return this._Owner;
            }
        }
	}
    /// <summary>
    /// There are no comments for TNetAddress in the schema.
    /// </summary>
    /// <KeyProperties>
    /// Id
    /// </KeyProperties>
	[global::Microsoft.OData.Client.KeyAttribute("Id")]
	[global::Microsoft.OData.Client.OriginalNameAttribute("TNetAddress")]
	public class TNetAddress : global::Microsoft.OData.Client.BaseEntityType
	{
		/// <summary>
		/// Create a new TNetAddress object.
		/// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		public static AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.TNetAddress CreateTNetAddress(bool main, long ID)
		{
			// All fields start at their defaults; Address, Comment, Type and Owner are null after
			// this factory returns.
			AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.TNetAddress tNetAddress = new AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.TNetAddress();
			// Stores the required Main flag.
			tNetAddress.Main = main;
			// Id is a long for this type, so keys beyond the int range fit, unlike
			// TOrganizationAddress.
			tNetAddress.Id = ID;
			// Returns an object that no context tracks yet.
			return tNetAddress;
		}
        /// <summary>
        /// Backing field for Main; defaults to false.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private bool _Main;
        /// <summary>
        /// There are no comments for Main in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("Main")]
		public bool Main
		{
			get
			{
				return this._Main;
			}
			set
			{
				this._Main = value;
			}
		}

        /// <summary>
        /// Backing field for the address text; no format is checked, so any string, the empty
        /// string or null is kept as given.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _Address;
        /// <summary>
        /// There are no comments for Address in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("Address")]
		public string Address
		{
			get
			{
				return this._Address;
			}
			set
			{
				this._Address = value;
			}
		}

        /// <summary>
        /// Free text; nothing in this type reads or validates it.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _Comment;
        /// <summary>
        /// There are no comments for Comment in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("Comment")]
		public string Comment
		{
			get
			{
				return this._Comment;
			}
			set
			{
				this._Comment = value;
			}
		}

        /// <summary>
        /// Backing field for the long key named by KeyAttribute.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private long _Id;
        /// <summary>
        /// There are no comments for Id in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("Id")]
		public long Id
		{
			get
			{
				return this._Id;
			}
			set
			{
				this._Id = value;
			}
		}

        /// <summary>
        /// Reference to a NetAddressType entity; like Owner it is only filled when the response
        /// carries it or when it is assigned in code.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.NetAddressType _Type;
        /// <summary>
        /// There are no comments for Type in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("Type")]
		public global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.NetAddressType Type
		{
			get
			{
				return this._Type;
			}
			set
			{
				// Assigning a new type object only changes this reference; linking the two
				// entities on the service needs the context to record the change, for example
				// through SetLink.
				this._Type = value;
			}
		}

        /// <summary>
        /// Reference to the owning TParty; null until loaded or assigned.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.TParty _Owner;
        /// <summary>
        /// There are no comments for Owner in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("Owner")]
		public global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.TParty Owner
		{
			get
			{
				return this._Owner;
			}
			set
			{
				this._Owner = value;
			}
		}
    }

    /// <summary>
    /// Service access for single entities.
    /// </summary>
	[global::Microsoft.OData.Client.OriginalNameAttribute("EmployeeFileStoreSingle")]
	public class EmployeeFileStoreSingle :  global::Microsoft.OData.Client.DataServiceQuerySingle<AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.EmployeeFileStore>
	{

        /// <summary>
        /// Cached query for the FileStore navigation; its wrapper type comes from a different
        /// namespace than the rest of this file.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private AlreDor.BL.ODataService.MiroLin.Tech.BL.AttachedFileStoreSingle _FileStore;

        /// <summary>
        /// Cached query for the owning employee; built on first read of Owner.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.EmployeeSingle _Owner;

        /// <summary>
        /// Initialize a new EmployeeFileStoreSingle object.
        /// </summary>
        public EmployeeFileStoreSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path)
        {
        }
        /// <summary>
        /// Initialize a new EmployeeFileStoreSingle object.
        /// </summary>
        public EmployeeFileStoreSingle(global::Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable)
        {
        }
        /// <summary>
        /// Initialize a new EmployeeFileStoreSingle object.
        /// </summary>
        public EmployeeFileStoreSingle(global::Microsoft.OData.Client.DataServiceQuerySingle<AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.EmployeeFileStore> query) : 
                base(query)
        {
        }

        /// <summary>
        /// There are no comments for FileStore in the schema.
        /// </summary>

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("FileStore")]
        public AlreDor.BL.ODataService.MiroLin.Tech.BL.AttachedFileStoreSingle FileStore
        {
            // Composes a query for the attached file store of this record without contacting the
            // service.
            get
            {
                // The composability check runs before the cache test on every access.
                if ((this.IsComposable == false))
                {
                    // Thrown when this wrapper cannot be extended with the FileStore segment.
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                // Creates the FileStore wrapper only once per EmployeeFileStoreSingle.
                if ((this._FileStore == null))
                {
                    // Path is this wrapper's path plus FileStore; Context is shared with the
                    // parent.
                    this._FileStore = new AlreDor.BL.ODataService.MiroLin.Tech.BL.AttachedFileStoreSingle(this.Context, this.GetPath("FileStore"));
                }
                // Returns the stored wrapper.
                return this._FileStore;
            }
        }

        /// <summary>
        /// There are no comments for Owner in the schema.
        /// </summary>

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Owner")]
        public AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.EmployeeSingle Owner
        {
            // Composes a query for the employee owning this file record; the wrapper type differs
            // from the TPartySingle used by address owners.
            get
            {
                // Same guard as FileStore; runs each time.
                if ((this.IsComposable == false))
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                // First read only.
                if ((this._Owner == null))
                {
                    // Builds the EmployeeSingle wrapper on this wrapper's path with the Owner
                    // segment added.
                    this._Owner = new AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.EmployeeSingle(this.Context, this.GetPath("Owner"));
                }
                // Cached result, the same object on every read.
                return this._Owner;
            }
        }
	}
    /// <summary>
    /// There are no comments for EmployeeFileStore in the schema.
    /// </summary>
    /// <KeyProperties>
    /// Id
    /// </KeyProperties>
	[global::Microsoft.OData.Client.KeyAttribute("Id")]
	[global::Microsoft.OData.Client.OriginalNameAttribute("EmployeeFileStore")]
	public class EmployeeFileStore : global::Microsoft.OData.Client.BaseEntityType
	{
		/// <summary>
		/// Create a new EmployeeFileStore object.
		/// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		public static AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.EmployeeFileStore CreateEmployeeFileStore(long ID)
		{
			// This factory needs only the key; FileStore and Owner stay null.
			AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.EmployeeFileStore employeeFileStore = new AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.EmployeeFileStore();
			// Sets the long key named by KeyAttribute.
			employeeFileStore.Id = ID;
			// Returns an object that no context tracks yet.
			return employeeFileStore;
		}
        /// <summary>
        /// Backing field for the long key.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private long _Id;
        /// <summary>
        /// There are no comments for Id in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("Id")]
		public long Id
		{
			get
			{
				return this._Id;
			}
			set
			{
				this._Id = value;
			}
		}

        /// <summary>
        /// Reference to the attached file store entity; null until loaded or set.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::AlreDor.BL.ODataService.MiroLin.Tech.BL.AttachedFileStore _FileStore;
        /// <summary>
        /// There are no comments for FileStore in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("FileStore")]
		public global::AlreDor.BL.ODataService.MiroLin.Tech.BL.AttachedFileStore FileStore
		{
			get
			{
				return this._FileStore;
			}
			set
			{
				this._FileStore = value;
			}
		}

        /// <summary>
        /// Reference to the owning Employee entity; null until loaded or set.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Employee _Owner;
        /// <summary>
        /// There are no comments for Owner in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("Owner")]
		public global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Employee Owner
		{
			get
			{
				return this._Owner;
			}
			set
			{
				this._Owner = value;
			}
		}
    }
    /// <summary>
    /// There are no comments for ContactE in the schema.
    /// </summary>
	[global::Microsoft.OData.Client.OriginalNameAttribute("ContactE")]
	public class ContactE
	{
        /// <summary>
        /// ContactE has no KeyAttribute and does not derive from BaseEntityType, so a context
        /// cannot identify or track its instances alone; it has no Create factory and is built with
        /// new. This field holds a PersonName object by reference.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.PersonName _Person;
        /// <summary>
        /// There are no comments for Person in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("Person")]
		public global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.PersonName Person
		{
			// Returns the stored object itself, so edits through it change this contact directly.
			get
			{
				return this._Person;
			}
			set
			{
				this._Person = value;
			}
		}

        /// <summary>
        /// Free text notes; stored as given, null by default.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _Notes;
        /// <summary>
        /// There are no comments for Notes in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("Notes")]
		public string Notes
		{
			get
			{
				return this._Notes;
			}
			set
			{
				this._Notes = value;
			}
		}

        /// <summary>
        /// Raw picture bytes. The getter returns the stored array itself, so writing into that
        /// array changes this contact's picture without calling the setter.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private byte[] _Picture;
        /// <summary>
        /// There are no comments for Picture in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("Picture")]
		public byte[] Picture
		{
			get
			{
				return this._Picture;
			}
			set
			{
				// Stores the caller's array reference; later changes the caller makes to that
				// array show up here.
				this._Picture = value;
			}
		}

        /// <summary>
        /// Department name as plain text; nothing here checks it against a list.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _Department;
        /// <summary>
        /// There are no comments for Department in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("Department")]
		public string Department
		{
			get
			{
				return this._Department;
			}
			set
			{
				this._Department = value;
			}
		}

        /// <summary>
        /// Job title text; null until set.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _JobTitle;
        /// <summary>
        /// There are no comments for JobTitle in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("JobTitle")]
		public string JobTitle
		{
			get
			{
				return this._JobTitle;
			}
			set
			{
				this._JobTitle = value;
			}
		}

        /// <summary>
        /// Initialized to an empty collection, so a new ContactE reports zero phones instead of
        /// null and callers can Add at once. Only a setter call can make it null.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Collections.ObjectModel.Collection<AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.ContactPhoneE> _Phones = new global::System.Collections.ObjectModel.Collection<AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.ContactPhoneE>();
        /// <summary>
        /// There are no comments for Phones in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("Phones")]
		public global::System.Collections.ObjectModel.Collection<AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.ContactPhoneE> Phones
		{
			get
			{
				return this._Phones;
			}
			set
			{
				// Replaces the whole collection; items in the old one are no longer reachable from
				// this contact, and passing null is accepted as is.
				this._Phones = value;
			}
		}

        /// <summary>
        /// Also starts as an empty collection of NetAddressE entities, for the same reason as
        /// Phones.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Collections.ObjectModel.Collection<AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.NetAddressE> _NetAddresses = new global::System.Collections.ObjectModel.Collection<AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.NetAddressE>();
        /// <summary>
        /// There are no comments for NetAddresses in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("NetAddresses")]
		public global::System.Collections.ObjectModel.Collection<AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.NetAddressE> NetAddresses
		{
			get
			{
				return this._NetAddresses;
			}
			set
			{
				// Swaps the collection reference; no items are copied.
				this._NetAddresses = value;
			}
		}
    }
    /// <summary>
    /// Service access for single entities.
    /// </summary>
	[global::Microsoft.OData.Client.OriginalNameAttribute("ContactPhoneESingle")]
	public class ContactPhoneESingle :  global::Microsoft.OData.Client.DataServiceQuerySingle<AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.ContactPhoneE>
	{

        /// <summary>
        /// Cached query for the phone type navigation of a contact phone.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.PhoneTypeSingle _Type;

        /// <summary>
        /// Cached query for the owning employee of this phone.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.EmployeeSingle _Owner;

        /// <summary>
        /// Initialize a new ContactPhoneESingle object.
        /// </summary>
        public ContactPhoneESingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path)
        {
        }
        /// <summary>
        /// Initialize a new ContactPhoneESingle object.
        /// </summary>
        public ContactPhoneESingle(global::Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable)
        {
        }
        /// <summary>
        /// Initialize a new ContactPhoneESingle object.
        /// </summary>
        public ContactPhoneESingle(global::Microsoft.OData.Client.DataServiceQuerySingle<AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.ContactPhoneE> query) : 
                base(query)
        {
        }

        /// <summary>
        /// There are no comments for Type in the schema.
        /// </summary>

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Type")]
        public AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.PhoneTypeSingle Type
        {
            // Composes a query for the PhoneType linked to this phone.
            get
            {
                // Composability is checked on each read, ahead of the cache.
                if ((this.IsComposable == false))
                {
                    // Raised when the Type segment cannot be added to this wrapper's path.
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Type == null))
                {
                    // Uses a PhoneTypeSingle, not the NetAddressTypeSingle used by the net address
                    // wrappers, so the two kinds of type are queried as different entity types.
                    this._Type = new AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.PhoneTypeSingle(this.Context, this.GetPath("Type"));
                }
                // Same wrapper on every successful read.
                return this._Type;
            }
        }

        /// <summary>
        /// There are no comments for Owner in the schema.
        /// </summary>

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Owner")]
        public AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.EmployeeSingle Owner
        {
            // Composes the Owner query; the result is an EmployeeSingle on the path with the Owner
            // segment added.
            get
            {
                if ((this.IsComposable == false))
                {
                    // Same failure for a non-composable wrapper.
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Owner == null))
                {
                    // Created once, then cached in _Owner.
                    this._Owner = new AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.EmployeeSingle(this.Context, this.GetPath("Owner"));
                }
                return this._Owner;
            }
        }
	}
    /// <summary>
    /// There are no comments for ContactPhoneE in the schema.
    /// </summary>
    /// <KeyProperties>
    /// Id
    /// </KeyProperties>
	[global::Microsoft.OData.Client.KeyAttribute("Id")]
	[global::Microsoft.OData.Client.OriginalNameAttribute("ContactPhoneE")]
	public class ContactPhoneE : global::Microsoft.OData.Client.BaseEntityType
	{
		/// <summary>
		/// Create a new ContactPhoneE object.
		/// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		public static AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.ContactPhoneE CreateContactPhoneE(bool main, long ID)
		{
			// New phone with default fields; Phone, Type and Owner are null.
			AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.ContactPhoneE contactPhoneE = new AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.ContactPhoneE();
			// Required Main flag taken from the caller.
			contactPhoneE.Main = main;
			// Long key assigned from the caller.
			contactPhoneE.Id = ID;
			// Returns an object that no context tracks yet.
			return contactPhoneE;
		}
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private bool _Main;
        /// <summary>
        /// There are no comments for Main in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("Main")]
		public bool Main
		{
			get
			{
				return this._Main;
			}
			set
			{
				this._Main = value;
			}
		}

        /// <summary>
        /// Phone number text; stored exactly as given, with no normalization.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _Phone;
        /// <summary>
        /// There are no comments for Phone in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("Phone")]
		public string Phone
		{
			get
			{
				return this._Phone;
			}
			set
			{
				this._Phone = value;
			}
		}

        /// <summary>
        /// Backing field for the long key.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private long _Id;
        /// <summary>
        /// There are no comments for Id in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("Id")]
		public long Id
		{
			get
			{
				return this._Id;
			}
			set
			{
				this._Id = value;
			}
		}

        /// <summary>
        /// Reference to a PhoneType entity; null until loaded or set.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.PhoneType _Type;
        /// <summary>
        /// There are no comments for Type in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("Type")]
		public global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.PhoneType Type
		{
			get
			{
				return this._Type;
			}
			set
			{
				this._Type = value;
			}
		}

        /// <summary>
        /// Reference to the owning Employee; null until loaded or set.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Employee _Owner;
        /// <summary>
        /// There are no comments for Owner in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("Owner")]
		public global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Employee Owner
		{
			get
			{
				return this._Owner;
			}
			set
			{
				this._Owner = value;
			}
		}
    }

    /// <summary>
    /// Service access for single entities.
    /// </summary>
	[global::Microsoft.OData.Client.OriginalNameAttribute("NetAddressESingle")]
	public class NetAddressESingle :  global::Microsoft.OData.Client.DataServiceQuerySingle<AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.NetAddressE>
	{

        /// <summary>
        /// Cached Type query; filled on first read of Type.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.NetAddressTypeSingle _Type;

        /// <summary>
        /// Cached Owner query pointing at an employee.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.EmployeeSingle _Owner;

        /// <summary>
        /// Initialize a new NetAddressESingle object.
        /// </summary>
        public NetAddressESingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path)
        {
        }
        /// <summary>
        /// Initialize a new NetAddressESingle object.
        /// </summary>
        public NetAddressESingle(global::Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable)
        {
        }
        /// <summary>
        /// Initialize a new NetAddressESingle object.
        /// </summary>
        public NetAddressESingle(global::Microsoft.OData.Client.DataServiceQuerySingle<AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.NetAddressE> query) : 
                base(query)
        {
        }

        /// <summary>
        /// There are no comments for Type in the schema.
        /// </summary>

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Type")]
        public AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.NetAddressTypeSingle Type
        {
            // Composes a query for the net address type of this NetAddressE.
            get
            {
                // The guard sits before the cache, so it runs on every read.
                if ((this.IsComposable == false))
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Type == null))
                {
                    // Same wrapper type as TNetAddressSingle.Type; only the owning side differs
                    // between the two.
                    this._Type = new AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.NetAddressTypeSingle(this.Context, this.GetPath("Type"));
                }
                return this._Type;
            }
        }

        /// <summary>
        /// There are no comments for Owner in the schema.
        /// </summary>

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Owner")]
        public AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.EmployeeSingle Owner
        {
            // Composes the Owner query for this net address as an EmployeeSingle.
            get
            {
                if ((this.IsComposable == false))
                {
                    // Thrown for wrappers that cannot be extended.
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Owner == null))
                {
                    // Built once with the Owner segment and the shared Context.
                    this._Owner = new AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.EmployeeSingle(this.Context, this.GetPath("Owner"));
                }
                return this._Owner;
            }
        }
	}
    /// <summary>
    /// There are no comments for NetAddressE in the schema.
    /// </summary>
    /// <KeyProperties>
    /// Id
    /// </KeyProperties>
	[global::Microsoft.OData.Client.KeyAttribute("Id")]
	[global::Microsoft.OData.Client.OriginalNameAttribute("NetAddressE")]
	public class NetAddressE : global::Microsoft.OData.Client.BaseEntityType
	{
		/// <summary>
		/// Create a new NetAddressE object.
		/// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		public static AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.NetAddressE CreateNetAddressE(bool main, long ID)
		{
			// New instance with all defaults; Address, Comment, Type and Owner are null.
			AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.NetAddressE netAddressE = new AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.NetAddressE();
			// Required Main flag.
			netAddressE.Main = main;
			// Long key assigned as given.
			netAddressE.Id = ID;
			return netAddressE;
		}
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private bool _Main;
        /// <summary>
        /// There are no comments for Main in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("Main")]
		public bool Main
		{
			get
			{
				return this._Main;
			}
			set
			{
				this._Main = value;
			}
		}

        /// <summary>
        /// Address text, stored without checks.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _Address;
        /// <summary>
        /// There are no comments for Address in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("Address")]
		public string Address
		{
			get
			{
				return this._Address;
			}
			set
			{
				this._Address = value;
			}
		}

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _Comment;
        /// <summary>
        /// There are no comments for Comment in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("Comment")]
		public string Comment
		{
			get
			{
				return this._Comment;
			}
			set
			{
				this._Comment = value;
			}
		}

        /// <summary>
        /// Backing field for the long key.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private long _Id;
        /// <summary>
        /// There are no comments for Id in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("Id")]
		public long Id
		{
			get
			{
				return this._Id;
			}
			set
			{
				this._Id = value;
			}
		}

        /// <summary>
        /// Reference to a NetAddressType entity; null until loaded or set.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.NetAddressType _Type;
        /// <summary>
        /// There are no comments for Type in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("Type")]
		public global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.NetAddressType Type
		{
			get
			{
				return this._Type;
			}
			set
			{
				this._Type = value;
			}
		}

        /// <summary>
        /// Owner here is an Employee, where TNetAddress.Owner is a TParty, although both classes
        /// have the same other properties.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Employee _Owner;
        /// <summary>
        /// There are no comments for Owner in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("Owner")]
		public global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Employee Owner
		{
			get
			{
				return this._Owner;
			}
			set
			{
				this._Owner = value;
			}
		}
    }

    /// <summary>
    /// Service access for single entities.
    /// </summary>
	[global::Microsoft.OData.Client.OriginalNameAttribute("ContactPhoneBBCSingle")]
	public class ContactPhoneBBCSingle :  global::Microsoft.OData.Client.DataServiceQuerySingle<AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.ContactPhoneBBC>
	{

        /// <summary>
        /// Cached query for the phone type of this phone.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.PhoneTypeSingle _Type;

        /// <summary>
        /// Cached query for the owning bank branch contact, a different owner type from the
        /// employee used by ContactPhoneESingle.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BankBranchContactSingle _Owner;

        /// <summary>
        /// Initialize a new ContactPhoneBBCSingle object.
        /// </summary>
        public ContactPhoneBBCSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path)
        {
        }
        /// <summary>
        /// Initialize a new ContactPhoneBBCSingle object.
        /// </summary>
        public ContactPhoneBBCSingle(global::Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable)
        {
        }
        /// <summary>
        /// Initialize a new ContactPhoneBBCSingle object.
        /// </summary>
        public ContactPhoneBBCSingle(global::Microsoft.OData.Client.DataServiceQuerySingle<AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.ContactPhoneBBC> query) : 
                base(query)
        {
        }

        /// <summary>
        /// There are no comments for Type in the schema.
        /// </summary>

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Type")]
        public AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.PhoneTypeSingle Type
        {
            // Composes a query for the PhoneType without a request.
            get
            {
                // Checked on every read, before the cache.
                if ((this.IsComposable == false))
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Type == null))
                {
                    // Child path is this path plus Type, on the shared Context.
                    this._Type = new AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.PhoneTypeSingle(this.Context, this.GetPath("Type"));
                }
                return this._Type;
            }
        }

        /// <summary>
        /// There are no comments for Owner in the schema.
        /// </summary>

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Owner")]
        public AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BankBranchContactSingle Owner
        {
            // Composes the Owner query, which leads to a BankBranchContactSingle.
            get
            {
                if ((this.IsComposable == false))
                {
                    // Same failure for a non-composable wrapper.
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Owner == null))
                {
                    // Created once, then returned from _Owner on later reads.
                    this._Owner = new AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BankBranchContactSingle(this.Context, this.GetPath("Owner"));
                }
                return this._Owner;
            }
        }
	}

    /// <summary>
    /// Service access for single entities.
    /// </summary>
	[global::Microsoft.OData.Client.OriginalNameAttribute("NetAddressBBCSingle")]
	public class NetAddressBBCSingle :  global::Microsoft.OData.Client.DataServiceQuerySingle<AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.NetAddressBBC>
	{

        /// <summary>
        /// Cached Type query for this net address.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.NetAddressTypeSingle _Type;

        /// <summary>
        /// Cached Owner query, typed for a bank branch contact.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BankBranchContactSingle _Owner;

        /// <summary>
        /// Initialize a new NetAddressBBCSingle object.
        /// </summary>
        public NetAddressBBCSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path)
        {
        }
        /// <summary>
        /// Initialize a new NetAddressBBCSingle object.
        /// </summary>
        public NetAddressBBCSingle(global::Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable)
        {
        }
        /// <summary>
        /// Initialize a new NetAddressBBCSingle object.
        /// </summary>
        public NetAddressBBCSingle(global::Microsoft.OData.Client.DataServiceQuerySingle<AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.NetAddressBBC> query) : 
                base(query)
        {
        }

        /// <summary>
        /// There are no comments for Type in the schema.
        /// </summary>

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Type")]
        public AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.NetAddressTypeSingle Type
        {
            // Composes the query for this net address's type.
            get
            {
                if ((this.IsComposable == false))
                {
                    // Raised when the Type segment cannot be added.
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Type == null))
                {
                    // Built once with the Type segment and reused afterwards.
                    this._Type = new AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.NetAddressTypeSingle(this.Context, this.GetPath("Type"));
                }
                return this._Type;
            }
        }

        /// <summary>
        /// There are no comments for Owner in the schema.
        /// </summary>

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Owner")]
        public AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BankBranchContactSingle Owner
        {
            // Composes the Owner query toward the bank branch contact.
            get
            {
                if ((this.IsComposable == false))
                {
                    // Same guard as above; it runs on each read.
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Owner == null))
                {
                    // The only place this wrapper's Owner query is created; later reads return the
                    // field.
                    this._Owner = new AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BankBranchContactSingle(this.Context, this.GetPath("Owner"));
                }
                return this._Owner;
            }
        }
	}
}
