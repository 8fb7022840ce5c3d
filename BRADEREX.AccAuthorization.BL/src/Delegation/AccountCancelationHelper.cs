/*
 * Cancellation helper for an account. It finds the account's non-cancelled delegations and their
 * letters through the base class, and supplies empty letter-generation and deactivation steps.
 */
namespace BRADEREX.AccAuthorization.BL.Delegation
{
    using BRADEREX.AccAuthorization.BL.Letters;
    using BRADEREX.AccAuthorization.BL.Setup;
    using MiroLin.BL;

    public class AccountCancelationHelper : BaseCancellationHelper<Account2Auth, long>
    {
        public AccountCancelationHelper(IAccAuthRepository accAuthRep, IRepository<AccAuthLetter, long> letterRep,
                                        IRepository<Account2Auth, long> cancelledEntityRepository)
            : base(accAuthRep, letterRep, cancelledEntityRepository)
        {
        }

        public override void Initialize(long id)
        {
            if (this.CancelledEntityId == id)
            {
                return;
            }

            base.Initialize(id);

            // The filter must be set before Init, because GetImpactedDelegations inside Init runs
            // it. The filter reads CancelledEntityId at query time.
            this.DelegationToCancelFilter = accAuth =>
                accAuth.Account.Id == this.CancelledEntityId && accAuth.Status != AccAuthStatus.Cancelled;

            this.Init();
        }

        protected override void GenerateNewLetters()
        {
        }

        protected override void DeactivateEntity()
        {
        }
    }
}
