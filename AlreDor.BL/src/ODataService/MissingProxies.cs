// Service types the generated proxies name but whose generated classes are not among the sources: the entity
// (its service name) and its query-single companion, without members (nothing reads any).
namespace AlreDor.BL.ODataService.BRADEREX.Cash.BL
{
}
namespace AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data
{
    [global::Microsoft.OData.Client.OriginalName("BalanceWatermarkCF")] public partial class BalanceWatermarkCF : global::Microsoft.OData.Client.BaseEntityType { }
    /// <summary>
    /// BalanceWatermarkCFSingle names a query for one BalanceWatermarkCF. Its constructor only
    /// chains to base(context, path), so URI building, sending the request and materializing the
    /// result all stay in DataServiceQuerySingle. This class adds a concrete type name that callers
    /// can declare and construct.
    /// </summary>
    public class BalanceWatermarkCFSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<BalanceWatermarkCF> { public BalanceWatermarkCFSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
    [global::Microsoft.OData.Client.OriginalName("BankTransaction")] public partial class BankTransaction : global::Microsoft.OData.Client.BaseEntityType { }
    [global::Microsoft.OData.Client.OriginalName("BnkFileEntryLink2Cash")] public partial class BnkFileEntryLink2Cash : global::Microsoft.OData.Client.BaseEntityType { }
    [global::Microsoft.OData.Client.OriginalName("BnkFileEntryLink2CashImportError")] public partial class BnkFileEntryLink2CashImportError : global::Microsoft.OData.Client.BaseEntityType { }
    /// <summary>
    /// Building this object sends nothing to the service. A DataServiceQuerySingle issues its
    /// request only when GetValue or GetValueAsync is called on it, so a wrong path surfaces when
    /// the query runs, not here.
    /// </summary>
    public class BnkFileEntryLink2CashImportErrorSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<BnkFileEntryLink2CashImportError> { public BnkFileEntryLink2CashImportErrorSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
    /// <summary>
    /// The path is taken relative to the base URI of the DataServiceContext passed in. For example,
    /// the path Items(1) on a context rooted at service URI S is requested as S followed by
    /// Items(1), and the same path on another context reaches that context's service instead.
    /// </summary>
    public class BnkFileEntryLink2CashSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<BnkFileEntryLink2Cash> { public BnkFileEntryLink2CashSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
    [global::Microsoft.OData.Client.OriginalName("BnkFileStatementLink2CashImportError")] public partial class BnkFileStatementLink2CashImportError : global::Microsoft.OData.Client.BaseEntityType { }
    /// <summary>
    /// Any argument checks on context or path come from the base constructor, because this
    /// constructor has an empty body and only forwards both values.
    /// </summary>
    public class BnkFileStatementLink2CashImportErrorSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<BnkFileStatementLink2CashImportError> { public BnkFileStatementLink2CashImportErrorSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
    [global::Microsoft.OData.Client.OriginalName("CashBnkBalanceImpact")] public partial class CashBnkBalanceImpact : global::Microsoft.OData.Client.BaseEntityType { }
    [global::Microsoft.OData.Client.OriginalName("CashBnkBalanceImpact2")] public partial class CashBnkBalanceImpact2 : global::Microsoft.OData.Client.BaseEntityType { }
    [global::Microsoft.OData.Client.OriginalName("CashBnkBalanceImpact2I")] public partial class CashBnkBalanceImpact2I : global::Microsoft.OData.Client.BaseEntityType { }
    /// <summary>
    /// The type argument CashBnkBalanceImpact2I fixes what GetValue is declared to return, so
    /// callers get a CashBnkBalanceImpact2I without a cast.
    /// </summary>
    public class CashBnkBalanceImpact2ISingle : global::Microsoft.OData.Client.DataServiceQuerySingle<CashBnkBalanceImpact2I> { public CashBnkBalanceImpact2ISingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
    /// <summary>
    /// Expand and Select on the base are declared to return
    /// DataServiceQuerySingle&lt;CashBnkBalanceImpact2&gt;, so a chained call yields the base type.
    /// Code that needs a CashBnkBalanceImpact2Single variable must keep the reference from the
    /// constructor rather than the chained result.
    /// </summary>
    public class CashBnkBalanceImpact2Single : global::Microsoft.OData.Client.DataServiceQuerySingle<CashBnkBalanceImpact2> { public CashBnkBalanceImpact2Single(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
    [global::Microsoft.OData.Client.OriginalName("CashBnkBalanceImpactI")] public partial class CashBnkBalanceImpactI : global::Microsoft.OData.Client.BaseEntityType { }
    /// <summary>
    /// Declaring this two-argument constructor suppresses the default one, so every
    /// CashBnkBalanceImpactISingle must be created with a context and a path. Code that needs a
    /// parameterless constructor cannot build it.
    /// </summary>
    public class CashBnkBalanceImpactISingle : global::Microsoft.OData.Client.DataServiceQuerySingle<CashBnkBalanceImpactI> { public CashBnkBalanceImpactISingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
    [global::Microsoft.OData.Client.OriginalName("CashFlow")] public partial class CashFlow : global::Microsoft.OData.Client.BaseEntityType { }
    [global::Microsoft.OData.Client.OriginalName("CashFlowApprovalStep")] public partial class CashFlowApprovalStep : global::Microsoft.OData.Client.BaseEntityType { }
    /// <summary>
    /// Unlike the partial entity class above it, this class is not partial, so any member added
    /// later must go into this single declaration. A second declaration with the same name in this
    /// namespace would be a duplicate-type error.
    /// </summary>
    public class CashFlowApprovalStepSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<CashFlowApprovalStep> { public CashFlowApprovalStepSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
    [global::Microsoft.OData.Client.OriginalName("CashFlowBalanceImpact")] public partial class CashFlowBalanceImpact : global::Microsoft.OData.Client.BaseEntityType { }
    [global::Microsoft.OData.Client.OriginalName("CashFlowBalanceImpact2")] public partial class CashFlowBalanceImpact2 : global::Microsoft.OData.Client.BaseEntityType { }
    [global::Microsoft.OData.Client.OriginalName("CashFlowBalanceImpact2I")] public partial class CashFlowBalanceImpact2I : global::Microsoft.OData.Client.BaseEntityType { }
    /// <summary>
    /// Entities this query materializes are tracked by the context passed in, according to that
    /// context's MergeOption. Two CashFlowBalanceImpact2ISingle objects built on different contexts
    /// therefore keep separate tracked copies.
    /// </summary>
    public class CashFlowBalanceImpact2ISingle : global::Microsoft.OData.Client.DataServiceQuerySingle<CashFlowBalanceImpact2I> { public CashFlowBalanceImpact2ISingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
    /// <summary>
    /// Each instance is an independent query. Two CashFlowBalanceImpact2Single objects built with
    /// the same path send two requests when both are executed, and executing one object twice sends
    /// its request again.
    /// </summary>
    public class CashFlowBalanceImpact2Single : global::Microsoft.OData.Client.DataServiceQuerySingle<CashFlowBalanceImpact2> { public CashFlowBalanceImpact2Single(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
    [global::Microsoft.OData.Client.OriginalName("CashFlowBalanceImpactI")] public partial class CashFlowBalanceImpactI : global::Microsoft.OData.Client.BaseEntityType { }
    /// <summary>
    /// The class is public and not sealed, so other code may derive from
    /// CashFlowBalanceImpactISingle. A derived class must pass a context and a path through this
    /// constructor, because it is the only one declared.
    /// </summary>
    public class CashFlowBalanceImpactISingle : global::Microsoft.OData.Client.DataServiceQuerySingle<CashFlowBalanceImpactI> { public CashFlowBalanceImpactISingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
    /// <summary>
    /// The unqualified type argument CashFlowBalanceImpact is resolved by C# lookup starting in
    /// this namespace, where that entity is declared. Moving either class to another namespace
    /// changes or breaks the binding.
    /// </summary>
    public class CashFlowBalanceImpactSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<CashFlowBalanceImpact> { public CashFlowBalanceImpactSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
    /// <summary>
    /// The service-side name for CashFlow is the string in the OriginalName attribute on its class,
    /// which equals the class name. Renaming the C# class keeps the wire name only while that
    /// attribute string is left unchanged.
    /// </summary>
    public class CashFlowSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<CashFlow> { public CashFlowSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
    [global::Microsoft.OData.Client.OriginalName("CashFlowWithSepa")] public partial class CashFlowWithSepa : global::Microsoft.OData.Client.BaseEntityType { }
    /// <summary>
    /// Declarations in each namespace run in ordinal name order, which is why CashFlowSingle sits
    /// between CashFlowBalanceImpactSingle and CashFlowWithSepa. Keeping that order makes the
    /// wrapper for a given entity easy to find, as here directly after CashFlowWithSepa.
    /// </summary>
    public class CashFlowWithSepaSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<CashFlowWithSepa> { public CashFlowWithSepaSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
    [global::Microsoft.OData.Client.OriginalName("RcnBnkFlow2Bnk")] public partial class RcnBnkFlow2Bnk : global::Microsoft.OData.Client.BaseEntityType { }
    /// <summary>
    /// The path string goes to the base unchanged; this constructor adds no escaping or key
    /// formatting. Any such formatting for a key segment has to happen in the caller or in the
    /// base.
    /// </summary>
    public class RcnBnkFlow2BnkSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<RcnBnkFlow2Bnk> { public RcnBnkFlow2BnkSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
    [global::Microsoft.OData.Client.OriginalName("RcnBnkFlow2Flow")] public partial class RcnBnkFlow2Flow : global::Microsoft.OData.Client.BaseEntityType { }
    /// <summary>
    /// When the request fails, GetValue surfaces the error as an exception from the base, typically
    /// a DataServiceQueryException. This class adds no handling, so callers that must recover have
    /// to catch it themselves.
    /// </summary>
    public class RcnBnkFlow2FlowSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<RcnBnkFlow2Flow> { public RcnBnkFlow2FlowSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
    [global::Microsoft.OData.Client.OriginalName("RcnBnkFlowResult")] public partial class RcnBnkFlowResult : global::Microsoft.OData.Client.BaseEntityType { }
    /// <summary>
    /// When the service returns no entity for the path, whether GetValue yields null or throws is
    /// decided by the base and the context settings, not by RcnBnkFlowResultSingle.
    /// </summary>
    public class RcnBnkFlowResultSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<RcnBnkFlowResult> { public RcnBnkFlowResultSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
    [global::Microsoft.OData.Client.OriginalName("RcnByCreationCashFlowExtended")] public partial class RcnByCreationCashFlowExtended : global::Microsoft.OData.Client.BaseEntityType { }
    /// <summary>
    /// A wrapper is tied to its entity only by the generic argument, not by the Single suffix in
    /// its name. Renaming this class leaves the query unchanged, while changing the type argument
    /// changes what GetValue materializes.
    /// </summary>
    public class RcnByCreationCashFlowExtendedSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<RcnByCreationCashFlowExtended> { public RcnByCreationCashFlowExtendedSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
}
namespace AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CorrespondenceTable
{
    [global::Microsoft.OData.Client.OriginalName("Btc2FlowCorrespondenceRow")] public partial class Btc2FlowCorrespondenceRow : global::Microsoft.OData.Client.BaseEntityType { }
}
namespace AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.Payment
{
    [global::Microsoft.OData.Client.OriginalName("BalancingTransfer")] public partial class BalancingTransfer : global::Microsoft.OData.Client.BaseEntityType { }
    /// <summary>
    /// BalancingTransfer resolves to the class declared just above in Cash.BL.Data.Payment. Lookup
    /// checks the innermost enclosing namespace first, so a class with the same simple name in
    /// Cash.BL.Data would lose to it.
    /// </summary>
    public class BalancingTransferSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<BalancingTransfer> { public BalancingTransferSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
}
namespace AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.Portlets.Reconciliation
{
    [global::Microsoft.OData.Client.OriginalName("CashRcnResultStatsFilter")] public partial class CashRcnResultStatsFilter : global::Microsoft.OData.Client.BaseEntityType { }
    /// <summary>
    /// CashRcnResultStatsFilter here is a different type from RcnResultStatsFilter in
    /// Reconciliation.BL.Data. Each wrapper returns only the entity of its own namespace.
    /// </summary>
    public class CashRcnResultStatsFilterSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<CashRcnResultStatsFilter> { public CashRcnResultStatsFilterSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
    /// <summary>
    /// The type argument CashRcnStatsByDateFilter is looked up in Portlets.Reconciliation first,
    /// then outward through each enclosing namespace up to the global one. The first match wins,
    /// and the build fails if there is none.
    /// </summary>
    public class CashRcnStatsByDateFilterSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<CashRcnStatsByDateFilter> { public CashRcnStatsByDateFilterSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
}
namespace AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.Transaction
{
    [global::Microsoft.OData.Client.OriginalName("BaseTransaction_5OfTGeneralInfo_TParticipants_TProperties_TAdditionalInfo_TrType")] public partial class BaseTransaction_5OfTGeneralInfo_TParticipants_TProperties_TAdditionalInfo_TrType : global::Microsoft.OData.Client.BaseEntityType { }
}
namespace AlreDor.BL.ODataService.BRADEREX.Cash.BL.Filters
{
    /// <summary>
    /// AutomaticBalancingFilterSingle is the sole declaration in Cash.BL.Filters. Its type argument
    /// binds by the same outward lookup, starting in Cash.BL.Filters.
    /// </summary>
    public class AutomaticBalancingFilterSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<AutomaticBalancingFilter> { public AutomaticBalancingFilterSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
}
namespace AlreDor.BL.ODataService.BRADEREX.Cash.BL.Intercompany
{
    [global::Microsoft.OData.Client.OriginalName("IntercoChart")] public partial class IntercoChart : global::Microsoft.OData.Client.BaseEntityType { }
    [global::Microsoft.OData.Client.OriginalName("IntercoChartLink")] public partial class IntercoChartLink : global::Microsoft.OData.Client.BaseEntityType { }
    [global::Microsoft.OData.Client.OriginalName("IntercoChartLinkPair")] public partial class IntercoChartLinkPair : global::Microsoft.OData.Client.BaseEntityType { }
    [global::Microsoft.OData.Client.OriginalName("IntercoPayment")] public partial class IntercoPayment : global::Microsoft.OData.Client.BaseEntityType { }
}
namespace AlreDor.BL.ODataService.BRADEREX.Cash.BL.Reporting
{
    [global::Microsoft.OData.Client.OriginalName("OptionProvider")] public partial class OptionProvider : global::Microsoft.OData.Client.BaseEntityType { }
}
namespace AlreDor.BL.ODataService.BRADEREX.Cash.BL.Reporting.Filters
{
    [global::Microsoft.OData.Client.OriginalName("DiscrepancyAnalysisRptFilter")] public partial class DiscrepancyAnalysisRptFilter : global::Microsoft.OData.Client.BaseEntityType { }
}
namespace AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup
{
    [global::Microsoft.OData.Client.OriginalName("Account2Cash")] public partial class Account2Cash : global::Microsoft.OData.Client.BaseEntityType { }
    /// <summary>
    /// Async callers can use the base's GetValueAsync instead of GetValue. Both run the same query,
    /// and this class overrides neither, so their behaviour is exactly the base's.
    /// </summary>
    public class Account2CashSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<Account2Cash> { public Account2CashSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
    [global::Microsoft.OData.Client.OriginalName("AutomaticCashPoolingTerm")] public partial class AutomaticCashPoolingTerm : global::Microsoft.OData.Client.BaseEntityType { }
    [global::Microsoft.OData.Client.OriginalName("AvailabilityCondition")] public partial class AvailabilityCondition : global::Microsoft.OData.Client.BaseEntityType { }
    [global::Microsoft.OData.Client.OriginalName("BankAccountsPool")] public partial class BankAccountsPool : global::Microsoft.OData.Client.BaseEntityType { }
    /// <summary>
    /// A BankAccountsPoolSingle is a DataServiceQuerySingle&lt;BankAccountsPool&gt;, so it can be
    /// passed wherever that base type is expected, such as a helper that executes single queries
    /// generically.
    /// </summary>
    public class BankAccountsPoolSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<BankAccountsPool> { public BankAccountsPoolSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
    [global::Microsoft.OData.Client.OriginalName("BudgetCodeSubstitutionRule")] public partial class BudgetCodeSubstitutionRule : global::Microsoft.OData.Client.BaseEntityType { }
    [global::Microsoft.OData.Client.OriginalName("CashBalanceChartStructure")] public partial class CashBalanceChartStructure : global::Microsoft.OData.Client.BaseEntityType { }
    [global::Microsoft.OData.Client.OriginalName("CashDiscrepancyLimit")] public partial class CashDiscrepancyLimit : global::Microsoft.OData.Client.BaseEntityType { }
    [global::Microsoft.OData.Client.OriginalName("CashGridCode")] public partial class CashGridCode : global::Microsoft.OData.Client.BaseEntityType { }
    /// <summary>
    /// This class caches no result. The value obtained from GetValue belongs to the caller, and the
    /// query object can be dropped once it has run.
    /// </summary>
    public class CashGridCodeSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<CashGridCode> { public CashGridCodeSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
    [global::Microsoft.OData.Client.OriginalName("CashGridFilter")] public partial class CashGridFilter : global::Microsoft.OData.Client.BaseEntityType { }
    [global::Microsoft.OData.Client.OriginalName("CashGridStructure")] public partial class CashGridStructure : global::Microsoft.OData.Client.BaseEntityType { }
    /// <summary>
    /// The query runs through the context it was given, and a DataServiceContext is not thread
    /// safe. Running this query while other requests use the same context from another thread is
    /// not supported.
    /// </summary>
    public class CashGridStructureSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<CashGridStructure> { public CashGridStructureSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
    [global::Microsoft.OData.Client.OriginalName("CashRcnEngineStat")] public partial class CashRcnEngineStat : global::Microsoft.OData.Client.BaseEntityType { }
    [global::Microsoft.OData.Client.OriginalName("CashRcnPrm")] public partial class CashRcnPrm : global::Microsoft.OData.Client.BaseEntityType { }
    [global::Microsoft.OData.Client.OriginalName("CashRcnProcess")] public partial class CashRcnProcess : global::Microsoft.OData.Client.BaseEntityType { }
    [global::Microsoft.OData.Client.OriginalName("CashRcnProcess2Job")] public partial class CashRcnProcess2Job : global::Microsoft.OData.Client.BaseEntityType { }
    [global::Microsoft.OData.Client.OriginalName("CashRcnProcess2Params")] public partial class CashRcnProcess2Params : global::Microsoft.OData.Client.BaseEntityType { }
    [global::Microsoft.OData.Client.OriginalName("CashRcnProcess2Rule")] public partial class CashRcnProcess2Rule : global::Microsoft.OData.Client.BaseEntityType { }
    [global::Microsoft.OData.Client.OriginalName("CashRcnProcessParams")] public partial class CashRcnProcessParams : global::Microsoft.OData.Client.BaseEntityType { }
    [global::Microsoft.OData.Client.OriginalName("CommissionRule")] public partial class CommissionRule : global::Microsoft.OData.Client.BaseEntityType { }
    [global::Microsoft.OData.Client.OriginalName("CreditInt")] public partial class CreditInt : global::Microsoft.OData.Client.BaseEntityType { }
    [global::Microsoft.OData.Client.OriginalName("FeeOnFeeIdentificationRule")] public partial class FeeOnFeeIdentificationRule : global::Microsoft.OData.Client.BaseEntityType { }
    [global::Microsoft.OData.Client.OriginalName("FlowCode")] public partial class FlowCode : global::Microsoft.OData.Client.BaseEntityType { }
    [global::Microsoft.OData.Client.OriginalName("GeneralFee")] public partial class GeneralFee : global::Microsoft.OData.Client.BaseEntityType { }
    [global::Microsoft.OData.Client.OriginalName("GeneralFeeIdentificationRule")] public partial class GeneralFeeIdentificationRule : global::Microsoft.OData.Client.BaseEntityType { }
    [global::Microsoft.OData.Client.OriginalName("InterestRateStepD")] public partial class InterestRateStepD : global::Microsoft.OData.Client.BaseEntityType { }
    [global::Microsoft.OData.Client.OriginalName("StringToSearchRule")] public partial class StringToSearchRule : global::Microsoft.OData.Client.BaseEntityType { }
}
namespace AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.Accounts
{
    [global::Microsoft.OData.Client.OriginalName("AccountBase2Cash")] public partial class AccountBase2Cash : global::Microsoft.OData.Client.BaseEntityType { }
    [global::Microsoft.OData.Client.OriginalName("AccountCounterParty2Cash")] public partial class AccountCounterParty2Cash : global::Microsoft.OData.Client.BaseEntityType { }
}
namespace AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.Payment
{
    [global::Microsoft.OData.Client.OriginalName("TransactionEnumerator")] public partial class TransactionEnumerator : global::Microsoft.OData.Client.BaseEntityType { }
    /// <summary>
    /// Setup.Payment and Data.Payment are sibling namespaces, so TransactionEnumerator here and
    /// BalancingTransfer there share no lookup scope. Code in one reaches the other's types only by
    /// qualification or a using directive.
    /// </summary>
    public class TransactionEnumeratorSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<TransactionEnumerator> { public TransactionEnumeratorSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
    [global::Microsoft.OData.Client.OriginalName("TransactionLimits")] public partial class TransactionLimits : global::Microsoft.OData.Client.BaseEntityType { }
    /// <summary>
    /// This class takes no key parameter and builds no path segment. A caller that wants one
    /// TransactionLimits by key must pass a path that already contains that key.
    /// </summary>
    public class TransactionLimitsSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<TransactionLimits> { public TransactionLimitsSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
}
namespace AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.Transaction
{
    [global::Microsoft.OData.Client.OriginalName("BaseTransactionType")] public partial class BaseTransactionType : global::Microsoft.OData.Client.BaseEntityType { }
    [global::Microsoft.OData.Client.OriginalName("CashTransactionType")] public partial class CashTransactionType : global::Microsoft.OData.Client.BaseEntityType { }
}
namespace AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL
{
    [global::Microsoft.OData.Client.OriginalName("AccountBApprovalStep")] public partial class AccountBApprovalStep : global::Microsoft.OData.Client.BaseEntityType { }
    /// <summary>
    /// GeneralSetup.BL holds more wrappers than any other namespace in this block. Its classes keep
    /// the same single two-argument constructor shape as every wrapper above.
    /// </summary>
    public class AccountBApprovalStepSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<AccountBApprovalStep> { public AccountBApprovalStepSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
    [global::Microsoft.OData.Client.OriginalName("AccountBBApprovalStep")] public partial class AccountBBApprovalStep : global::Microsoft.OData.Client.BaseEntityType { }
    /// <summary>
    /// AccountBBApprovalStep and AccountBApprovalStep are unrelated types, neither deriving from
    /// the other. An AccountBApprovalStepSingle cannot stand in for this wrapper, even though the
    /// names differ by one letter.
    /// </summary>
    public class AccountBBApprovalStepSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<AccountBBApprovalStep> { public AccountBBApprovalStepSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
    [global::Microsoft.OData.Client.OriginalName("AccountBase_1OfTPartyAB")] public partial class AccountBase_1OfTPartyAB : global::Microsoft.OData.Client.BaseEntityType { }
    /// <summary>
    /// The underscore name is used as it stands, both as the entity's class name and as its
    /// OriginalName string. The wrapper only appends Single, so any rename must keep the attribute
    /// string equal to the service's type name.
    /// </summary>
    public class AccountBase_1OfTPartyABSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<AccountBase_1OfTPartyAB> { public AccountBase_1OfTPartyABSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
    [global::Microsoft.OData.Client.OriginalName("AccountCPApprovalStep")] public partial class AccountCPApprovalStep : global::Microsoft.OData.Client.BaseEntityType { }
    /// <summary>
    /// This class changes nothing about how the request URI is built. Whatever URI the base derives
    /// from the context and path is the one sent when AccountCPApprovalStepSingle is executed.
    /// </summary>
    public class AccountCPApprovalStepSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<AccountCPApprovalStep> { public AccountCPApprovalStepSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
    [global::Microsoft.OData.Client.OriginalName("AccountFormat")] public partial class AccountFormat : global::Microsoft.OData.Client.BaseEntityType { }
    /// <summary>
    /// AccountFormat resolves in GeneralSetup.BL or a namespace enclosing it. Lookup goes outward
    /// and never inward, so a same-named class in a nested namespace such as
    /// GeneralSetup.BL.BankArea would not be picked.
    /// </summary>
    public class AccountFormatSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<AccountFormat> { public AccountFormatSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
    /// <summary>
    /// The type argument Account is found by outward lookup from GeneralSetup.BL. AccountBase2Cash
    /// and AccountCounterParty2Cash in Cash.BL.Setup.Accounts have different names and play no part
    /// in resolving it.
    /// </summary>
    public class AccountSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<Account> { public AccountSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
    [global::Microsoft.OData.Client.OriginalName("Address")] public partial class Address : global::Microsoft.OData.Client.BaseEntityType { }
    [global::Microsoft.OData.Client.OriginalName("AddressType")] public partial class AddressType : global::Microsoft.OData.Client.BaseEntityType { }
    /// <summary>
    /// AddressTypeSingle follows AddressType, not Address, because its type argument is
    /// AddressType. Which entity a wrapper serves is set only by that argument.
    /// </summary>
    public class AddressTypeSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<AddressType> { public AddressTypeSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
    [global::Microsoft.OData.Client.OriginalName("BankAccount")] public partial class BankAccount : global::Microsoft.OData.Client.BaseEntityType { }
    [global::Microsoft.OData.Client.OriginalName("BankAccountIdentifierB")] public partial class BankAccountIdentifierB : global::Microsoft.OData.Client.BaseEntityType { }
    [global::Microsoft.OData.Client.OriginalName("BankAccountIdentifierBB")] public partial class BankAccountIdentifierBB : global::Microsoft.OData.Client.BaseEntityType { }
    /// <summary>
    /// BankAccountIdentifierBBSingle comes before BankAccountIdentifierBSingle because ordinal
    /// order compares the characters after the shared stem: B against S, and B sorts first.
    /// </summary>
    public class BankAccountIdentifierBBSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<BankAccountIdentifierBB> { public BankAccountIdentifierBBSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
    /// <summary>
    /// Queries one BankAccountIdentifierB. The stem shared with BB, C and CP is only a naming
    /// pattern; each wrapper reaches whatever resource its own path names.
    /// </summary>
    public class BankAccountIdentifierBSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<BankAccountIdentifierB> { public BankAccountIdentifierBSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
    [global::Microsoft.OData.Client.OriginalName("BankAccountIdentifierCP")] public partial class BankAccountIdentifierCP : global::Microsoft.OData.Client.BaseEntityType { }
    /// <summary>
    /// The constructor is public, so BankAccountIdentifierCPSingle can be created from any assembly
    /// that references this one, given a context and a path.
    /// </summary>
    public class BankAccountIdentifierCPSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<BankAccountIdentifierCP> { public BankAccountIdentifierCPSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
    /// <summary>
    /// BankAccountIdentifierC is resolved by outward lookup from GeneralSetup.BL, like the B, BB
    /// and CP variants around it. A build error here means no type with that name is reachable from
    /// this namespace.
    /// </summary>
    public class BankAccountIdentifierCSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<BankAccountIdentifierC> { public BankAccountIdentifierCSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
    [global::Microsoft.OData.Client.OriginalName("BankAccountIdentifiersGroup")] public partial class BankAccountIdentifiersGroup : global::Microsoft.OData.Client.BaseEntityType { }
    /// <summary>
    /// Typical use is to construct the wrapper with the shared context and a path, optionally chain
    /// Expand or Select on the base, then call GetValue or GetValueAsync. Only that last step
    /// contacts the service.
    /// </summary>
    public class BankAccountSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<BankAccount> { public BankAccountSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
    [global::Microsoft.OData.Client.OriginalName("BankBranch")] public partial class BankBranch : global::Microsoft.OData.Client.BaseEntityType { }
    [global::Microsoft.OData.Client.OriginalName("BankBranchAccount")] public partial class BankBranchAccount : global::Microsoft.OData.Client.BaseEntityType { }
    /// <summary>
    /// BankBranchAccount and its wrapper sit between BankBranch and BankBranchSingle, because
    /// ordinal order puts BankBranchA before BankBranchS.
    /// </summary>
    public class BankBranchAccountSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<BankBranchAccount> { public BankBranchAccountSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
    [global::Microsoft.OData.Client.OriginalName("BankBranchContact")] public partial class BankBranchContact : global::Microsoft.OData.Client.BaseEntityType { }
    /// <summary>
    /// BankBranchContact here is the entity. BankBranchContactDto in GeneralSetup.BL.OData.DTO is a
    /// separate type, and the two cannot be swapped as type arguments.
    /// </summary>
    public class BankBranchContactSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<BankBranchContact> { public BankBranchContactSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
    /// <summary>
    /// Like its neighbours, this line writes Microsoft.OData.Client with global::, so the name
    /// resolves from the root namespace rather than through any namespace nested under AlreDor.
    /// </summary>
    public class BankBranchSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<BankBranch> { public BankBranchSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
    [global::Microsoft.OData.Client.OriginalName("BankGroup")] public partial class BankGroup : global::Microsoft.OData.Client.BaseEntityType { }
    /// <summary>
    /// The class declares no fields, so two BankGroupSingle objects share nothing except a context
    /// they were both given. Anything observable lives in the base or in that context.
    /// </summary>
    public class BankGroupSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<BankGroup> { public BankGroupSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
    /// <summary>
    /// Bank is bound by outward lookup from GeneralSetup.BL. BankSingle shares a name prefix with
    /// BankBranchSingle and BankGroupSingle, but the classes are related only through their generic
    /// base.
    /// </summary>
    public class BankSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<Bank> { public BankSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
    /// <summary>
    /// BnkStatementType is resolved outward from GeneralSetup.BL. BnkStatement in
    /// Reconciliation.BL.Data is not on that lookup chain, so the compiler cannot confuse the two
    /// names.
    /// </summary>
    public class BnkStatementTypeSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<BnkStatementType> { public BnkStatementTypeSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
    [global::Microsoft.OData.Client.OriginalName("Company")] public partial class Company : global::Microsoft.OData.Client.BaseEntityType { }
    [global::Microsoft.OData.Client.OriginalName("CompanyGroup")] public partial class CompanyGroup : global::Microsoft.OData.Client.BaseEntityType { }
    /// <summary>
    /// Tests can build a CompanyGroupSingle against any DataServiceContext. No request is made
    /// until the query runs, so construction needs no reachable service.
    /// </summary>
    public class CompanyGroupSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<CompanyGroup> { public CompanyGroupSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
    /// <summary>
    /// CompanySingle returns Company, not CompanyDto from the DTO namespace. A query that should
    /// yield the DTO shape needs a DataServiceQuerySingle&lt;CompanyDto&gt; instead.
    /// </summary>
    public class CompanySingle : global::Microsoft.OData.Client.DataServiceQuerySingle<Company> { public CompanySingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
    [global::Microsoft.OData.Client.OriginalName("CounterParty")] public partial class CounterParty : global::Microsoft.OData.Client.BaseEntityType { }
    [global::Microsoft.OData.Client.OriginalName("CounterPartyAccount")] public partial class CounterPartyAccount : global::Microsoft.OData.Client.BaseEntityType { }
    /// <summary>
    /// CounterPartyAccount and CounterParty are separate entity types. Their wrappers cannot be
    /// converted into each other, even though one name contains the other.
    /// </summary>
    public class CounterPartyAccountSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<CounterPartyAccount> { public CounterPartyAccountSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
    /// <summary>
    /// Since this class adds no state and overrides nothing from object, equality and hashing are
    /// whatever the base provides. Unless the base overrides them, two wrappers with the same path
    /// are distinct dictionary keys.
    /// </summary>
    public class CounterPartySingle : global::Microsoft.OData.Client.DataServiceQuerySingle<CounterParty> { public CounterPartySingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
    [global::Microsoft.OData.Client.OriginalName("Country")] public partial class Country : global::Microsoft.OData.Client.BaseEntityType { }
    /// <summary>
    /// A caller of CountrySingle gets a result typed as Country without casting, because the
    /// generic argument fixes the return type of the base's execution methods.
    /// </summary>
    public class CountrySingle : global::Microsoft.OData.Client.DataServiceQuerySingle<Country> { public CountrySingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
    [global::Microsoft.OData.Client.OriginalName("Currency")] public partial class Currency : global::Microsoft.OData.Client.BaseEntityType { }
    [global::Microsoft.OData.Client.OriginalName("CurrencyRate")] public partial class CurrencyRate : global::Microsoft.OData.Client.BaseEntityType { }
    [global::Microsoft.OData.Client.OriginalName("CurrencyRateQuote")] public partial class CurrencyRateQuote : global::Microsoft.OData.Client.BaseEntityType { }
    /// <summary>
    /// Currency, CurrencyRate and CurrencyRateQuote all come first, then the three wrappers, by
    /// ordinal order. CurrencyRateQuoteSingle sorts before CurrencyRateSingle, which sorts before
    /// CurrencySingle.
    /// </summary>
    public class CurrencyRateQuoteSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<CurrencyRateQuote> { public CurrencyRateQuoteSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
    /// <summary>
    /// Any key or filter has to be in the path. Beyond that, query options can come only from what
    /// the base offers through chained calls, since this class exposes none.
    /// </summary>
    public class CurrencyRateSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<CurrencyRate> { public CurrencyRateSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
    /// <summary>
    /// GeneralSetup.BL does not enclose any Cash.BL namespace. Code in Cash.BL reaches
    /// CurrencySingle and its neighbours only through a using directive or a qualified name.
    /// </summary>
    public class CurrencySingle : global::Microsoft.OData.Client.DataServiceQuerySingle<Currency> { public CurrencySingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
    [global::Microsoft.OData.Client.OriginalName("Folder")] public partial class Folder : global::Microsoft.OData.Client.BaseEntityType { }
    [global::Microsoft.OData.Client.OriginalName("GlAccount")] public partial class GlAccount : global::Microsoft.OData.Client.BaseEntityType { }
    /// <summary>
    /// GlAccount here and GlAccount2Rec in Reconciliation.BL.Setup are different types. This
    /// wrapper's argument binds to GlAccount because that class is declared in this namespace.
    /// </summary>
    public class GlAccountSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<GlAccount> { public GlAccountSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
    [global::Microsoft.OData.Client.OriginalName("GlType")] public partial class GlType : global::Microsoft.OData.Client.BaseEntityType { }
    /// <summary>
    /// GlType binds in GeneralSetup.BL. Like the other entities here, it derives from
    /// BaseEntityType, the OData client base for entity classes.
    /// </summary>
    public class GlTypeSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<GlType> { public GlTypeSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
    [global::Microsoft.OData.Client.OriginalName("IdentifierType")] public partial class IdentifierType : global::Microsoft.OData.Client.BaseEntityType { }
    [global::Microsoft.OData.Client.OriginalName("ImportReject2SBy")] public partial class ImportReject2SBy : global::Microsoft.OData.Client.BaseEntityType { }
    /// <summary>
    /// ImportReject2SBy here and ImportReject in MiroLin.Tech.BL.ExportImport are distinct types;
    /// this wrapper takes the one in GeneralSetup.BL.
    /// </summary>
    public class ImportReject2SBySingle : global::Microsoft.OData.Client.DataServiceQuerySingle<ImportReject2SBy> { public ImportReject2SBySingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
    [global::Microsoft.OData.Client.OriginalName("IndexRate")] public partial class IndexRate : global::Microsoft.OData.Client.BaseEntityType { }
    /// <summary>
    /// Construction does not check that the path points at an IndexRate. A path to another kind of
    /// resource is caught, if at all, only when the response is materialized.
    /// </summary>
    public class IndexRateSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<IndexRate> { public IndexRateSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
    [global::Microsoft.OData.Client.OriginalName("InterestRate")] public partial class InterestRate : global::Microsoft.OData.Client.BaseEntityType { }
    /// <summary>
    /// InterestRate here is not InterestRateStepD from Cash.BL.Setup. The argument binds to the
    /// GeneralSetup.BL type because lookup begins in this namespace.
    /// </summary>
    public class InterestRateSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<InterestRate> { public InterestRateSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
    [global::Microsoft.OData.Client.OriginalName("NetAddressB")] public partial class NetAddressB : global::Microsoft.OData.Client.BaseEntityType { }
    [global::Microsoft.OData.Client.OriginalName("NetAddressBB")] public partial class NetAddressBB : global::Microsoft.OData.Client.BaseEntityType { }
    [global::Microsoft.OData.Client.OriginalName("NetAddressBBC")] public partial class NetAddressBBC : global::Microsoft.OData.Client.BaseEntityType { }
    /// <summary>
    /// Of the NetAddress variants declared just above (B, BB and BBC), this line wraps only
    /// NetAddressB. The others can still be queried through DataServiceQuerySingle with the
    /// matching type argument.
    /// </summary>
    public class NetAddressBSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<NetAddressB> { public NetAddressBSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
    [global::Microsoft.OData.Client.OriginalName("NetAddressC")] public partial class NetAddressC : global::Microsoft.OData.Client.BaseEntityType { }
    [global::Microsoft.OData.Client.OriginalName("NetAddressCP")] public partial class NetAddressCP : global::Microsoft.OData.Client.BaseEntityType { }
    /// <summary>
    /// NetAddressC and NetAddressCP are unrelated classes. The wrapper's type argument must name
    /// NetAddressCP exactly to return it.
    /// </summary>
    public class NetAddressCPSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<NetAddressCP> { public NetAddressCPSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
    [global::Microsoft.OData.Client.OriginalName("NetAddressType")] public partial class NetAddressType : global::Microsoft.OData.Client.BaseEntityType { }
    [global::Microsoft.OData.Client.OriginalName("OrganizationAddressCP")] public partial class OrganizationAddressCP : global::Microsoft.OData.Client.BaseEntityType { }
    /// <summary>
    /// OrganizationAddressCP lives here, while OrganizationAddressBBDto and OrganizationAddressCDto
    /// live in the DTO namespace. This wrapper returns only the entity in this namespace.
    /// </summary>
    public class OrganizationAddressCPSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<OrganizationAddressCP> { public OrganizationAddressCPSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
    [global::Microsoft.OData.Client.OriginalName("OrganizationIdentifierCP")] public partial class OrganizationIdentifierCP : global::Microsoft.OData.Client.BaseEntityType { }
    /// <summary>
    /// Wraps OrganizationIdentifierCP. TOrganizationIdentifier further down is another entity with
    /// its own wrapper, and the two types share nothing but their base.
    /// </summary>
    public class OrganizationIdentifierCPSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<OrganizationIdentifierCP> { public OrganizationIdentifierCPSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
    [global::Microsoft.OData.Client.OriginalName("PartyBase")] public partial class PartyBase : global::Microsoft.OData.Client.BaseEntityType { }
    /// <summary>
    /// PartyBase and the longer-named PartyBase entity below are separate classes. A
    /// PartyBaseSingle cannot return the longer one, because the generic argument fixes its result
    /// type.
    /// </summary>
    public class PartyBaseSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<PartyBase> { public PartyBaseSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
    [global::Microsoft.OData.Client.OriginalName("PartyBase_4OfTParty_TOrganizationIdentifier_TOrganizationAddress_TNetAddress")] public partial class PartyBase_4OfTParty_TOrganizationIdentifier_TOrganizationAddress_TNetAddress : global::Microsoft.OData.Client.BaseEntityType { }
    /// <summary>
    /// The type argument repeats the entity name character for character. A change to that name
    /// must be made in the class, this base type and, if the service name changes, the OriginalName
    /// string together. Otherwise the build or the service mapping breaks.
    /// </summary>
    public class PartyBase_4OfTParty_TOrganizationIdentifier_TOrganizationAddress_TNetAddressSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<PartyBase_4OfTParty_TOrganizationIdentifier_TOrganizationAddress_TNetAddress> { public PartyBase_4OfTParty_TOrganizationIdentifier_TOrganizationAddress_TNetAddressSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
    [global::Microsoft.OData.Client.OriginalName("Portfolio")] public partial class Portfolio : global::Microsoft.OData.Client.BaseEntityType { }
    /// <summary>
    /// The base exposes the context as read-only, so a query stays bound to the context it was
    /// built with. Switching to another service means building a new PortfolioSingle.
    /// </summary>
    public class PortfolioSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<Portfolio> { public PortfolioSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
    [global::Microsoft.OData.Client.OriginalName("QuotationPlaceIdentificationRule")] public partial class QuotationPlaceIdentificationRule : global::Microsoft.OData.Client.BaseEntityType { }
    /// <summary>
    /// QuotationPlaceIdentificationRule shares an identification-rule suffix with
    /// FeeOnFeeIdentificationRule and GeneralFeeIdentificationRule in Cash.BL.Setup. They are
    /// distinct types in another namespace that this wrapper cannot return.
    /// </summary>
    public class QuotationPlaceIdentificationRuleSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<QuotationPlaceIdentificationRule> { public QuotationPlaceIdentificationRuleSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
    [global::Microsoft.OData.Client.OriginalName("SpecialDay")] public partial class SpecialDay : global::Microsoft.OData.Client.BaseEntityType { }
    /// <summary>
    /// Every wrapper in this block puts its class header, constructor and base call on one line.
    /// Adding a member means expanding the line into a normal class body.
    /// </summary>
    public class SpecialDaySingle : global::Microsoft.OData.Client.DataServiceQuerySingle<SpecialDay> { public SpecialDaySingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
    [global::Microsoft.OData.Client.OriginalName("TOrganizationIdentifier")] public partial class TOrganizationIdentifier : global::Microsoft.OData.Client.BaseEntityType { }
    /// <summary>
    /// The wrapper appends Single to TOrganizationIdentifier, and its type argument names the
    /// entity declared directly above.
    /// </summary>
    public class TOrganizationIdentifierSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<TOrganizationIdentifier> { public TOrganizationIdentifierSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
    [global::Microsoft.OData.Client.OriginalName("TParty")] public partial class TParty : global::Microsoft.OData.Client.BaseEntityType { }
    [global::Microsoft.OData.Client.OriginalName("TPartyAB")] public partial class TPartyAB : global::Microsoft.OData.Client.BaseEntityType { }
    /// <summary>
    /// TPartyABSingle comes before TPartySingle because ordinal comparison after TParty puts A
    /// ahead of S. Both wrappers follow their two entities.
    /// </summary>
    public class TPartyABSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<TPartyAB> { public TPartyABSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
    /// <summary>
    /// Last wrapper in GeneralSetup.BL. TParty also appears inside the longer AccountBase and
    /// PartyBase entity names, but those are separate classes, and this wrapper returns only
    /// TParty.
    /// </summary>
    public class TPartySingle : global::Microsoft.OData.Client.DataServiceQuerySingle<TParty> { public TPartySingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
}
namespace AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BankArea
{
    [global::Microsoft.OData.Client.OriginalName("BillingStatementServiceTaxIdentification")] public partial class BillingStatementServiceTaxIdentification : global::Microsoft.OData.Client.BaseEntityType { }
    [global::Microsoft.OData.Client.OriginalName("BnkFileStatement")] public partial class BnkFileStatement : global::Microsoft.OData.Client.BaseEntityType { }
    [global::Microsoft.OData.Client.OriginalName("BnkFileStatementEntryDetails")] public partial class BnkFileStatementEntryDetails : global::Microsoft.OData.Client.BaseEntityType { }
    /// <summary>
    /// BankArea is nested in GeneralSetup.BL, so lookup from here reaches GeneralSetup.BL types
    /// next. The argument binds to BnkFileStatementEntryDetails, declared in this namespace.
    /// </summary>
    public class BnkFileStatementEntryDetailsSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<BnkFileStatementEntryDetails> { public BnkFileStatementEntryDetailsSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
}
namespace AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.OData.DTO
{
    [global::Microsoft.OData.Client.OriginalName("AddressDto")] public partial class AddressDto : global::Microsoft.OData.Client.BaseEntityType { }
    [global::Microsoft.OData.Client.OriginalName("BankBranchContactDto")] public partial class BankBranchContactDto : global::Microsoft.OData.Client.BaseEntityType { }
    [global::Microsoft.OData.Client.OriginalName("BankBranchDto")] public partial class BankBranchDto : global::Microsoft.OData.Client.BaseEntityType { }
    [global::Microsoft.OData.Client.OriginalName("CompanyDto")] public partial class CompanyDto : global::Microsoft.OData.Client.BaseEntityType { }
    [global::Microsoft.OData.Client.OriginalName("OrganizationAddressBBDto")] public partial class OrganizationAddressBBDto : global::Microsoft.OData.Client.BaseEntityType { }
    [global::Microsoft.OData.Client.OriginalName("OrganizationAddressCDto")] public partial class OrganizationAddressCDto : global::Microsoft.OData.Client.BaseEntityType { }
    [global::Microsoft.OData.Client.OriginalName("OrganizationIdentifierBBDto")] public partial class OrganizationIdentifierBBDto : global::Microsoft.OData.Client.BaseEntityType { }
    [global::Microsoft.OData.Client.OriginalName("OrganizationIdentifierCDto")] public partial class OrganizationIdentifierCDto : global::Microsoft.OData.Client.BaseEntityType { }
}
namespace AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data
{
    [global::Microsoft.OData.Client.OriginalName("AccountBalance")] public partial class AccountBalance : global::Microsoft.OData.Client.BaseEntityType { }
    [global::Microsoft.OData.Client.OriginalName("AccountBalanceGl")] public partial class AccountBalanceGl : global::Microsoft.OData.Client.BaseEntityType { }
    /// <summary>
    /// Reconciliation.BL.Data begins here. AccountBalanceGlSingle precedes AccountBalanceSingle
    /// because AccountBalanceG sorts before AccountBalanceS.
    /// </summary>
    public class AccountBalanceGlSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<AccountBalanceGl> { public AccountBalanceGlSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
    /// <summary>
    /// AccountBalance and AccountBalanceGl are different entities, so a result of one cannot be
    /// assigned to a variable typed as the other.
    /// </summary>
    public class AccountBalanceSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<AccountBalance> { public AccountBalanceSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
    [global::Microsoft.OData.Client.OriginalName("BnkFileEntryLink2Rec")] public partial class BnkFileEntryLink2Rec : global::Microsoft.OData.Client.BaseEntityType { }
    /// <summary>
    /// BnkFileEntryLink2RecImportError binds by outward lookup from Reconciliation.BL.Data.
    /// BnkFileEntryLink2CashImportError in Cash.BL.Data is on a different branch and is never
    /// considered here.
    /// </summary>
    public class BnkFileEntryLink2RecImportErrorSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<BnkFileEntryLink2RecImportError> { public BnkFileEntryLink2RecImportErrorSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
    /// <summary>
    /// Wraps BnkFileEntryLink2Rec from two lines up. It follows the import-error wrapper because
    /// BnkFileEntryLink2RecI sorts before BnkFileEntryLink2RecS.
    /// </summary>
    public class BnkFileEntryLink2RecSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<BnkFileEntryLink2Rec> { public BnkFileEntryLink2RecSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
    [global::Microsoft.OData.Client.OriginalName("BnkFileStatementLink2Rec")] public partial class BnkFileStatementLink2Rec : global::Microsoft.OData.Client.BaseEntityType { }
    /// <summary>
    /// The statement-link and entry-link wrappers differ only in type argument. Picking the wrong
    /// one compiles, but it materializes the other entity type against the given path.
    /// </summary>
    public class BnkFileStatementLink2RecSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<BnkFileStatementLink2Rec> { public BnkFileStatementLink2RecSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
    [global::Microsoft.OData.Client.OriginalName("BnkStatement")] public partial class BnkStatement : global::Microsoft.OData.Client.BaseEntityType { }
    /// <summary>
    /// BnkStatement is declared in Reconciliation.BL.Data. BnkStatementTypeSingle in
    /// GeneralSetup.BL wraps a different entity whose name merely extends this one.
    /// </summary>
    public class BnkStatementSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<BnkStatement> { public BnkStatementSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
    [global::Microsoft.OData.Client.OriginalName("GlBalanceImpact")] public partial class GlBalanceImpact : global::Microsoft.OData.Client.BaseEntityType { }
    [global::Microsoft.OData.Client.OriginalName("GlBalanceImpact2")] public partial class GlBalanceImpact2 : global::Microsoft.OData.Client.BaseEntityType { }
    [global::Microsoft.OData.Client.OriginalName("GlBalanceImpact2I")] public partial class GlBalanceImpact2I : global::Microsoft.OData.Client.BaseEntityType { }
    public class GlBalanceImpact2ISingle : global::Microsoft.OData.Client.DataServiceQuerySingle<GlBalanceImpact2I> { public GlBalanceImpact2ISingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
    /// <summary>
    /// Queries one GlBalanceImpact2. It follows the 2I wrapper because 2I sorts ahead of 2S.
    /// </summary>
    public class GlBalanceImpact2Single : global::Microsoft.OData.Client.DataServiceQuerySingle<GlBalanceImpact2> { public GlBalanceImpact2Single(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
    [global::Microsoft.OData.Client.OriginalName("GlBalanceImpactI")] public partial class GlBalanceImpactI : global::Microsoft.OData.Client.BaseEntityType { }
    /// <summary>
    /// GlBalanceImpactI and GlBalanceImpact2I are distinct types; this wrapper's argument names the
    /// one without the 2.
    /// </summary>
    public class GlBalanceImpactISingle : global::Microsoft.OData.Client.DataServiceQuerySingle<GlBalanceImpactI> { public GlBalanceImpactISingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
    [global::Microsoft.OData.Client.OriginalName("GlFileEntryLink2Rec")] public partial class GlFileEntryLink2Rec : global::Microsoft.OData.Client.BaseEntityType { }
    /// <summary>
    /// The Gl file-link wrappers parallel the Bnk ones above. Each is typed to its own entity,
    /// while the path passed in decides which service resource is read.
    /// </summary>
    public class GlFileEntryLink2RecSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<GlFileEntryLink2Rec> { public GlFileEntryLink2RecSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
    [global::Microsoft.OData.Client.OriginalName("GlFileStatementLink2Rec")] public partial class GlFileStatementLink2Rec : global::Microsoft.OData.Client.BaseEntityType { }
    /// <summary>
    /// Construction costs no request. Building several wrappers up front and executing only the one
    /// needed sends just that one request.
    /// </summary>
    public class GlFileStatementLink2RecSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<GlFileStatementLink2Rec> { public GlFileStatementLink2RecSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
    [global::Microsoft.OData.Client.OriginalName("GlStatement")] public partial class GlStatement : global::Microsoft.OData.Client.BaseEntityType { }
    /// <summary>
    /// GlStatement and BnkStatement are separate entities in the same namespace. Each has its own
    /// wrapper, and neither type derives from the other.
    /// </summary>
    public class GlStatementSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<GlStatement> { public GlStatementSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
    [global::Microsoft.OData.Client.OriginalName("RcnBnkGl2Bnk")] public partial class RcnBnkGl2Bnk : global::Microsoft.OData.Client.BaseEntityType { }
    /// <summary>
    /// RcnBnkGl2Bnk here and RcnBnkFlow2Bnk in Cash.BL.Data have parallel names but separate
    /// namespaces. Each wrapper resolves only its own namespace's entity.
    /// </summary>
    public class RcnBnkGl2BnkSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<RcnBnkGl2Bnk> { public RcnBnkGl2BnkSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
    [global::Microsoft.OData.Client.OriginalName("RcnBnkGl2Gl")] public partial class RcnBnkGl2Gl : global::Microsoft.OData.Client.BaseEntityType { }
    /// <summary>
    /// The Gl2Bnk, Gl2Gl and GlResult wrappers are independent classes linked only by sharing the
    /// generic base.
    /// </summary>
    public class RcnBnkGl2GlSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<RcnBnkGl2Gl> { public RcnBnkGl2GlSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
    [global::Microsoft.OData.Client.OriginalName("RcnBnkGlResult")] public partial class RcnBnkGlResult : global::Microsoft.OData.Client.BaseEntityType { }
    /// <summary>
    /// Code holding an RcnBnkGlResultSingle can call any public member of
    /// DataServiceQuerySingle&lt;RcnBnkGlResult&gt;, since nothing is hidden or overridden here.
    /// </summary>
    public class RcnBnkGlResultSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<RcnBnkGlResult> { public RcnBnkGlResultSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
    [global::Microsoft.OData.Client.OriginalName("RcnResultStatsFilter")] public partial class RcnResultStatsFilter : global::Microsoft.OData.Client.BaseEntityType { }
    /// <summary>
    /// RcnResultStatsFilter here is separate from CashRcnResultStatsFilter in the
    /// Portlets.Reconciliation namespace; this wrapper returns only the Reconciliation.BL.Data
    /// type.
    /// </summary>
    public class RcnResultStatsFilterSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<RcnResultStatsFilter> { public RcnResultStatsFilterSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
    [global::Microsoft.OData.Client.OriginalName("RcnStatsByDateFilter")] public partial class RcnStatsByDateFilter : global::Microsoft.OData.Client.BaseEntityType { }
    /// <summary>
    /// Binds to RcnStatsByDateFilter, declared just above, and closes Reconciliation.BL.Data.
    /// </summary>
    public class RcnStatsByDateFilterSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<RcnStatsByDateFilter> { public RcnStatsByDateFilterSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
}
namespace AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data.CorrespondenceTable
{
    [global::Microsoft.OData.Client.OriginalName("Btc2GlCorrespondenceIdentificRule")] public partial class Btc2GlCorrespondenceIdentificRule : global::Microsoft.OData.Client.BaseEntityType { }
    [global::Microsoft.OData.Client.OriginalName("Btc2GlCorrespondenceRow")] public partial class Btc2GlCorrespondenceRow : global::Microsoft.OData.Client.BaseEntityType { }
}
namespace AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Reporting
{
    [global::Microsoft.OData.Client.OriginalName("RcnBsdReport")] public partial class RcnBsdReport : global::Microsoft.OData.Client.BaseEntityType { }
    [global::Microsoft.OData.Client.OriginalName("RcnBsdReportFileStore")] public partial class RcnBsdReportFileStore : global::Microsoft.OData.Client.BaseEntityType { }
    /// <summary>
    /// RcnBsdReportFileStore and RcnBsdReport each have a wrapper. The file-store one comes first
    /// because RcnBsdReportF sorts before RcnBsdReportS.
    /// </summary>
    public class RcnBsdReportFileStoreSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<RcnBsdReportFileStore> { public RcnBsdReportFileStoreSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
    /// <summary>
    /// This wrapper and the file-store wrapper take the same context type, so both can run against
    /// one DataServiceContext and share the entities it tracks.
    /// </summary>
    public class RcnBsdReportSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<RcnBsdReport> { public RcnBsdReportSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
}
namespace AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Reporting.Filters
{
    [global::Microsoft.OData.Client.OriginalName("RcnByAccountSummaryRptFilter")] public partial class RcnByAccountSummaryRptFilter : global::Microsoft.OData.Client.BaseEntityType { }
    [global::Microsoft.OData.Client.OriginalName("RcnByCompanySummaryRptFilter")] public partial class RcnByCompanySummaryRptFilter : global::Microsoft.OData.Client.BaseEntityType { }
    /// <summary>
    /// Wraps the company summary filter. The account summary filter declared above it is a separate
    /// type that this wrapper cannot return.
    /// </summary>
    public class RcnByCompanySummaryRptFilterSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<RcnByCompanySummaryRptFilter> { public RcnByCompanySummaryRptFilterSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
    /// <summary>
    /// RcnSortingCriteria is resolved by outward lookup from Reconciliation.BL.Reporting.Filters.
    /// SortingCriteria in MiroLin.Tech.BL.RecEngine has a different name and lies off that lookup
    /// chain.
    /// </summary>
    public class RcnSortingCriteriaSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<RcnSortingCriteria> { public RcnSortingCriteriaSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
    [global::Microsoft.OData.Client.OriginalName("RcnVerifyBalRptFilter")] public partial class RcnVerifyBalRptFilter : global::Microsoft.OData.Client.BaseEntityType { }
    /// <summary>
    /// Filters is nested in Reporting. Code in Reporting reaches RcnVerifyBalRptFilterSingle only
    /// by qualification or a using directive, because lookup never goes inward.
    /// </summary>
    public class RcnVerifyBalRptFilterSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<RcnVerifyBalRptFilter> { public RcnVerifyBalRptFilterSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
}
namespace AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup
{
    [global::Microsoft.OData.Client.OriginalName("GlAccount2Rec")] public partial class GlAccount2Rec : global::Microsoft.OData.Client.BaseEntityType { }
    [global::Microsoft.OData.Client.OriginalName("RcnEngineStat")] public partial class RcnEngineStat : global::Microsoft.OData.Client.BaseEntityType { }
    /// <summary>
    /// RcnEngineStat here and CashRcnEngineStat in Cash.BL.Setup are distinct. This wrapper's
    /// argument is the type in Reconciliation.BL.Setup.
    /// </summary>
    public class RcnEngineStatSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<RcnEngineStat> { public RcnEngineStatSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
    [global::Microsoft.OData.Client.OriginalName("RcnPrm")] public partial class RcnPrm : global::Microsoft.OData.Client.BaseEntityType { }
    /// <summary>
    /// Wraps RcnPrm from this namespace. CashRcnPrm in Cash.BL.Setup shares the stem but is a
    /// different type.
    /// </summary>
    public class RcnPrmSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<RcnPrm> { public RcnPrmSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
    [global::Microsoft.OData.Client.OriginalName("RcnProcess")] public partial class RcnProcess : global::Microsoft.OData.Client.BaseEntityType { }
    [global::Microsoft.OData.Client.OriginalName("RcnProcess2Params")] public partial class RcnProcess2Params : global::Microsoft.OData.Client.BaseEntityType { }
    /// <summary>
    /// RcnProcess2Params and RcnProcessParams are two entities with near-identical names; this
    /// wrapper serves the one with the 2.
    /// </summary>
    public class RcnProcess2ParamsSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<RcnProcess2Params> { public RcnProcess2ParamsSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
    [global::Microsoft.OData.Client.OriginalName("RcnProcess2Rule")] public partial class RcnProcess2Rule : global::Microsoft.OData.Client.BaseEntityType { }
    /// <summary>
    /// The RcnProcess2 wrappers sort ahead of RcnProcessParamsSingle in ordinal order, because the
    /// digit 2 sorts before any letter.
    /// </summary>
    public class RcnProcess2RuleSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<RcnProcess2Rule> { public RcnProcess2RuleSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
    [global::Microsoft.OData.Client.OriginalName("RcnProcessParams")] public partial class RcnProcessParams : global::Microsoft.OData.Client.BaseEntityType { }
    /// <summary>
    /// A result of RcnProcessParamsSingle cannot be assigned to a variable typed as
    /// RcnProcess2Params, or the reverse, since the entity classes are unrelated.
    /// </summary>
    public class RcnProcessParamsSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<RcnProcessParams> { public RcnProcessParamsSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
    /// <summary>
    /// RcnProcess, RcnProcess2Params, RcnProcess2Rule and RcnProcessParams each have their own
    /// wrapper here, and none of those wrappers returns another's type.
    /// </summary>
    public class RcnProcessSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<RcnProcess> { public RcnProcessSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
    [global::Microsoft.OData.Client.OriginalName("RcnRule")] public partial class RcnRule : global::Microsoft.OData.Client.BaseEntityType { }
    /// <summary>
    /// Last wrapper in Reconciliation.BL.Setup. RcnRule and RcnProcess2Rule are separate types, so
    /// a rule query must pick its wrapper by the entity it expects back.
    /// </summary>
    public class RcnRuleSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<RcnRule> { public RcnRuleSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
}
namespace AlreDor.BL.ODataService.BRADEREX.Setup
{
    [global::Microsoft.OData.Client.OriginalName("AvailabilityCondition")] public partial class AvailabilityCondition : global::Microsoft.OData.Client.BaseEntityType { }
    /// <summary>
    /// AvailabilityCondition binds to the class declared just above in BRADEREX.Setup, not the one
    /// in Cash.BL.Setup. Lookup starts in the innermost enclosing namespace, and Cash.BL.Setup does
    /// not enclose this one.
    /// </summary>
    public class AvailabilityConditionSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<AvailabilityCondition> { public AvailabilityConditionSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
    /// <summary>
    /// Commission is written with its full namespace because Cash.BL.Setup does not enclose
    /// BRADEREX.Setup. An unqualified Commission here would search only BRADEREX.Setup and its
    /// enclosing namespaces, so it would not bind to this type.
    /// </summary>
    public class CommissionSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.Commission> { public CommissionSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
}
namespace AlreDor.BL.ODataService.MiroLin.BL
{
    [global::Microsoft.OData.Client.OriginalName("PropertyPathInfo")] public partial class PropertyPathInfo : global::Microsoft.OData.Client.BaseEntityType { }
}
namespace AlreDor.BL.ODataService.MiroLin.Tech.BL
{
    [global::Microsoft.OData.Client.OriginalName("AttachedFileStore")] public partial class AttachedFileStore : global::Microsoft.OData.Client.BaseEntityType { }
    /// <summary>
    /// MiroLin.Tech.BL does not enclose any BRADEREX namespace. BRADEREX code must qualify
    /// AttachedFileStoreSingle or import this namespace to use it.
    /// </summary>
    public class AttachedFileStoreSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<AttachedFileStore> { public AttachedFileStoreSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
}
namespace AlreDor.BL.ODataService.MiroLin.Tech.BL.BatchTasks
{
    [global::Microsoft.OData.Client.OriginalName("HeavyJob")] public partial class HeavyJob : global::Microsoft.OData.Client.BaseEntityType { }
    /// <summary>
    /// HeavyJobSingle can only run the base's read of one HeavyJob entity; it has no members that
    /// act on the job.
    /// </summary>
    public class HeavyJobSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<HeavyJob> { public HeavyJobSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
}
namespace AlreDor.BL.ODataService.MiroLin.Tech.BL.CopySchemeConfig
{
    [global::Microsoft.OData.Client.OriginalName("CopyScheme")] public partial class CopyScheme : global::Microsoft.OData.Client.BaseEntityType { }
    /// <summary>
    /// CopySchemeConfig is nested in MiroLin.Tech.BL, so lookup from here reaches MiroLin.Tech.BL
    /// types such as AttachedFileStore right after this namespace.
    /// </summary>
    public class CopySchemeSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<CopyScheme> { public CopySchemeSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
}
namespace AlreDor.BL.ODataService.MiroLin.Tech.BL.Dashboards
{
    [global::Microsoft.OData.Client.OriginalName("Dashboard")] public partial class Dashboard : global::Microsoft.OData.Client.BaseEntityType { }
}
namespace AlreDor.BL.ODataService.MiroLin.Tech.BL.EntityApprovalProcess
{
    [global::Microsoft.OData.Client.OriginalName("ApprovalStep")] public partial class ApprovalStep : global::Microsoft.OData.Client.BaseEntityType { }
    [global::Microsoft.OData.Client.OriginalName("ApprovalStepUser")] public partial class ApprovalStepUser : global::Microsoft.OData.Client.BaseEntityType { }
}
namespace AlreDor.BL.ODataService.MiroLin.Tech.BL.EntityProjectionSettings
{
    [global::Microsoft.OData.Client.OriginalName("DetailConfiguration")] public partial class DetailConfiguration : global::Microsoft.OData.Client.BaseEntityType { }
    /// <summary>
    /// Wraps DetailConfiguration. The entity-view parameter types declared after it are separate
    /// classes that this wrapper cannot return.
    /// </summary>
    public class DetailConfigurationSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<DetailConfiguration> { public DetailConfigurationSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
    [global::Microsoft.OData.Client.OriginalName("EntityFilterParameters")] public partial class EntityFilterParameters : global::Microsoft.OData.Client.BaseEntityType { }
    [global::Microsoft.OData.Client.OriginalName("EntityUnboundStructureField")] public partial class EntityUnboundStructureField : global::Microsoft.OData.Client.BaseEntityType { }
    [global::Microsoft.OData.Client.OriginalName("EntityViewAggregateAllParameter")] public partial class EntityViewAggregateAllParameter : global::Microsoft.OData.Client.BaseEntityType { }
    [global::Microsoft.OData.Client.OriginalName("EntityViewAggregateGroupParameter")] public partial class EntityViewAggregateGroupParameter : global::Microsoft.OData.Client.BaseEntityType { }
    [global::Microsoft.OData.Client.OriginalName("EntityViewDetailParameter")] public partial class EntityViewDetailParameter : global::Microsoft.OData.Client.BaseEntityType { }
}
namespace AlreDor.BL.ODataService.MiroLin.Tech.BL.ExportImport
{
    [global::Microsoft.OData.Client.OriginalName("ImportReject")] public partial class ImportReject : global::Microsoft.OData.Client.BaseEntityType { }
    [global::Microsoft.OData.Client.OriginalName("ImportRejectReason")] public partial class ImportRejectReason : global::Microsoft.OData.Client.BaseEntityType { }
    [global::Microsoft.OData.Client.OriginalName("IncomingFile")] public partial class IncomingFile : global::Microsoft.OData.Client.BaseEntityType { }
    /// <summary>
    /// IncomingFile here and IncomingFileDto in MiroLin.Tech.BL.OData each have their own wrapper.
    /// Choose by the shape the path returns, since the type argument decides what is materialized.
    /// </summary>
    public class IncomingFileSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<IncomingFile> { public IncomingFileSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
    [global::Microsoft.OData.Client.OriginalName("Structure")] public partial class Structure : global::Microsoft.OData.Client.BaseEntityType { }
    /// <summary>
    /// Inside ExportImport, Structure binds to the class declared just above. Code that imports
    /// this namespace alongside another defining a Structure type gets an ambiguity error and must
    /// qualify the name.
    /// </summary>
    public class StructureSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<Structure> { public StructureSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
}
namespace AlreDor.BL.ODataService.MiroLin.Tech.BL.OData
{
    [global::Microsoft.OData.Client.OriginalName("IncomingFileDto")] public partial class IncomingFileDto : global::Microsoft.OData.Client.BaseEntityType { }
    /// <summary>
    /// The OData segment here belongs to MiroLin.Tech.BL.OData, not Microsoft.OData.Client. The
    /// base type keeps the global:: prefix so it resolves from the root regardless of such nesting.
    /// </summary>
    public class IncomingFileDtoSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<IncomingFileDto> { public IncomingFileDtoSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
}
namespace AlreDor.BL.ODataService.MiroLin.Tech.BL.RecEngine
{
    [global::Microsoft.OData.Client.OriginalName("Compar")] public partial class Compar : global::Microsoft.OData.Client.BaseEntityType { }
    [global::Microsoft.OData.Client.OriginalName("ComparCalculation")] public partial class ComparCalculation : global::Microsoft.OData.Client.BaseEntityType { }
    [global::Microsoft.OData.Client.OriginalName("Criteria")] public partial class Criteria : global::Microsoft.OData.Client.BaseEntityType { }
    [global::Microsoft.OData.Client.OriginalName("Filter")] public partial class Filter : global::Microsoft.OData.Client.BaseEntityType { }
    [global::Microsoft.OData.Client.OriginalName("GroupRecordCond")] public partial class GroupRecordCond : global::Microsoft.OData.Client.BaseEntityType { }
    [global::Microsoft.OData.Client.OriginalName("Grouping")] public partial class Grouping : global::Microsoft.OData.Client.BaseEntityType { }
    [global::Microsoft.OData.Client.OriginalName("OperationRegistry")] public partial class OperationRegistry : global::Microsoft.OData.Client.BaseEntityType { }
    /// <summary>
    /// Wraps OperationRegistry. Compar, Criteria, Filter, Grouping and SortingCriteria in this
    /// namespace are separate classes that this wrapper cannot return.
    /// </summary>
    public class OperationRegistrySingle : global::Microsoft.OData.Client.DataServiceQuerySingle<OperationRegistry> { public OperationRegistrySingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
    [global::Microsoft.OData.Client.OriginalName("SortingCriteria")] public partial class SortingCriteria : global::Microsoft.OData.Client.BaseEntityType { }
}
namespace AlreDor.BL.ODataService.MiroLin.Tech.BL.Security
{
    [global::Microsoft.OData.Client.OriginalName("SecurityPolicy")] public partial class SecurityPolicy : global::Microsoft.OData.Client.BaseEntityType { }
}
namespace AlreDor.BL.ODataService.MiroLin.Tech.BL.Settings
{
    [global::Microsoft.OData.Client.OriginalName("AppSettingStore")] public partial class AppSettingStore : global::Microsoft.OData.Client.BaseEntityType { }
}
namespace AlreDor.BL.ODataService.MiroLin.Tech.BL.Users
{
    [global::Microsoft.OData.Client.OriginalName("User")] public partial class User : global::Microsoft.OData.Client.BaseEntityType { }
    /// <summary>
    /// UserRole binds by outward lookup from MiroLin.Tech.BL.Users. User, declared just above, is a
    /// different type, so this wrapper never yields a User.
    /// </summary>
    public class UserRoleSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<UserRole> { public UserRoleSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
    /// <summary>
    /// The System namespace declared after this block is AlreDor.BL.ODataService.System, nested in
    /// AlreDor.BL.ODataService. From inside these namespaces an unqualified System.X binds to it,
    /// so framework types such as System.Type need global::System there.
    /// </summary>
    public class UserSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<User> { public UserSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { } }
}
namespace AlreDor.BL.ODataService.System
{
    [global::Microsoft.OData.Client.OriginalName("Func_2OfObject_String")] public partial class Func_2OfObject_String : global::Microsoft.OData.Client.BaseEntityType { }
    [global::Microsoft.OData.Client.OriginalName("Type")] public partial class Type : global::Microsoft.OData.Client.BaseEntityType { }
}
namespace AlreDor.BL.ODataService.System.Collections.Generic
{
    [global::Microsoft.OData.Client.OriginalName("KeyValuePair_2OfString_String")] public partial class KeyValuePair_2OfString_String : global::Microsoft.OData.Client.BaseEntityType { }
}
namespace AlreDor.BL.ODataService.System.Reflection
{
    [global::Microsoft.OData.Client.OriginalName("ConstructorInfo")] public partial class ConstructorInfo : global::Microsoft.OData.Client.BaseEntityType { }
    [global::Microsoft.OData.Client.OriginalName("EventInfo")] public partial class EventInfo : global::Microsoft.OData.Client.BaseEntityType { }
    [global::Microsoft.OData.Client.OriginalName("FieldInfo")] public partial class FieldInfo : global::Microsoft.OData.Client.BaseEntityType { }
    [global::Microsoft.OData.Client.OriginalName("MemberInfo")] public partial class MemberInfo : global::Microsoft.OData.Client.BaseEntityType { }
    [global::Microsoft.OData.Client.OriginalName("MethodInfo")] public partial class MethodInfo : global::Microsoft.OData.Client.BaseEntityType { }
    [global::Microsoft.OData.Client.OriginalName("PropertyInfo")] public partial class PropertyInfo : global::Microsoft.OData.Client.BaseEntityType { }
}
namespace AlreDor.BL.ODataService.System.Reflection.Emit
{
}
