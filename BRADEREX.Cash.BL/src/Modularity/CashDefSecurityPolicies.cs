/*
 * Defines the cash module's security roles in a policy container passed to the constructor. There
 * are four roles: a read and an admin role for simple setup, and a read and an admin role for
 * reconciliation. OnInitRole drives the whole sequence. It defines each role in turn, adds right
 * types to it, and finally calls the base implementation. The two admin setters are private
 * helpers reached two ways: directly from OnInitRole, and as delegates in the AdminPolicies list.
 * For that reason each setter defines its own policy before adding rights. Read roles add every
 * right with FunctionalRightCategory.Access, while the admin setters add the same right types
 * through the overload that takes no category.
 */
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Data.Exchange;
using BRADEREX.Cash.BL.Data.Payment;
using BRADEREX.Cash.BL.Data.Portlets.Reconciliation;
using BRADEREX.Cash.BL.Intercompany;
using BRADEREX.Cash.BL.Reporting;
using BRADEREX.Cash.BL.Reporting.Filters;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.BL.Setup.AutoRec;
using BRADEREX.Cash.BL.Setup.Payment;
using BRADEREX.Cash.BL.Setup.Transaction;
using BRADEREX.Cash.BL.Setup.CopySchemeConfig;
using BRADEREX.Cash.BL.Data.CorrespondenceTable;
using MiroLin.Tech.BL.Security;
using System;
using System.Collections.Generic;

namespace BRADEREX.Cash.BL.Modularity
{
    /// <summary>
    /// Registers the cash module's read and admin roles with the shared policy container; each role
    /// is defined first and then filled with rights.
    /// </summary>
    public class CashDefSecurityPolicies : SecurityPolicyInitializer
    {
        /// <summary>
        /// CASH_R and CASH_A hold role codes as public constants. C# copies const values into every
        /// compiled caller, so changing one of these strings only reaches other assemblies once
        /// they are rebuilt.
        /// </summary>
        public const string CASH_R = "CS_CASH_R";
        public const string CASH_A = "CS_CASH_A";
        /// <summary>
        /// OnInitRole uses these two codes as the names of the reconciliation read and admin roles.
        /// The simple setup roles are named with string literals there instead.
        /// </summary>
        public const string CASH_RECON_R = "CS_RECON_R";
        public const string CASH_RECON_A = "CS_RECON_A";

        /// <summary>
        /// Each entry is invoked by the base initializer with a name, description and notes; adding
        /// a setter here exposes it as an admin policy template.
        /// </summary>
        protected override IEnumerable<Action<string, string, string>> AdminPolicies => new List<Action<string, string, string>>
        {
            SetSimpleSetupAdminPolicy,
            SetReconAdminPolicy,
        };

        /// <summary>
        /// Hands the container to the base initializer and keeps no copy of its own. Every method
        /// here reaches the container through the base's Container member.
        /// </summary>
        public CashDefSecurityPolicies(IDefSecurityPoliciesContainer defContainer) : base(defContainer)
        {
        }

