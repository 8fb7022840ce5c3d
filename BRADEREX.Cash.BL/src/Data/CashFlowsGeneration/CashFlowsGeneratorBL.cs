/*
 * Builds, syncs, clones, deletes and recalculates the cash flows owned by a generator entity.
 * Public entry points delegate to virtual Impl hooks. In the base class CreateCashFlowsImpl
 * returns false and SyncCashFlowsImpl does nothing, so subclasses supply the flow rules.
 * SyncCashFlows chooses between creating, plain updating and syncing from the GenerateCashFlows
 * and SyncCashFlows flags and the flow count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRADEREX.Cash.BL.Data.Transaction;
using BRADEREX.Cash.BL.Setup.Transaction;
using BRADEREX.GeneralSetup.BL;
using NHibernate.Validator.Util;
using MiroLin.BL;
using MiroLin.BL.ActionContext;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.EntityInitialization;

namespace BRADEREX.Cash.BL.Data.CashFlowsGeneration
{
	public class CashFlowsGeneratorBL<T> : ICashFlowsGeneratorBL<T>, IActionObserver<T, long>
		where T : CashFlowsGenerator
	{
		/// <summary>
		/// Lazy, so the repository is resolved only when flows are first updated or deleted.
		/// </summary>
		private readonly Lazy<IRepository<CashFlow, long>> _cashFlowRepository;

		protected IRepository<CashFlow, long> CashFlowRepository => _cashFlowRepository.Value;

		public CashFlowsGeneratorBL(Lazy<IRepository<CashFlow, long>> cashFlowRepo)
		{
			_cashFlowRepository = cashFlowRepo;
		}

		public IActionContextObserver ActionContextObserver { get; set; }

		public virtual void InitClonedImpl(T entity, T clonedEntity)
		{
			if (entity == null) throw new ArgumentNullException(nameof(entity));
			if (clonedEntity == null) throw new ArgumentNullException(nameof(clonedEntity));
			// The clone starts with an empty flow collection instead of the source's flows.
			clonedEntity.CashFlows.Clear();
		}

		public virtual void DeleteCashFlowsImpl(T entity)
		{
			if (entity == null) throw new ArgumentNullException(nameof(entity));
			var toBeDeletedCashFlows = entity.CashFlows;
			// The delete runs inside an Edit modification context, which is removed when the using
			// block ends.
			using (IocContainer.Get<IOprnContext>().AddContext(TransactionModificationContext.Edit, false))
			{
				CashFlowRepository.Delete(toBeDeletedCashFlows);
			}
		}

		public virtual bool CreateCashFlowsImpl(T entity, bool skipUpdate = false)
		{
			// Base generators create nothing and report false; subclasses override this to build
			// their flows.
			return false;
		}

		public virtual void SyncCashFlowsImpl(T entity, bool skipUpdate = false)
		{
		}

		[EntityActionAvailability("ErrFlowCreationActionValidFor1StatusIsNotAllowed", new[] { "Ready" },
			typeof(SR))]
		public virtual bool IsCanCreateCashFlows(T entity)
		{
			return true;
		}

		#region Public members

		public bool CreateCashFlows(T entity)
		{
			// Short-circuits: the Impl is never called when IsCanCreateCashFlows refuses, and the
			// result is then false.
			return IsCanCreateCashFlows(entity) && CreateCashFlowsImpl(entity);
		}

		public void InitCloned(T entity, T clonedEntity)
		{
			InitClonedImpl(entity, clonedEntity);
		}

		protected virtual bool IsToSkipFlowSync(T entity)
		{
			if (entity == null) throw new ArgumentNullException(nameof(entity));
			return entity.CashFlows.Count == 0 || !entity.SyncCashFlows;
		}

		public virtual void SyncCashFlows(T entity)
		{
			if (entity == null) throw new ArgumentNullException(nameof (entity));

			if (!entity.GenerateCashFlows)
			{

				return;
			}

			// A generator with GenerateCashFlows set but no flows yet has them created rather than
			// synced.
			if (entity.CashFlows.Count == 0)
			{
				CreateCashFlows(entity);
				return;
			}

			// Only reached with at least one flow, so a skip here means SyncCashFlows is false:
			// existing flows are saved as they are, without regeneration.
			if (IsToSkipFlowSync(entity))
			{
				if (entity.CashFlows.Count > 0)
				{
					CashFlowRepository.Update(entity.CashFlows);
				}

				return;
			}

			SyncCashFlowsImpl(entity);
		}

		public void DeleteCashFlows(T entity)
		{
			DeleteCashFlowsImpl(entity);
		}

		public virtual void OnCashFlowUpdate(CashFlow cashFlow)
		{

		}
		
		public virtual void OnCashFlowInitialize(ICashFlowInitializer cashFlowInitializer,
			CashFlow cashFlow, bool isEntityTransient, IList<string> dirtyProperties, out string[] skipInitializationForProperties)
		{
			skipInitializationForProperties = null;
		}

		public void RecalculateFlows(T entity)
		{
			if (entity == null) throw new ArgumentNullException(nameof(entity));
			// The entity is initialized first, and only when such a component is registered, so
			// the sync below works on initialized values.
			if (IocContainer.Kernel.HasComponent(typeof(IInitializableEntityBL<T, long>)))
			{
				IocContainer.Get<IInitializableEntityBL<T, long>>().Initialize(entity);
			}
			// first we do sync
			SyncCashFlowsImpl(entity, true);
			var cashFlows = entity.CashFlows;
			if (cashFlows == null || !cashFlows.Any())
			{
				return;
			}
			// and now initialize all
			var flowBL = IocContainer.Get<IInitializableEntityBL<CashFlow, long>>();
			// Runs after the sync, so any flows the sync added are initialized too.
			foreach (var flow in cashFlows)
			{
				flowBL.Initialize(flow);
			}
		}

		
		#endregion
	}

	public class TransactionCashFlowsGeneratorBL<T, TGeneralInfo, TTransType> : CashFlowsGeneratorBL<T>,
		ITransactionCashFlowsGeneratorBL<T>
		where T : CashFlowsGenerator, IBaseTransactionGeneralInfo<TGeneralInfo, TTransType>
		where TGeneralInfo : TransactionGeneralInfo<TTransType>, new() where TTransType : BaseTransactionType
	{
		public TransactionCashFlowsGeneratorBL(Lazy<IRepository<CashFlow, long>> cashFlowRepo)
			: base(cashFlowRepo)
		{
		}

		public void SetTransactionNumber(T entity)
		{
			if (entity == null) throw new ArgumentNullException(nameof(entity));
			// Only new entities (Id 0) with no number yet are numbered; a saved or already
			// numbered entity keeps its number.
			if (entity.Id != 0 || !string.IsNullOrWhiteSpace(entity.GeneralInfo.TrnNumber))
				return;
			entity.GeneralInfo.TrnNumber = IocContainer.Get<IEntityEnumeratorBL>().GetEntityNumber((Type)null); // one counter for every kind: transfers share their number's unique column
			entity.GeneratorDescription = entity.GeneralInfo.TrnNumber;
		}

		public void ClearTransactionNumber(T entity)
		{
			if (entity == null) throw new ArgumentNullException(nameof(entity));
			// With both cleared, SetTransactionNumber numbers the entity again on a later save
			// while its Id is 0.
			entity.GeneralInfo.TrnNumber = null;
			entity.GeneratorDescription = null;
		}
	}
}
