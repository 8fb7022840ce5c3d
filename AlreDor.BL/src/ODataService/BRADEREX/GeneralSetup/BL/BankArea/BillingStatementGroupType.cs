/*
 * Declares BillingStatementGroup, the entity that BillingStatementGroupSingle queries. It is a
 * flat record holding report and group identifiers, sender and receiver name, address and
 * identification strings, a SourceType, an ImportLog text, the shared timestamp, Ver and Id
 * members, and a ParentFile link to an IncomingFile. The OData client fills it from responses and
 * serializes it on insert or update. It matches each member to the service through
 * OriginalNameAttribute and identifies the record by the Id key. Every member is a plain
 * field-backed property with no validation, so rules about which strings must be filled are not
 * enforced here.
 */
namespace AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BankArea
{
    /// <summary>
    /// There are no comments for AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BankArea.BillingStatementGroup in the schema.
    /// </summary>
    /// <KeyProperties>
    /// Id
    /// </KeyProperties>
    [global::Microsoft.OData.Client.KeyAttribute("Id")]
    [global::Microsoft.OData.Client.OriginalNameAttribute("BillingStatementGroup")]
    public partial class BillingStatementGroup : global::Microsoft.OData.Client.BaseEntityType
    {
        #region Factory Method
        /// <summary>
        /// Create a new BillingStatementGroup object.
        /// </summary>
        /// <param name="id">Initial value of Id.</param>
        /// <param name="ver">Initial value of Ver.</param>
        /// <param name="creationDateTime">Initial value of CreationDateTime.</param>
        /// <param name="modificationDateTime">Initial value of ModificationDateTime.</param>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        public static BillingStatementGroup CreateBillingStatementGroup(global::System.DateTimeOffset creationDateTime, global::System.DateTimeOffset modificationDateTime, int ver, long ID)
        {
            // Only CreationDateTime, ModificationDateTime, Ver and Id receive values; every string
            // member and ParentFile start as null. Parameters are taken in the order
            // creationDateTime, modificationDateTime, ver, ID. Because of the implicit int-to-long
            // conversion, two int arguments swapped between ver and ID still compile.
            return new BillingStatementGroup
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
        /// There are no comments for ReportIdentification in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("ReportIdentification")]
        public string ReportIdentification
        {
            // Returns the stored string unchanged. A group whose response carried no value here
            // returns null, not an empty string.
            get
            {
                return this._ReportIdentification;
            }
            // No trimming or uniqueness check is made, so as far as this class is concerned two
            // groups may carry the same value.
            set
            {
                this._ReportIdentification = value;
            }
        }
        
        /// <summary>
        /// Stays null until it is set or filled by the client while reading a response.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _ReportIdentification;
        
        /// <summary>
        /// There are no comments for GroupIdentification in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("GroupIdentification")]
        public string GroupIdentification
        {
            // Independent of ReportIdentification; the class never combines the two, so a lookup
            // that needs both must test both.
            get
            {
                return this._GroupIdentification;
            }
            // On an instance the context tracks, assigning here does not mark the entity changed
            // by itself. Call UpdateObject on the context before SaveChanges.
            set
            {
                this._GroupIdentification = value;
            }
        }
        
        /// <summary>
        /// Null until assigned or read from a payload.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _GroupIdentification;
        
        /// <summary>
        /// There are no comments for SenderName in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("SenderName")]
        public string SenderName
        {
            // The sender block runs from SenderName to SenderIdentification. Each member is read
            // on its own, and none falls back to another when it is null.
            get
            {
                return this._SenderName;
            }
            set
            {
                this._SenderName = value;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _SenderName;
        
        /// <summary>
        /// There are no comments for SenderLegalName in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("SenderLegalName")]
        public string SenderLegalName
        {
            // Kept apart from SenderName, so both can be set, either can be null, or they can hold
            // the same text.
            get
            {
                return this._SenderLegalName;
            }
            set
            {
                this._SenderLegalName = value;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _SenderLegalName;
        
        /// <summary>
        /// There are no comments for SenderPostalAddressType in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("SenderPostalAddressType")]
        public string SenderPostalAddressType
        {
            // Stored as a plain string rather than an enum, so any value the service sends is kept
            // as received and callers must compare strings.
            get
            {
                return this._SenderPostalAddressType;
            }
            set
            {
                this._SenderPostalAddressType = value;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _SenderPostalAddressType;
        
        /// <summary>
        /// There are no comments for SenderPostalAddressStreetName in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("SenderPostalAddressStreetName")]
        public string SenderPostalAddressStreetName
        {
            // Spelled StreetName here but StrName in the receiver block. Code that copies one
            // address block to the other must map each property by name as written, because
            // OriginalNameAttribute sends exactly these names.
            get
            {
                return this._SenderPostalAddressStreetName;
            }
            set
            {
                this._SenderPostalAddressStreetName = value;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _SenderPostalAddressStreetName;
        
        /// <summary>
        /// There are no comments for SenderPostalAddressPostCode in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("SenderPostalAddressPostCode")]
        public string SenderPostalAddressPostCode
        {
            // A string, so leading zeros and letters survive; parsing "01234" as a number would
            // give 1234.
            get
            {
                return this._SenderPostalAddressPostCode;
            }
            set
            {
                this._SenderPostalAddressPostCode = value;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _SenderPostalAddressPostCode;
        
        /// <summary>
        /// There are no comments for SenderPostalAddressTownName in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("SenderPostalAddressTownName")]
        public string SenderPostalAddressTownName
        {
            // The getter does not substitute an empty string, so reads that format the address
            // need a null check.
            get
            {
                return this._SenderPostalAddressTownName;
            }
            set
            {
                this._SenderPostalAddressTownName = value;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _SenderPostalAddressTownName;
        
        /// <summary>
        /// There are no comments for SenderPostalAddressCntrSubDiv in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("SenderPostalAddressCntrSubDiv")]
        public string SenderPostalAddressCntrSubDiv
        {
            // Named CntrSubDiv here and CntSubDv in the receiver block. These are distinct wire
            // names, so use each exactly as it stands.
            get
            {
                return this._SenderPostalAddressCntrSubDiv;
            }
            set
            {
                this._SenderPostalAddressCntrSubDiv = value;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _SenderPostalAddressCntrSubDiv;
        
        /// <summary>
        /// There are no comments for SenderPostalAddressCountry in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("SenderPostalAddressCountry")]
        public string SenderPostalAddressCountry
        {
            // No format is imposed; whatever string the service or the caller supplies is stored.
            get
            {
                return this._SenderPostalAddressCountry;
            }
            set
            {
                this._SenderPostalAddressCountry = value;
            }
        }
        
        /// <summary>
        /// Null until assigned or read from a payload.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _SenderPostalAddressCountry;
        
        /// <summary>
        /// There are no comments for SenderPostalAddressLine in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("SenderPostalAddressLine")]
        public string SenderPostalAddressLine
        {
            // A single string member rather than a collection, so the class holds one value of
            // this kind per group.
            get
            {
                return this._SenderPostalAddressLine;
            }
            set
            {
                this._SenderPostalAddressLine = value;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _SenderPostalAddressLine;
        
        /// <summary>
        /// There are no comments for SenderIdentification in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("SenderIdentification")]
        public string SenderIdentification
        {
            // Not linked to GroupIdentification or ReportIdentification despite the shared suffix;
            // nothing here relates them.
            get
            {
                return this._SenderIdentification;
            }
            set
            {
                this._SenderIdentification = value;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _SenderIdentification;
        
        /// <summary>
        /// There are no comments for ReceiverName in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("ReceiverName")]
        public string ReceiverName
        {
            // The receiver block mirrors the sender block member for member, except for the
            // StrName and CntSubDv spellings.
            get
            {
                return this._ReceiverName;
            }
            set
            {
                this._ReceiverName = value;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _ReceiverName;
        
        /// <summary>
        /// There are no comments for ReceiverLegalName in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("ReceiverLegalName")]
        public string ReceiverLegalName
        {
            // Independent of ReceiverName, just as SenderLegalName is of SenderName; either can be
            // null.
            get
            {
                return this._ReceiverLegalName;
            }
            set
            {
                this._ReceiverLegalName = value;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _ReceiverLegalName;
        
        /// <summary>
        /// There are no comments for ReceiverPostalAddressType in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("ReceiverPostalAddressType")]
        public string ReceiverPostalAddressType
        {
            // Kept as a raw string, with no check that it matches SenderPostalAddressType or any
            // fixed list.
            get
            {
                return this._ReceiverPostalAddressType;
            }
            set
            {
                this._ReceiverPostalAddressType = value;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _ReceiverPostalAddressType;
        
        /// <summary>
        /// There are no comments for ReceiverPostalAddressStrName in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("ReceiverPostalAddressStrName")]
        public string ReceiverPostalAddressStrName
        {
            // Counterpart of SenderPostalAddressStreetName under a shorter name. If the C# member
            // is renamed, OriginalNameAttribute must still say ReceiverPostalAddressStrName to
            // keep the same wire name.
            get
            {
                return this._ReceiverPostalAddressStrName;
            }
            set
            {
                this._ReceiverPostalAddressStrName = value;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _ReceiverPostalAddressStrName;
        
        /// <summary>
        /// There are no comments for ReceiverPostalAddressPostCode in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("ReceiverPostalAddressPostCode")]
        public string ReceiverPostalAddressPostCode
        {
            // A string for the same reason as SenderPostalAddressPostCode: leading zeros and
            // letters must survive.
            get
            {
                return this._ReceiverPostalAddressPostCode;
            }
            set
            {
                this._ReceiverPostalAddressPostCode = value;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _ReceiverPostalAddressPostCode;
        
        /// <summary>
        /// There are no comments for ReceiverPostalAddressTownName in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("ReceiverPostalAddressTownName")]
        public string ReceiverPostalAddressTownName
        {
            get
            {
                return this._ReceiverPostalAddressTownName;
            }
            set
            {
                this._ReceiverPostalAddressTownName = value;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _ReceiverPostalAddressTownName;
        
        /// <summary>
        /// There are no comments for ReceiverPostalAddressCntSubDv in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("ReceiverPostalAddressCntSubDv")]
        public string ReceiverPostalAddressCntSubDv
        {
            // The receiver-side form of the CntrSubDiv member; a mapping that copies the sender
            // value must target this exact name.
            get
            {
                return this._ReceiverPostalAddressCntSubDv;
            }
            set
            {
                this._ReceiverPostalAddressCntSubDv = value;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _ReceiverPostalAddressCntSubDv;
        
        /// <summary>
        /// There are no comments for ReceiverPostalAddressCountry in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("ReceiverPostalAddressCountry")]
        public string ReceiverPostalAddressCountry
        {
            // Stored as given, with no comparison to SenderPostalAddressCountry.
            get
            {
                return this._ReceiverPostalAddressCountry;
            }
            set
            {
                this._ReceiverPostalAddressCountry = value;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _ReceiverPostalAddressCountry;
        
        /// <summary>
        /// There are no comments for ReceiverPostalAddressLine in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("ReceiverPostalAddressLine")]
        public string ReceiverPostalAddressLine
        {
            get
            {
                return this._ReceiverPostalAddressLine;
            }
            set
            {
                this._ReceiverPostalAddressLine = value;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _ReceiverPostalAddressLine;
        
        /// <summary>
        /// There are no comments for ReceiverIdentification in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("ReceiverIdentification")]
        public string ReceiverIdentification
        {
            // Read and written alone; no member in this class is derived from it.
            get
            {
                return this._ReceiverIdentification;
            }
            set
            {
                this._ReceiverIdentification = value;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _ReceiverIdentification;
        
        /// <summary>
        /// There are no comments for SourceType in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("SourceType")]
        public string SourceType
        {
            // A plain string rather than an enum, so an unfamiliar value is stored as received
            // instead of failing while the response is read.
            get
            {
                return this._SourceType;
            }
            set
            {
                this._SourceType = value;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _SourceType;
        
        /// <summary>
        /// There are no comments for ImportLog in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("ImportLog")]
        public string ImportLog
        {
            // Free text with no size limit imposed by this class.
            get
            {
                return this._ImportLog;
            }
            // Assigning replaces the whole text. To add to the log, read it, concatenate, and
            // assign the result back.
            set
            {
                this._ImportLog = value;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _ImportLog;
        
        /// <summary>
        /// There are no comments for CreationDateTime in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("CreationDateTime")]
        public global::System.DateTimeOffset CreationDateTime
        {
            // A value type, so an instance built with new and never assigned reads
            // DateTimeOffset.MinValue; the factory is the shown way to set it at construction.
            get
            {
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
        /// There are no comments for ModificationDateTime in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("ModificationDateTime")]
        public global::System.DateTimeOffset ModificationDateTime
        {
            // Not updated automatically when other setters run. A caller that changes the group
            // must assign it if it is meant to move.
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
            // Plain int stored as given, 0 by default; nothing here increments or compares it.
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
            // The key named by KeyAttribute, from which the client builds this group's key
            // segment; for example, Id 7 gives (7). An instance built with new has Id 0 until
            // assigned.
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
        /// Long, so ids beyond the int range fit.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private long _Id;
        #endregion
        #region Navigation Properties
        /// <summary>
        /// There are no comments for ParentFile in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("ParentFile")]
        public AlreDor.BL.ODataService.MiroLin.Tech.BL.ExportImport.IncomingFile ParentFile
        {
            // Null unless the query expanded ParentFile or the context loaded the property;
            // reading it sends no request.
            get
            {
                return this._ParentFile;
            }
            // Assigning only changes this reference. The link on the service side changes only if
            // the context is told, for example with SetLink, before SaveChanges.
            set
            {
                this._ParentFile = value;
            }
        }
        
        /// <summary>
        /// Holds the IncomingFile entity itself, unlike the query object that
        /// BillingStatementGroupSingle.ParentFile caches.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private AlreDor.BL.ODataService.MiroLin.Tech.BL.ExportImport.IncomingFile _ParentFile;
        #endregion
    }
}
