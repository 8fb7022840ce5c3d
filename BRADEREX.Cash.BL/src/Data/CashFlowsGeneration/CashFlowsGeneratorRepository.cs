/*
 * Persists cash-flow generators and keeps their cash flows and XEye state in step on save, clone
 * and delete. Saving works through the generator's BL, which is resolved from the container. Dirty
 * generators are numbered, then either lose their flows when rejected or are re-synced. Clean
 * generators only push their dirty flows, or are re-synced when no flow is dirty. The transaction
 * subclass plugs numbering into the empty virtual hooks.
 */
using MiroLin.Tech.BL;
using System;
using System.Linq;
using BRADEREX.Cash.BL.Data.Transaction;
using MiroLin.BL;
using MiroLin.Tech.BL.Security;
using MiroLin.BL.XEye;
using Polly;

namespace BRADEREX.Cash.BL.Data.CashFlowsGeneration
{
	public class CashFlowsGeneratorRepository <T, TId> : RepositorySecured<T, TId>
   where T: CashFlowsGenerator, IEntity<TId>, new ()
   where TId: IEquatable<TId>
	{
		protected ICashFlowsGeneratorBL<T> GetBL()
		{
			return IocContainer.Get<ICashFlowsGeneratorBL<T>> ();
		}

      protected virtual void ClearTransactionNumber(T transaction)
      {
      }

      protected virtual void SetTransactionNumber(T transaction)
      {
      }

		protected override T CloneImpl (T entity)
		{
			
			var result = base.CloneImpl (entity);
			GetBL ().InitCloned (entity, result);
         // The clone keeps none of the source's number or audit data, so SetTransactionNumber can
         // assign a number again on save.
         ClearTransactionNumber(result);
			result.ModifiedBy = null;
			result.CreationDateTime = default (DateTime);
			result.ModificationDateTime = default (DateTime);
			

			return result;
		}

		protected override T SaveOrUpdateImpl(T entity)
		{
			if (entity == null) throw new ArgumentNullException(nameof(entity));
         // Generators that opt out of syncing are saved directly, bypassing all flow and XEye
         // handling below.
         if(!entity.SyncCashFlows) 
            return base.SaveOrUpdateImpl(entity);

			if (IsEntityDirty (entity) || entity.IsDetailsDirty)
			{
				ICashFlowsGeneratorBL<T> bl = GetBL();
				SetTransactionNumber(entity);
				// A rejected generator whose changes call for no new XEye activation loses its
				// flows both in storage and in the in-memory collection.
				if (entity.XEyeState == XEyeState.Rejected && !XEyeRepo.IsXEyeActivationNeedDetected(entity))
				{
					bl.DeleteCashFlows(entity);
					entity.CashFlows.Clear();
				}
				else
				{
					using (OperationCtx.AddContext(TransactionModificationContext.Edit))
					{
						bl.SyncCashFlows(entity);
					}
				}
			}
			else
			{
            // For an unchanged generator, for example when only one of its flows was edited, just
            // the dirty flows are updated; with none dirty, the flows are synced instead.
            var dirtyCashFlows = entity.CashFlows.Where(c => IsEntityDirty(c)).ToList();
            using (OperationCtx.AddContext(TransactionModificationContext.Edit))
			   {
               if (dirtyCashFlows.Count > 0)
               {
                  IocContainer.Get<ICashFlowRepository>().Update(dirtyCashFlows);
               }
               else if (entity.SyncCashFlows)
               {
                  GetBL().SyncCashFlows(entity);
               }
			   }
			}

         // Flows follow the generator's XEye state: Active when an activation is needed, and
         // Approved when approving under AllowXeyeActions.
         XEyeRepo.ReCheckIfXEyeNeeded(entity);
			if (XEyeRepo.IsXEyeActivationNeedDetected(entity))
			{
				SetCashFlowsState(entity, XEyeState.Active);
			}
			if (OperationCtx.IsContextActive (EntityWithXEyeModificationContext.AllowXeyeActions) && entity.XEyeState==XEyeState.Approved)
			{
				SetCashFlowsState(entity, XEyeState.Approved);
			}

			return base.SaveOrUpdateImpl (entity);
		}

      protected override void AfterShadowCopyCreate(T oldState, T shadowCopy)
      {
         base.AfterShadowCopyCreate(oldState, shadowCopy);
         // Once a shadow copy exists, the flows of the previous state are marked Active.
         SetCashFlowsState(oldState, XEyeState.Active);
      }

		private static void SetCashFlowsState(T entity, XEyeState state)
		{
			if (entity == null) throw new ArgumentNullException(nameof(entity));
			foreach (var cashFlow in entity.CashFlows)
			{
				cashFlow.XEyeState = state;
			}
		}

		

		protected override void DoDelete(T entity)
		{
			// Flows are deleted before the generator, both inside one Ses.DoInTransaction call.
			Ses.DoInTransaction(x=>
			                    {
										GetBL ().DeleteCashFlows (entity);
										base.DoDelete (entity);
			                    });

		}
	}

	public class TransactionCashFlowsGeneratorRepository<T, TId> : CashFlowsGeneratorRepository<T, TId>
		where T: CashFlowsGenerator, IEntity<TId>, new()
		where TId: IEquatable<TId>
	{
      /// <summary>
      /// Numbering is delegated to the transaction BL, which is resolved from the container on each
      /// call.
      /// </summary>
      protected override void ClearTransactionNumber(T transaction)
      {
         IocContainer.Get<ITransactionCashFlowsGeneratorBL<T>>().ClearTransactionNumber(transaction);
      }

      protected override void SetTransactionNumber(T transaction)
		{
			IocContainer.Get<ITransactionCashFlowsGeneratorBL<T>>().SetTransactionNumber(transaction);
		}
	}
}
