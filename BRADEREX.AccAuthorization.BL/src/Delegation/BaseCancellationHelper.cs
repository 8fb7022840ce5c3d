/*
 * Shared workflow for cancelling the delegations tied to an entity that is being cancelled.
 * Initialize loads the entity for an id and clears the cached sets; derived classes then set
 * DelegationToCancelFilter and call Init. Init queries the matching delegations and runs LoadData,
 * which collects the letters that reference them and sorts letters and delegations into draft,
 * inconsistent, delete and cancel sets. Every public getter calls Initialize first, so asking with
 * another id reloads everything. CancelDelegationsAndDeactivateEntity applies the result inside
 * one transaction and finishes with the abstract letter-generation and deactivation steps.
 */
namespace BRADEREX.AccAuthorization.BL.Delegation
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;
    using BRADEREX.AccAuthorization.BL.Letters;
    using MiroLin.BL;
    using MiroLin.Tools;

    public abstract class BaseCancellationHelper<TEntity, TId> : IBaseCancellationHelper<TEntity, TId>
        where TEntity : Entity<TId> where TId : IEquatable<TId>
    {
        protected IAccAuthRepository AccAuthRep;

        protected IRepository<AccAuthLetter, long> LetterRep;

        protected TId CancelledEntityId;

        /// <summary>
        /// Holds the letters that reference any impacted delegation, without duplicates. LoadData
        /// fills it, and it is reset for each new id.
        /// </summary>
        protected IList<AccAuthLetter> ImpactedLetters = new List<AccAuthLetter>();

        /// <summary>
        /// Selects the delegations to cancel. Derived classes supply it, and it must be set before
        /// GetImpactedDelegations first runs for an id.
        /// </summary>
        protected Expression<Func<AccAuth, bool>> DelegationToCancelFilter;

        public TEntity CancelledEntity { get; protected set; }

        protected IRepository<TEntity, TId> CancelledEntityRepository;

        /// <summary>
        /// Lazily built caches for the current id; null means a set has not been built yet.
        /// </summary>
        protected ISet<AccAuth> ImpactedDelegations;
        protected ISet<AccAuth> DelegationsToDelete;
        protected ISet<AccAuth> DelegationsToCancel;
        protected ISet<AccAuthLetter> DraftLetters;
        protected ISet<AccAuthLetter> IncosistentLetters;

        protected BaseCancellationHelper(IAccAuthRepository accAuthRep, IRepository<AccAuthLetter, long> letterRep,
                                         IRepository<TEntity, TId> cancelledEntityRepository)
        {
            this.AccAuthRep = accAuthRep;
            this.LetterRep = letterRep;
            this.CancelledEntityRepository = cancelledEntityRepository;
        }

        /// <summary>
        /// Drops the repositories, so the helper cannot query or save after this call.
        /// </summary>
        public virtual void Dispose()
        {
            AccAuthRep = null;
            LetterRep = null;
            CancelledEntityRepository = null;
        }

        public virtual void Initialize(TId id)
        {
            // Repeated calls with the same id reuse the loaded entity and cached sets. The sets
            // are cleared when the id changes.
            if (id.Equals(this.CancelledEntityId))
            {
                return;
            }

            this.ImpactedLetters = new List<AccAuthLetter>();
            this.ImpactedDelegations = null;
            this.DelegationsToDelete = null;
            this.DelegationsToCancel = null;
            this.DraftLetters = null;
            this.IncosistentLetters = null;
            this.CancelledEntityId = id;
            this.CancelledEntity = this.CancelledEntityRepository.Get(id, EagerLoadingMode.None);
        }

        /// <summary>
        /// GetImpactedDelegations must run before LoadData, because LoadData reads
        /// ImpactedDelegations without a null check.
        /// </summary>
        protected void Init()
        {
            this.GetImpactedDelegations(this.CancelledEntityId);
            this.LoadData();
        }

        /// <summary>
        /// Gathers the impacted letters, then splits them: unsent letters are drafts, and sent
        /// letters that are neither archived nor already inconsistent go to the inconsistent set. A
        /// delegation is marked for deletion when it has no letters or only drafts, and for
        /// cancelling when any of its letters is in the inconsistent set. The draft and
        /// inconsistent sets are disjoint, so no delegation lands in both. Example: letters {draft
        /// A, sent B} give cancel only, {draft A} gives delete, and {sent archived C} gives
        /// neither.
        /// </summary>
        protected virtual void LoadData()
        {
            if (this.CancelledEntity == null || this.ImpactedDelegations.Count <= 0)
            {
                return;
            }

            foreach (var deleg in this.ImpactedDelegations.ToList())
            {
                // A letter matches when the delegation is in either its Authorisations or its
                // CncAuthorisations.
                this.ImpactedLetters.AddRange(this.LetterRep.Queryable.Where(
                    letter => (letter.Authorisations.Contains(deleg) || letter.CncAuthorisations.Contains(deleg))
                              && !this.ImpactedLetters.Contains(letter)));
            }

            if (this.ImpactedLetters.Count > 0)
            {
                this.GetDraftLetters(this.CancelledEntityId).UnionWith(this.ImpactedLetters.Where(letter => !letter.Sent)
                                                                           .ToList());
                this.GetInconsistentLetters(this.CancelledEntityId)
                    .UnionWith(
                               this.ImpactedLetters.Where(letter => letter.Sent && !letter.Archived && !letter.Inconsistent)
                                   .ToList());
            }

            foreach (var deleg in this.ImpactedDelegations.ToList())
            {
                var letters = this.AccAuthRep.GetLettersBasedOnDelegation(deleg);
                if (letters.Count == 0 || letters.All(this.GetDraftLetters(this.CancelledEntityId).Contains))
                {
                    this.GetDelegationsToDelete(this.CancelledEntityId).Add(deleg);
                }

                if (letters.Any(this.GetInconsistentLetters(this.CancelledEntityId).Contains))
                {
                    this.GetDelegationsToCancel(this.CancelledEntityId).Add(deleg);
                }
            }
        }

        protected abstract void DeactivateEntity();

        protected abstract void GenerateNewLetters();

        /// <summary>
        /// Returns the cached set for the id and builds it from DelegationToCancelFilter on first
        /// use. The set stays empty when no entity was loaded.
        /// </summary>
        public ISet<AccAuth> GetImpactedDelegations(TId id)
        {
            this.Initialize(id);

            if (this.ImpactedDelegations == null)
            {
                this.ImpactedDelegations = new HashSet<AccAuth>();
                if (this.CancelledEntity != null)
                {
                    this.ImpactedDelegations.UnionWith(
                                                       this.AccAuthRep.Queryable.Where(DelegationToCancelFilter)
                                                           .ToList());
                }
            }

            return this.ImpactedDelegations;
        }

        public ISet<AccAuth> GetDelegationsToDelete(TId id)
        {
            this.Initialize(id);

            return this.DelegationsToDelete ?? (this.DelegationsToDelete = new HashSet<AccAuth>());
        }

        public ISet<AccAuth> GetDelegationsToCancel(TId id)
        {
            this.Initialize(id);

            return this.DelegationsToCancel ?? (this.DelegationsToCancel = new HashSet<AccAuth>());
        }

        public ISet<AccAuthLetter> GetDraftLetters(TId id)
        {
            this.Initialize(id);

            return this.DraftLetters ?? (this.DraftLetters = new HashSet<AccAuthLetter>());
        }

        public ISet<AccAuthLetter> GetInconsistentLetters(TId id)
        {
            this.Initialize(id);

            return this.IncosistentLetters ?? (this.IncosistentLetters = new HashSet<AccAuthLetter>());
        }

        /// <summary>
        /// With deleteLetters, the sent impacted letters are flagged inconsistent and the drafts
        /// are deleted; otherwise every impacted letter is flagged. With deleteDelegations, the
        /// delegations marked for deletion are deleted and the rest are cancelled; otherwise all
        /// impacted delegations are cancelled. Letter generation, when requested, and then
        /// deactivation come last.
        /// </summary>
        public void CancelDelegationsAndDeactivateEntity(ISessionHelper ses, TId id, bool deleteLetters,
                                                         bool deleteDelegations, bool generateNewLetters)
        {
            if (ses == null)
            {
                throw new ArgumentNullException("ses");
            }

            // Loads the state for this id before the transaction, so that the sets used inside it
            // belong to this entity.
            Initialize(id);
            ses.DoInTransaction(DoVoid);

            return;
            void DoVoid()
            {
                if (deleteLetters)
                {
                    var lettersToUpdate =
                        ImpactedLetters.Where(letter => !GetDraftLetters(id).Contains(letter))
                                       .ToList();
                    lettersToUpdate.ForEach(
                                            letter =>
                                                 {
                                                     letter.Inconsistent = true;
                                                 });
                    LetterRep.Update(lettersToUpdate);

                    // Drafts are deleted after the update.
                    LetterRep.Delete(GetDraftLetters(id));
                }
                else
                {
                    ImpactedLetters.ForEach(
                                            letter =>
                                                 {
                                                     letter.Inconsistent = true;
                                                 });
                    LetterRep.Update(ImpactedLetters);
                }

                if (deleteDelegations)
                {
                    // Delegations to be deleted are not cancelled.
                    var delegs = ImpactedDelegations.AsEnumerable().Where(d => !GetDelegationsToDelete(id).Contains(d)).ToList();
                    AccAuthRep.CancelDelegations(delegs);
                    this.AccAuthRep.Delete(GetDelegationsToDelete(id));
                }
                else
                {
                    var delegs = GetImpactedDelegations(id).ToList();
                    AccAuthRep.CancelDelegations(delegs);
                }

                if (generateNewLetters)
                {
                    GenerateNewLetters();
                }

                DeactivateEntity();
            }
        }
    }
}
