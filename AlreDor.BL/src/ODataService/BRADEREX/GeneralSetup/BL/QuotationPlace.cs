/*
 * Client-side shapes for a quotation place record. QuotationPlaceSingle addresses one record by
 * request path and offers four navigations. MainCurrency and Country hand out singles, while
 * CurrenciesFrom and CurrenciesTo hand out queries over Currency. QuotationPlace holds the
 * materialized values, including two Currency collections that start empty. Every navigation is
 * built at most once per single, only after a composability check, and only composes paths on the
 * shared DataServiceContext. Nothing is sent until a resulting query runs. The entity is keyed on
 * Id, and OriginalName attributes fix each member's wire name.
 */
namespace AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL
{
    /// <summary>
    /// There are no comments for QuotationPlaceSingle in the schema.
    /// </summary>
    /// <KeyProperties>
    /// Id
    /// </KeyProperties>
    [global::Microsoft.OData.Client.OriginalNameAttribute("QuotationPlaceSingle")]
    public partial class QuotationPlaceSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<QuotationPlace>
    {
        /// <summary>
        /// Caches for the four navigations below; each stays null until its property is first read
        /// and then keeps the object built at that moment.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private CurrencySingle _MainCurrency;

        /// <summary>
        /// The From and To caches have the same type, so only the field names and path segments
        /// keep them apart; swapping them would silently query the other list.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::Microsoft.OData.Client.DataServiceQuery<Currency> _CurrenciesFrom;

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::Microsoft.OData.Client.DataServiceQuery<Currency> _CurrenciesTo;

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private CountrySingle _Country;

        /// <summary>
        /// Initialize a new QuotationPlaceSingle object.
        /// </summary>
        public QuotationPlaceSingle(global::Microsoft.OData.Client.DataServiceContext context, string path)
            : base(context, path)
        {
        }

        /// <summary>
        /// Initialize a new QuotationPlaceSingle object.
        /// </summary>
        public QuotationPlaceSingle(global::Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable)
            : base(context, path, isComposable)
        {
        }

        /// <summary>
        /// Initialize a new QuotationPlaceSingle object.
        /// </summary>
        public QuotationPlaceSingle(global::Microsoft.OData.Client.DataServiceQuerySingle<QuotationPlace> query)
            : base(query)
        {
        }

