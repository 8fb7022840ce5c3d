namespace AlreDor.BL.ODataService.MiroLin.BL.Validation.CustomValidation.IBAN
{
    
    /// <summary>
    /// There are no comments for AccountIDType in the schema.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("AccountIDType")]
    public enum AccountIDType : byte
    {
        
        /// <summary>
        /// There are no comments for Local in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("Local")]
        Local = 0,
        
        /// <summary>
        /// There are no comments for Iban in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("Iban")]
        Iban = 1,
        
        /// <summary>
        /// There are no comments for FreeForm in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("FreeForm")]
        FreeForm = 2,
    }
}
