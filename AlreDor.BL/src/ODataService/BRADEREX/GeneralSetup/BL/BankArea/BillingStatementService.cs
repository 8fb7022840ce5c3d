/*
 * Holds one service line as a client-side OData entity keyed by Id. The OData client fills its
 * public properties from a service response and reads them back when it sends an insert or update,
 * matching each property to the payload name in its OriginalName attribute. Every property is a
 * plain field-backed getter and setter with no validation, conversion or change notification. The
 * static factory sets only the four non-nullable members, and every other member starts as null,
 * except the tax identification collection, which starts empty. Amounts come in separate amount,
 * currency and sign members, and nothing in this class keeps them consistent with each other.
 */
namespace AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BankArea
{
    /// <summary>
    /// There are no comments for Braderex.GeneralSetup.BL.BankArea.BillingStatementService in the schema.
    /// </summary>
    /// <KeyProperties>
    /// Id
    /// </KeyProperties>
    [global::Microsoft.OData.Client.KeyAttribute("Id")]
    [global::Microsoft.OData.Client.OriginalNameAttribute("BillingStatementService")]
    public class BillingStatementService : global::Microsoft.OData.Client.BaseEntityType
    {
        /// <summary>
        /// Create a new BillingStatementService object.
        /// </summary>
        /// <param name="creationDateTime">Initial value of CreationDateTime.</param>
        /// <param name="modificationDateTime">Initial value of ModificationDateTime.</param>
        /// <param name="ver">Initial value of Ver.</param>
        /// <param name="ID">Initial value of Id.</param>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        public static BillingStatementService CreateBillingStatementService(global::System.DateTimeOffset creationDateTime, global::System.DateTimeOffset modificationDateTime, int ver, long ID)
        {
            // The object is built with the parameterless constructor, so every member not assigned
            // below keeps its field default. The strings, nullable numbers, flags, enums and
            // BillingStatement are all null, while TaxIdentification already holds an empty
            // collection from its field initializer.
            BillingStatementService billingStatementService = new BillingStatementService();
            // The two timestamps are stored as given and never compared, so a modification time
            // earlier than the creation time is accepted without complaint.
            billingStatementService.CreationDateTime = creationDateTime;
            billingStatementService.ModificationDateTime = modificationDateTime;
            // Ver comes only from the caller: the factory neither picks a starting number nor
            // increments it, so the caller has to pass whatever value is wanted.
            billingStatementService.Ver = ver;
            // Id is the member named in the class's Key attribute. For example,
            // CreateBillingStatementService(t, t, 1, 42) yields an object with Id 42, Ver 1 and
            // every optional member null, and two objects given the same Id carry the same key
            // value.
            billingStatementService.Id = ID;
            // The returned object is not attached to any DataServiceContext, so the service does
            // not see it until it is added to or attached to a context.
            return billingStatementService;
        }
        /// <summary>
        /// There are no comments for Property ServiceBankId in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("ServiceBankId")]
        public string ServiceBankId
        {
            get
            {
                return this._ServiceBankId;
            }
            // Setters raise no change notification. After a tracked instance is modified, the
            // owning DataServiceContext must be told, for example through UpdateObject, before
            // SaveChanges sends the change.
            set
            {
                // Any string is accepted here, including empty, whitespace or null; no length or
                // format check happens in this class.
                this._ServiceBankId = value;
            }
        }
        /// <summary>
        /// The payload name comes from the OriginalName attribute on the property, not from this
        /// field's name; the OData client serializes public properties, not private fields.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _ServiceBankId;
    
