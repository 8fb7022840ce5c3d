/*
 * Declares which functional rights guard the AccAuth repository's operations. The constructor
 * builds every rule once. The letter and approval queries are read rights, while batch create,
 * approve, disapprove and cancel are create/update rights. Approve, disapprove and cancel then
 * each also require ValidateAuthRight, RejectValidationAuthRight or CancelAuthRight respectively.
 */
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.RightPolicy;

namespace BRADEREX.AccAuthorization.BL.Delegation
{
    public class AccAuthRightDef : RepositoryFunctionalRightDef<AccAuth, long, AccAuthRepository, AccAuthRights>
    {
        public AccAuthRightDef()
        {
            InitRights();
        }

        private void InitRights()
        {
            this.ConfigureReadRights(FunctionalRightDefiner
                .For<IAccAuthRepository>(x => x.GetLettersBasedOnDelegation(null), x => x.GetLettersBasedOnDelegations(null),
                    x => x.NoApprovalNeeded(null),
                    x => x.BankInformedOnCancellation(null)
                )
            );

            // The cast on null fixes which CancelDelegation overload the expression names.
            this.ConfigureCreateUpdateRights(FunctionalRightDefiner
                .For<IAccAuthRepository>(x => x.DelegationsBatchCreate(null),
                    x => x.ApproveForUser(null, 0L), x => x.ApproveForUser(null, null),
                    x => x.DisapproveForUser(null, 0L), x => x.DisapproveForUser(null, null),
                    x => x.CancelDelegation((long[]) null),
                    x => x.CancelDelegations(null, null, null), x => x.CancelOrUpdateDelegations(null, null, null, null)
                )
            );

            // The approval calls are already in the create/update group and are listed again here
            // so that they also require ValidateAuthRight.
            FunctionalRightDefiner
                .For<IAccAuthRepository>(
                    x => x.ApproveForUser(null, 0L),
                    x => x.ApproveForUser(null, null)
                )
                .RequireAnyFunctionalRight<AccAuthRights>(typeof(ValidateAuthRight));

            FunctionalRightDefiner
                .For<IAccAuthRepository>(
                    x => x.DisapproveForUser(null, 0L),
                    x => x.DisapproveForUser(null, null)
                )
                .RequireAnyFunctionalRight<AccAuthRights>(typeof(RejectValidationAuthRight));

            // CancelOrUpdateDelegations is grouped with the cancel calls, so it requires
            // CancelAuthRight as well.
            FunctionalRightDefiner
                .For<IAccAuthRepository>(
                    x => x.CancelDelegation((long[]) null),
                    x => x.CancelDelegations(null, null, null),
                    x => x.CancelOrUpdateDelegations(null, null, null, null)
                )
                .RequireAnyFunctionalRight<AccAuthRights>(typeof(CancelAuthRight));
        }
    }
}
