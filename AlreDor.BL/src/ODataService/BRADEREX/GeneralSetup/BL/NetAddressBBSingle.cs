/*
 * Builds OData query paths that address one NetAddressBB and lead from it to its NetAddressType
 * and its owning BankBranch. Reading Type or Owner first checks IsComposable and throws if the
 * query cannot be extended. Otherwise it makes a query object on the same DataServiceContext,
 * whose path is this one plus the segment name. That object is cached in a private field, so each
 * property creates its object at most once for this instance.
 */
namespace AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL
{
    /// <summary>
    /// The class that represents the function singleton NetAddressBBSingle.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("NetAddressBBSingle")]
    public partial class NetAddressBBSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<BL.NetAddressBB>
    {
        /// <summary>
        /// Holds the NetAddressTypeSingle made on the first read of Type; null before that.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private BL.NetAddressTypeSingle _Type;
        /// <summary>
        /// Holds the BankBranchSingle made on the first read of Owner; null before that.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private BL.BankBranchSingle _Owner;
        /// <summary>
        /// Initialize a new NetAddressBBSingle object.
        /// </summary>
        public NetAddressBBSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path)
        {
        }
        /// <summary>
        /// Initialize a new NetAddressBBSingle object.
        /// </summary>
        public NetAddressBBSingle(global::Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable)
        {
        }
        /// <summary>
        /// Initialize a new NetAddressBBSingle object.
        /// </summary>
        public NetAddressBBSingle(global::Microsoft.OData.Client.DataServiceQuerySingle<BL.NetAddressBB> query) : 
                base(query)
        {
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Type")]
        public BL.NetAddressTypeSingle Type
        {
            get
            {
                // Checked on every read, even when _Type is already cached, so a non-composable
                // query never returns a navigation object.
                if ((this.IsComposable == false))
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                // Lazy creation: the first read builds the object and later reads reuse it.
                if ((this._Type == null))
                {
                    // For example, a path ending in NetAddressBBs(7) becomes one ending in
                    // NetAddressBBs(7)/Type.
                    this._Type = new BL.NetAddressTypeSingle(this.Context, this.GetPath("Type"));
                }
                return this._Type;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Owner")]
        public BL.BankBranchSingle Owner
        {
            get
            {
                // Same composability guard as Type; the exception text names the previous query
                // step as the problem.
                if ((this.IsComposable == false))
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Owner == null))
                {
                    // Here the owner is a BankBranchSingle, not a CompanySingle as in the other
                    // Owner properties, with the path extended by "Owner".
                    this._Owner = new BL.BankBranchSingle(this.Context, this.GetPath("Owner"));
                }
                return this._Owner;
            }
        }
    }
}
