/*
 * Registers the General Setup module's default security policies in the policy container. Each of
 * four areas (simple setup, company setup, account setup and bank area) gets a view policy and an
 * administrator policy. A policy named CT_SECPOLICY_A also receives read rights. Each admin method
 * defines its policy and then adds rights types without a right argument. AdminPolicies exposes
 * the four admin methods as delegates, and OnInitRole defines each view policy before calling its
 * matching admin method. No AddPolicyRight call takes a policy name, and each one follows a
 * DefinPolicy or SetCurrentPolicy call, so the order of these calls decides which policy receives
 * each right.
 */
using System;
using System.Collections.Generic;
using MiroLin.Tech.BL.Security;
using MiroLin.BL;
using Castle.Core.Logging;
using MiroLin.Tools;
using NHibernate.Mapping.ByCode;
using MiroLin.BL.NhibTune;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.FullText;
using MiroLin.BL.Localization;
using MiroLin.BL.EntityConfiguration;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.Tech.BL.UDF;
using MiroLin.Tech.BL.EntityTree;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tech.BL.ExportImport.Excel;
using MiroLin.Tech.BL.RecEngine;
using BRADEREX.GeneralSetup.BL.Intercompany;
using BRADEREX.GeneralSetup.BL.BankArea;
using BRADEREX.GeneralSetup.BL.EconomicType;
using MiroLin.Tech.BL.Security.Rights;

namespace BRADEREX.GeneralSetup.BL.Modularity
{
    /// <summary>
    /// Default securiity policies
    /// </summary>
    public class GeneralSetupDefSecurityPolicies : SecurityPolicyInitializer
    {
        /// <summary>
        /// SimpleSetup view policy, use it for default policies of IOC container
        /// </summary>
        public const string SIMPLESETUP_R = "GS_SIMPLESETUP_R";

        /// <summary>
        /// SimpleSetup adimistartor policy,  use it for default policies of IOC container
        /// </summary>
        public const string SIMPLESETUP_A = "GS_SIMPLESETUP_A";

        /// <summary>
        /// AccSetup view policy, use it for default policies of IOC container
        /// </summary>
        public const string ACCSETUP_R = "GS_ACCSETUP_R";

        /// <summary>
        /// AccSetup adimistartor policy
        /// </summary>
        public const string ACCSETUP_A = "GS_ACCSETUP_A";

        /// <summary>
        /// CmpSetup view policy, use it for default policies of IOC container
        /// </summary>
        public const string CMPSETUP_R = "GS_CMPSETUP_R";

        /// <summary>
        /// CmpSetup adimistartor policy
        /// </summary>
        public const string CMPSETUP_A = "GS_CMPSETUP_A";

        /// <summary>
        /// BnkArea view policy, use it for default policies of IOC container
        /// </summary>
        public const string BNKAREA_R = "GS_BNKAREA_R";

        /// <summary>
        /// BnkArea adimistartor policy
        /// </summary>
        public const string BNKAREA_A = "GS_BNKAREA_A";

        /// <summary>
        /// CTOR
        /// </summary>
        /// <param name="defContainer">Cointainer of policies</param>
        public GeneralSetupDefSecurityPolicies(IDefSecurityPoliciesContainer defContainer)
            : base(defContainer)
        {
        }

        /// <summary>
        /// A new list is built on every read, and each entry fits the (name, description, notes)
        /// shape of the admin methods. The list order is simple setup, company setup, account
        /// setup, bank area, while OnInitRole handles account setup before company setup.
        /// </summary>
        protected override IEnumerable<Action<string, string, string>> AdminPolicies
        {
            get
            {
                // Action<string, string, string> has no optional parameters, so anything that
                // invokes these delegates must supply all three strings, notes included.
                return new List<Action<string, string, string>>
                {
                    new Action<string, string, string>(SimpleSetupAdminPolicy),
                    new Action<string, string, string>(CmpSetupAdminPolicy),
                    new Action<string, string, string>(AccSetupAdminPolicy),
                    new Action<string, string, string>(BnkAreaSetupAdminPolicy),
                };
            }
        }

