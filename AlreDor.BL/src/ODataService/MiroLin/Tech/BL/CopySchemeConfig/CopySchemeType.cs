namespace AlreDor.BL.ODataService.MiroLin.Tech.BL.CopySchemeConfig
{
    
    /// <summary>
    /// There are no comments for CopySchemeType in the schema.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("CopySchemeType")]
    public enum CopySchemeType : byte
    {
        
        /// <summary>
        /// There are no comments for Reconciliation in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("Reconciliation")]
        Reconciliation = 0,
        
        /// <summary>
        /// There are no comments for Generation in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("Generation")]
        Generation = 1,
    }
}
