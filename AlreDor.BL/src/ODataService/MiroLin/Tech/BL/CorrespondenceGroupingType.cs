namespace AlreDor.BL.ODataService.MiroLin.Tech.BL
{
    
    /// <summary>
    /// There are no comments for CorrespondenceGroupingType in the schema.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("CorrespondenceGroupingType")]
    public enum CorrespondenceGroupingType : byte
    {
        
        /// <summary>
        /// There are no comments for One in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("One")]
        One = 0,
        
        /// <summary>
        /// There are no comments for Group in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("Group")]
        Group = 1,
        
        /// <summary>
        /// There are no comments for Exact in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("Exact")]
        Exact = 2,
    }
}
