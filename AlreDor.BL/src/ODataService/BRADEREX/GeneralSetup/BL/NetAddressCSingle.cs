/*
 * Builds OData query paths that address one NetAddressC and lead from it to its NetAddressType and
 * its owning Company. Reading Type or Owner checks that the query is composable and throws
 * NotSupportedException if it is not. On the first allowed read, it builds a query object on the
 * same DataServiceContext, with the property's segment added to this path. That object is cached,
 * and later reads return it.
 */
namespace AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL
{
    /// <summary>
    /// The class that represents the function singleton NetAddressCSingle.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("NetAddressCSingle")]
    public partial class NetAddressCSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<BL.NetAddressC>
    {
        /// <summary>
        /// Cache for the Type query object; stays null until Type is read.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private BL.NetAddressTypeSingle _Type;
        /// <summary>
        /// Cache for the Owner query object; stays null until Owner is read.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private BL.CompanySingle _Owner;
        /// <summary>
        /// Initialize a new NetAddressCSingle object.
        /// </summary>
        public NetAddressCSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path)
        {
        }
        /// <summary>
        /// Initialize a new NetAddressCSingle object.
        /// </summary>
        public NetAddressCSingle(global::Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable)
        {
        }
        /// <summary>
        /// Initialize a new NetAddressCSingle object.
        /// </summary>
        public NetAddressCSingle(global::Microsoft.OData.Client.DataServiceQuerySingle<BL.NetAddressC> query) : 
                base(query)
        {
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Type")]
        public BL.NetAddressTypeSingle Type
        {
            get
            {
                // A non-composable query cannot be extended, so the property fails before building
                // anything.
                if ((this.IsComposable == false))
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                // The null test makes creation lazy, and each instance creates at most one
                // NetAddressTypeSingle.
                if ((this._Type == null))
                {
                    // Shares this Context; the path ends in the Type segment, e.g.
                    // …/NetAddressCs(9)/Type.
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
                // Same composability rule as Type.
                if ((this.IsComposable == false))
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Owner == null))
                {
                    // The owner query uses the same Context and this path plus "Owner", and is
                    // kept for later reads.
                    this._Owner = new BL.CompanySingle(this.Context, this.GetPath("Owner"));
                }
                return this._Owner;
            }
        }
    }
}
