/*
 * Holds one currency exchange record as the OData client sees it. The client fills instances from
 * service responses and serializes them back when a tracked instance is inserted or updated.
 * KeyAttribute makes Id the entity key, so the client identifies the record by it.
 * OriginalNameAttribute pins the class and each property to the exact name used on the wire, so
 * renaming a C# member leaves the wire name unchanged as long as the attribute stays. State lives
 * in plain backing fields with no validation or change notification: callers build an instance
 * through the factory or new, set properties, and tell the context about changes before saving.
 */
namespace AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BankArea
{
    /// <summary>
    /// There are no comments for AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BankArea.BillingStatementCurrencyExchange in the schema.
    /// </summary>
    /// <KeyProperties>
    /// Id
    /// </KeyProperties>
    [global::Microsoft.OData.Client.KeyAttribute("Id")]
    [global::Microsoft.OData.Client.OriginalNameAttribute("BillingStatementCurrencyExchange")]
    public partial class BillingStatementCurrencyExchange : global::Microsoft.OData.Client.BaseEntityType
    {
        #region Factory Method
        /// <summary>
        /// Create a new BillingStatementCurrencyExchange object.
        /// </summary>
        /// <param name="id">Initial value of Id.</param>
        /// <param name="ver">Initial value of Ver.</param>
        /// <param name="creationDateTime">Initial value of CreationDateTime.</param>
        /// <param name="modificationDateTime">Initial value of ModificationDateTime.</param>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        public static BillingStatementCurrencyExchange CreateBillingStatementCurrencyExchange(global::System.DateTimeOffset creationDateTime, global::System.DateTimeOffset modificationDateTime, int ver, long ID)
        {
            // Sets only the four non-nullable members; every string, ExchangeRate and
            // QuotationDate stay null. Arguments go in signature order: creationDateTime,
            // modificationDateTime, ver, ID. Because an int converts to long implicitly, two int
            // values swapped between ver and ID still compile.
            return new BillingStatementCurrencyExchange
            {
                CreationDateTime = creationDateTime,
                ModificationDateTime = modificationDateTime,
                Ver = ver,
                Id = ID,
            };
        }
        #endregion
        #region Properties
        /// <summary>
        /// There are no comments for SourceCurrency in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("SourceCurrency")]
        public string SourceCurrency
        {
            // Returns the stored string as is. It is null when the value was never set or when the
            // response carried null, so check for null before using it as a lookup key.
            get
            {
                return this._SourceCurrency;
            }
            // Stores any string, including null or empty, with no trimming or format check, so
            // nothing here enforces a shape for currency values.
            set
            {
                this._SourceCurrency = value;
            }
        }
        
        /// <summary>
        /// Backing field for SourceCurrency; the OData client fills it through the setter when it
        /// reads a response.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _SourceCurrency;
        
        /// <summary>
        /// There are no comments for TargetCurrency in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("TargetCurrency")]
        public string TargetCurrency
        {
            // Read independently of SourceCurrency. Nothing here checks that the two differ or
            // that both are set, so a record with equal or missing values is accepted.
            get
            {
                return this._TargetCurrency;
            }
            // Assignment only changes the field. On an object the context already tracks, call
            // UpdateObject on the context before SaveChanges so that the new value is sent.
            set
            {
                this._TargetCurrency = value;
            }
        }
        
        /// <summary>
        /// Null until assigned or read from a payload.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _TargetCurrency;
        
        /// <summary>
        /// There are no comments for ExchangeRate in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("ExchangeRate")]
        public global::System.Nullable<decimal> ExchangeRate
        {
            // May return null, so test HasValue or use GetValueOrDefault before doing arithmetic;
            // GetValueOrDefault turns a missing rate into 0.
            get
            {
                return this._ExchangeRate;
            }
            // Decimal keeps values such as 1.1 exact, where double would not. Assigning null
            // clears the rate; it does not set it to zero.
            set
            {
                this._ExchangeRate = value;
            }
        }
        
        /// <summary>
        /// Starts as null, not 0, on every new instance, including one built by the factory.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Nullable<decimal> _ExchangeRate;
        
        /// <summary>
        /// There are no comments for Description in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Description")]
        public string Description
        {
            // Free text as stored; no length limit is applied here.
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
        
        /// <summary>
        /// There are no comments for UnitCurrency in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("UnitCurrency")]
        public string UnitCurrency
        {
            // A third currency string next to SourceCurrency and TargetCurrency. This class keeps
            // no rule that ties it to either of them.
            get
            {
                return this._UnitCurrency;
            }
            set
            {
                this._UnitCurrency = value;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _UnitCurrency;
        
        /// <summary>
        /// There are no comments for Comments in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Comments")]
        public string Comments
        {
            // Independent of Description; either one can be null while the other is set.
            get
            {
                return this._Comments;
            }
            set
            {
                this._Comments = value;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _Comments;
        
        /// <summary>
        /// There are no comments for QuotationDate in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("QuotationDate")]
        public global::System.Nullable<global::System.DateTimeOffset> QuotationDate
        {
            // Nullable, so a record can exist with no date. A DateTimeOffset keeps its offset, so
            // two values for the same instant with different offsets compare equal but print
            // differently.
            get
            {
                return this._QuotationDate;
            }
            set
            {
                this._QuotationDate = value;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Nullable<global::System.DateTimeOffset> _QuotationDate;
        
        /// <summary>
        /// There are no comments for CreationDateTime in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("CreationDateTime")]
        public global::System.DateTimeOffset CreationDateTime
        {
            // A value type: on an instance built with new rather than the factory, it reads as
            // DateTimeOffset.MinValue instead of null.
            get
            {
                return this._CreationDateTime;
            }
            // Accepts any value; nothing checks that it is earlier than ModificationDateTime.
            set
            {
                this._CreationDateTime = value;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.DateTimeOffset _CreationDateTime;
        
        /// <summary>
        /// There are no comments for ModificationDateTime in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("ModificationDateTime")]
        public global::System.DateTimeOffset ModificationDateTime
        {
            // The factory sets it together with CreationDateTime. Nothing in this class updates it
            // when other properties change, so a caller that edits the record must assign it
            // explicitly.
            get
            {
                return this._ModificationDateTime;
            }
            set
            {
                this._ModificationDateTime = value;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.DateTimeOffset _ModificationDateTime;
        
        /// <summary>
        /// There are no comments for Ver in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Ver")]
        public int Ver
        {
            // Plain int, 0 unless set; the setter neither increments nor compares it.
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
        
        /// <summary>
        /// There are no comments for Id in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Id")]
        public long Id
        {
            // The key named by KeyAttribute, which the client uses to identify this instance. An
            // instance built with new has Id 0 until it is assigned.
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
        /// Long, so keys beyond the int range fit; defaults to 0.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private long _Id;
        #endregion
    }
}
