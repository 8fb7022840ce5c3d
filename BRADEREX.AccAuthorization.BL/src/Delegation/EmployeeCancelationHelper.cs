/*
 * Cancellation helper for an employee. The impacted delegations are the non-cancelled ones where
 * the employee is the delegatee, and loading also collects the companies that list the employee as
 * president. Cancelling through the base workflow can generate letters for other delegations on
 * the same branches and owners, and it ends by marking the employee inactive.
 * CreateAuthWithNewDelegators separately handles the delegations where the employee is a
 * delegator: it cancels or updates them and flags the resulting letters inconsistent.
 */
namespace BRADEREX.AccAuthorization.BL.Delegation
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;
    using BRADEREX.AccAuthorization.BL.Letters;
    using BRADEREX.AccAuthorization.BL.Setup;
    using MiroLin.BL;
    using MiroLin.Tools;

    public class EmployeeCancelationHelper : BaseCancellationHelper<Employee2Auth, int>, IEmployeeCancelationHelper
    {
        private IRepository<Company2Auth, int> _company2AuthRepo;

        protected ISet<Company2Auth> PresidentInCompanies;

        public EmployeeCancelationHelper(IAccAuthRepository accAuthRep, IRepository<AccAuthLetter, long> letterRep,
                                         IRepository<Employee2Auth, int> cancelledEntityRepository,
                                         IRepository<Company2Auth, int> compRepo) : base(accAuthRep, letterRep, cancelledEntityRepository)
        {
            this._company2AuthRepo = compRepo;
        }

        public override void Dispose()
        {
            base.Dispose();
            this._company2AuthRepo = null;
        }

        public override void Initialize(int id)
        {
            if (this.CancelledEntityId == id)
            {
                return;
            }

            base.Initialize(id);

            this.DelegationToCancelFilter = accAuth => accAuth.Delegatee.Id == this.CancelledEntityId && accAuth.Status != AccAuthStatus.Cancelled;

            // PresidentInCompanies is cleared before Init because LoadData inside Init refills it;
            // clearing it afterwards would drop the loaded companies.
            this.PresidentInCompanies = null;

            this.Init();
        }

        public ISet<Company2Auth> GetPresidentInCompanies(int id)
        {
            this.Initialize(id);

            return this.PresidentInCompanies ?? (this.PresidentInCompanies = new HashSet<Company2Auth>());
        }

        /// <summary>
        /// Collects the distinct branch ids and owner ids of the impacted delegations' accounts and
        /// queries delegations with both id lists as filters. It then drops the impacted
        /// delegations and generates letters for the rest. Example: impacted delegations on branch
        /// 5 with owners 9 and 12 give the filters Branch In "5" and AccOwner In "9,12". The
        /// document reference returned by the generator is discarded.
        /// </summary>
        protected override void GenerateNewLetters()
        {
            var branchIds = this.ImpactedDelegations.Select(deleg => deleg.Account.Master.Branch.Id).Distinct();
            var ownerIds = this.ImpactedDelegations.Select(deleg => deleg.Account.Master.AccOwner.Id).Distinct();

            var filterParams = new MiroLin.Tech.BL.EntityProjectionSettings.EntityFilterParameters();
            filterParams.AddFilter<AccAuth, long>(flt => flt.Account.Master.Branch.Id, FilterOperator.In, string.Join(",", branchIds));
            filterParams.AddFilter<AccAuth, long>(flt => flt.Account.Master.AccOwner.Id, FilterOperator.In, string.Join(",", ownerIds));
            string sapIocumentRef;
            LetterGenerator.GenerateLetters(this.AccAuthRep.GetByFilter(filterParams).Except(this.ImpactedDelegations), out sapIocumentRef);
        }

        protected override void DeactivateEntity()
        {
            // There is nothing to deactivate when no employee was loaded for the id.
            if (this.CancelledEntity == null)
            {
                return;
            }

            this.CancelledEntity.Active = false;
            this.CancelledEntityRepository.Update(this.CancelledEntity);
        }

        /// <summary>
        /// Runs the base sorting first, then adds the companies whose PresidentList contains the
        /// employee. This step is skipped when no employee was found.
        /// </summary>
        protected override void LoadData()
        {
            base.LoadData();

            if (this.CancelledEntity == null)
            {
                return;
            }
            
            this.GetPresidentInCompanies(this.CancelledEntityId).UnionWith(
                                                                           this._company2AuthRepo.Queryable.Where(
                                                                                comp => comp.PresidentList.Contains(this.CancelledEntity)).ToList());
        }

        /// <summary>
        /// Builds a new set on every call instead of caching it. The set holds the non-cancelled
        /// delegations that list the employee among their delegators.
        /// </summary>
        public ISet<AccAuth> GetDelegationsWhereEmpAsDelegator(int id)
        {
            this.Initialize(id);

            return new HashSet<AccAuth>(
                                 this.AccAuthRep.Queryable.Where(
                                                                 accAuth => accAuth.Delegators.Contains(this.CancelledEntity) && accAuth.Status != AccAuthStatus.Cancelled)
                                     .ToList());
        }

        /// <summary>
        /// Inside one transaction, returns early when the employee is a delegator in no delegation.
        /// Otherwise the delegations go to CancelOrUpdateDelegations with an empty letter list.
        /// When isRecreatedWithNewDelegators is true, an action that sets Delegators to
        /// newDelegators is passed; otherwise null is passed. Every letter in the list afterwards
        /// is flagged inconsistent and saved.
        /// </summary>
        public void CreateAuthWithNewDelegators(ISessionHelper ses, int id, bool isRecreatedWithNewDelegators, ISet<Employee2Auth> newDelegators)
        {
            if (ses == null)
            {
                throw new ArgumentNullException("ses");
            }

            Initialize(id);
            ses.DoInTransaction(
                                DoVoid);

            return;
            void DoVoid()
            {
                var letters = new List<AccAuthLetter>();
                var delegationsWhereEmpAsDelegator = this.GetDelegationsWhereEmpAsDelegator(id);
                if (delegationsWhereEmpAsDelegator.Count == 0)
                {
                    return;
                }

                AccAuthRep.CancelOrUpdateDelegations(delegationsWhereEmpAsDelegator.AsReadOnlyCollection(), letters, null, isRecreatedWithNewDelegators ? (Action<AccAuth>)(del => del.Delegators = newDelegators) : null);
                letters.ForEach(
                                l =>
                                     {
                                         l.Inconsistent = true;
                                     });

                LetterRep.Update(letters);
            }
        }
    }
}