        /// <summary>
        /// Builds the setup admin role; rights are added without a category, unlike the view-only
        /// calls in OnInitRole.
        /// </summary>
        private void SetSimpleSetupAdminPolicy(string name, string description, string notes = "")
        {
            // AddPolicyRight calls apply to the policy defined most recently, so DefinPolicy must
            // come before them.
            Container.DefinPolicy(name, description, notes);

            // Keep this list matched with the read role in OnInitRole, so every right granted to
            // admins also has a view right for readers.
            Container.AddPolicyRight<CashBalancePortletRights>();
            // This admin list and the GS_SIMPLESETUP_R list in OnInitRole hold the same 52 right
            // types, in a slightly different order. For example, AvailabilityConditionRights sits
            // after CashGridCodeRights here but before BankTransactionRights there.
            // StringToSearchRuleRights and TransactionLimitsRights also move. When OnInitRole
            // reaches this method, name is "GS_SIMPLESETUP_A", description is an empty string and
            // notes takes its default of "".
            Container.AddPolicyRight<CashRcnRuleRights>();
            Container.AddPolicyRight<FlowCodeRights>();
            Container.AddPolicyRight<BreakdownRuleRights>();
            Container.AddPolicyRight<FlowCategoryRights>();
            Container.AddPolicyRight<FlowSubcategoryRights>();
            Container.AddPolicyRight<CashFlowRights>();
            Container.AddPolicyRight<CashGridRights>();
            Container.AddPolicyRight<BankTransactionRights>();
            Container.AddPolicyRight<BudgetCodeSubstitutionRuleRights>();
            Container.AddPolicyRight<CashGridCodeRights>();
            // Position differs from the read list, so compare the two lists as sets rather than
            // line by line when checking that they match.
            Container.AddPolicyRight<AvailabilityConditionRights>();
            Container.AddPolicyRight<BalancingTransferRights>();
            Container.AddPolicyRight<PaymentTransferRights>();
            Container.AddPolicyRight<PaymentTransferTemplateRights>();
            Container.AddPolicyRight<BalancingTransferTemplateRights>();
            Container.AddPolicyRight<CashDiscrepancyLimitRights>();
            Container.AddPolicyRight<CashRcnPrmRights>();
            Container.AddPolicyRight<CashRcnProcessRights>();
            Container.AddPolicyRight<CashRcnEngineStatRights>();
            Container.AddPolicyRight<CashFlowBalanceImpactRights>();
            Container.AddPolicyRight<CashBnkBalanceImpactRights>();
            Container.AddPolicyRight<CashBsdReportRights>();
            Container.AddPolicyRight<AutomaticBalancingRights>();
            Container.AddPolicyRight<AccountBalanceBnkRights>();
            Container.AddPolicyRight<AccountBalanceCfRights>();
            Container.AddPolicyRight<Btc2FlowCorrespondenceRights>();
            Container.AddPolicyRight<Btc2FlowCorrespondenceIdentificRuleRights>();
            Container.AddPolicyRight<CreditInterestTermRights>();
            Container.AddPolicyRight<DebitInterestTermRights>();
            Container.AddPolicyRight<TransactionLimitsRights>();
            Container.AddPolicyRight<CommissionRights>();
            Container.AddPolicyRight<CommissionRuleRights>();
            Container.AddPolicyRight<BankContractTermRights>();
            Container.AddPolicyRight<GeneralFeeRights>();
            Container.AddPolicyRight<GeneralFeeIdentificationRuleRights>();
            Container.AddPolicyRight<FeeOnFeeIdentificationRuleRights>();
            Container.AddPolicyRight<BankAccountsPoolRights>();
            Container.AddPolicyRight<AutomaticCashPoolingTermRights>();
            Container.AddPolicyRight<StringToSearchRuleRights>();
            Container.AddPolicyRight<IntercoChartRights>();
            Container.AddPolicyRight<IntercoPaymentRights>();
            Container.AddPolicyRight<IntercoFlowsGenerationRuleRights>();
            Container.AddPolicyRight<DiscrepancyAnalysisRptRights>();
            Container.AddPolicyRight<BankAccountAnalysisRptRights>();
            Container.AddPolicyRight<BankingBatchRights>();
            Container.AddPolicyRight<BankingFileRights>();
            Container.AddPolicyRight<CashTransactionTypeRights>();
            Container.AddPolicyRight<CashRcnStatsByDatePortletRights>();
            Container.AddPolicyRight<CashRcnResultStatsRights>();
            Container.AddPolicyRight<SpotExchangeRights>();
            Container.AddPolicyRight<CopySchemeRights>();
        }

        /// <summary>
        /// Builds the reconciliation admin role from the same two rights the reconciliation read
        /// role gets as View.
        /// </summary>
        private void SetReconAdminPolicy(string name, string description, string notes = "")
        {
            // Must come first so the following rights attach to this policy and not to the
            // previous one.
            Container.DefinPolicy(name, description, notes);

            // Reached from OnInitRole, this call has name CASH_RECON_A ("CS_RECON_A") and a
            // description taken from SR.RoleDescr_ReconAdmin. Notes falls back to its empty-string
            // default. These two right types are added without a category here, while the
            // CASH_RECON_R role adds them with FunctionalRightCategory.Access.
            Container.AddPolicyRight<RcnBnkFlowResultRights>();
            Container.AddPolicyRight<CashRcnProcessParamsRights>();
        }