        /// <summary>
        /// Single for the main currency of this place; reading it builds a path only and sends no
        /// request.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("MainCurrency")]
        public CurrencySingle MainCurrency
        {
            get
            {
                // Each navigation getter runs this same check first, so on a non-composable single
                // all four throw before anything is cached.
                if ((this.IsComposable == false))
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._MainCurrency == null))
                {
                    // A single-valued navigation gets a new CurrencySingle on the extended path,
                    // for example Places(2) becomes Places(2)/MainCurrency, instead of the
                    // collection query used for the currency lists below.
                    this._MainCurrency = new CurrencySingle(this.Context, this.GetPath("MainCurrency"));
                }
                return this._MainCurrency;
            }
        }

        /// <summary>
        /// Query for the currencies reached through the CurrenciesFrom segment of this place.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("CurrenciesFrom")]
        public global::Microsoft.OData.Client.DataServiceQuery<Currency> CurrenciesFrom
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._CurrenciesFrom == null))
                {
                    // A collection-valued navigation is created through the context as a
                    // DataServiceQuery, so it can be filtered or expanded before it runs; for
                    // example Places(2) becomes Places(2)/CurrenciesFrom.
                    this._CurrenciesFrom = this.Context.CreateQuery<Currency>(this.GetPath("CurrenciesFrom"));
                }
                return this._CurrenciesFrom;
            }
        }

        /// <summary>
        /// Query for the currencies reached through the CurrenciesTo segment, kept in its own cache
        /// apart from CurrenciesFrom.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("CurrenciesTo")]
        public global::Microsoft.OData.Client.DataServiceQuery<Currency> CurrenciesTo
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._CurrenciesTo == null))
                {
                    // Same construction as CurrenciesFrom, with a different segment, for example
                    // Places(2)/CurrenciesTo.
                    this._CurrenciesTo = this.Context.CreateQuery<Currency>(this.GetPath("CurrenciesTo"));
                }
                return this._CurrenciesTo;
            }
        }

        /// <summary>
        /// Single for the country of this place; like MainCurrency, it is built once and reused.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Country")]
        public CountrySingle Country
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Country == null))
                {
                    // Built from this path plus a Country segment on the same context.
                    this._Country = new CountrySingle(this.Context, this.GetPath("Country"));
                }
                return this._Country;
            }
        }
    }
    /// <summary>
    /// There are no comments for QuotationPlace in the schema.
    /// </summary>
    [Microsoft.OData.Client.KeyAttribute("Id")]
    [global::Microsoft.OData.Client.OriginalNameAttribute("QuotationPlace")]
    public partial class QuotationPlace : global::Microsoft.OData.Client.BaseEntityType
    {
        /// <summary>
        /// Backing fields: Ver and Id start at 0, Code, Description, MainCurrency and Country start
        /// null, and the two currency lists start as empty collections.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _Code;

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _Description;

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private int _Ver;

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private int _Id;

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private Currency _MainCurrency;

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private Country _Country;

        /// <summary>
        /// The currency collections are created at construction so that items can be added to a new
        /// QuotationPlace without creating the list first.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Collections.ObjectModel.Collection<Currency> _CurrenciesFrom = new global::System.Collections.ObjectModel.Collection<Currency>();

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Collections.ObjectModel.Collection<Currency> _CurrenciesTo = new global::System.Collections.ObjectModel.Collection<Currency>();

        /// <summary>
        /// Create a new QuotationPlace object.
        /// </summary>
        /// <param name="ver">Initial value of Ver.</param>
        /// <param name="ID">Initial value of Id.</param>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        public static QuotationPlace CreateQuotationPlace(int ver, int ID)
        {
            // Only Ver and Id take arguments; Code, Description, MainCurrency and Country stay
            // null, and the currency lists keep their empty collections, since field initializers
            // run before this object initializer.
            return new QuotationPlace
            {
                Ver = ver,
                Id = ID,
            };
        }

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

        /// <summary>
        /// There are no comments for Ver in the schema.
        /// </summary>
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
                this._Id = value;
            }
        }

        /// <summary>
        /// Main currency as materialized data; it is null unless assigned or filled in when the
        /// record is materialized, and reading it never queries.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("MainCurrency")]
        public Currency MainCurrency
        {
            get
            {
                return this._MainCurrency;
            }
            set
            {
                this._MainCurrency = value;
            }
        }

        /// <summary>
        /// Materialized CurrenciesFrom list; it starts empty, but the setter accepts any value,
        /// null included, so code must not assume it is non-null after an assignment.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("CurrenciesFrom")]
        public global::System.Collections.ObjectModel.Collection<Currency> CurrenciesFrom
        {
            get
            {
                return this._CurrenciesFrom;
            }
            set
            {
                this._CurrenciesFrom = value;
            }
        }

        /// <summary>
        /// Materialized CurrenciesTo list, with the same empty start and null-accepting setter as
        /// CurrenciesFrom, held in a separate collection.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("CurrenciesTo")]
        public global::System.Collections.ObjectModel.Collection<Currency> CurrenciesTo
        {
            get
            {
                return this._CurrenciesTo;
            }
            set
            {
                this._CurrenciesTo = value;
            }
        }

        /// <summary>
        /// Country as data, stored and returned as given; unlike QuotationPlaceSingle.Country,
        /// reading it builds no query.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Country")]
        public Country Country
        {
            get
            {
                return this._Country;
            }
            set
            {
                this._Country = value;
            }
        }
    }
}
