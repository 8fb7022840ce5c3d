namespace AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL
{
    /// <summary>
    /// There are no comments for NetAddressTypeSingle in the schema.
    /// </summary>
    /// <KeyProperties>
    /// Id
    /// </KeyProperties>
    [global::Microsoft.OData.Client.OriginalNameAttribute("NetAddressTypeSingle")]
    public partial class NetAddressTypeSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<NetAddressType>
    {
        /// <summary>
        /// Initialize a new NetAddressTypeSingle object.
        /// </summary>
        public NetAddressTypeSingle(global::Microsoft.OData.Client.DataServiceContext context, string path)
            : base(context, path)
        {
        }

        /// <summary>
        /// Initialize a new NetAddressTypeSingle object.
        /// </summary>
        public NetAddressTypeSingle(global::Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable)
            : base(context, path, isComposable)
        {
        }

        /// <summary>
        /// Initialize a new NetAddressTypeSingle object.
        /// </summary>
        public NetAddressTypeSingle(global::Microsoft.OData.Client.DataServiceQuerySingle<NetAddressType> query)
            : base(query)
        {
        }
    }
}