        /// <summary>
        /// Defines the simple setup admin policy under the given name and fills it with rights
        /// types that are each added without a right argument. Notes defaults to an empty string
        /// only on direct calls.
        /// </summary>
        private void SimpleSetupAdminPolicy(string name, string description, string notes = "")
        {
            // This must come first, because every AddPolicyRight call below goes to the policy
            // defined here.
            Container.DefinPolicy(name, description, notes);
            Container.AddPolicyRight<CurrencyRights>();
            Container.AddPolicyRight<CountryRights>();
            Container.AddPolicyRight<CountryRegionRights>();
            Container.AddPolicyRight<AddressTypeRights>();
            Container.AddPolicyRight<BankRights>();
            Container.AddPolicyRight<BankBranchRights>();
            Container.AddPolicyRight<CounterPartyRights>();
            Container.AddPolicyRight<IdentifierTypeRights>();
            Container.AddPolicyRight<NetAddressTypeRights>();
            Container.AddPolicyRight<PeriodTypeRights>();
            Container.AddPolicyRight<PhoneTypeRights>();
            Container.AddPolicyRight<PositionTypeRights>();
            Container.AddPolicyRight<EmployeeRelationTypeRights>();
            Container.AddPolicyRight<EmployeeDelegationsRights>();
            Container.AddPolicyRight<GlAccountRights>();
            Container.AddPolicyRight<GlTypeRights>();
            Container.AddPolicyRight<BnkStatementTypeRights>();
            Container.AddPolicyRight<BudgetCodeRights>();
            Container.AddPolicyRight<BudgetCategoryRights>();
            Container.AddPolicyRight<QuotationPlaceRights>();
            Container.AddPolicyRight<CurrencyRateRights>();
            Container.AddPolicyRight<CurrencyRateQuoteRights>();
            Container.AddPolicyRight<QuotationPlaceIdentificationRuleRights>();
            // The calendar rights type is taken from MiroLin.Tech.BL.DateAndTime, not from this
            // module's namespaces.
            Container.AddPolicyRight<MiroLin.Tech.BL.DateAndTime.CalendarRights>();
            Container.AddPolicyRight<BranchCalendarRights>();
            Container.AddPolicyRight<IndexRateRights>();
            Container.AddPolicyRight<InterestRateRights>();
            Container.AddPolicyRight<AccountGroupRights>();
            Container.AddPolicyRight<CompanyGroupRigths>();
            Container.AddPolicyRight<BankGroupRights>();
            Container.AddPolicyRight<FolderRights>();
            Container.AddPolicyRight<PortfolioRights>();
            Container.AddPolicyRight<AttachmentTypeRights>();
            Container.AddPolicyRight<AttachmentRoleRights>();
            // From here on the list goes beyond SIMPLESETUP_R: the first 34 types match the view
            // list in OnInitRole in the same order, and EconomicTypeRights and
            // CryptoAPIPasswordRights appear only in this admin list.
            Container.AddPolicyRight<EconomicTypeRights>();
            // CryptoAPIPasswordRights is fully qualified from MiroLin.Tech.BL.Security.
            Container.AddPolicyRight<MiroLin.Tech.BL.Security.CryptoAPIPasswordRights>();
        }

        /// <summary>
        /// Company setup admin policy, with the same two rights types as the CMPSETUP_R view
        /// policy.
        /// </summary>
        private void CmpSetupAdminPolicy(string name, string description, string notes = "")
        {
            // Defines the policy before adding rights, for the same reason as in
            // SimpleSetupAdminPolicy.
            Container.DefinPolicy(name, description, notes);
            Container.AddPolicyRight<CompanyRights>();
            Container.AddPolicyRight<EmployeeRights>();
        }

        /// <summary>
        /// Account setup admin policy, with the same six rights types in the same order as the
        /// ACCSETUP_R view policy, including IntercoAccountRights.
        /// </summary>
        private void AccSetupAdminPolicy(string name, string description, string notes = "")
        {
            // Defines the policy before adding rights, so the six types below go to it.
            Container.DefinPolicy(name, description, notes);
            Container.AddPolicyRight<AccountFormatRights>();
            Container.AddPolicyRight<AccountRights>();
            Container.AddPolicyRight<IntercoAccountRights>();
            Container.AddPolicyRight<CounterPartyAccountRights>();
            Container.AddPolicyRight<BankBranchAccountRights>();
            Container.AddPolicyRight<BankAccountRights>();
        }

