/*
 * Defines the module's security policies: a read policy granting Access-category rights on Devis
 * and Facture, and an admin policy granting those rights with no category. The same grants are
 * added to the general setup read and admin policies. AddPolicyRight takes no policy argument and
 * attaches to the policy last defined or selected on the container, so the order of calls decides
 * which policy receives each right.
 */
using System;
using System.Collections.Generic;
using MiroLin.Tech.BL.Security;
using ALRIMEX.Batigest.BL.Devis;
using ALRIMEX.Batigest.BL.Facture;

namespace ALRIMEX.Batigest.BL.Modularity
{
    public class BatigestDefSecurityPolicies : SecurityPolicyInitializer
    {
        public const string BATIGEST_R = "BG_BATIGEST_R";
        public const string BATIGEST_A = "BG_BATIGEST_A";

        public BatigestDefSecurityPolicies(IDefSecurityPoliciesContainer defContainer)
            : base(defContainer)
        {
        }

        protected override IEnumerable<Action<string, string, string>> AdminPolicies
        {
            get
            {
                // The base receives SetBatigestAdminPolicy as an action over name, description and
                // notes. Each invocation defines a policy and grants it full Devis and Facture
                // rights.
                return new List<Action<string, string, string>> { SetBatigestAdminPolicy };
            }
        }

        private void SetBatigestAdminPolicy(string name, string description, string notes = "")
        {
            Container.DefinPolicy(
              name
              , description
              , notes
              );
            // These grants must follow DefinPolicy, which makes the new policy the current one.
            Container.AddPolicyRight<DevisRights>();
            Container.AddPolicyRight<FactureRights>();
        }

        public override void OnInitRole()
        {
            Container.DefinPolicy(
                BATIGEST_R
                , "Batigest Read"
                , ""
                );
            // The read policy adds the same rights restricted to the Access category, while the
            // admin policy adds them without a category.
            Container.AddPolicyRight<DevisRights>(FunctionalRightCategory.Access);
            Container.AddPolicyRight<FactureRights>(FunctionalRightCategory.Access);

            // Runs after the read grants, so BATIGEST_A becomes current only once BATIGEST_R is
            // complete.
            SetBatigestAdminPolicy(
                BATIGEST_A
                , "Batigest Admin"
                , ""
                );
            // As the cash module's, the module's rights are also in the general setup's policies, which the default roles hold.
            Container.SetCurrentPolicy("GS_SIMPLESETUP_R");
            Container.AddPolicyRight<DevisRights>(FunctionalRightCategory.Access);
            Container.AddPolicyRight<FactureRights>(FunctionalRightCategory.Access);
            // Defines GS_SIMPLESETUP_A through the admin helper with null description and notes,
            // then grants it the full rights.
            SetBatigestAdminPolicy("GS_SIMPLESETUP_A", null, null);
            // Base initialization runs last, after all of this module's policies are in place.
            base.OnInitRole();
        }
    }
}
