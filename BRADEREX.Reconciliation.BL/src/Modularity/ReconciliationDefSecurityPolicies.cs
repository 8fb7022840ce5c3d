/*
 * Defines the reconciliation module's security policies as view and admin pairs for five areas:
 * setup, import, manual entry management, reports and reconciliation results. OnInitRole defines
 * them in sequence: each view policy is opened by name and given its rights with the Access
 * category. The matching admin policy is then built by a private helper that adds the same rights
 * without a category. AdminPolicies exposes four of those helpers as actions taking a name, a
 * description and notes. The import pair is the only one that gets no rights.
 */
using System;
using System.Collections.Generic;
using BRADEREX.Reconciliation.BL.Data;
using BRADEREX.Reconciliation.BL.Data.CorrespondenceTable;
using BRADEREX.Reconciliation.BL.Reporting;
using BRADEREX.Reconciliation.BL.Setup;
using MiroLin.Tech.BL.Security;
using MiroLin.Tools;

namespace BRADEREX.Reconciliation.BL.Modularity
{
    using BRADEREX.Reconciliation.BL.Data.Portlets;
    using BRADEREX.Reconciliation.BL.Reporting.Filters;

    /// <summary>
    /// define and initialize security rules pertaining to the reconciliation module
    /// </summary>
    public class ReconciliationDefSecurityPolicies : SecurityPolicyInitializer
    {
        /// <summary>
        /// The constructor only hands the container to the base class and defines no policy itself.
        /// </summary>
        public ReconciliationDefSecurityPolicies(IDefSecurityPoliciesContainer defContainer) : base(defContainer)
        {
        }

        /// <summary>
        /// A view policy grants only Read rights, and the admin policy with the same prefix grants
        /// the same rights without a category.
        /// </summary>
        public const string RCSETUP_R = "RC_RCSETUP_R";
        /// <summary>
        /// Each area has two codes made of the RC_ prefix and the area name: _R names the view
        /// policy and _A names the admin policy. These strings are the names OnInitRole passes to
        /// DefinPolicy.
        /// </summary>
        public const string RCSETUP_A = "RC_RCSETUP_A";

        public const string IMPORT_R = "RC_IMPORT_R";
        public const string IMPORT_A = "RC_IMPORT_A";

        public const string RECON_R = "RC_RECON_R";
        public const string RECON_A = "RC_RECON_A";

        /// <summary>
        /// The constant names shorten the area to MNGENT, while the stored codes spell it as
        /// MANAGEENTRY. Anything that compares policy names must use the string values, not the
        /// constant names.
        /// </summary>
        public const string MNGENT_R = "RC_MANAGEENTRY_R";
        public const string MNGENT_A = "RC_MANAGEENTRY_A";

        public const string RCREP_R = "RC_REPORT_R";
        public const string RCREP_A = "RC_REPORT_A";

        /// <summary>
        /// Reconciliation Admin Right
        /// </summary>
        protected override IEnumerable<Action<string, string, string>> AdminPolicies
        {
            // Each action receives a name, a description and notes and defines one admin policy.
            get
            {
                // A new list is built on every read. Each helper takes three strings, so it
                // converts to the action type; the default on notes matters only for direct calls,
                // such as those in OnInitRole.
                return new List<Action<string, string, string>>
                           {
                               SetManageAdminPolicy,
                               SetRecReportsAdminPolicy,
                               SetRecAdminAdminPolicy,
                               SetupRCSetupAdminPolicy
                           };
            }
        }

        /// <summary>
        /// This rights list mirrors the read list in OnInitRole, so any right added here should be
        /// added there as well.
        /// </summary>
        private void SetupRCSetupAdminPolicy(string name, string description, string notes = "")
        {
            // The policy must be opened before any right is added. Unlike the view policy's
            // copies, these rights are added without a category argument.
            Container.DefinPolicy(name, description, notes);
            Container.AddPolicyRight<RcnRuleRights>();
            Container.AddPolicyRight<DiscrepancyLimitRights>();
            Container.AddPolicyRight<AccountBalanceRights>();
            Container.AddPolicyRight<GlAccountBalanceRights>();
            Container.AddPolicyRight<RcnPrmRights>();
            Container.AddPolicyRight<RcnProcessRights>();
            Container.AddPolicyRight<RcnEngineStatRights>();
            Container.AddPolicyRight<BnkBalanceImpactRights>();
            Container.AddPolicyRight<GlBalanceImpactRights>();
            Container.AddPolicyRight<Btc2GlCorrespondenceRights>();
            Container.AddPolicyRight<Btc2GlCorrespondenceIdentificRuleRights>();
            Container.AddPolicyRight<RcnResultStatsRights>();
            Container.AddPolicyRight<RcnStatsByDateRights>();
            Container.AddPolicyRight<RcnByAccountRptRights>();
            Container.AddPolicyRight<RecSummaryPortletRights>();
            Container.AddPolicyRight<RcnByAccountSummaryRptRights>();
            Container.AddPolicyRight<RcnByCompanySummaryRptRights>();
            Container.AddPolicyRight<RcnByAccountEntriesSummaryRptRights>();
            Container.AddPolicyRight<RcnVerifyBalRptRights>();
        }

        private void SetManageAdminPolicy(string name, string description, string notes = "")
        {
            // The manage-entry admin policy holds the same two statement rights as the view
            // policy, added without the Access category.
            Container.DefinPolicy(name, description, notes);
            Container.AddPolicyRight<BnkStatementRights>();
            Container.AddPolicyRight<GlStatementRights>();
        }

