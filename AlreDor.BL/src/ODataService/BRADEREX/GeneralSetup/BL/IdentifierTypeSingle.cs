namespace AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL
{
    /// <summary>
    /// There are no comments for IdentifierTypeSingle in the schema.
    /// </summary>
    /// <KeyProperties>
    /// Id
    /// </KeyProperties>
    [global::Microsoft.OData.Client.OriginalNameAttribute("IdentifierTypeSingle")]
    public partial class IdentifierTypeSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<IdentifierType>
    {
        /// <summary>
        /// Initialize a new IdentifierTypeSingle object.
        /// </summary>
        public IdentifierTypeSingle(global::Microsoft.OData.Client.DataServiceContext context, string path)
            : base(context, path)
        {
        }

        /// <summary>
        /// Initialize a new IdentifierTypeSingle object.
        /// </summary>
        public IdentifierTypeSingle(global::Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable)
            : base(context, path, isComposable)
        {
        }

        /// <summary>
        /// Initialize a new IdentifierTypeSingle object.
        /// </summary>
        public IdentifierTypeSingle(global::Microsoft.OData.Client.DataServiceQuerySingle<IdentifierType> query)
            : base(query)
        {
        }
    }
}
