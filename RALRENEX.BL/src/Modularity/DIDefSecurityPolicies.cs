/*
 * Sets up the DI module's default security policies: a read policy DI_R and an admin policy DI_A.
 * OnInitRole defines the read policy and gives it the access category of seventeen rights types.
 * It then builds the admin policy through SetDIAdminPolicy, which adds the same seventeen types
 * without a category argument, and calls the base initializer last. AdminPolicies hands
 * SetDIAdminPolicy to the base class so it can be called there with other names, descriptions and
 * notes. The two lists name the same types in a different order, so a new DI rights type has to be
 * added to both.
 */
using System;
using System.Collections.Generic;
using MiroLin.Tech.BL.Security;
using RALRENEX.BL.Data.Transactions;
using RALRENEX.BL.Data.Transactions.ShortTerm.Financing;
using RALRENEX.BL.Data.Transactions.ShortTerm.Investment;
using RALRENEX.BL.Data.Transactions.Term.Financing;
using RALRENEX.BL.Data.Transactions.Term.Investment;
using RALRENEX.BL.Setup;
using RALRENEX.BL.Setup.Transaction;

namespace RALRENEX.BL.Modularity
{
    public class DIDefSecurityPolicies : SecurityPolicyInitializer
    {
        /// <summary>
        /// Policy codes passed to DefinPolicy in OnInitRole: DI_R for read access and DI_A for
        /// admin.
        /// </summary>
        public const string DI_R = "DI_DEBINV_R";
        public const string DI_A = "DI_DEBINV_A";

        /// <summary>
        /// Each read builds a new list whose only entry is SetDIAdminPolicy, matching the
        /// three-string Action signature.
        /// </summary>
        protected override IEnumerable<Action<string, string, string>> AdminPolicies
        {
            get
            {
                return new List<Action<string, string, string>>
                {
                    SetDIAdminPolicy
                };
            }
        }

        public DIDefSecurityPolicies(IDefSecurityPoliciesContainer defContainer) : base(defContainer)
        {
        }

        /// <summary>
        /// Defines a policy under the given name and then adds every DI rights type with no
        /// category argument, unlike the read policy's Access-only rights.
        /// </summary>
        private void SetDIAdminPolicy(string name, string description, string notes = "")
        {
            Container.DefinPolicy(name, description, notes);
            Container.AddPolicyRight<CreditLineRights>();
            Container.AddPolicyRight<AuthorizationLineRights>();
            Container.AddPolicyRight<DITransactionTypeRights>();
            Container.AddPolicyRight<RateUpdateParamsRights>();
            Container.AddPolicyRight<FinancialLineDetailRights>();
            Container.AddPolicyRight<BaseTransactionDIRights>();
            Container.AddPolicyRight<StraightLoanRights>();
            Container.AddPolicyRight<DiscountRights>();
            Container.AddPolicyRight<BondCreditRights>();
            Container.AddPolicyRight<TermDepositRights>();
            Container.AddPolicyRight<TermBorrowingRights>();
            Container.AddPolicyRight<TermLoanRights>();
            Container.AddPolicyRight<MovableLeasingRights>();
            Container.AddPolicyRight<BL.Data.Portlets.Outstanding.DiOutstandingRights>();
            Container.AddPolicyRight<BL.Data.Portlets.NetTreasury.DiTreasuryRights>();
            Container.AddPolicyRight<BL.Data.Portlets.BalanceSheetNotes.BalanceSheetNotesRights>();
            Container.AddPolicyRight<BL.Data.Portlets.CreditLineReport.DiCreditLineRights>();
        }

        /// <summary>
        /// Order matters here: the read policy and its Access rights are set up first, then the
        /// admin policy, and the base initializer runs only after both exist.
        /// </summary>
        public override void OnInitRole()
        {
            Container.DefinPolicy(DI_R, "DI Read", "");
            Container.AddPolicyRight<CreditLineRights>(FunctionalRightCategory.Access);
            Container.AddPolicyRight<AuthorizationLineRights>(FunctionalRightCategory.Access);
            Container.AddPolicyRight<DITransactionTypeRights>(FunctionalRightCategory.Access);
            Container.AddPolicyRight<RateUpdateParamsRights>(FunctionalRightCategory.Access);
            Container.AddPolicyRight<FinancialLineDetailRights>(FunctionalRightCategory.Access);
            Container.AddPolicyRight<BaseTransactionDIRights>(FunctionalRightCategory.Access);
            Container.AddPolicyRight<TermBorrowingRights>(FunctionalRightCategory.Access);
            Container.AddPolicyRight<TermLoanRights>(FunctionalRightCategory.Access);
            Container.AddPolicyRight<StraightLoanRights>(FunctionalRightCategory.Access);
            Container.AddPolicyRight<DiscountRights>(FunctionalRightCategory.Access);
            Container.AddPolicyRight<BondCreditRights>(FunctionalRightCategory.Access);
            Container.AddPolicyRight<TermDepositRights>(FunctionalRightCategory.Access);
            Container.AddPolicyRight<MovableLeasingRights>(FunctionalRightCategory.Access);
            Container.AddPolicyRight<BL.Data.Portlets.Outstanding.DiOutstandingRights>(FunctionalRightCategory.Access);
            Container.AddPolicyRight<BL.Data.Portlets.NetTreasury.DiTreasuryRights>(FunctionalRightCategory.Access);
            Container.AddPolicyRight<BL.Data.Portlets.BalanceSheetNotes.BalanceSheetNotesRights>(FunctionalRightCategory.Access);
            Container.AddPolicyRight<BL.Data.Portlets.CreditLineReport.DiCreditLineRights>(FunctionalRightCategory.Access);
            // The admin policy is created through the same method the base class receives from
            // AdminPolicies, so both paths grant identical rights.
            SetDIAdminPolicy(DI_A, "DI Admin", "");
            base.OnInitRole();
        }
    }
}
