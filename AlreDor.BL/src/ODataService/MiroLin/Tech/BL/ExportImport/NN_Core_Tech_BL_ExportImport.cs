namespace AlreDor.BL.ODataService.MiroLin.Tech.BL.ExportImport
{
    
    /// <summary>
    /// There are no comments for BillingChargeMethodEnum in the schema.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("BillingChargeMethodEnum")]
    public enum BillingChargeMethodEnum
    {
        
        /// <summary>
        /// There are no comments for UPRC in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("UPRC")]
        UPRC = 1,
        
        /// <summary>
        /// There are no comments for STAM in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("STAM")]
        STAM = 2,
        
        /// <summary>
        /// There are no comments for BCHG in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("BCHG")]
        BCHG = 3,
        
        /// <summary>
        /// There are no comments for DPRC in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("DPRC")]
        DPRC = 4,
        
        /// <summary>
        /// There are no comments for FCHG in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("FCHG")]
        FCHG = 5,
        
        /// <summary>
        /// There are no comments for LPRC in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("LPRC")]
        LPRC = 6,
        
        /// <summary>
        /// There are no comments for MCHG in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("MCHG")]
        MCHG = 7,
        
        /// <summary>
        /// There are no comments for MXRD in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("MXRD")]
        MXRD = 8,
        
        /// <summary>
        /// There are no comments for TIR1 in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("TIR1")]
        TIR1 = 9,
        
        /// <summary>
        /// There are no comments for TIR2 in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("TIR2")]
        TIR2 = 10,
        
        /// <summary>
        /// There are no comments for TIR3 in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("TIR3")]
        TIR3 = 11,
        
        /// <summary>
        /// There are no comments for TIR4 in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("TIR4")]
        TIR4 = 12,
        
        /// <summary>
        /// There are no comments for TIR5 in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("TIR5")]
        TIR5 = 13,
        
        /// <summary>
        /// There are no comments for TIR6 in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("TIR6")]
        TIR6 = 14,
        
        /// <summary>
        /// There are no comments for TIR7 in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("TIR7")]
        TIR7 = 15,
        
        /// <summary>
        /// There are no comments for TIR8 in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("TIR8")]
        TIR8 = 16,
        
        /// <summary>
        /// There are no comments for TIR9 in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("TIR9")]
        TIR9 = 17,
        
        /// <summary>
        /// There are no comments for TPRC in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("TPRC")]
        TPRC = 18,
        
        /// <summary>
        /// There are no comments for ZPRC in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("ZPRC")]
        ZPRC = 19,
        
        /// <summary>
        /// There are no comments for BBSE in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("BBSE")]
        BBSE = 20,
    }
    
    /// <summary>
    /// There are no comments for BillingCurrencyTypeEnum in the schema.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("BillingCurrencyTypeEnum")]
    public enum BillingCurrencyTypeEnum
    {
        
        /// <summary>
        /// There are no comments for ACCT in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("ACCT")]
        ACCT = 1,
        
        /// <summary>
        /// There are no comments for STLM in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("STLM")]
        STLM = 2,
        
        /// <summary>
        /// There are no comments for PRCG in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("PRCG")]
        PRCG = 3,
        
        /// <summary>
        /// There are no comments for HOST in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("HOST")]
        HOST = 4,
    }
    
    /// <summary>
    /// There are no comments for BillingStatementAccountLevelEnum in the schema.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("BillingStatementAccountLevelEnum")]
    public enum BillingStatementAccountLevelEnum
    {
        
        /// <summary>
        /// There are no comments for INTM in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("INTM")]
        INTM = 1,
        
        /// <summary>
        /// There are no comments for SMRY in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("SMRY")]
        SMRY = 2,
        
        /// <summary>
        /// There are no comments for DETL in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("DETL")]
        DETL = 3,
    }
    
    /// <summary>
    /// There are no comments for BillingStatementCompensationMethodEnum in the schema.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("BillingStatementCompensationMethodEnum")]
    public enum BillingStatementCompensationMethodEnum
    {
        
        /// <summary>
        /// There are no comments for NOCP in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("NOCP")]
        NOCP = 1,
        
        /// <summary>
        /// There are no comments for DBTD in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("DBTD")]
        DBTD = 2,
        
        /// <summary>
        /// There are no comments for INVD in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("INVD")]
        INVD = 3,
        
        /// <summary>
        /// There are no comments for DDBT in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("DDBT")]
        DDBT = 4,
    }
    
    /// <summary>
    /// There are no comments for BillingStatementStatusEnum in the schema.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("BillingStatementStatusEnum")]
    public enum BillingStatementStatusEnum
    {
        
        /// <summary>
        /// There are no comments for ORGN in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("ORGN")]
        ORGN = 1,
        
        /// <summary>
        /// There are no comments for RPLC in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("RPLC")]
        RPLC = 2,
        
        /// <summary>
        /// There are no comments for TEST in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("TEST")]
        TEST = 3,
    }
    
    /// <summary>
    /// There are no comments for BillingTaxCalculationMethodEnum in the schema.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("BillingTaxCalculationMethodEnum")]
    public enum BillingTaxCalculationMethodEnum
    {
        
        /// <summary>
        /// There are no comments for NTAX in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("NTAX")]
        NTAX = 1,
        
        /// <summary>
        /// There are no comments for MTDA in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("MTDA")]
        MTDA = 2,
        
        /// <summary>
        /// There are no comments for MTDB in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("MTDB")]
        MTDB = 3,
        
        /// <summary>
        /// There are no comments for MTDC in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("MTDC")]
        MTDC = 4,
        
        /// <summary>
        /// There are no comments for MTDD in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("MTDD")]
        MTDD = 5,
        
        /// <summary>
        /// There are no comments for UDFD in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("UDFD")]
        UDFD = 6,
    }
    
    /// <summary>
    /// There are no comments for DTSTaxCalculationMethodEnum in the schema.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("DTSTaxCalculationMethodEnum")]
    public enum DTSTaxCalculationMethodEnum
    {
        
        /// <summary>
        /// There are no comments for A in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("A")]
        A = 1,
        
        /// <summary>
        /// There are no comments for B in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("B")]
        B = 2,
        
        /// <summary>
        /// There are no comments for D in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("D")]
        D = 3,
    }
    
    /// <summary>
    /// There are no comments for DecimalFormatEnum in the schema.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("DecimalFormatEnum")]
    public enum DecimalFormatEnum : byte
    {
        
        /// <summary>
        /// There are no comments for Comma in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("Comma")]
        Comma = 0,
        
        /// <summary>
        /// There are no comments for Dot in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("Dot")]
        Dot = 1,
        
        /// <summary>
        /// There are no comments for None in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("None")]
        None = 2,
    }
    
    /// <summary>
    /// There are no comments for ImportErrorLevel in the schema.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("ImportErrorLevel")]
    public enum ImportErrorLevel : byte
    {
        
        /// <summary>
        /// There are no comments for Warning in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("Warning")]
        Warning = 0,
        
        /// <summary>
        /// There are no comments for Error in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("Error")]
        Error = 1,
        
        /// <summary>
        /// There are no comments for Fatal in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("Fatal")]
        Fatal = 2,
    }
    
    /// <summary>
    /// There are no comments for IncomingFileState in the schema.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("IncomingFileState")]
    public enum IncomingFileState : byte
    {
        
        /// <summary>
        /// There are no comments for New in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("New")]
        New = 0,
        
        /// <summary>
        /// There are no comments for InProcess in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("InProcess")]
        InProcess = 1,
        
        /// <summary>
        /// There are no comments for DuplicatedNotAllowed in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("DuplicatedNotAllowed")]
        DuplicatedNotAllowed = 2,
        
        /// <summary>
        /// There are no comments for Failed in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("Failed")]
        Failed = 3,
        
        /// <summary>
        /// There are no comments for Imported in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("Imported")]
        Imported = 4,
        
        /// <summary>
        /// There are no comments for ImportedWithRejects in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("ImportedWithRejects")]
        ImportedWithRejects = 5,
    }
    
    /// <summary>
    /// There are no comments for PostProcessFieldType in the schema.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("PostProcessFieldType")]
    public enum PostProcessFieldType
    {
        
        /// <summary>
        /// There are no comments for Default in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("Default")]
        Default = 0,
        
        /// <summary>
        /// There are no comments for Lookup in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("Lookup")]
        Lookup = 1,
        
        /// <summary>
        /// There are no comments for DuplicateFileField in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("DuplicateFileField")]
        DuplicateFileField = 2,
    }
    
    /// <summary>
    /// There are no comments for RejectState in the schema.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("RejectState")]
    public enum RejectState : byte
    {
        
        /// <summary>
        /// There are no comments for New in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("New")]
        New = 0,
        
        /// <summary>
        /// There are no comments for ReimportFailed in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("ReimportFailed")]
        ReimportFailed = 1,
        
        /// <summary>
        /// There are no comments for Permanent in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("Permanent")]
        Permanent = 2,
        
        /// <summary>
        /// There are no comments for ImportedWithEdit in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("ImportedWithEdit")]
        ImportedWithEdit = 3,
    }
    
    /// <summary>
    /// There are no comments for ServicePaymentMethodEnum in the schema.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("ServicePaymentMethodEnum")]
    public enum ServicePaymentMethodEnum
    {
        
        /// <summary>
        /// There are no comments for BCMP in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("BCMP")]
        BCMP = 1,
        
        /// <summary>
        /// There are no comments for FLAT in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("FLAT")]
        FLAT = 2,
        
        /// <summary>
        /// There are no comments for PVCH in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("PVCH")]
        PVCH = 3,
        
        /// <summary>
        /// There are no comments for INVS in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("INVS")]
        INVS = 4,
        
        /// <summary>
        /// There are no comments for WVED in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("WVED")]
        WVED = 5,
        
        /// <summary>
        /// There are no comments for FREE in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("FREE")]
        FREE = 6,
    }
    
    /// <summary>
    /// There are no comments for ServiceTaxDesignationEnum in the schema.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("ServiceTaxDesignationEnum")]
    public enum ServiceTaxDesignationEnum
    {
        
        /// <summary>
        /// There are no comments for XMPT in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("XMPT")]
        XMPT = 1,
        
        /// <summary>
        /// There are no comments for ZERO in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("ZERO")]
        ZERO = 2,
        
        /// <summary>
        /// There are no comments for TAXE in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("TAXE")]
        TAXE = 3,
    }
    
    /// <summary>
    /// There are no comments for StructureFieldType in the schema.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("StructureFieldType")]
    public enum StructureFieldType : byte
    {
        
        /// <summary>
        /// There are no comments for Property in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("Property")]
        Property = 0,
        
        /// <summary>
        /// There are no comments for RowStart in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("RowStart")]
        RowStart = 1,
        
        /// <summary>
        /// There are no comments for DetailStart in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("DetailStart")]
        DetailStart = 2,
        
        /// <summary>
        /// There are no comments for DetailSeparator in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("DetailSeparator")]
        DetailSeparator = 3,
        
        /// <summary>
        /// There are no comments for DetailEnd in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("DetailEnd")]
        DetailEnd = 4,
        
        /// <summary>
        /// There are no comments for Dummy in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("Dummy")]
        Dummy = 5,
    }
    
    /// <summary>
    /// There are no comments for StructureRowType in the schema.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("StructureRowType")]
    public enum StructureRowType : byte
    {
        
        /// <summary>
        /// There are no comments for Fixed in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("Fixed")]
        Fixed = 0,
        
        /// <summary>
        /// There are no comments for Variable in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("Variable")]
        Variable = 1,
        
        /// <summary>
        /// There are no comments for ProcessedByClint in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("ProcessedByClint")]
        ProcessedByClint = 2,
    }
}
