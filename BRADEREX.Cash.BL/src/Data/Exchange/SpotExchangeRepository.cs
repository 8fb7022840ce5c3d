/*
 * Saves spot exchanges and keeps one mirror transaction in step with each top-level exchange whose
 * Mirror flag is set. After the base save, the mirror is loaded or created as the first child and
 * refreshed from the parent by mapping. It then gets swapped participants and is saved. Clearing
 * the flag removes that child.
 */
using BRADEREX.Cash.BL.Data.CashFlowsGeneration;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.BL.Setup.Transaction;
using MiroLin.BL;
using NHibernate;
using System;
using System.Linq;

namespace BRADEREX.Cash.BL.Data.Exchange
{
	public class SpotExchangeRepository : TransactionCashFlowsGeneratorRepository<SpotExchange, long>
	{
		protected override SpotExchange CloneImpl(SpotExchange entity)
		{
			SpotExchange result = base.CloneImpl(entity);
			// A clone is a standalone exchange, so it must not inherit a mirroring or mirrored
			// role.
			result.IntercoNature = IntercoNature.None;
			return result;
		}

		protected override SpotExchange SaveOrUpdateImpl(SpotExchange entity)
		{
			if(entity == null)
				throw new ArgumentNullException("entity");

			// Only exchanges not yet persisted are flagged to generate cash flows, before the base
			// save runs.
			if(entity.IsTransient(Ses))
				entity.GenerateCashFlows = true;

			entity = base.SaveOrUpdateImpl(entity);
			if(entity.ParentTransaction == null)
			{
				if(entity.Properties.Mirror)
				{
					var mapper = IocContainer.Get<IMapperHelper>().GlobalMapper;
					SpotExchange mirror = null;
					if(entity.Transactions.Count > 0)
					{
						mirror = Get(entity.Transactions.First().Id, EagerLoadingMode.CascadeDetails);

						// The map also copies CreationDateTime, so the mirror's own value is kept
						// and restored around it.
						var creationDate = mirror.CreationDateTime;
						mapper.Map(entity, mirror);
						mirror.CreationDateTime = creationDate;
					}
					else
					{
						mirror = CreateNewTemplate();
						mapper.Map(entity, mirror);
						entity.Transactions.Add(mirror);

						entity.IntercoNature = IntercoNature.Mirroring;
					}
					UpdateMirrorTransaction(entity, mirror);
				}
				else if(entity.Transactions.Count > 0)
				{
					var mirror = entity.Transactions.FirstOrDefault();
					entity.Transactions.Remove(mirror);
					entity.IntercoNature = IntercoNature.None;
				}
			}

			return entity;
		}

		private void UpdateMirrorTransaction(SpotExchange entity, SpotExchange mirror)
		{
			mirror.IntercoNature = IntercoNature.Mirrored;

			// General info
			mirror.GeneralInfo.Type = entity.GeneralInfo.Type?.MirrorType;

			// Participants
			mirror.Participants.Company = entity.Participants.MirrorInitialAccount?.Master.AccOwner;
			// The company was set just above from the owner of the mirror initial account. For
			// example, parent company A with that account owned by B gives mirror company B and
			// counterparty A.
			mirror.Participants.Counterparty = entity.Participants.Company;
			mirror.Participants.InitialAccount = entity.Participants.MirrorInitialAccount;
			mirror.Participants.CntrvAccount = entity.Participants.MirrorCntrvAccount;
			mirror.Participants.MirrorInitialAccount = null;
			mirror.Participants.MirrorCntrvAccount = null;
			mirror.Properties.IntercoInitialAccountCmp = entity.Properties.IntercoInitialAccountCntrp;
			mirror.Properties.IntercoInitialAccountCntrp = entity.Properties.IntercoInitialAccountCmp;
			mirror.Properties.IntercoCntrvAccountCmp = entity.Properties.IntercoCntrvAccountCntrp;
			mirror.Properties.IntercoCntrvAccountCntrp = entity.Properties.IntercoCntrvAccountCmp;
			// Cleared so that saving the mirror never creates a mirror of its own.
			mirror.Properties.Mirror = false;

			Update(mirror);
		}
	}
}
