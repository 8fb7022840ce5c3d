namespace AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL
{
    /// <summary>
    /// There are no comments for PhoneTypeSingle in the schema.
    /// </summary>
    /// <KeyProperties>
    /// Id
    /// </KeyProperties>
    [global::Microsoft.OData.Client.OriginalNameAttribute("PhoneTypeSingle")]
    public partial class PhoneTypeSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<PhoneType>
    {
        /// <summary>
        /// Initialize a new PhoneTypeSingle object.
        /// </summary>
        public PhoneTypeSingle(global::Microsoft.OData.Client.DataServiceContext context, string path)
            : base(context, path)
        {
        }

        /// <summary>
        /// Initialize a new PhoneTypeSingle object.
        /// </summary>
        public PhoneTypeSingle(global::Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable)
            : base(context, path, isComposable)
        {
        }

        /// <summary>
        /// Initialize a new PhoneTypeSingle object.
        /// </summary>
        public PhoneTypeSingle(global::Microsoft.OData.Client.DataServiceQuerySingle<PhoneType> query)
            : base(query)
        {
        }
    }
}
