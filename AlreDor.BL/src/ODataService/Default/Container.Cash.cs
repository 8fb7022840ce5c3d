/*
 * Exposes the cash-related entity sets of an OData service as typed query roots on the Container
 * context, one read-only property per entity set. Each getter builds its DataServiceQuery with
 * CreateQuery on first read and keeps it in a field. Every later read on the same Container
 * returns that instance, while a new Container starts with fresh queries. Reading a property sends
 * no request; the HTTP request goes out only when the query, or a LINQ query composed on it, is
 * enumerated or executed. All queries run through this one context, so they share its base URI
 * and, by default, its tracking of the entities they return.
 */
namespace AlreDor.BL.ODataService.Default
{
	public partial class Container : global::Microsoft.OData.Client.DataServiceContext
	{
		/// <summary>
		/// Query root for the CashDiscrepancyLimitSet entity set, read into CashDiscrepancyLimit
		/// objects; the type argument decides which class the response entries are materialized
		/// into, so it has to stay in step with the service's entity type.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("CashDiscrepancyLimitSet")]
		public global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.CashDiscrepancyLimit> CashDiscrepancyLimitSet
		{
			get
			{
				// A null field means the query has not been built yet; the field is never reset
				// here, so the same DataServiceQuery comes back on each later read. Where, Expand
				// or AddQueryOption on it yield new query objects, so the cached root keeps no
				// filters between callers.
				if ((this._CashDiscrepancyLimitSet == null))
				{
					// The string is the entity set name that CreateQuery places after the
					// context's base URI, and it matches the OriginalNameAttribute value above;
					// OData names are case-sensitive, so a spelling change still compiles and
					// fails only when the query runs.
					this._CashDiscrepancyLimitSet = base.CreateQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.CashDiscrepancyLimit>("CashDiscrepancyLimitSet");
				}
				return this._CashDiscrepancyLimitSet;
			}
		}
		/// <summary>
		/// AvailabilityConditionSet: enumerating it directly issues a plain GET for the whole set;
		/// if the server pages its results, only the first page comes back unless the continuation
		/// from the QueryOperationResponse is followed.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("AvailabilityConditionSet")]
		public global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.AvailabilityCondition> AvailabilityConditionSet
		{
			get
			{
				if ((this._AvailabilityConditionSet == null))
				{
					this._AvailabilityConditionSet = base.CreateQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.AvailabilityCondition>("AvailabilityConditionSet");
				}
				return this._AvailabilityConditionSet;
			}
		}
		/// <summary>
		/// AutomaticCashPoolingTermSet: Where, OrderBy, Take and Skip composed on this root become
		/// URI query options at enumeration; an operator the client cannot translate throws
		/// NotSupportedException then, not when the expression is written.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("AutomaticCashPoolingTermSet")]
		public global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.AutomaticCashPoolingTerm> AutomaticCashPoolingTermSet
		{
			get
			{
				if ((this._AutomaticCashPoolingTermSet == null))
				{
					this._AutomaticCashPoolingTermSet = base.CreateQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.AutomaticCashPoolingTerm>("AutomaticCashPoolingTermSet");
				}
				return this._AutomaticCashPoolingTermSet;
			}
		}
		/// <summary>
		/// CommissionRuleSet, typed to CommissionRule; it is a different entity set from
		/// CommissionSet further down, and the two literals must not be swapped.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("CommissionRuleSet")]
		public global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.CommissionRule> CommissionRuleSet
		{
			get
			{
				if ((this._CommissionRuleSet == null))
				{
					this._CommissionRuleSet = base.CreateQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.CommissionRule>("CommissionRuleSet");
				}
				return this._CommissionRuleSet;
			}
		}
		/// <summary>
		/// FeeOnFeeIdentificationRuleSet: Expand returns a new query with the navigation path
		/// added, so expanding for one caller never changes what other reads of this property
		/// request.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("FeeOnFeeIdentificationRuleSet")]
		public global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.FeeOnFeeIdentificationRule> FeeOnFeeIdentificationRuleSet
		{
			get
			{
				if ((this._FeeOnFeeIdentificationRuleSet == null))
				{
					this._FeeOnFeeIdentificationRuleSet = base.CreateQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.FeeOnFeeIdentificationRule>("FeeOnFeeIdentificationRuleSet");
				}
				return this._FeeOnFeeIdentificationRuleSet;
			}
		}
		/// <summary>
		/// GeneralFeeSet: adding a new GeneralFee for SaveChanges through AddObject also takes the
		/// entity set name as a string, and it has to be this same literal or the insert is posted
		/// to another resource.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("GeneralFeeSet")]
		public global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.GeneralFee> GeneralFeeSet
		{
			get
			{
				if ((this._GeneralFeeSet == null))
				{
					this._GeneralFeeSet = base.CreateQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.GeneralFee>("GeneralFeeSet");
				}
				return this._GeneralFeeSet;
			}
		}
		/// <summary>
		/// GeneralFeeIdentificationRuleSet: ToString on the query, or its RequestUri, shows the
		/// exact URI that will be requested, which is how to check how a composed filter was
		/// translated.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("GeneralFeeIdentificationRuleSet")]
		public global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.GeneralFeeIdentificationRule> GeneralFeeIdentificationRuleSet
		{
			get
			{
				if ((this._GeneralFeeIdentificationRuleSet == null))
				{
					this._GeneralFeeIdentificationRuleSet = base.CreateQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.GeneralFeeIdentificationRule>("GeneralFeeIdentificationRuleSet");
				}
				return this._GeneralFeeIdentificationRuleSet;
			}
		}
		/// <summary>
		/// CreditIntSet: each getter caches only its own field, so reading this one never builds
		/// DebitIntSet or any other root.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("CreditIntSet")]
		public global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.CreditInt> CreditIntSet
		{
			get
			{
				if ((this._CreditIntSet == null))
				{
					this._CreditIntSet = base.CreateQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.CreditInt>("CreditIntSet");
				}
				return this._CreditIntSet;
			}
		}
		/// <summary>
		/// DebitIntSet: results are tracked by this context; under the default merge option,
		/// re-querying an entity already tracked keeps its local values instead of overwriting them
		/// with the server's.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("DebitIntSet")]
		public global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.DebitInt> DebitIntSet
		{
			get
			{
				if ((this._DebitIntSet == null))
				{
					this._DebitIntSet = base.CreateQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.DebitInt>("DebitIntSet");
				}
				return this._DebitIntSet;
			}
		}
		/// <summary>
		/// FlowCodeSet: First and FirstOrDefault on this root translate to a request with $top set
		/// to one, and Single to $top of two, so only a couple of entries are fetched.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("FlowCodeSet")]
		public global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.FlowCode> FlowCodeSet
		{
			get
			{
				if ((this._FlowCodeSet == null))
				{
					this._FlowCodeSet = base.CreateQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.FlowCode>("FlowCodeSet");
				}
				return this._FlowCodeSet;
			}
		}
		/// <summary>
		/// FlowSubcategorySet: Count on this query is sent as an OData count request and returns a
		/// number without materializing any entities.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("FlowSubcategorySet")]
		public global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.FlowSubcategory> FlowSubcategorySet
		{
			get
			{
				if ((this._FlowSubcategorySet == null))
				{
					this._FlowSubcategorySet = base.CreateQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.FlowSubcategory>("FlowSubcategorySet");
				}
				return this._FlowSubcategorySet;
			}
		}
		/// <summary>
		/// FlowCategorySet: building the root allocates only a client-side object, so the lazy
		/// check saves an object per read, not a server call.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("FlowCategorySet")]
		public global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.FlowCategory> FlowCategorySet
		{
			get
			{
				if ((this._FlowCategorySet == null))
				{
					this._FlowCategorySet = base.CreateQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.FlowCategory>("FlowCategorySet");
				}
				return this._FlowCategorySet;
			}
		}
		/// <summary>
		/// CashRcnRuleSet: the CashRcn sets that follow differ by small suffixes such as Prm,
		/// Process, Process2, Params and Job; each literal must stay paired with its own element
		/// type, because a mismatch compiles cleanly and only fails when the response is read.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("CashRcnRuleSet")]
		public global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.CashRcnRule> CashRcnRuleSet
		{
			get
			{
				if ((this._CashRcnRuleSet == null))
				{
					this._CashRcnRuleSet = base.CreateQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.CashRcnRule>("CashRcnRuleSet");
				}
				return this._CashRcnRuleSet;
			}
		}
		/// <summary>
		/// CashRcnPrmSet: AddQueryOption returns a new query with the extra option appended to the
		/// URI, so custom options are never stored on the cached instance.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("CashRcnPrmSet")]
		public global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.CashRcnPrm> CashRcnPrmSet
		{
			get
			{
				if ((this._CashRcnPrmSet == null))
				{
					this._CashRcnPrmSet = base.CreateQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.CashRcnPrm>("CashRcnPrmSet");
				}
				return this._CashRcnPrmSet;
			}
		}
		/// <summary>
		/// CashRcnProcessSet: plain enumeration blocks on the HTTP call; asynchronous callers can
		/// run the same root through the query's ExecuteAsync instead.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("CashRcnProcessSet")]
		public global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.CashRcnProcess> CashRcnProcessSet
		{
			get
			{
				if ((this._CashRcnProcessSet == null))
				{
					this._CashRcnProcessSet = base.CreateQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.CashRcnProcess>("CashRcnProcessSet");
				}
				return this._CashRcnProcessSet;
			}
		}
		/// <summary>
		/// CashRcnProcess2RuleSet is a separate entity set from CashRcnRuleSet; the digit is part
		/// of the service name and must appear in both the attribute and the literal.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("CashRcnProcess2RuleSet")]
		public global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.CashRcnProcess2Rule> CashRcnProcess2RuleSet
		{
			get
			{
				if ((this._CashRcnProcess2RuleSet == null))
				{
					this._CashRcnProcess2RuleSet = base.CreateQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.CashRcnProcess2Rule>("CashRcnProcess2RuleSet");
				}
				return this._CashRcnProcess2RuleSet;
			}
		}
		/// <summary>
		/// CashRcnProcess2ParamsSet and CashRcnProcessParamsSet below differ only by the digit and
		/// have distinct element types; keep each literal beside its own type when editing either
		/// getter.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("CashRcnProcess2ParamsSet")]
		public global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.CashRcnProcess2Params> CashRcnProcess2ParamsSet
		{
			get
			{
				if ((this._CashRcnProcess2ParamsSet == null))
				{
					this._CashRcnProcess2ParamsSet = base.CreateQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.CashRcnProcess2Params>("CashRcnProcess2ParamsSet");
				}
				return this._CashRcnProcess2ParamsSet;
			}
		}
		/// <summary>
		/// CashRcnProcessParamsSet: an error response surfaces from enumeration or Execute, as a
		/// DataServiceQueryException, never from reading this property.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("CashRcnProcessParamsSet")]
		public global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.CashRcnProcessParams> CashRcnProcessParamsSet
		{
			get
			{
				if ((this._CashRcnProcessParamsSet == null))
				{
					this._CashRcnProcessParamsSet = base.CreateQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.CashRcnProcessParams>("CashRcnProcessParamsSet");
				}
				return this._CashRcnProcessParamsSet;
			}
		}
		/// <summary>
		/// CashRcnEngineStatSet: enumerating the same cached root twice sends two requests, since
		/// the query object holds no results of its own.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("CashRcnEngineStatSet")]
		public global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.CashRcnEngineStat> CashRcnEngineStatSet
		{
			get
			{
				if ((this._CashRcnEngineStatSet == null))
				{
					this._CashRcnEngineStatSet = base.CreateQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.CashRcnEngineStat>("CashRcnEngineStatSet");
				}
				return this._CashRcnEngineStatSet;
			}
		}
		/// <summary>
		/// CashRcnProcess2JobSet: only the entity set name and element type tell it apart from
		/// CashRcnProcess2RuleSet and CashRcnProcess2ParamsSet.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("CashRcnProcess2JobSet")]
		public global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.CashRcnProcess2Job> CashRcnProcess2JobSet
		{
			get
			{
				if ((this._CashRcnProcess2JobSet == null))
				{
					this._CashRcnProcess2JobSet = base.CreateQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.CashRcnProcess2Job>("CashRcnProcess2JobSet");
				}
				return this._CashRcnProcess2JobSet;
			}
		}
		/// <summary>
		/// CommissionSet is the last root typed from the Setup namespace itself; the next sets come
		/// from Setup.Payment, Setup.Transaction and Setup.Accounts, then Intercompany and Data.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("CommissionSet")]
		public global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.Commission> CommissionSet
		{
			get
			{
				if ((this._CommissionSet == null))
				{
					this._CommissionSet = base.CreateQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.Commission>("CommissionSet");
				}
				return this._CommissionSet;
			}
		}
		/// <summary>
		/// TransactionEnumeratorSet, typed from Setup.Payment; the request URI is built from the
		/// entity set literal alone, with no namespace segment.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("TransactionEnumeratorSet")]
		public global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.Payment.TransactionEnumerator> TransactionEnumeratorSet
		{
			get
			{
				if ((this._TransactionEnumeratorSet == null))
				{
					this._TransactionEnumeratorSet = base.CreateQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.Payment.TransactionEnumerator>("TransactionEnumeratorSet");
				}
				return this._TransactionEnumeratorSet;
			}
		}
		/// <summary>
		/// TransactionLimitsSet: Where clauses become $filter expressions evaluated by the server,
		/// so only matching TransactionLimits entries are downloaded.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("TransactionLimitsSet")]
		public global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.Payment.TransactionLimits> TransactionLimitsSet
		{
			get
			{
				if ((this._TransactionLimitsSet == null))
				{
					this._TransactionLimitsSet = base.CreateQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.Payment.TransactionLimits>("TransactionLimitsSet");
				}
				return this._TransactionLimitsSet;
			}
		}
		/// <summary>
		/// BaseTransactionTypeSet: Select on this root becomes $select, so only the chosen members
		/// travel over the wire.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("BaseTransactionTypeSet")]
		public global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.Transaction.BaseTransactionType> BaseTransactionTypeSet
		{
			get
			{
				if ((this._BaseTransactionTypeSet == null))
				{
					this._BaseTransactionTypeSet = base.CreateQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.Transaction.BaseTransactionType>("BaseTransactionTypeSet");
				}
				return this._BaseTransactionTypeSet;
			}
		}
		/// <summary>
		/// CashTransactionTypeSet is a separate root from BaseTransactionTypeSet, with its own
		/// cached field and entity set literal.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("CashTransactionTypeSet")]
		public global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.Transaction.CashTransactionType> CashTransactionTypeSet
		{
			get
			{
				if ((this._CashTransactionTypeSet == null))
				{
					this._CashTransactionTypeSet = base.CreateQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.Transaction.CashTransactionType>("CashTransactionTypeSet");
				}
				return this._CashTransactionTypeSet;
			}
		}
		/// <summary>
		/// AccountBase2CashSet, typed from Setup.Accounts; related data for its results can also be
		/// loaded afterwards with the context's LoadProperty, which issues one request per entity
		/// and property.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("AccountBase2CashSet")]
		public global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.Accounts.AccountBase2Cash> AccountBase2CashSet
		{
			get
			{
				if ((this._AccountBase2CashSet == null))
				{
					this._AccountBase2CashSet = base.CreateQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.Accounts.AccountBase2Cash>("AccountBase2CashSet");
				}
				return this._AccountBase2CashSet;
			}
		}
		/// <summary>
		/// AccountCounterParty2CashSet: the C# property name plays no part in the URI, so renaming
		/// the property alone leaves the request unchanged while the literal and attribute stay as
		/// they are.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("AccountCounterParty2CashSet")]
		public global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.Accounts.AccountCounterParty2Cash> AccountCounterParty2CashSet
		{
			get
			{
				if ((this._AccountCounterParty2CashSet == null))
				{
					this._AccountCounterParty2CashSet = base.CreateQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.Accounts.AccountCounterParty2Cash>("AccountCounterParty2CashSet");
				}
				return this._AccountCounterParty2CashSet;
			}
		}
		/// <summary>
		/// IntercoChartSet is the first of three roots typed from the Intercompany namespace; the
		/// three share this context but no cached state between their fields.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("IntercoChartSet")]
		public global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Intercompany.IntercoChart> IntercoChartSet
		{
			get
			{
				if ((this._IntercoChartSet == null))
				{
					this._IntercoChartSet = base.CreateQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Intercompany.IntercoChart>("IntercoChartSet");
				}
				return this._IntercoChartSet;
			}
		}
		/// <summary>
		/// IntercoChartLinkSet: Skip and Take map to $skip and $top, which is how client-side
		/// paging through a large set is expressed.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("IntercoChartLinkSet")]
		public global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Intercompany.IntercoChartLink> IntercoChartLinkSet
		{
			get
			{
				if ((this._IntercoChartLinkSet == null))
				{
					this._IntercoChartLinkSet = base.CreateQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Intercompany.IntercoChartLink>("IntercoChartLinkSet");
				}
				return this._IntercoChartLinkSet;
			}
		}
		/// <summary>
		/// IntercoPaymentSet: entities read through it and changed locally go back to the server
		/// only when UpdateObject marks them and SaveChanges is then called.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("IntercoPaymentSet")]
		public global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Intercompany.IntercoPayment> IntercoPaymentSet
		{
			get
			{
				if ((this._IntercoPaymentSet == null))
				{
					this._IntercoPaymentSet = base.CreateQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Intercompany.IntercoPayment>("IntercoPaymentSet");
				}
				return this._IntercoPaymentSet;
			}
		}
		/// <summary>
		/// AccountBalanceBnkSet is the first root typed from the Data namespace, which supplies the
		/// element types of every remaining getter.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("AccountBalanceBnkSet")]
		public global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.AccountBalanceBnk> AccountBalanceBnkSet
		{
			get
			{
				if ((this._AccountBalanceBnkSet == null))
				{
					this._AccountBalanceBnkSet = base.CreateQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.AccountBalanceBnk>("AccountBalanceBnkSet");
				}
				return this._AccountBalanceBnkSet;
			}
		}
		/// <summary>
		/// AccountBalanceCfSet writes Cf with a lowercase f, while BalanceWatermarkCFSet below uses
		/// CF; each literal must keep its own casing.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("AccountBalanceCfSet")]
		public global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.AccountBalanceCf> AccountBalanceCfSet
		{
			get
			{
				if ((this._AccountBalanceCfSet == null))
				{
					this._AccountBalanceCfSet = base.CreateQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.AccountBalanceCf>("AccountBalanceCfSet");
				}
				return this._AccountBalanceCfSet;
			}
		}
		/// <summary>
		/// BalanceWatermarkBnkCSet: the trailing C belongs to both the entity set name and the
		/// element type, BalanceWatermarkBnkC.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("BalanceWatermarkBnkCSet")]
		public global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.BalanceWatermarkBnkC> BalanceWatermarkBnkCSet
		{
			get
			{
				if ((this._BalanceWatermarkBnkCSet == null))
				{
					this._BalanceWatermarkBnkCSet = base.CreateQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.BalanceWatermarkBnkC>("BalanceWatermarkBnkCSet");
				}
				return this._BalanceWatermarkBnkCSet;
			}
		}
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("CashBnkBalanceImpactSet")]
		public global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashBnkBalanceImpact> CashBnkBalanceImpactSet
		{
			get
			{
				if ((this._CashBnkBalanceImpactSet == null))
				{
					this._CashBnkBalanceImpactSet = base.CreateQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashBnkBalanceImpact>("CashBnkBalanceImpactSet");
				}
				return this._CashBnkBalanceImpactSet;
			}
		}
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("CashBnkBalanceImpactISet")]
		public global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashBnkBalanceImpactI> CashBnkBalanceImpactISet
		{
			get
			{
				if ((this._CashBnkBalanceImpactISet == null))
				{
					this._CashBnkBalanceImpactISet = base.CreateQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashBnkBalanceImpactI>("CashBnkBalanceImpactISet");
				}
				return this._CashBnkBalanceImpactISet;
			}
		}
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("CashBnkBalanceImpact2Set")]
		public global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashBnkBalanceImpact2> CashBnkBalanceImpact2Set
		{
			get
			{
				if ((this._CashBnkBalanceImpact2Set == null))
				{
					this._CashBnkBalanceImpact2Set = base.CreateQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashBnkBalanceImpact2>("CashBnkBalanceImpact2Set");
				}
				return this._CashBnkBalanceImpact2Set;
			}
		}
		/// <summary>
		/// CashBnkBalanceImpact2ISet carries both suffixes; its getter, like the others, caches
		/// only its own field.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("CashBnkBalanceImpact2ISet")]
		public global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashBnkBalanceImpact2I> CashBnkBalanceImpact2ISet
		{
			get
			{
				if ((this._CashBnkBalanceImpact2ISet == null))
				{
					this._CashBnkBalanceImpact2ISet = base.CreateQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashBnkBalanceImpact2I>("CashBnkBalanceImpact2ISet");
				}
				return this._CashBnkBalanceImpact2ISet;
			}
		}
		/// <summary>
		/// BalanceWatermarkCFSet: querying it and BalanceWatermarkBnkCSet takes two requests, or
		/// one batch through the context's ExecuteBatch.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("BalanceWatermarkCFSet")]
		public global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.BalanceWatermarkCF> BalanceWatermarkCFSet
		{
			get
			{
				if ((this._BalanceWatermarkCFSet == null))
				{
					this._BalanceWatermarkCFSet = base.CreateQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.BalanceWatermarkCF>("BalanceWatermarkCFSet");
				}
				return this._BalanceWatermarkCFSet;
			}
		}
		/// <summary>
		/// CashFlowBalanceImpactSet starts the second group of four forms, matching the
		/// CashBnkBalanceImpact group in naming.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("CashFlowBalanceImpactSet")]
		public global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashFlowBalanceImpact> CashFlowBalanceImpactSet
		{
			get
			{
				if ((this._CashFlowBalanceImpactSet == null))
				{
					this._CashFlowBalanceImpactSet = base.CreateQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashFlowBalanceImpact>("CashFlowBalanceImpactSet");
				}
				return this._CashFlowBalanceImpactSet;
			}
		}
		/// <summary>
		/// CashFlowBalanceImpactISet: running the query once with ToList keeps the
		/// CashFlowBalanceImpactI entries for reuse without another request.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("CashFlowBalanceImpactISet")]
		public global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashFlowBalanceImpactI> CashFlowBalanceImpactISet
		{
			get
			{
				if ((this._CashFlowBalanceImpactISet == null))
				{
					this._CashFlowBalanceImpactISet = base.CreateQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashFlowBalanceImpactI>("CashFlowBalanceImpactISet");
				}
				return this._CashFlowBalanceImpactISet;
			}
		}
		/// <summary>
		/// CashFlowBalanceImpact2Set is the 2 form of the cash-flow group, with its own element
		/// type and cached field.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("CashFlowBalanceImpact2Set")]
		public global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashFlowBalanceImpact2> CashFlowBalanceImpact2Set
		{
			get
			{
				if ((this._CashFlowBalanceImpact2Set == null))
				{
					this._CashFlowBalanceImpact2Set = base.CreateQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashFlowBalanceImpact2>("CashFlowBalanceImpact2Set");
				}
				return this._CashFlowBalanceImpact2Set;
			}
		}
		/// <summary>
		/// CashFlowBalanceImpact2ISet is the last root; it matches CashBnkBalanceImpact2ISet in
		/// shape but names a different entity set and type.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("CashFlowBalanceImpact2ISet")]
		public global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashFlowBalanceImpact2I> CashFlowBalanceImpact2ISet
		{
			get
			{
				if ((this._CashFlowBalanceImpact2ISet == null))
				{
					this._CashFlowBalanceImpact2ISet = base.CreateQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashFlowBalanceImpact2I>("CashFlowBalanceImpact2ISet");
				}
				return this._CashFlowBalanceImpact2ISet;
			}
		}
	}
}
