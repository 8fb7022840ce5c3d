namespace AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Reporting.Filters
{
    
    /// <summary>
    /// There are no comments for RcnSortingFields in the schema.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("RcnSortingFields")]
    public enum RcnSortingFields : byte
    {
        
        /// <summary>
        /// There are no comments for BtcTypeCode in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("BtcTypeCode")]
        BtcTypeCode = 1,
        
        /// <summary>
        /// There are no comments for TrxGlDate in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("TrxGlDate")]
        TrxGlDate = 2,
        
        /// <summary>
        /// There are no comments for ValueDate in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("ValueDate")]
        ValueDate = 3,
        
        /// <summary>
        /// There are no comments for Description in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("Description")]
        Description = 4,
        
        /// <summary>
        /// There are no comments for IsReconciled in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("IsReconciled")]
        IsReconciled = 5,
        
        /// <summary>
        /// There are no comments for CheckNumber in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("CheckNumber")]
        CheckNumber = 6,
        
        /// <summary>
        /// There are no comments for Amount in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("Amount")]
        Amount = 7,
    }
    
    /// <summary>
    /// There are no comments for RcnSubTotalFields in the schema.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("RcnSubTotalFields")]
    public enum RcnSubTotalFields : byte
    {
        
        /// <summary>
        /// There are no comments for None in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("None")]
        None = 0,
        
        /// <summary>
        /// There are no comments for BtcTypeCode in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("BtcTypeCode")]
        BtcTypeCode = 1,
        
        /// <summary>
        /// There are no comments for TrxGlDate in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("TrxGlDate")]
        TrxGlDate = 2,
        
        /// <summary>
        /// There are no comments for ValueDate in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("ValueDate")]
        ValueDate = 3,
    }
}
