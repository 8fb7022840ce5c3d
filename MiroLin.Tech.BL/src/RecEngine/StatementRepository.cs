using System;
using System.Collections.Generic;
using System.Linq;
using MiroLin.BL;
using MiroLin.BL.Validation.Editability;
using MiroLin.Tech.BL.BalanceEngine;
using MiroLin.Tech.BL.EntityTree;
using MiroLin.Tech.BL.Settings;

namespace MiroLin.Tech.BL.RecEngine
{
    /// <summary>Statements sortable by their dates (list defaults order them by date).</summary>
    public interface IDateSorting
    {
    }

    /// <summary>
    /// Repository of reconcilable statements: their edits reach the balance engine, and a deleted statement leaves the
    /// results it belonged to (a result left without entries of that side is deleted).
    /// </summary>
    public abstract class StatementRepository<TSt, TId, TAccExt, TAcc, TRes, TLink, TOrigin, TSettingAllow, TSettingLess, TSettingCreated>
        : RepositorySecured<TSt, TId>, IStatementRepository<TSt, TId>
        where TSt : EntityVersioned<TId>, IRcnStatement<TSt, TId, TRes, TLink, TOrigin>, IAccountStatement<TAccExt, TAcc, long>, new()
        where TId : IEquatable<TId>
        where TAccExt : EntityExtender<TAcc, long>
        where TAcc : class, IEntity<long>
        where TRes : EntityVersioned<long>
        where TLink : Ent2Result<TSt, TId, TRes>
        where TOrigin : IOrigin
        where TSettingAllow : BaseSetting<bool>, new()
        where TSettingLess : BaseSetting<bool>, new()
        where TSettingCreated : BaseSetting<bool>, new()
    {
        private readonly Lazy<IRepositoryExtended<TRes, long>> _resRepo;
        private readonly Lazy<IAccountBalanceImpacts<TSt, TId>> _balanceRepo;

        protected StatementRepository(Lazy<IRepositoryExtended<TRes, long>> resRepo, Lazy<IAccountBalanceImpacts<TSt, TId>> balanceRepo)
        {
            _resRepo = resRepo;
            _balanceRepo = balanceRepo;
        }

        protected IRepositoryExtended<TRes, long> ResRepository => _resRepo.Value;
        protected IAccountBalanceImpacts<TSt, TId> BalanceRepository => _balanceRepo.Value;

        public abstract void UpdateResultsTotals(TSt entity);
        /// <summary>Not every module keeps these sums (Cash does not).</summary>
        public virtual IDictionary<long, DebitCreditAmountPair> GetNonRecStatementsSumByAcc(IReadOnlyCollection<long> accIds, DateTime dateTo) =>
            throw new NotSupportedException();

        /// <summary>Called on saving a statement that belongs to results (its changed properties given).</summary>
        protected virtual void OnEntryWithResEdit(TSt entity, Func<IReadOnlyCollection<string>> dirtyProps) { }

        protected void DoImpactOnEntryEdit(TSt entity, bool forDelete = false) => BalanceRepository.DoImpactOnStatementEdit(entity, forDelete);

        protected override void BeforeDeleteEntityFromDb(TSt entity)
        {
            base.BeforeDeleteEntityFromDb(entity);
            DoImpactOnEntryEdit(entity, true);
        }

        protected void ExcludeEntityFromAllResultsDeleteResultIfNeeded(TSt entity, Func<TRes, ISet<TLink>> links) =>
            ExcludeEntityFromAllResultsDeleteResultIfNeeded<TRes, TLink>(entity, links);

        /// <summary>The statement's links leave their results; a result with no entries left on that side is deleted.</summary>
        protected void ExcludeEntityFromAllResultsDeleteResultIfNeeded<TR, TL>(TSt entity, Func<TR, ISet<TL>> links)
            where TR : TRes where TL : TLink
        {
            if (entity == null) throw new ArgumentNullException(nameof(entity));
            var linkRepo = IocContainer.Get<IRepository<TLink, long>>();
            foreach (var link in entity.Results.OfType<TL>().ToList())
            {
                var res = (TR)link.Result;
                entity.Results.Remove(link);
                links(res).Remove(link);
                linkRepo.Delete(link);
                if (links(res).Count == 0)
                    ResRepository.Delete(res);
                else
                    ResRepository.Update(res);
            }
        }
    }

    /// <summary>Tree order of a statement: account and amounts first, results and balance flags last.</summary>
    public abstract class RcnStatementTreeComparer<TSt, TId, TRes, TLink, TOrigin> : EntityTreeComparer<TSt>
        where TSt : EntityVersioned<TId>, IRcnStatement<TSt, TId, TRes, TLink, TOrigin>
        where TId : IEquatable<TId>
        where TRes : EntityVersioned<long>
        where TLink : Ent2Result<TSt, TId, TRes>
        where TOrigin : IOrigin
    {
        protected override void Init()
        {
            var mainGrp = new EntityTreeSortGroup<TSt>();
            AddPropsToMainGroup(mainGrp);
            AddBeforeOtherGroup(mainGrp);
            var amtGrp = new EntityTreeSortGroup<TSt>();
            AddPropsToAmtGroup(amtGrp);
            AddBeforeOtherGroup(amtGrp);
            var techGrp = new EntityTreeSortGroup<TSt>();
            AddPropsToTechGroup(techGrp);
            AddAfterOtherGroup(techGrp);
        }

        protected virtual void AddPropsToMainGroup(EntityTreeSortGroup<TSt> mainGrp)
        {
            mainGrp.AddProperty(e => e.TrnDate);
            mainGrp.AddProperty(e => e.ValueDate);
            mainGrp.AddProperty(e => e.Description);
        }

        protected virtual void AddPropsToAmtGroup(EntityTreeSortGroup<TSt> amtGrp)
        {
            amtGrp.AddProperty(e => e.IsDebit);
            amtGrp.AddProperty(e => e.Amount);
            amtGrp.AddProperty(e => e.TrnAmount);
            amtGrp.AddProperty(e => e.TrnCurrency);
        }

        protected virtual void AddPropsToTechGroup(EntityTreeSortGroup<TSt> techGrp)
        {
            techGrp.AddProperty(e => e.RecState);
            techGrp.AddProperty(e => e.Origin);
            techGrp.AddProperty(e => e.OriginFlags);
            techGrp.AddProperty(e => e.UseInBalanceVal);
            techGrp.AddProperty(e => e.UseInBalanceTrn);
        }
    }

    /// <summary>A statement that is reconciled, cancelled or proposed for either is read-only, but to a reconciliation (its context: e.g. a proposition accepted).</summary>
    public class RcnStatementEditability<T> : EntityEditabilityBuilder<T> where T : class, IRcnStatement
    {
        protected override IEntityEditabilityBuilderInitial<T> Configure()
        {
            return SetRule2BeReadOnly(Term(t => !t.IsReconciliationContextActive() && t.RecState != ReconciledEntityState.NotReconciled), 0)
                .ApplyAlways()
                .ForAllFields()
                .WithExplainMessage(SR.ValidationErrSomeReconciledOrCanceled);
        }
    }
}
