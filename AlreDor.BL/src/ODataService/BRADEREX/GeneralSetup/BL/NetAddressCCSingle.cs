/*
 * Builds OData query paths that address one NetAddressCC and lead from it to its NetAddressType
 * and its owning Company. Type and Owner each throw if the current query is not composable.
 * Otherwise each builds, once, a query object on the same DataServiceContext with this path plus
 * its own segment, then caches and returns it. Later reads return the cached object.
 */
namespace AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL
{
    /// <summary>
    /// The class that represents the function singleton NetAddressCCSingle.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("NetAddressCCSingle")]
    public partial class NetAddressCCSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<BL.NetAddressCC>
    {
        /// <summary>
        /// Null until Type is first read, then reused.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private BL.NetAddressTypeSingle _Type;
        /// <summary>
        /// Null until Owner is first read, then reused.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private BL.CompanySingle _Owner;
        /// <summary>
        /// Initialize a new NetAddressCCSingle object.
        /// </summary>
        public NetAddressCCSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path)
        {
        }
        /// <summary>
        /// Initialize a new NetAddressCCSingle object.
        /// </summary>
        public NetAddressCCSingle(global::Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable)
        {
        }
        /// <summary>
        /// Initialize a new NetAddressCCSingle object.
        /// </summary>
        public NetAddressCCSingle(global::Microsoft.OData.Client.DataServiceQuerySingle<BL.NetAddressCC> query) : 
                base(query)
        {
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Type")]
        public BL.NetAddressTypeSingle Type
        {
            get
            {
                // Without this check, a segment would be added to a query that cannot take one.
                if ((this.IsComposable == false))
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                // Created once per instance, so reads after the first give back the same object.
                if ((this._Type == null))
                {
                    // The path gains a trailing Type segment, e.g. …/NetAddressCCs(3)/Type.
                    this._Type = new BL.NetAddressTypeSingle(this.Context, this.GetPath("Type"));
                }
                return this._Type;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Owner")]
        public BL.CompanySingle Owner
        {
            get
            {
                // Same guard as Type, checked before the cache so the rule holds on every read.
                if ((this.IsComposable == false))
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Owner == null))
                {
                    // Gives a CompanySingle for the owner, addressed as this path plus "Owner".
                    this._Owner = new BL.CompanySingle(this.Context, this.GetPath("Owner"));
                }
                return this._Owner;
            }
        }
    }
}