        private void SetRecReportsAdminPolicy(string name, string description, string notes = "")
        {
            // The reports admin policy has a single right, over the stored report definitions that
            // the module's initializer registers.
            Container.DefinPolicy(name, description, notes);
            Container.AddPolicyRight<RcnBsdReportRights>();
        }

        private void SetRecAdminAdminPolicy(string name, string description, string notes = "")
        {
            // The reconciliation admin policy holds the result and process-parameter rights, the
            // same pair that the reconciliation view policy receives with the Access category.
            Container.DefinPolicy(name, description, notes);
            Container.AddPolicyRight<RcnBnkGlResultRights>();
            Container.AddPolicyRight<RcnProcessParamsRights>();
        }

        /// <summary>
        /// DefinPolicy opens a policy, and every AddPolicyRight that follows attaches to the policy
        /// opened most recently, so the order of these calls decides which role receives which
        /// rights.
        /// </summary>
        public override void OnInitRole()
        {
            // The setup view policy takes each setup, statistics, report and portlet right with
            // the Access category. Adding a setup right here without adding it to
            // SetupRCSetupAdminPolicy leaves admins with fewer rights than viewers.
            Container.DefinPolicy(RCSETUP_R, SR.RoleDescr_ReconSetupView);
            Container.AddPolicyRight<RcnRuleRights>(FunctionalRightCategory.Access);
            Container.AddPolicyRight<DiscrepancyLimitRights>(FunctionalRightCategory.Access);
            Container.AddPolicyRight<AccountBalanceRights>(FunctionalRightCategory.Access);
            Container.AddPolicyRight<GlAccountBalanceRights>(FunctionalRightCategory.Access);
            Container.AddPolicyRight<RcnPrmRights>(FunctionalRightCategory.Access);
            Container.AddPolicyRight<RcnProcessRights>(FunctionalRightCategory.Access);
            Container.AddPolicyRight<RcnEngineStatRights>(FunctionalRightCategory.Access);
            Container.AddPolicyRight<BnkBalanceImpactRights>(FunctionalRightCategory.Access);
            Container.AddPolicyRight<GlBalanceImpactRights>(FunctionalRightCategory.Access);
            Container.AddPolicyRight<Btc2GlCorrespondenceRights>(FunctionalRightCategory.Access);
            Container.AddPolicyRight<Btc2GlCorrespondenceIdentificRuleRights>(FunctionalRightCategory.Access);
            Container.AddPolicyRight<RcnResultStatsRights>(FunctionalRightCategory.Access);
            Container.AddPolicyRight<RcnStatsByDateRights>(FunctionalRightCategory.Access);
            Container.AddPolicyRight<RecSummaryPortletRights>(FunctionalRightCategory.Access);
            Container.AddPolicyRight<RcnByAccountRptRights>(FunctionalRightCategory.Access);
            Container.AddPolicyRight<RcnByAccountSummaryRptRights>(FunctionalRightCategory.Access);
            Container.AddPolicyRight<RcnByCompanySummaryRptRights>(FunctionalRightCategory.Access);
            Container.AddPolicyRight<RcnByAccountEntriesSummaryRptRights>(FunctionalRightCategory.Access);
            Container.AddPolicyRight<RcnVerifyBalRptRights>(FunctionalRightCategory.Access);
            // Called with two arguments, so notes takes its default of an empty string. This
            // happens right after the view list, so the admin policy is opened only once every
            // view right above is attached.
            SetupRCSetupAdminPolicy(RCSETUP_A, SR.RoleDescr_ReconSetupAdmin);
            // The import view and import admin policies are defined without any rights.
            Container.DefinPolicy(IMPORT_R, SR.RoleDescr_ImportView);
            Container.DefinPolicy(IMPORT_A, SR.RoleDescr_ImportAdmin);
            // The manage-entry view policy covers the bank statement and GL statement rights.
            Container.DefinPolicy(MNGENT_R, SR.RoleDescr_ManageEntryView);
            Container.AddPolicyRight<BnkStatementRights>(FunctionalRightCategory.Access);
            Container.AddPolicyRight<GlStatementRights>(FunctionalRightCategory.Access);
            SetManageAdminPolicy(MNGENT_A, SR.RoleDescr_ManageEntryAdmin);
            // The reports view policy gets only the report definition right, with the Access
            // category.
            Container.DefinPolicy(RCREP_R, SR.RoleDescr_RecReportsView);
            Container.AddPolicyRight<RcnBsdReportRights>(FunctionalRightCategory.Access);
            SetRecReportsAdminPolicy(RCREP_A, SR.RoleDescr_RecReportsAdmin);
            // The reconciliation view policy is opened last among the view policies. Its two
            // rights must come before the admin helper call that follows, which opens a new
            // policy.
            Container.DefinPolicy(RECON_R, SR.RoleDescr_ReconView);
            Container.AddPolicyRight<RcnBnkGlResultRights>(FunctionalRightCategory.Access);
            Container.AddPolicyRight<RcnProcessParamsRights>(FunctionalRightCategory.Access);

            SetRecAdminAdminPolicy(RECON_A, SR.RoleDescr_ReconAdmin);
            // The base method is called last, after every policy of this module has been defined.
            base.OnInitRole();
        }
    }
}
