/*
 * Builds OData query paths that address one ContactPhoneCC and lead from it to its Type and its
 * Owner. Each navigation property first checks that the current query can be extended. It then
 * builds a PhoneTypeSingle or CompanySingle on the same DataServiceContext, with the current path
 * plus the property's segment. The new object is kept in a backing field, so later reads return
 * that same object.
 */
namespace AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL
{
    /// <summary>
    /// The class that represents the function singleton ContactPhoneCCSingle.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("ContactPhoneCCSingle")]
    public partial class ContactPhoneCCSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<BL.ContactPhoneCC>
    {
        /// <summary>
        /// Null until Type is first read; after that it holds the object that Type returns on every
        /// later read.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private BL.PhoneTypeSingle _Type;
        /// <summary>
        /// Null until Owner is first read; after that it holds the CompanySingle that Owner
        /// returns.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private BL.CompanySingle _Owner;
        /// <summary>
        /// Initialize a new ContactPhoneCCSingle object.
        /// </summary>
        public ContactPhoneCCSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path)
        {
        }
        /// <summary>
        /// Initialize a new ContactPhoneCCSingle object.
        /// </summary>
        public ContactPhoneCCSingle(global::Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable)
        {
        }
        /// <summary>
        /// Initialize a new ContactPhoneCCSingle object.
        /// </summary>
        public ContactPhoneCCSingle(global::Microsoft.OData.Client.DataServiceQuerySingle<BL.ContactPhoneCC> query) : 
                base(query)
        {
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Type")]
        public BL.PhoneTypeSingle Type
        {
            get
            {
                // A query that is not composable cannot take more path segments, so navigation
                // stops here before any object is built or cached.
                if ((this.IsComposable == false))
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                // Built only on the first read, so repeated reads share one instance instead of
                // creating a new query object each time.
                if ((this._Type == null))
                {
                    // GetPath("Type") adds the Type segment to this query's path, for example
                    // …/ContactPhoneCCs(5) becomes …/ContactPhoneCCs(5)/Type.
                    this._Type = new BL.PhoneTypeSingle(this.Context, this.GetPath("Type"));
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
                // Same guard as Type: a non-composable query throws before _Owner is touched.
                if ((this.IsComposable == false))
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Owner == null))
                {
                    // The Owner path is this path plus "Owner", built on the shared Context so its
                    // results go to the same client.
                    this._Owner = new BL.CompanySingle(this.Context, this.GetPath("Owner"));
                }
                return this._Owner;
            }
        }
    }
}
