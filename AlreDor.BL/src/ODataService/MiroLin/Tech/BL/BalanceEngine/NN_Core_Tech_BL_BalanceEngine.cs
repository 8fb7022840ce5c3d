namespace AlreDor.BL.ODataService.MiroLin.Tech.BL.BalanceEngine
{
    
    /// <summary>
    /// There are no comments for BalRecordType in the schema.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("BalRecordType")]
    public enum BalRecordType : byte
    {
        
        /// <summary>
        /// There are no comments for Initial in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("Initial")]
        Initial = 1,
        
        /// <summary>
        /// There are no comments for Correction in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("Correction")]
        Correction = 2,
    }
    
    /// <summary>
    /// There are no comments for ReconciledEntityDefStatus in the schema.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("ReconciledEntityDefStatus")]
    public enum ReconciledEntityDefStatus : byte
    {
        
        /// <summary>
        /// There are no comments for NotReconciled in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("NotReconciled")]
        NotReconciled = 0,
        
        /// <summary>
        /// There are no comments for Reconciled in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("Reconciled")]
        Reconciled = 2,
    }
    
    /// <summary>
    /// There are no comments for ReconciledEntityState in the schema.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("ReconciledEntityState")]
    public enum ReconciledEntityState : byte
    {
        
        /// <summary>
        /// There are no comments for NotReconciled in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("NotReconciled")]
        NotReconciled = 0,
        
        /// <summary>
        /// There are no comments for PreReconciled in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("PreReconciled")]
        PreReconciled = 1,
        
        /// <summary>
        /// There are no comments for Reconciled in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("Reconciled")]
        Reconciled = 2,
        
        /// <summary>
        /// There are no comments for PreCanceled in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("PreCanceled")]
        PreCanceled = 3,
        
        /// <summary>
        /// There are no comments for Canceled in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("Canceled")]
        Canceled = 4,
    }
}