        /// <summary>
        /// Bank area admin policy, with the same four billing and statement rights types as the
        /// BNKAREA_R view policy.
        /// </summary>
        private void BnkAreaSetupAdminPolicy(string name, string description, string notes = "")
        {
            // Defines the policy before adding rights, so the four types below go to it.
            Container.DefinPolicy(name, description, notes);
            Container.AddPolicyRight<BillingStatementRights>();
            Container.AddPolicyRight<BillingStatementServiceRights>();
            Container.AddPolicyRight<BillingStatementGroupRights>();
            Container.AddPolicyRight<BnkFileStatementRights>();
        }


        /// <summary>
        /// Builds all eight policies of this module in this order: simple setup view, then admin;
        /// account setup view, then admin; company setup view, then admin; bank area view, then
        /// admin. It then adds read rights to CT_SECPOLICY_A and finally calls the base method.
        /// </summary>
        public override void OnInitRole()
        {
            // Each view policy is defined by DefinPolicy, and the rights added right after it land
            // in that policy until the next DefinPolicy.
            Container.DefinPolicy(SIMPLESETUP_R, SR.RoleDescr_SimpleSetupView);
            // The view lists pass default(FunctionalRightCategory), the enum's zero value, where
            // the admin methods use the parameterless overload; for the shared types this argument
            // is the only difference between view and admin.
            Container.AddPolicyRight<CurrencyRights>(default(FunctionalRightCategory));
            Container.AddPolicyRight<CountryRights>(default(FunctionalRightCategory));
            Container.AddPolicyRight<CountryRegionRights>(default(FunctionalRightCategory));
            Container.AddPolicyRight<AddressTypeRights>(default(FunctionalRightCategory));
            Container.AddPolicyRight<BankRights>(default(FunctionalRightCategory));
            Container.AddPolicyRight<BankBranchRights>(default(FunctionalRightCategory));
            Container.AddPolicyRight<CounterPartyRights>(default(FunctionalRightCategory));
            Container.AddPolicyRight<IdentifierTypeRights>(default(FunctionalRightCategory));
            Container.AddPolicyRight<NetAddressTypeRights>(default(FunctionalRightCategory));
            Container.AddPolicyRight<PeriodTypeRights>(default(FunctionalRightCategory));
            Container.AddPolicyRight<PhoneTypeRights>(default(FunctionalRightCategory));
            Container.AddPolicyRight<PositionTypeRights>(default(FunctionalRightCategory));
            Container.AddPolicyRight<EmployeeRelationTypeRights>(default(FunctionalRightCategory));
            Container.AddPolicyRight<EmployeeDelegationsRights>(default(FunctionalRightCategory));
            Container.AddPolicyRight<GlAccountRights>(default(FunctionalRightCategory));
            Container.AddPolicyRight<GlTypeRights>(default(FunctionalRightCategory));
            Container.AddPolicyRight<BnkStatementTypeRights>(default(FunctionalRightCategory));
            Container.AddPolicyRight<BudgetCodeRights>(default(FunctionalRightCategory));
            Container.AddPolicyRight<BudgetCategoryRights>(default(FunctionalRightCategory));
            Container.AddPolicyRight<QuotationPlaceRights>(default(FunctionalRightCategory));
            Container.AddPolicyRight<CurrencyRateRights>(default(FunctionalRightCategory));
            Container.AddPolicyRight<CurrencyRateQuoteRights>(default(FunctionalRightCategory));
            Container.AddPolicyRight<QuotationPlaceIdentificationRuleRights>(default(FunctionalRightCategory));
            Container.AddPolicyRight<MiroLin.Tech.BL.DateAndTime.CalendarRights>(default(FunctionalRightCategory));
            Container.AddPolicyRight<BranchCalendarRights>(default(FunctionalRightCategory));
            Container.AddPolicyRight<IndexRateRights>(default(FunctionalRightCategory));
            Container.AddPolicyRight<InterestRateRights>(default(FunctionalRightCategory));
            Container.AddPolicyRight<AccountGroupRights>(default(FunctionalRightCategory));
            Container.AddPolicyRight<CompanyGroupRigths>(default(FunctionalRightCategory));
            Container.AddPolicyRight<BankGroupRights>(default(FunctionalRightCategory));
            Container.AddPolicyRight<FolderRights>(default(FunctionalRightCategory));
            Container.AddPolicyRight<PortfolioRights>(default(FunctionalRightCategory));
            Container.AddPolicyRight<AttachmentTypeRights>(default(FunctionalRightCategory));
            // The simple setup view list stops here, without EconomicTypeRights or
            // CryptoAPIPasswordRights.
            Container.AddPolicyRight<AttachmentRoleRights>(default(FunctionalRightCategory));
            // This direct call, unlike delegate calls, leaves notes at its default empty string,
            // and it switches the current policy to SIMPLESETUP_A.
            SimpleSetupAdminPolicy(SIMPLESETUP_A, SR.RoleDescr_SimpleSetupAdmin);

            // A new DefinPolicy is needed here; without it the rights below would go to
            // SIMPLESETUP_A, which the previous call defined last.
            Container.DefinPolicy(ACCSETUP_R, SR.RoleDescr_AccSetupView);
            Container.AddPolicyRight<AccountFormatRights>(default(FunctionalRightCategory));
            Container.AddPolicyRight<AccountRights>(default(FunctionalRightCategory));
            Container.AddPolicyRight<IntercoAccountRights>(default(FunctionalRightCategory));
            Container.AddPolicyRight<CounterPartyAccountRights>(default(FunctionalRightCategory));
            Container.AddPolicyRight<BankBranchAccountRights>(default(FunctionalRightCategory));
            Container.AddPolicyRight<BankAccountRights>(default(FunctionalRightCategory));
            // Defines ACCSETUP_A with the same account rights types, added without an argument.
            AccSetupAdminPolicy(ACCSETUP_A, SR.RoleDescr_AccSetupAdmin);

            // The company setup view starts only after ACCSETUP_A is complete, so its two rights
            // cannot spill into the account policies.
            Container.DefinPolicy(CMPSETUP_R, SR.RoleDescr_CmpSetupView);
            Container.AddPolicyRight<CompanyRights>(default(FunctionalRightCategory));
            Container.AddPolicyRight<EmployeeRights>(default(FunctionalRightCategory));
            // Defines CMPSETUP_A with CompanyRights and EmployeeRights.
            CmpSetupAdminPolicy(CMPSETUP_A, SR.RoleDescr_CmpSetupAdmin);

            // Bank area view policy, filled with the four billing and statement rights types.
            Container.DefinPolicy(BNKAREA_R, SR.RoleDescr_CmpSetupView);
            Container.AddPolicyRight<BillingStatementRights>(default(FunctionalRightCategory));
            Container.AddPolicyRight<BillingStatementServiceRights>(default(FunctionalRightCategory));
            Container.AddPolicyRight<BillingStatementGroupRights>(default(FunctionalRightCategory));
            Container.AddPolicyRight<BnkFileStatementRights>(default(FunctionalRightCategory));
            // The last admin policy of the module; after it, the current policy is BNKAREA_A until
            // the next call.
            BnkAreaSetupAdminPolicy(BNKAREA_A, SR.RoleDescr_CmpSetupView);


            // SetCurrentPolicy is used here instead of DefinPolicy, so the four rights below are
            // added to a policy with this name rather than to a new one.
            Container.SetCurrentPolicy("CT_SECPOLICY_A");
            // Here the argument is ReadRight.Inst.Value, unlike both the view and the admin calls,
            // and the same value is used for companies, accounts, interco accounts and
            // counterparties.
            Container.AddPolicyRight<CompanyRights>(ReadRight.Inst.Value);
            Container.AddPolicyRight<AccountRights>(ReadRight.Inst.Value);
            Container.AddPolicyRight<IntercoAccountRights>(ReadRight.Inst.Value);
            Container.AddPolicyRight<CounterPartyRights>(ReadRight.Inst.Value);
            // The base method runs last, after all eight module policies exist and CT_SECPOLICY_A
            // is the current policy.
            base.OnInitRole();
        }
    }
}
