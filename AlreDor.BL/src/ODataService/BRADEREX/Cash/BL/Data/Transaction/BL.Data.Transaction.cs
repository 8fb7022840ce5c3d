namespace AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.Transaction
{
    /// <summary>
    /// There are no comments for CashNamespace.BL.Data.Transaction.TransactionGeneralInfo_1OfCashTransactionType in the schema.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("TransactionGeneralInfo_1OfCashTransactionType")]
    public class TransactionGeneralInfo_1OfCashTransactionType
    {
        
        /// <summary>
        /// There are no comments for Property TrnNumber in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _TrnNumber;
        /// <summary>
        /// There are no comments for Property TrnNumber in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("TrnNumber")]
        public string TrnNumber
        {
            // This is a plain holder with no validation, so null and empty numbers are kept and
            // sent as they are.
            get
            {
                return this._TrnNumber;
            }
            set
            {
                this._TrnNumber = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Description in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _Description;
        /// <summary>
        /// There are no comments for Property Description in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Description")]
        public string Description
        {
            get
            {
                return this._Description;
            }
            set
            {
                this._Description = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Type in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.Transaction.CashTransactionType _Type;
        /// <summary>
        /// There are no comments for Property Type in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Type")]
        public AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.Transaction.CashTransactionType Type
        {
            // Type holds the transaction type used as the generic argument of the general info. It
            // is stored without checking.
            get
            {
                return this._Type;
            }
            set
            {
                this._Type = value;
            }
        }
    }
    /// <summary>
    /// There are no comments for CashNamespace.BL.Data.Transaction.TransactionAdditionalInfo in the schema.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("TransactionAdditionalInfo")]
    public class TransactionAdditionalInfo
    {
        
        /// <summary>
        /// There are no comments for Property Notes in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _Notes;
        /// <summary>
        /// There are no comments for Property Notes in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Notes")]
        public string Notes
        {
            // Notes is a free-text value with no length or null check on the client.
            get
            {
                return this._Notes;
            }
            set
            {
                this._Notes = value;
            }
        }
    }
    /// <summary>
    /// There are no comments for CashNamespace.BL.Data.Transaction.TAdditionalInfo in the schema.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("TAdditionalInfo")]
    public class TAdditionalInfo : AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.Transaction.TransactionAdditionalInfo
    {
    }
    /// <summary>
    /// There are no comments for Microsoft.OData.Client.DataServiceQuerySingle`1[[AlreDor.Cash.BL.Data.Transaction.BaseTransaction`5[[AlreDor.Cash.BL.Data.Transaction.TransactionGeneralInfo`1[[AlreDor.Cash.BL.Setup.Transaction.CashTransactionType, IxnedorPlug.BL, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null]], IxnedorPlug.BL, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null],IxnedorInd.TCode.BL.Transaction.TransactionAdditionalInfo,[AlreDor.Cash.BL.Setup.Transaction.CashTransactionType, IxnedorPlug.BL, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null],IxnedorInd.TCode.BL.Transaction.TransactionApproval,IxnedorInd.MiroLin.Tech.BL.Transactions.TransactionExtension]], IxnedorPlug.BL, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null] in the schema.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("BaseTransaction_5OfTGeneralInfo_TParticipants_TProperties_TAdditionalInfo_TrTypeSingle")]
    public class BaseTransaction_5OfTGeneralInfo_TParticipants_TProperties_TAdditionalInfo_TrTypeSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.Transaction.BaseTransaction_5OfTGeneralInfo_TParticipants_TProperties_TAdditionalInfo_TrType>
    {
        
        /// <summary>
        /// There are no comments for CashFlows in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashFlow> _CashFlows;
        /// <summary>
        /// There are no comments for ApprovalRule in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private AlreDor.BL.ODataService.MiroLin.Tech.BL.EntityApprovalProcess.EntityApprovalRuleSingle _ApprovalRule;
        /// <summary>
        /// There are no comments for CreatedBy in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private AlreDor.BL.ODataService.MiroLin.Tech.BL.Users.UserSingle _CreatedBy;
        /// <summary>
        /// There are no comments for ModifiedBy in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private AlreDor.BL.ODataService.MiroLin.Tech.BL.Users.UserSingle _ModifiedBy;
        /// <summary>
        /// Queries built through this constructor are composable by default, so the navigation
        /// properties below can be used.
        /// </summary>
        public BaseTransaction_5OfTGeneralInfo_TParticipants_TProperties_TAdditionalInfo_TrTypeSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path)
        {
        }
        /// <summary>
        /// When isComposable is false, every navigation property below throws instead of building a
        /// path.
        /// </summary>
        public BaseTransaction_5OfTGeneralInfo_TParticipants_TProperties_TAdditionalInfo_TrTypeSingle(global::Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable)
        {
        }
        /// <summary>
        /// This wraps an existing single query and keeps its path, context and composability.
        /// </summary>
        public BaseTransaction_5OfTGeneralInfo_TParticipants_TProperties_TAdditionalInfo_TrTypeSingle(global::Microsoft.OData.Client.DataServiceQuerySingle<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.Transaction.BaseTransaction_5OfTGeneralInfo_TParticipants_TProperties_TAdditionalInfo_TrType> query) : 
                base(query)
        {
        }
        /// <summary>
        /// There are no comments for Microsoft.OData.Client.DataServiceQuery`1[[AlreDor.Cash.BL.Data.CashFlow, IxnedorPlug.BL, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null]] CashFlows in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("CashFlows")]
        public global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashFlow> CashFlows
        {
            get
            {
                // Navigation is only allowed after a composable segment. Without this check, a
                // path would be built behind a function result that cannot be extended.
                if ((base.IsComposable == false))
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                // The query is created once per instance and cached, so repeated reads return the
                // same object and share any options added to it.
                if ((this._CashFlows == null))
                {
                    // The "CashFlows" segment must match the navigation name in the service
                    // metadata. Renaming it would give paths the service rejects.
                    this._CashFlows = base.Context.CreateQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashFlow>(base.GetPath("CashFlows"));
                }
                return this._CashFlows;
            }
        }
        /// <summary>
        /// There are no comments for IxnedorInd.MiroLin.Tech.BL.EntityApprovalProcess.EntityApprovalRuleSingle ApprovalRule in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("ApprovalRule")]
        public AlreDor.BL.ODataService.MiroLin.Tech.BL.EntityApprovalProcess.EntityApprovalRuleSingle ApprovalRule
        {
            get
            {
                // The composability check runs before the cache, so even an already cached rule is
                // not returned from a non-composable query.
                if ((base.IsComposable == false))
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._ApprovalRule == null))
                {
                    // This builds a single-entity path for the approval rule. Whether a rule
                    // exists is only known when it is executed.
                    this._ApprovalRule = new AlreDor.BL.ODataService.MiroLin.Tech.BL.EntityApprovalProcess.EntityApprovalRuleSingle(base.Context, base.GetPath("ApprovalRule"));
                }
                return this._ApprovalRule;
            }
        }
        /// <summary>
        /// There are no comments for IxnedorInd.MiroLin.Tech.BL.Users.UserSingle CreatedBy in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("CreatedBy")]
        public AlreDor.BL.ODataService.MiroLin.Tech.BL.Users.UserSingle CreatedBy
        {
            get
            {
                // The same composability rule as for CashFlows applies to the CreatedBy
                // navigation.
                if ((base.IsComposable == false))
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._CreatedBy == null))
                {
                    // The creator is reached through the "CreatedBy" segment, and the object is
                    // cached per instance like the other navigations.
                    this._CreatedBy = new AlreDor.BL.ODataService.MiroLin.Tech.BL.Users.UserSingle(base.Context, base.GetPath("CreatedBy"));
                }
                return this._CreatedBy;
            }
        }
        /// <summary>
        /// There are no comments for IxnedorInd.MiroLin.Tech.BL.Users.UserSingle ModifiedBy in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("ModifiedBy")]
        public AlreDor.BL.ODataService.MiroLin.Tech.BL.Users.UserSingle ModifiedBy
        {
            get
            {
                if ((base.IsComposable == false))
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._ModifiedBy == null))
                {
                    // ModifiedBy gets its own cached object, separate from CreatedBy, even when
                    // both point at the same user.
                    this._ModifiedBy = new AlreDor.BL.ODataService.MiroLin.Tech.BL.Users.UserSingle(base.Context, base.GetPath("ModifiedBy"));
                }
                return this._ModifiedBy;
            }
        }
    }
}
