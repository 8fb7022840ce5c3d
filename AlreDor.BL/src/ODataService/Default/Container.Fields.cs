/*
 * Holds the private backing fields for the container's Cash-domain query objects: one
 * DataServiceQuery<T> field per BRADEREX Cash entity type, spanning the Setup, Payment,
 * Transaction, Accounts, Intercompany, Data, Reporting and Filters namespaces. Each field starts
 * as null, as any unassigned reference field does, and nothing in this part assigns them. A
 * DataServiceQuery<T> is bound to one element type, so every entity type, including near-identical
 * variants, needs its own field. Because Container is partial, each name here must be unique
 * across all of its parts, or compilation fails.
 */
namespace AlreDor.BL.ODataService.Default
{
    // The fields the lazy set properties of Container.Cash.cs and Container.Proxy.cs keep their queries in.
    public partial class Container
    {
        /// <summary>
        /// Each field is named with an underscore, the entity type's simple name, then "Set":
        /// CashDiscrepancyLimit gives _CashDiscrepancyLimitSet. The namespace is dropped from the
        /// name, so a new type whose simple name already appears here, even from another namespace,
        /// needs a different field name to avoid a duplicate member.
        /// </summary>
        private global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.CashDiscrepancyLimit> _CashDiscrepancyLimitSet;
        private global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.AvailabilityCondition> _AvailabilityConditionSet;
        private global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.AutomaticCashPoolingTerm> _AutomaticCashPoolingTermSet;
        private global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.CommissionRule> _CommissionRuleSet;
        private global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.FeeOnFeeIdentificationRule> _FeeOnFeeIdentificationRuleSet;
        private global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.GeneralFee> _GeneralFeeSet;
        private global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.GeneralFeeIdentificationRule> _GeneralFeeIdentificationRuleSet;
        private global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.CreditInt> _CreditIntSet;
        private global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.DebitInt> _DebitIntSet;
        private global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.FlowCode> _FlowCodeSet;
        private global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.FlowSubcategory> _FlowSubcategorySet;
        private global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.FlowCategory> _FlowCategorySet;
        private global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.CashRcnRule> _CashRcnRuleSet;
        private global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.CashRcnPrm> _CashRcnPrmSet;
        private global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.CashRcnProcess> _CashRcnProcessSet;
        private global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.CashRcnProcess2Rule> _CashRcnProcess2RuleSet;
        private global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.CashRcnProcess2Params> _CashRcnProcess2ParamsSet;
        private global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.CashRcnProcessParams> _CashRcnProcessParamsSet;
        private global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.CashRcnEngineStat> _CashRcnEngineStatSet;
        private global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.CashRcnProcess2Job> _CashRcnProcess2JobSet;
        private global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.Commission> _CommissionSet;
        /// <summary>
        /// The Setup.Payment, Setup.Transaction and Setup.Accounts types follow. Only the type
        /// argument carries the sub-namespace; the field name does not.
        /// </summary>
        private global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.Payment.TransactionEnumerator> _TransactionEnumeratorSet;
        private global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.Payment.TransactionLimits> _TransactionLimitsSet;
        private global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.Transaction.BaseTransactionType> _BaseTransactionTypeSet;
        private global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.Transaction.CashTransactionType> _CashTransactionTypeSet;
        private global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.Accounts.AccountBase2Cash> _AccountBase2CashSet;
        private global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.Accounts.AccountCounterParty2Cash> _AccountCounterParty2CashSet;
        /// <summary>
        /// The type argument sets the element type of whatever query this field holds. Changing it
        /// to another class changes what the query materializes, even though the field name stays
        /// the same.
        /// </summary>
        private global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Intercompany.IntercoChart> _IntercoChartSet;
        private global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Intercompany.IntercoChartLink> _IntercoChartLinkSet;
        private global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Intercompany.IntercoPayment> _IntercoPaymentSet;
        /// <summary>
        /// The Data types start here, several of them in suffixed variants such as
        /// CashBnkBalanceImpact, CashBnkBalanceImpactI, CashBnkBalanceImpact2 and
        /// CashBnkBalanceImpact2I. Each variant is a separate class, so each gets a separate field,
        /// since a DataServiceQuery&lt;T&gt; cannot hold a query of another T.
        /// </summary>
        private global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.AccountBalanceBnk> _AccountBalanceBnkSet;
        private global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.AccountBalanceCf> _AccountBalanceCfSet;
        private global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.BalanceWatermarkBnkC> _BalanceWatermarkBnkCSet;
        private global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashBnkBalanceImpact> _CashBnkBalanceImpactSet;
        private global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashBnkBalanceImpactI> _CashBnkBalanceImpactISet;
        private global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashBnkBalanceImpact2> _CashBnkBalanceImpact2Set;
        private global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashBnkBalanceImpact2I> _CashBnkBalanceImpact2ISet;
        private global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.BalanceWatermarkCF> _BalanceWatermarkCFSet;
        /// <summary>
        /// The four CashFlowBalanceImpact variants repeat the same one-field-per-class pattern as
        /// the four CashBnkBalanceImpact fields above.
        /// </summary>
        private global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashFlowBalanceImpact> _CashFlowBalanceImpactSet;
        private global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashFlowBalanceImpactI> _CashFlowBalanceImpactISet;
        private global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashFlowBalanceImpact2> _CashFlowBalanceImpact2Set;
        private global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashFlowBalanceImpact2I> _CashFlowBalanceImpact2ISet;
        /// <summary>
        /// From here on the types are written with global::, which makes name lookup start at the
        /// global namespace. The earlier unprefixed names resolve to the same types only as long as
        /// no type or namespace named AlreDor is declared inside the enclosing namespaces, so the
        /// prefixed form is the one that cannot be shadowed.
        /// </summary>
        private global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Reporting.CashBsdReport> _CashBsdReportSet;
        private global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Reporting.Filters.BankAccountAnalysisRptFilter> _BankAccountAnalysisRptFilterSet;
        private global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Reporting.Filters.DiscrepancyAnalysisRptFilter> _DiscrepancyAnalysisRptFilterSet;
        private global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Filters.AutomaticBalancingFilter> _AutomaticBalancingFilterSet;
        /// <summary>
        /// Setup types appear again after the Reporting and Filters ones. The order of field
        /// declarations has no effect on behaviour, so a new field can be placed anywhere in the
        /// list.
        /// </summary>
        private global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.CashBalanceChartStructure> _CashBalanceChartStructureSet;
        private global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.StringToSearchRule> _StringToSearchRuleSet;
        /// <summary>
        /// Account2Cash lives directly in Setup, while AccountBase2Cash and
        /// AccountCounterParty2Cash above sit in Setup.Accounts. Their simple names differ, so
        /// their fields do not clash.
        /// </summary>
        private global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.Account2Cash> _Account2CashSet;
        private global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.BankContractTerm> _BankContractTermSet;
        private global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.BreakdownRule> _BreakdownRuleSet;
        private global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.BudgetCodeSubstitutionRule> _BudgetCodeSubstitutionRuleSet;
        private global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.BankAccountsPool> _BankAccountsPoolSet;
        private global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.CashGridCode> _CashGridCodeSet;
        private global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.CashGridFilter> _CashGridFilterSet;
        private global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.CashGridStructure> _CashGridStructureSet;
    }
}