        /// <summary>
        /// There are no comments for Property ServiceDescription in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("ServiceDescription")]
        public string ServiceDescription
        {
            get
            {
                // Returns null on a fresh object or when the response had no value, so code that
                // formats or compares the description needs a null check.
                return this._ServiceDescription;
            }
            set
            {
                // The value is stored exactly as given, without trimming or normalisation, so
                // leading and trailing spaces are kept.
                this._ServiceDescription = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _ServiceDescription;
    
        /// <summary>
        /// There are no comments for Property ServiceCommonCode in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("ServiceCommonCode")]
        public string ServiceCommonCode
        {
            get
            {
                // ServiceCommonCode and ServiceCommonCodeIssuer are independent members. Setting
                // one never sets or clears the other, so a code can be present with a null issuer,
                // or the reverse.
                return this._ServiceCommonCode;
            }
            set
            {
                this._ServiceCommonCode = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _ServiceCommonCode;
    
        /// <summary>
        /// There are no comments for Property ServiceCommonCodeIssuer in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("ServiceCommonCodeIssuer")]
        public string ServiceCommonCodeIssuer
        {
            get
            {
                return this._ServiceCommonCodeIssuer;
            }
            set
            {
                // The issuer is stored without any check that ServiceCommonCode is also set.
                this._ServiceCommonCodeIssuer = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _ServiceCommonCodeIssuer;
    
        /// <summary>
        /// There are no comments for Property ServiceType in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("ServiceType")]
        public string ServiceType
        {
            get
            {
                return this._ServiceType;
            }
            set
            {
                // ServiceType is free text rather than an enum, unlike the price, payment and tax
                // method members further down, so any value is stored as is.
                this._ServiceType = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _ServiceType;
    
        /// <summary>
        /// There are no comments for Property ServiceVolume in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("ServiceVolume")]
        public global::System.Nullable<decimal> ServiceVolume
        {
            get
            {
                // ServiceVolume is nullable, so null means no volume was given, which is different
                // from an explicit 0. Lifted decimal arithmetic turns null into null, so 5 +
                // ServiceVolume is null when the volume is unset; code that sums volumes must
                // decide how to treat it.
                return this._ServiceVolume;
            }
            set
            {
                this._ServiceVolume = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Nullable<decimal> _ServiceVolume;
    
        /// <summary>
        /// There are no comments for Property ServicePriceCurrency in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("ServicePriceCurrency")]
        public string ServicePriceCurrency
        {
            get
            {
                return this._ServicePriceCurrency;
            }
            set
            {
                // ServicePriceCurrency is a plain string that is not checked against any currency
                // list. It is separate from ServiceUnitPriceCurrency, and nothing keeps the two
                // equal.
                this._ServicePriceCurrency = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _ServicePriceCurrency;
    
        /// <summary>
        /// There are no comments for Property ServiceUnitPriceAmount in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("ServiceUnitPriceAmount")]
        public global::System.Nullable<decimal> ServiceUnitPriceAmount
        {
            get
            {
                // This holds the amount alone; its currency and sign are in the next two members,
                // so reading a unit price fully takes all three.
                return this._ServiceUnitPriceAmount;
            }
            set
            {
                this._ServiceUnitPriceAmount = value;
            }
        }
        /// <summary>
        /// Decimal holds base-10 values such as 0.1 exactly, unlike double, but null is still
        /// possible when no price was given.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Nullable<decimal> _ServiceUnitPriceAmount;
    
        /// <summary>
        /// There are no comments for Property ServiceUnitPriceCurrency in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("ServiceUnitPriceCurrency")]
        public string ServiceUnitPriceCurrency
        {
            get
            {
                return this._ServiceUnitPriceCurrency;
            }
            set
            {
                this._ServiceUnitPriceCurrency = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _ServiceUnitPriceCurrency;
    
        /// <summary>
        /// There are no comments for Property ServiceUnitPriceSign in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("ServiceUnitPriceSign")]
        public global::System.Nullable<bool> ServiceUnitPriceSign
        {
            get
            {
                // The sign is a separate nullable flag rather than a negative amount. This class
                // never applies it to ServiceUnitPriceAmount, and null is a third state besides
                // true and false that readers have to handle.
                return this._ServiceUnitPriceSign;
            }
            set
            {
                this._ServiceUnitPriceSign = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Nullable<bool> _ServiceUnitPriceSign;
    
        /// <summary>
        /// There are no comments for Property ServicePriceMethod in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("ServicePriceMethod")]
        public global::System.Nullable<global::AlreDor.BL.ODataService.MiroLin.Tech.BL.ExportImport.BillingChargeMethodEnum> ServicePriceMethod
        {
            get
            {
                // ServicePriceMethod uses an enum from the ExportImport namespace and is null when
                // no value was given, so a switch over it needs a branch for the missing case.
                return this._ServicePriceMethod;
            }
            set
            {
                this._ServicePriceMethod = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Nullable<global::AlreDor.BL.ODataService.MiroLin.Tech.BL.ExportImport.BillingChargeMethodEnum> _ServicePriceMethod;
    
        /// <summary>
        /// There are no comments for Property ServicePaymentMethod in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("ServicePaymentMethod")]
        public global::System.Nullable<AlreDor.BL.ODataService.MiroLin.Tech.BL.ExportImport.ServicePaymentMethodEnum> ServicePaymentMethod
        {
            get
            {
                // Like ServicePriceMethod, this is an enum wrapped in Nullable; reading .Value
                // without checking HasValue throws InvalidOperationException when nothing was set.
                return this._ServicePaymentMethod;
            }
            set
            {
                this._ServicePaymentMethod = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Nullable<AlreDor.BL.ODataService.MiroLin.Tech.BL.ExportImport.ServicePaymentMethodEnum> _ServicePaymentMethod;
    
        /// <summary>
        /// There are no comments for Property ServiceOriginalChrgPriceAmnt in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("ServiceOriginalChrgPriceAmnt")]
        public global::System.Nullable<decimal> ServiceOriginalChrgPriceAmnt
        {
            get
            {
                // This starts the original-charge group of amount, currency and sign. These
                // members are stored beside the unit price members and are not derived from them,
                // so changing one group leaves the other unchanged.
                return this._ServiceOriginalChrgPriceAmnt;
            }
            set
            {
                this._ServiceOriginalChrgPriceAmnt = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Nullable<decimal> _ServiceOriginalChrgPriceAmnt;
    
        /// <summary>
        /// There are no comments for Property ServiceOriginalChrgPriceCurr in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("ServiceOriginalChrgPriceCurr")]
        public string ServiceOriginalChrgPriceCurr
        {
            get
            {
                return this._ServiceOriginalChrgPriceCurr;
            }
            set
            {
                // This currency can differ from ServicePriceCurrency and from the settlement
                // currency below, and nothing here converts between them.
                this._ServiceOriginalChrgPriceCurr = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _ServiceOriginalChrgPriceCurr;
    
        /// <summary>
        /// There are no comments for Property ServiceOriginalChrgPriceSign in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("ServiceOriginalChrgPriceSign")]
        public global::System.Nullable<bool> ServiceOriginalChrgPriceSign
        {
            get
            {
                return this._ServiceOriginalChrgPriceSign;
            }
            set
            {
                this._ServiceOriginalChrgPriceSign = value;
            }
        }
        /// <summary>
        /// The flag pairs with ServiceOriginalChrgPriceAmnt and, like every flag here, starts as
        /// null, so false appears only when it was set or received.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Nullable<bool> _ServiceOriginalChrgPriceSign;
    
        /// <summary>
        /// There are no comments for Property ServiceOrigChrgSettlementAmnt in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("ServiceOrigChrgSettlementAmnt")]
        public global::System.Nullable<decimal> ServiceOrigChrgSettlementAmnt
        {
            get
            {
                // The settlement amount is stored on its own and is not computed from
                // ServiceOriginalChrgPriceAmnt. An original amount of 100 and a settlement of 91.5
                // are both kept as given, and no rate relating them is stored on this entity.
                return this._ServiceOrigChrgSettlementAmnt;
            }
            set
            {
                this._ServiceOrigChrgSettlementAmnt = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Nullable<decimal> _ServiceOrigChrgSettlementAmnt;
    
        /// <summary>
        /// There are no comments for Property ServiceOrigChrgSettlementCurr in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("ServiceOrigChrgSettlementCurr")]
        public string ServiceOrigChrgSettlementCurr
        {
            get
            {
                return this._ServiceOrigChrgSettlementCurr;
            }
            set
            {
                this._ServiceOrigChrgSettlementCurr = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _ServiceOrigChrgSettlementCurr;
    
        /// <summary>
        /// There are no comments for Property ServiceOrigChrgSettlAmntSign in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("ServiceOrigChrgSettlAmntSign")]
        public global::System.Nullable<bool> ServiceOrigChrgSettlAmntSign
        {
            get
            {
                return this._ServiceOrigChrgSettlAmntSign;
            }
            set
            {
                // This sign pairs with ServiceOrigChrgSettlementAmnt. Because the OriginalName
                // attribute fixes the payload name, renaming the C# property is harmless only if
                // the attribute string stays the same.
                this._ServiceOrigChrgSettlAmntSign = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Nullable<bool> _ServiceOrigChrgSettlAmntSign;
    
        /// <summary>
        /// There are no comments for Property ServiceTaxeCode in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("ServiceTaxeCode")]
        public global::System.Nullable<AlreDor.BL.ODataService.MiroLin.Tech.BL.ExportImport.ServiceTaxDesignationEnum> ServiceTaxeCode
        {
            get
            {
                // ServiceTaxeCode is a nullable enum. Its member names must match the service's
                // enum members, because the OData client maps enum values by name when reading and
                // writing.
                return this._ServiceTaxeCode;
            }
            set
            {
                this._ServiceTaxeCode = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Nullable<AlreDor.BL.ODataService.MiroLin.Tech.BL.ExportImport.ServiceTaxDesignationEnum> _ServiceTaxeCode;
    
        /// <summary>
        /// There are no comments for Property ServiceTaxeRegion in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("ServiceTaxeRegion")]
        public string ServiceTaxeRegion
        {
            get
            {
                return this._ServiceTaxeRegion;
            }
            set
            {
                // ServiceTaxeRegion is a string, not an enum, so any region text is stored; null
                // and empty string are both possible and are distinct values.
                this._ServiceTaxeRegion = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _ServiceTaxeRegion;
    
        /// <summary>
        /// There are no comments for Property ServiceTaxCalculation in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("ServiceTaxCalculation")]
        public global::System.Nullable<AlreDor.BL.ODataService.MiroLin.Tech.BL.ExportImport.DTSTaxCalculationMethodEnum> ServiceTaxCalculation
        {
            get
            {
                // This holds a value of the tax calculation method enum, but this class performs
                // no calculation. The tax amounts below are whatever was assigned and are not
                // derived from this member.
                return this._ServiceTaxCalculation;
            }
            set
            {
                this._ServiceTaxCalculation = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Nullable<AlreDor.BL.ODataService.MiroLin.Tech.BL.ExportImport.DTSTaxCalculationMethodEnum> _ServiceTaxCalculation;
    
        /// <summary>
        /// There are no comments for Property ServiceChargeHostAmount in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("ServiceChargeHostAmount")]
        public global::System.Nullable<decimal> ServiceChargeHostAmount
        {
            get
            {
                // This begins the host charge group. The decimal can itself be negative, and the
                // separate sign flag is not reconciled with it here, so a negative amount with any
                // flag value is stored as given.
                return this._ServiceChargeHostAmount;
            }
            set
            {
                this._ServiceChargeHostAmount = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Nullable<decimal> _ServiceChargeHostAmount;
    
        /// <summary>
        /// There are no comments for Property ServiceChargeHostCurrency in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("ServiceChargeHostCurrency")]
        public string ServiceChargeHostCurrency
        {
            get
            {
                return this._ServiceChargeHostCurrency;
            }
            set
            {
                this._ServiceChargeHostCurrency = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _ServiceChargeHostCurrency;
    
        /// <summary>
        /// There are no comments for Property ServiceChargeHostAmountSign in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("ServiceChargeHostAmountSign")]
        public global::System.Nullable<bool> ServiceChargeHostAmountSign
        {
            get
            {
                return this._ServiceChargeHostAmountSign;
            }
            set
            {
                // Reading this flag with GetValueOrDefault turns null into false, which merges an
                // unset flag with an explicit false.
                this._ServiceChargeHostAmountSign = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Nullable<bool> _ServiceChargeHostAmountSign;
    
        /// <summary>
        /// There are no comments for Property ServiceTaxHostAmount in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("ServiceTaxHostAmount")]
        public global::System.Nullable<decimal> ServiceTaxHostAmount
        {
            get
            {
                // The host tax amount is held separately from ServiceChargeHostAmount. No
                // charge-plus-tax total is stored or computed, so a caller who needs one must add
                // the two and handle nulls.
                return this._ServiceTaxHostAmount;
            }
            set
            {
                this._ServiceTaxHostAmount = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Nullable<decimal> _ServiceTaxHostAmount;
    
        /// <summary>
        /// There are no comments for Property ServiceTaxHostCurrency in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("ServiceTaxHostCurrency")]
        public string ServiceTaxHostCurrency
        {
            get
            {
                return this._ServiceTaxHostCurrency;
            }
            set
            {
                // Nothing requires this to equal ServiceChargeHostCurrency, so adding the two host
                // amounts makes sense only after comparing their currencies.
                this._ServiceTaxHostCurrency = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _ServiceTaxHostCurrency;
    
        /// <summary>
        /// There are no comments for Property ServiceTaxHostAmountSign in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("ServiceTaxHostAmountSign")]
        public global::System.Nullable<bool> ServiceTaxHostAmountSign
        {
            get
            {
                return this._ServiceTaxHostAmountSign;
            }
            set
            {
                this._ServiceTaxHostAmountSign = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Nullable<bool> _ServiceTaxHostAmountSign;
    
        /// <summary>
        /// There are no comments for Property ServiceTaxPricingAmount in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("ServiceTaxPricingAmount")]
        public global::System.Nullable<decimal> ServiceTaxPricingAmount
        {
            get
            {
                // The pricing tax amount and ServiceTaxHostAmount are stored separately, and no
                // conversion rate between them is kept on this entity.
                return this._ServiceTaxPricingAmount;
            }
            set
            {
                this._ServiceTaxPricingAmount = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Nullable<decimal> _ServiceTaxPricingAmount;
    
        /// <summary>
        /// There are no comments for Property ServiceTaxPricingCurrency in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("ServiceTaxPricingCurrency")]
        public string ServiceTaxPricingCurrency
        {
            get
            {
                return this._ServiceTaxPricingCurrency;
            }
            set
            {
                this._ServiceTaxPricingCurrency = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _ServiceTaxPricingCurrency;
    
        /// <summary>
        /// There are no comments for Property ServiceTaxPricingAmountSign in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("ServiceTaxPricingAmountSign")]
        public global::System.Nullable<bool> ServiceTaxPricingAmountSign
        {
            get
            {
                return this._ServiceTaxPricingAmountSign;
            }
            set
            {
                // This is the last of six sign flags: unit price, original charge, settlement,
                // host charge, host tax and pricing tax. All six follow the same nullable pattern,
                // so null means unset rather than false.
                this._ServiceTaxPricingAmountSign = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Nullable<bool> _ServiceTaxPricingAmountSign;
    
        /// <summary>
        /// There are no comments for Property CreationDateTime in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("CreationDateTime")]
        public global::System.DateTimeOffset CreationDateTime
        {
            get
            {
                // CreationDateTime is non-nullable. If the object was made with new instead of the
                // factory and never assigned, this returns default(DateTimeOffset) rather than
                // null, and that value is sent like any other when the entity is written.
                return this._CreationDateTime;
            }
            set
            {
                this._CreationDateTime = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.DateTimeOffset _CreationDateTime;
    
        /// <summary>
        /// There are no comments for Property ModificationDateTime in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("ModificationDateTime")]
        public global::System.DateTimeOffset ModificationDateTime
        {
            get
            {
                return this._ModificationDateTime;
            }
            set
            {
                // Nothing updates this when other properties change; the setter runs only when a
                // caller or the client's materialization assigns it. Edits made through this class
                // therefore keep the old timestamp unless it is set explicitly.
                this._ModificationDateTime = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.DateTimeOffset _ModificationDateTime;
    
        /// <summary>
        /// There are no comments for Property Ver in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Ver")]
        public int Ver
        {
            get
            {
                // Ver defaults to 0. The getter and setter do no increment, comparison or check,
                // so nothing in this class changes Ver when other members change.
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
        /// There are no comments for Property Id in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Id")]
        public long Id
        {
            get
            {
                // Id defaults to 0 when not set through the factory. It is the key member named in
                // the Key attribute, so its value when the entity is attached or added is the key
                // the client uses.
                return this._Id;
            }
            set
            {
                this._Id = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private long _Id;
    
        /// <summary>
        /// There are no comments for Property TaxIdentification in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("TaxIdentification")]
        public global::System.Collections.ObjectModel.Collection<BillingStatementServiceTaxIdentification> TaxIdentification
        {
            get
            {
                // The field initializer creates an empty collection, so on a new object this never
                // returns null and callers can Add straight away. After the setter is given null,
                // though, it returns null.
                return this._TaxIdentification;
            }
            set
            {
                // The setter replaces the collection reference without copying items, so later
                // changes to the passed collection show through this property.
                this._TaxIdentification = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Collections.ObjectModel.Collection<BillingStatementServiceTaxIdentification> _TaxIdentification = new global::System.Collections.ObjectModel.Collection<BillingStatementServiceTaxIdentification>();
    
        /// <summary>
        /// There are no comments for Property BillingStatement in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("BillingStatement")]
        public BillingStatement BillingStatement
        {
            get
            {
                // BillingStatement is null until a caller assigns it or the client fills it from a
                // response that includes the related statement, such as an expanded query. A null
                // here does not mean no statement exists on the service.
                return this._BillingStatement;
            }
            set
            {
                // Assigning changes only this in-memory reference. A relationship change is sent
                // only when the DataServiceContext is told about it, for example through SetLink.
                this._BillingStatement = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private BillingStatement _BillingStatement;
    }
}
