namespace AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL
{
    /// <summary>
    /// There are no comments for BnkStatementType in the schema.
    /// </summary>
    /// <KeyProperties>
    /// Id
    /// </KeyProperties>
    [global::Microsoft.OData.Client.KeyAttribute("Id")]
    [global::Microsoft.OData.Client.OriginalNameAttribute("BnkStatementType")]
    public class BnkStatementType : global::Microsoft.OData.Client.BaseEntityType
    {
        /// <summary>
        /// Create a new resource.
        /// </summary>
        /// <param name="direction">Initial value of Direction.</param>
        /// <param name="ver">Initial value of Ver.</param>
        /// <param name="ID">Initial value of Id.</param>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        public static global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BnkStatementType CreateBnkStatementType(global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.TrxDirection direction, int ver, short ID)
        {
            // The factory sets only the non-nullable fields the schema requires; Code, Description
            // and Notes stay null until they are assigned.
            return new global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BnkStatementType
            {
                // Direction is a TrxDirection enum value and is always given, since a value-type
                // property would otherwise default to the enum's zero value.
                Direction = direction,
                Ver = ver,
                Id = ID,
            };
        }
        #region Properties
        ///<summary>
        /// There are no comments for Property Code in the schema.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Code")]
        public string Code
        {
            get
            {
                return this._Code;
            }
            set
            {
                this._Code = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _Code;
    
        ///<summary>
        /// There are no comments for Property Direction in the schema.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Direction")]
        public global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.TrxDirection Direction
        {
            get
            {
                return this._Direction;
            }
            set
            {
                this._Direction = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.TrxDirection _Direction;
    
        ///<summary>
        /// There are no comments for Property Description in the schema.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Description")]
        public string Description
        {
            get
            {
                return this._Description;
            }
            set
            {
                this._Description = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _Description;
    
        ///<summary>
        /// There are no comments for Property Notes in the schema.
        ///</summary>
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
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _Notes;
    
        ///<summary>
        /// There are no comments for Property Ver in the schema.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Ver")]
        public int Ver
        {
            // Ver is an int that the factory always sets; its zero default matters only for
            // objects built without the factory.
            get
            {
                return this._Ver;
            }
            set
            {
                this._Ver = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private int _Ver;
    
        ///<summary>
        /// There are no comments for Property Id in the schema.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Id")]
        public short Id
        {
            // Id is a short, the entity key named in KeyAttribute, so statement type keys are
            // limited to -32768 through 32767.
            get
            {
                return this._Id;
            }
            set
            {
                this._Id = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private short _Id;
        #endregion
    }
    #region Entity Type Bound Function Classes
    /// <summary>
    /// There are no comments for BranchCalendar in the schema.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("BranchCalendarSingle")]
    public class BranchCalendarSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BranchCalendar>
    {
        /// <summary>
        /// Initialize a new BranchCalendarSingle object.
        /// </summary>
        public BranchCalendarSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path) {}
    
        /// <summary>
        /// Initialize a new BranchCalendarSingle object.
        /// </summary>
        public BranchCalendarSingle(global::Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable) {}

        /// <summary>
        /// Initialize a new BranchCalendarSingle object.
        /// </summary>
        public BranchCalendarSingle(global::Microsoft.OData.Client.DataServiceQuerySingle<global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BranchCalendar> query) : 
                base(query) {}
    
        #region Navigation Properties
        ///<summary>
        /// There are no comments for Property Branch in the schema.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Branch")]
        public global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BankBranchSingle Branch
        {
            get
            {
                // A non-composable query (for example one ending in a function call whose result
                // cannot be extended) cannot have a further path segment appended, so navigating
                // from it fails here rather than building a URL the service would reject.
                if(!this.IsComposable)
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                // The navigation query is built once and cached, so repeated reads of Branch
                // return the same BankBranchSingle instance and its own cached navigations.
                if ((this._Branch == null))
                {
                    // GetPath appends "Branch" to this query's path, so the request addresses the
                    // branch related to this calendar instead of the whole branch set.
                    this._Branch = new global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BankBranchSingle(this.Context, this.GetPath("Branch"));
                }
                return this._Branch;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BankBranchSingle _Branch;
    
        ///<summary>
        /// There are no comments for Property BranchCountry in the schema.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("BranchCountry")]
        public global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.CountrySingle BranchCountry
        {
            get
            {
                // Same composability rule as Branch: a path segment can only be added after a
                // composable query.
                if(!this.IsComposable)
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._BranchCountry == null))
                {
                    // BranchCountry and BankCountry both produce CountrySingle queries, but each
                    // caches its own instance and uses its own segment name, so they never share a
                    // cached query.
                    this._BranchCountry = new global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.CountrySingle(this.Context, this.GetPath("BranchCountry"));
                }
                return this._BranchCountry;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.CountrySingle _BranchCountry;
    
        ///<summary>
        /// There are no comments for Property Bank in the schema.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Bank")]
        public global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BankSingle Bank
        {
            get
            {
                if(!this.IsComposable)
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Bank == null))
                {
                    this._Bank = new global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BankSingle(this.Context, this.GetPath("Bank"));
                }
                return this._Bank;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BankSingle _Bank;
    
        ///<summary>
        /// There are no comments for Property BankCountry in the schema.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("BankCountry")]
        public global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.CountrySingle BankCountry
        {
            get
            {
                if(!this.IsComposable)
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._BankCountry == null))
                {
                    // The "BankCountry" segment must match the service's navigation property name
                    // exactly; OriginalName on this property records that name.
                    this._BankCountry = new global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.CountrySingle(this.Context, this.GetPath("BankCountry"));
                }
                return this._BankCountry;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.CountrySingle _BankCountry;
    
        ///<summary>
        /// There are no comments for Property Calendar in the schema.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Calendar")]
        public global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.CalendarSingle Calendar
        {
            get
            {
                if(!this.IsComposable)
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Calendar == null))
                {
                    // The calendar query is cached like the others; later navigations such as
                    // Calendar.SpecialDays are built on this same instance.
                    this._Calendar = new global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.CalendarSingle(this.Context, this.GetPath("Calendar"));
                }
                return this._Calendar;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.CalendarSingle _Calendar;
        #endregion
    }
    #endregion
    /// <summary>
    /// There are no comments for BranchCalendar in the schema.
    /// </summary>
    /// <KeyProperties>
    /// Id
    /// </KeyProperties>
    [global::Microsoft.OData.Client.KeyAttribute("Id")]
    [global::Microsoft.OData.Client.OriginalNameAttribute("BranchCalendar")]
    public class BranchCalendar : global::Microsoft.OData.Client.BaseEntityType
    {
        /// <summary>
        /// Create a new resource.
        /// </summary>
        /// <param name="ver">Initial value of Ver.</param>
        /// <param name="ID">Initial value of Id.</param>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        public static global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BranchCalendar CreateBranchCalendar(int ver, long ID)
        {
            // BranchCalendar uses a long key, unlike BnkStatementType's short and BudgetCategory's
            // int, so keys of one type cannot be copied into another unchecked.
            return new global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BranchCalendar
            {
                Ver = ver,
                Id = ID,
            };
        }
        #region Properties
        ///<summary>
        /// There are no comments for Property Code in the schema.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Code")]
        public string Code
        {
            get
            {
                return this._Code;
            }
            set
            {
                this._Code = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _Code;
    
        ///<summary>
        /// There are no comments for Property Description in the schema.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Description")]
        public string Description
        {
            get
            {
                return this._Description;
            }
            set
            {
                this._Description = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _Description;
    
        ///<summary>
        /// There are no comments for Property Ver in the schema.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Ver")]
        public int Ver
        {
            get
            {
                return this._Ver;
            }
            set
            {
                this._Ver = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private int _Ver;
    
        ///<summary>
        /// There are no comments for Property Id in the schema.
        ///</summary>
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
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private long _Id;
    
        ///<summary>
        /// There are no comments for Property Branch in the schema.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Branch")]
        public global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BankBranch Branch
        {
            // On the entity class Branch holds a materialised BankBranch, which stays null unless
            // the service response included it; it is not the lazy navigation query on
            // BranchCalendarSingle.
            get
            {
                return this._Branch;
            }
            set
            {
                this._Branch = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BankBranch _Branch;
    
        ///<summary>
        /// There are no comments for Property BranchCountry in the schema.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("BranchCountry")]
        public global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Country BranchCountry
        {
            get
            {
                return this._BranchCountry;
            }
            set
            {
                this._BranchCountry = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Country _BranchCountry;
    
        ///<summary>
        /// There are no comments for Property Bank in the schema.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Bank")]
        public global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Bank Bank
        {
            get
            {
                return this._Bank;
            }
            set
            {
                this._Bank = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Bank _Bank;
    
        ///<summary>
        /// There are no comments for Property BankCountry in the schema.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("BankCountry")]
        public global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Country BankCountry
        {
            get
            {
                return this._BankCountry;
            }
            set
            {
                this._BankCountry = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Country _BankCountry;
    
        ///<summary>
        /// There are no comments for Property Calendar in the schema.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Calendar")]
        public global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Calendar Calendar
        {
            get
            {
                return this._Calendar;
            }
            set
            {
                this._Calendar = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Calendar _Calendar;
        #endregion
    }
    /// <summary>
    /// There are no comments for Calendar in the schema.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("CalendarSingle")]
    public class CalendarSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Calendar>
    {
        /// <summary>
        /// Initialize a new CalendarSingle object.
        /// </summary>
        public CalendarSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path) {}
    
        /// <summary>
        /// Initialize a new CalendarSingle object.
        /// </summary>
        public CalendarSingle(global::Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable) {}

        /// <summary>
        /// Initialize a new CalendarSingle object.
        /// </summary>
        public CalendarSingle(global::Microsoft.OData.Client.DataServiceQuerySingle<global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Calendar> query) : 
                base(query) {}
    
        #region Navigation Properties
        ///<summary>
        /// There are no comments for Property SpecialDays in the schema.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("SpecialDays")]
        public global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.SpecialDay> SpecialDays
        {
            // Unlike single-valued navigations, this returns a collection query, and reading it
            // builds a query without sending a request.
            get
            {
                if(!this.IsComposable)
                {
                    // Appending "SpecialDays" needs a composable parent, so a non-composable query
                    // throws before any query is built.
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._SpecialDays == null))
                {
                    // The query comes from the shared context, so results it materialises are
                    // tracked by that context like other entities.
                    this._SpecialDays = base.Context.CreateQuery<global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.SpecialDay>(GetPath("SpecialDays"));
                }
                // The cached query is returned unchanged; filters applied by a caller make new
                // query objects, so the cached one stays unfiltered.
                return this._SpecialDays;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.SpecialDay> _SpecialDays;
        #endregion
    }
    /// <summary>
    /// There are no comments for Calendar in the schema.
    /// </summary>
    /// <KeyProperties>
    /// Id
    /// </KeyProperties>
    [global::Microsoft.OData.Client.KeyAttribute("Id")]
    [global::Microsoft.OData.Client.OriginalNameAttribute("Calendar")]
    public class Calendar : global::Microsoft.OData.Client.BaseEntityType
    {
        /// <summary>
        /// Create a new resource.
        /// </summary>
        /// <param name="ver">Initial value of Ver.</param>
        /// <param name="ID">Initial value of Id.</param>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        public static global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Calendar CreateCalendar(int ver, long ID)
        {
            return new global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Calendar
            {
                Ver = ver,
                Id = ID,
            };
        }
        #region Properties
        ///<summary>
        /// There are no comments for Property Code in the schema.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Code")]
        public string Code
        {
            get
            {
                return this._Code;
            }
            set
            {
                this._Code = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _Code;
    
        ///<summary>
        /// There are no comments for Property Description in the schema.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Description")]
        public string Description
        {
            get
            {
                return this._Description;
            }
            set
            {
                this._Description = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _Description;
    
        ///<summary>
        /// There are no comments for Property Ver in the schema.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Ver")]
        public int Ver
        {
            get
            {
                return this._Ver;
            }
            set
            {
                this._Ver = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private int _Ver;
    
        ///<summary>
        /// There are no comments for Property Id in the schema.
        ///</summary>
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
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private long _Id;
    
        ///<summary>
        /// There are no comments for Property SpecialDays in the schema.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("SpecialDays")]
        public global::System.Collections.ObjectModel.Collection<global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.SpecialDay> SpecialDays
        {
            get
            {
                // The backing field starts as an empty collection, so a Calendar that was never
                // loaded with its special days shows an empty list, not null.
                return _SpecialDays;
            }
            set
            {
                // A setter is provided, so callers can assign null here and later readers must
                // then allow for a null collection.
                _SpecialDays = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Collections.ObjectModel.Collection<global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.SpecialDay> _SpecialDays = new global::System.Collections.ObjectModel.Collection<global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.SpecialDay>();
        #endregion
    }
    /// <summary>
    /// There are no comments for BudgetCategory in the schema.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("BudgetCategorySingle")]
    public class BudgetCategorySingle : global::Microsoft.OData.Client.DataServiceQuerySingle<global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BudgetCategory>
    {
        /// <summary>
        /// Initialize a new BudgetCategorySingle object.
        /// </summary>
        public BudgetCategorySingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path) {}
    
        /// <summary>
        /// Initialize a new BudgetCategorySingle object.
        /// </summary>
        public BudgetCategorySingle(global::Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable) {}

        /// <summary>
        /// Initialize a new BudgetCategorySingle object.
        /// </summary>
        public BudgetCategorySingle(global::Microsoft.OData.Client.DataServiceQuerySingle<global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BudgetCategory> query) : 
                base(query) {}
    }
    /// <summary>
    /// There are no comments for BudgetCategory in the schema.
    /// </summary>
    /// <KeyProperties>
    /// Id
    /// </KeyProperties>
    [global::Microsoft.OData.Client.KeyAttribute("Id")]
    [global::Microsoft.OData.Client.OriginalNameAttribute("BudgetCategory")]
    public class BudgetCategory : global::Microsoft.OData.Client.BaseEntityType
    {
        /// <summary>
        /// Create a new resource.
        /// </summary>
        /// <param name="direction">Initial value of Direction.</param>
        /// <param name="isPredefined">Initial value of IsPredefined.</param>
        /// <param name="ver">Initial value of Ver.</param>
        /// <param name="ID">Initial value of Id.</param>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        public static global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BudgetCategory CreateBudgetCategory(global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BudgetCategoryDirection direction, bool isPredefined, int ver, int ID)
        {
            // IsPredefined and Direction are value types and always set by this factory; a
            // BudgetCategory created with new and left unset keeps false and the enum's zero
            // value.
            return new global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BudgetCategory
            {
                Direction = direction,
                IsPredefined = isPredefined,
                Ver = ver,
                Id = ID,
            };
        }
        #region Properties
        ///<summary>
        /// There are no comments for Property Code in the schema.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Code")]
        public string Code
        {
            get
            {
                return this._Code;
            }
            set
            {
                this._Code = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _Code;
    
        ///<summary>
        /// There are no comments for Property Description in the schema.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Description")]
        public string Description
        {
            get
            {
                return this._Description;
            }
            set
            {
                this._Description = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _Description;
    
        ///<summary>
        /// There are no comments for Property Direction in the schema.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Direction")]
        public global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BudgetCategoryDirection Direction
        {
            get
            {
                return this._Direction;
            }
            set
            {
                this._Direction = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BudgetCategoryDirection _Direction;
    
        ///<summary>
        /// There are no comments for Property IsPredefined in the schema.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("IsPredefined")]
        public bool IsPredefined
        {
            get
            {
                return this._IsPredefined;
            }
            set
            {
                this._IsPredefined = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private bool _IsPredefined;
    
        ///<summary>
        /// There are no comments for Property Ver in the schema.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Ver")]
        public int Ver
        {
            get
            {
                return this._Ver;
            }
            set
            {
                this._Ver = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private int _Ver;
    
        ///<summary>
        /// There are no comments for Property Id in the schema.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Id")]
        public int Id
        {
            // The key is an int, so any id from the service above 2147483647 would not fit this
            // property.
            get
            {
                return this._Id;
            }
            set
            {
                this._Id = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private int _Id;
        #endregion
    }
    #region Entity Type Bound Function Classes
    /// <summary>
    /// There are no comments for BudgetCode in the schema.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("BudgetCodeSingle")]
    public class BudgetCodeSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BudgetCode>
    {
        /// <summary>
        /// Initialize a new BudgetCodeSingle object.
        /// </summary>
        public BudgetCodeSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path) {}
    
        /// <summary>
        /// Initialize a new BudgetCodeSingle object.
        /// </summary>
        public BudgetCodeSingle(global::Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable) {}

        /// <summary>
        /// Initialize a new BudgetCodeSingle object.
        /// </summary>
        public BudgetCodeSingle(global::Microsoft.OData.Client.DataServiceQuerySingle<global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BudgetCode> query) : 
                base(query) {}
    
        #region Navigation Properties
        ///<summary>
        /// There are no comments for Property Category in the schema.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Category")]
        public global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BudgetCategorySingle Category
        {
            get
            {
                // Without composability the Category segment cannot be appended, so this throws
                // NotSupportedException before any query is built.
                if(!this.IsComposable)
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Category == null))
                {
                    // The category path is built from this budget code's path, and the query sends
                    // no request until it is executed.
                    this._Category = new global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BudgetCategorySingle(this.Context, this.GetPath("Category"));
                }
                return this._Category;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BudgetCategorySingle _Category;
        #endregion
    }
    #endregion
    /// <summary>
    /// There are no comments for CountryRegion in the schema.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("CountryRegionSingle")]
    public class CountryRegionSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.CountryRegion>
    {
        /// <summary>
        /// Initialize a new CountryRegionSingle object.
        /// </summary>
        public CountryRegionSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path) {}
    
        /// <summary>
        /// Initialize a new CountryRegionSingle object.
        /// </summary>
        public CountryRegionSingle(global::Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable) {}

        /// <summary>
        /// Initialize a new CountryRegionSingle object.
        /// </summary>
        public CountryRegionSingle(global::Microsoft.OData.Client.DataServiceQuerySingle<global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.CountryRegion> query) : 
                base(query) {}
    
        #region Navigation Properties
        ///<summary>
        /// There are no comments for Property RefCurrency in the schema.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("RefCurrency")]
        public global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.CurrencySingle RefCurrency
        {
            get
            {
                if(!this.IsComposable)
                {
                    // Checking the parent first stops a currency path being built on a query that
                    // cannot be extended.
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._RefCurrency == null))
                {
                    // The query is created only on first access and reused after that; each
                    // CountryRegionSingle keeps its own cached currency query.
                    this._RefCurrency = new global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.CurrencySingle(this.Context, this.GetPath("RefCurrency"));
                }
                return this._RefCurrency;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.CurrencySingle _RefCurrency;
        #endregion
    }
    /// <summary>
    /// There are no comments for EntityEnumerator in the schema.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("EntityEnumeratorSingle")]
    public class EntityEnumeratorSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.EntityEnumerator>
    {
        /// <summary>
        /// Initialize a new EntityEnumeratorSingle object.
        /// </summary>
        public EntityEnumeratorSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path) {}
    
        /// <summary>
        /// Initialize a new EntityEnumeratorSingle object.
        /// </summary>
        public EntityEnumeratorSingle(global::Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable) {}

        /// <summary>
        /// Initialize a new EntityEnumeratorSingle object.
        /// </summary>
        public EntityEnumeratorSingle(global::Microsoft.OData.Client.DataServiceQuerySingle<global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.EntityEnumerator> query) : 
                base(query) {}
    }
    /// <summary>
    /// There are no comments for EntityEnumerator in the schema.
    /// </summary>
    /// <KeyProperties>
    /// Id
    /// </KeyProperties>
    [global::Microsoft.OData.Client.KeyAttribute("Id")]
    [global::Microsoft.OData.Client.OriginalNameAttribute("EntityEnumerator")]
    public class EntityEnumerator : global::Microsoft.OData.Client.BaseEntityType
    {
        /// <summary>
        /// Create a new resource.
        /// </summary>
        /// <param name="entity">Initial value of Entity.</param>
        /// <param name="currentDate">Initial value of CurrentDate.</param>
        /// <param name="number">Initial value of Number.</param>
        /// <param name="ID">Initial value of Id.</param>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        public static global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.EntityEnumerator CreateEntityEnumerator(global::System.Guid entity, global::System.DateTimeOffset currentDate, int number, long ID)
        {
            // Entity is a Guid and CurrentDate a DateTimeOffset, both value types; the factory
            // requires them because the default Guid and the default DateTimeOffset would
            // otherwise be sent unless set.
            return new global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.EntityEnumerator
            {
                Entity = entity,
                CurrentDate = currentDate,
                Number = number,
                Id = ID,
            };
        }
        #region Properties
        ///<summary>
        /// There are no comments for Property Entity in the schema.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Entity")]
        public global::System.Guid Entity
        {
            get
            {
                return this._Entity;
            }
            set
            {
                this._Entity = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Guid _Entity;
    
        ///<summary>
        /// There are no comments for Property NumCode in the schema.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("NumCode")]
        public string NumCode
        {
            // NumCode is not among the factory parameters, so it stays null unless set.
            get
            {
                return this._NumCode;
            }
            set
            {
                this._NumCode = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _NumCode;
    
        ///<summary>
        /// There are no comments for Property CurrentDate in the schema.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("CurrentDate")]
        public global::System.DateTimeOffset CurrentDate
        {
            get
            {
                // As a DateTimeOffset it carries the offset, so two values for the same instant
                // with different offsets compare equal yet serialise differently.
                return this._CurrentDate;
            }
            set
            {
                this._CurrentDate = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.DateTimeOffset _CurrentDate;
    
        ///<summary>
        /// There are no comments for Property Number in the schema.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Number")]
        public int Number
        {
            get
            {
                // Number is an int that the factory always sets; its range is that of Int32.
                return this._Number;
            }
            set
            {
                this._Number = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private int _Number;
    
        ///<summary>
        /// There are no comments for Property Id in the schema.
        ///</summary>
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
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private long _Id;
        #endregion
    }
    /// <summary>
    /// There are no comments for Folder in the schema.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("FolderSingle")]
    public class FolderSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Folder>
    {
        /// <summary>
        /// Initialize a new FolderSingle object.
        /// </summary>
        public FolderSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path) {}
    
        /// <summary>
        /// Initialize a new FolderSingle object.
        /// </summary>
        public FolderSingle(global::Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable) {}

        /// <summary>
        /// Initialize a new FolderSingle object.
        /// </summary>
        public FolderSingle(global::Microsoft.OData.Client.DataServiceQuerySingle<global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Folder> query) : 
                base(query) {}
    
        #region Navigation Properties
        ///<summary>
        /// There are no comments for Property Currency in the schema.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Currency")]
        public global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.CurrencySingle Currency
        {
            get
            {
                if(!this.IsComposable)
                {
                    // Each navigation getter here tests composability separately, so reading any
                    // of the three from a non-composable query throws the same exception.
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Currency == null))
                {
                    this._Currency = new global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.CurrencySingle(this.Context, this.GetPath("Currency"));
                }
                return this._Currency;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.CurrencySingle _Currency;
    
        ///<summary>
        /// There are no comments for Property Counterparty in the schema.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Counterparty")]
        public global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.PartyBaseSingle Counterparty
        {
            get
            {
                if(!this.IsComposable)
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Counterparty == null))
                {
                    // The Counterparty path resolves to a PartyBaseSingle, the base type, so
                    // queries built from it are typed as PartyBase.
                    this._Counterparty = new global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.PartyBaseSingle(this.Context, this.GetPath("Counterparty"));
                }
                return this._Counterparty;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.PartyBaseSingle _Counterparty;
    
        ///<summary>
        /// There are no comments for Property Company in the schema.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Company")]
        public global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.CompanySingle Company
        {
            get
            {
                if(!this.IsComposable)
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Company == null))
                {
                    // The Company navigation query is cached after first use just like Currency
                    // and Counterparty, and all three share this query's context.
                    this._Company = new global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.CompanySingle(this.Context, this.GetPath("Company"));
                }
                return this._Company;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.CompanySingle _Company;
        #endregion
    }
}
