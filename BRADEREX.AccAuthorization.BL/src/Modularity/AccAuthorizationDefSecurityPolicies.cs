/*
 * Defines the module's security policies on the shared container: a read policy and an admin
 * policy for each of simple setup, account authorization and letters. Read policies are built
 * inline in OnInitRole and add each rights class with FunctionalRightCategory.Access. Admin
 * policies are built by the private Set…AdminPolicy helpers, which add the same rights classes
 * without a category argument. Each AddPolicyRight call is placed directly after the DefinPolicy
 * call for the policy it belongs to, so the order of calls matters.
 */
namespace BRADEREX.AccAuthorization.BL.Modularity
{
	using MiroLin.Tech.BL;
	using MiroLin.Tech.BL.Security;
    using System;
    using System.Collections.Generic;
    using Correspondence;
    using Letters;
    using Reporting;
    using Setup;
    using Delegation;
    using SR = BRADEREX.AccAuthorization.BL.SR;

    public class AccAuthorizationDefSecurityPolicies : SecurityPolicyInitializer
	{
        public const string ACCAUTH_R = "AA_ACCAUTH_R";
        public const string ACCAUTH_A = "AA_ACCAUTH_A";
        public const string LETTER_R = "AA_LETTER_R";
        public const string LETTER_A = "AA_LETTER_A";

        /// <summary>
        /// Hands the three admin helpers to the base initializer as delegates that take name,
        /// description and notes.
        /// </summary>
        protected override IEnumerable<Action<string, string, string>> AdminPolicies => new List<Action<string, string, string>>
        {
	        SetSimpleSetupAdminPolicy,
	        SetAccAuthAdminPolicy,
	        SetLetterAdminPolicy
        };

        public AccAuthorizationDefSecurityPolicies(IDefSecurityPoliciesContainer defContainer)
			: base(defContainer)
		{
		}

		/// <summary>
		/// Admin counterpart of LETTER_R: it uses the same three letter rights classes, but with no
		/// Access category argument; the notes argument is not used here.
		/// </summary>
		private void SetLetterAdminPolicy(string name, string description, string notes = "")
		{
			Container.DefinPolicy(name, description, "");
			Container.AddPolicyRight<AccAuthLetterRights>();
			Container.AddPolicyRight<LetterTemplateRights>();
			Container.AddPolicyRight<LetterRuleRights>();
		}

		/// <summary>
		/// Uses the same nine rights classes as GS_SIMPLESETUP_R in OnInitRole; when adding a
		/// rights class to one list, add it to the other too, so the read and admin policies keep
		/// covering the same rights.
		/// </summary>
		private void SetSimpleSetupAdminPolicy(string name, string description, string notes = "")
		{
			Container.DefinPolicy(name, description, notes);
			Container.AddPolicyRight<AccountOperationTypeRights>();
			Container.AddPolicyRight<SignatureTypeRights>();
			Container.AddPolicyRight<SignatureGroupRights>();
			Container.AddPolicyRight<EmployeeGroupRights>();
			Container.AddPolicyRight<BatchCreationTemplateRights>();
            Container.AddPolicyRight<AccAuthBsdReportRights>();
            Container.AddPolicyRight<CorrespondenceTypeRights>();
			Container.AddPolicyRight<BankCorrespondenceHistoryRights>();
			Container.AddPolicyRight<DocumentRights>();
		}

		private void SetAccAuthAdminPolicy(string name, string description, string notes = "")
		{
			Container.DefinPolicy(name, description, notes);
			Container.AddPolicyRight<AccAuthRights>();
		}

        /// <summary>
        /// Each policy is defined in read-then-admin pairs, and the base initializer runs only
        /// after all six module policies exist.
        /// </summary>
        public override void OnInitRole()
        {
            Container.DefinPolicy("GS_SIMPLESETUP_R", "", "");
            Container.AddPolicyRight<AccountOperationTypeRights>(FunctionalRightCategory.Access);
            Container.AddPolicyRight<SignatureTypeRights>(FunctionalRightCategory.Access);
            Container.AddPolicyRight<SignatureGroupRights>(FunctionalRightCategory.Access);
            Container.AddPolicyRight<EmployeeGroupRights>(FunctionalRightCategory.Access);
            Container.AddPolicyRight<BatchCreationTemplateRights>(FunctionalRightCategory.Access);
            Container.AddPolicyRight<AccAuthBsdReportRights>(FunctionalRightCategory.Access);
            Container.AddPolicyRight<CorrespondenceTypeRights>(FunctionalRightCategory.Access);
            Container.AddPolicyRight<BankCorrespondenceHistoryRights>(FunctionalRightCategory.Access);
			Container.AddPolicyRight<DocumentRights>(FunctionalRightCategory.Access);

			// Admin counterpart of GS_SIMPLESETUP_R, with empty description and notes like the
			// read policy.
			SetSimpleSetupAdminPolicy("GS_SIMPLESETUP_A", "", "");

			Container.DefinPolicy(ACCAUTH_R, SR.RoleDescr_AccAuthView, "");
            Container.AddPolicyRight<AccAuthRights>(FunctionalRightCategory.Access);

            SetAccAuthAdminPolicy(ACCAUTH_A, SR.RoleDescr_AccAuthAdmin, "");

            Container.DefinPolicy(LETTER_R, SR.RoleDescr_LetterView, "");
            Container.AddPolicyRight<AccAuthLetterRights>(FunctionalRightCategory.Access);
            Container.AddPolicyRight<LetterTemplateRights>(FunctionalRightCategory.Access);
            Container.AddPolicyRight<LetterRuleRights>(FunctionalRightCategory.Access);            

            SetLetterAdminPolicy(LETTER_A, SR.RoleDescr_LetterAdmin, "");

            base.OnInitRole();
        }
    }
}
