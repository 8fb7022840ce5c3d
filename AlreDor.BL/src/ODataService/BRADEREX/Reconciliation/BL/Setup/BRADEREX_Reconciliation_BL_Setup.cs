namespace AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup
{
    
    /// <summary>
    /// There are no comments for DiscrepancyApplicability in the schema.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("DiscrepancyApplicability")]
    [global::System.Flags()]
    public enum DiscrepancyApplicability : byte
    {
        
        /// <summary>
        /// There are no comments for Automatic in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("Automatic")]
        Automatic = 1,
        
        /// <summary>
        /// There are no comments for ManualRec in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("ManualRec")]
        ManualRec = 2,
    }
    
    /// <summary>
    /// There are no comments for RecDirectionOptions in the schema.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("RecDirectionOptions")]
    public enum RecDirectionOptions : byte
    {
        
        /// <summary>
        /// There are no comments for OppositDirection in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("OppositDirection")]
        OppositDirection = 0,
        
        /// <summary>
        /// There are no comments for SameDirection in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("SameDirection")]
        SameDirection = 1,
    }
}
