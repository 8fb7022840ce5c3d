namespace AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data
{
    
    /// <summary>
    /// There are no comments for BalTypeRec in the schema.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("BalTypeRec")]
    public enum BalTypeRec : byte
    {
        
        /// <summary>
        /// There are no comments for BookTp in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("BookTp")]
        BookTp = 0,
    }
    
    /// <summary>
    /// There are no comments for RcnStatsDateFilterType in the schema.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("RcnStatsDateFilterType")]
    public enum RcnStatsDateFilterType
    {
        
        /// <summary>
        /// There are no comments for TrnDate in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("TrnDate")]
        TrnDate = 0,
        
        /// <summary>
        /// There are no comments for ModificationDate in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("ModificationDate")]
        ModificationDate = 1,
    }
    
    /// <summary>
    /// There are no comments for RcnStatsDimention in the schema.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("RcnStatsDimention")]
    public enum RcnStatsDimention
    {
        
        /// <summary>
        /// There are no comments for Account in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("Account")]
        Account = 0,
        
        /// <summary>
        /// There are no comments for Company in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("Company")]
        Company = 1,
        
        /// <summary>
        /// There are no comments for Bank in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("Bank")]
        Bank = 2,
        
        /// <summary>
        /// There are no comments for Branch in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("Branch")]
        Branch = 3,
        
        /// <summary>
        /// There are no comments for BTC in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("BTC")]
        BTC = 4,
        
        /// <summary>
        /// There are no comments for Process in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("Process")]
        Process = 5,
        
        /// <summary>
        /// There are no comments for Rule in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("Rule")]
        Rule = 6,
    }
    
    /// <summary>
    /// There are no comments for StatementOriginRec in the schema.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("StatementOriginRec")]
    public enum StatementOriginRec : byte
    {
        
        /// <summary>
        /// There are no comments for Imported in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("Imported")]
        Imported = 0,
        
        /// <summary>
        /// There are no comments for ImportedEdtMisc in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("ImportedEdtMisc")]
        ImportedEdtMisc = 1,
        
        /// <summary>
        /// There are no comments for ImportedEdtAmount in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("ImportedEdtAmount")]
        ImportedEdtAmount = 2,
        
        /// <summary>
        /// There are no comments for ManualCreated in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("ManualCreated")]
        ManualCreated = 3,
        
        /// <summary>
        /// There are no comments for Balancing in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("Balancing")]
        Balancing = 4,
        
        /// <summary>
        /// There are no comments for InitialOrCorrection in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("InitialOrCorrection")]
        InitialOrCorrection = 5,
    }
}