        /// <summary>
        /// Order matters: each DefinPolicy starts a new policy, and the AddPolicyRight calls that
        /// follow it belong to that policy until the next one is defined.
        /// </summary>
        public override void OnInitRole()
        {
            // Read role for simple setup, defined without a description.
            Container.DefinPolicy("GS_SIMPLESETUP_R");
            // Rights of the role required for reading
            Container.AddPolicyRight<CashBalancePortletRights>(FunctionalRightCategory.Access);
            // GS_SIMPLESETUP_R is defined with its name alone, with no description or notes
            // passed. Each of the 52 right types that follow carries
            // FunctionalRightCategory.Access, whereas the admin setter adds the same types with no
            // category argument.
            Container.AddPolicyRight<CashRcnRuleRights>(FunctionalRightCategory.Access);
            Container.AddPolicyRight<FlowCodeRights>(FunctionalRightCategory.Access);
            Container.AddPolicyRight<BreakdownRuleRights>(FunctionalRightCategory.Access);
            Container.AddPolicyRight<FlowCategoryRights>(FunctionalRightCategory.Access);
            Container.AddPolicyRight<FlowSubcategoryRights>(FunctionalRightCategory.Access);
            Container.AddPolicyRight<CashFlowRights>(FunctionalRightCategory.Access);
            Container.AddPolicyRight<CashGridRights>(FunctionalRightCategory.Access);
            // AvailabilityConditionRights and CashDiscrepancyLimitRights come earlier here than in
            // SetSimpleSetupAdminPolicy. The two lists still cover the same types.
            Container.AddPolicyRight<AvailabilityConditionRights>(FunctionalRightCategory.Access);
            Container.AddPolicyRight<BankTransactionRights>(FunctionalRightCategory.Access);
            Container.AddPolicyRight<BudgetCodeSubstitutionRuleRights>(FunctionalRightCategory.Access);
            Container.AddPolicyRight<CashGridCodeRights>(FunctionalRightCategory.Access);
            Container.AddPolicyRight<CashDiscrepancyLimitRights>(FunctionalRightCategory.Access);
            Container.AddPolicyRight<BalancingTransferRights>(FunctionalRightCategory.Access);
            Container.AddPolicyRight<PaymentTransferRights>(FunctionalRightCategory.Access);
            Container.AddPolicyRight<PaymentTransferTemplateRights>(FunctionalRightCategory.Access);
            Container.AddPolicyRight<BalancingTransferTemplateRights>(FunctionalRightCategory.Access);
            Container.AddPolicyRight<CashRcnPrmRights>(FunctionalRightCategory.Access);
            Container.AddPolicyRight<CashRcnProcessRights>(FunctionalRightCategory.Access);
            Container.AddPolicyRight<CashRcnEngineStatRights>(FunctionalRightCategory.Access);
            Container.AddPolicyRight<CashFlowBalanceImpactRights>(FunctionalRightCategory.Access);
            Container.AddPolicyRight<CashBnkBalanceImpactRights>(FunctionalRightCategory.Access);
            Container.AddPolicyRight<CashBsdReportRights>(FunctionalRightCategory.Access);
            Container.AddPolicyRight<AutomaticBalancingRights>(FunctionalRightCategory.Access);
            Container.AddPolicyRight<AccountBalanceBnkRights>(FunctionalRightCategory.Access);
            Container.AddPolicyRight<AccountBalanceCfRights>(FunctionalRightCategory.Access);
            Container.AddPolicyRight<Btc2FlowCorrespondenceRights>(FunctionalRightCategory.Access);
            Container.AddPolicyRight<Btc2FlowCorrespondenceIdentificRuleRights>(FunctionalRightCategory.Access);
            // TransactionLimitsRights precedes the interest term rights in this list but follows
            // them in the admin setter.
            Container.AddPolicyRight<TransactionLimitsRights>(FunctionalRightCategory.Access);
            Container.AddPolicyRight<CreditInterestTermRights>(FunctionalRightCategory.Access);
            Container.AddPolicyRight<DebitInterestTermRights>(FunctionalRightCategory.Access);
            Container.AddPolicyRight<CommissionRights>(FunctionalRightCategory.Access);
            Container.AddPolicyRight<CommissionRuleRights>(FunctionalRightCategory.Access);
            Container.AddPolicyRight<BankContractTermRights>(FunctionalRightCategory.Access);
            Container.AddPolicyRight<GeneralFeeRights>(FunctionalRightCategory.Access);
            Container.AddPolicyRight<GeneralFeeIdentificationRuleRights>(FunctionalRightCategory.Access);
            Container.AddPolicyRight<FeeOnFeeIdentificationRuleRights>(FunctionalRightCategory.Access);
            // StringToSearchRuleRights sits before the pooling rights here and after them in the
            // admin setter.
            Container.AddPolicyRight<StringToSearchRuleRights>(FunctionalRightCategory.Access);
            Container.AddPolicyRight<BankAccountsPoolRights>(FunctionalRightCategory.Access);
            Container.AddPolicyRight<AutomaticCashPoolingTermRights>(FunctionalRightCategory.Access);
            Container.AddPolicyRight<IntercoChartRights>(FunctionalRightCategory.Access);
            Container.AddPolicyRight<IntercoPaymentRights>(FunctionalRightCategory.Access);
            Container.AddPolicyRight<IntercoFlowsGenerationRuleRights>(FunctionalRightCategory.Access);
            Container.AddPolicyRight<DiscrepancyAnalysisRptRights>(FunctionalRightCategory.Access);
            Container.AddPolicyRight<BankAccountAnalysisRptRights>(FunctionalRightCategory.Access);
            Container.AddPolicyRight<BankingBatchRights>(FunctionalRightCategory.Access);
            Container.AddPolicyRight<BankingFileRights>(FunctionalRightCategory.Access);
            Container.AddPolicyRight<CashTransactionTypeRights>(FunctionalRightCategory.Access);
            Container.AddPolicyRight<CashRcnStatsByDatePortletRights>(FunctionalRightCategory.Access);
            Container.AddPolicyRight<CashRcnResultStatsRights>(FunctionalRightCategory.Access);
            Container.AddPolicyRight<SpotExchangeRights>(FunctionalRightCategory.Access);
            // CopySchemeRights is the last right of the read role. The admin role for simple setup
            // is defined next, through the shared helper, with its name passed as a literal and an
            // empty description.
            Container.AddPolicyRight<CopySchemeRights>(FunctionalRightCategory.Access);

            // Starts a new policy, so the view rights above stay on the read role.
            SetSimpleSetupAdminPolicy("GS_SIMPLESETUP_A", "");
            // Rights of the role required for reading
            Container.DefinPolicy(CASH_RECON_R, SR.RoleDescr_ReconView);
            // The reconciliation roles draw their names from the CASH_RECON_* constants and their
            // descriptions from SR resources, unlike the simple setup pair. They contain only
            // RcnBnkFlowResultRights and CashRcnProcessParamsRights, none of the 52 setup right
            // types.
            Container.AddPolicyRight<RcnBnkFlowResultRights>(FunctionalRightCategory.Access);
            Container.AddPolicyRight<CashRcnProcessParamsRights>(FunctionalRightCategory.Access);
            // This is the same helper that the AdminPolicies list exposes. Called directly, it may
            // omit notes and use the empty-string default. A call through the Action<string,
            // string, string> delegate must pass all three arguments, because optional parameters
            // do not carry over to delegate invocation.
            SetReconAdminPolicy(CASH_RECON_A, SR.RoleDescr_ReconAdmin);

            // Called last so the base work runs after all module roles are defined.
            base.OnInitRole();
        }
    }
}
