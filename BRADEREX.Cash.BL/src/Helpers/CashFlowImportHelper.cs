/*
 * Customizes the import of cash flow entries. IsDebit is computed from the direction of the flow
 * code's subcategory, the entry's account is locked before a database update, and new entries get
 * a fresh origin. Undoing an import first removes every reconciliation result linked to the entry:
 * each result is deleted and detached from both its bank and flow sides, and then the base undo
 * runs. Undoing posting and unreconciling are offered only when the import itself can be undone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Setup.AutoRec;
using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tech.BL.ExportImport.Excel;
using MiroLin.Tech.BL.RecEngine;

namespace BRADEREX.Cash.BL.Helpers
{
	/// <inheritdoc />
	public class CashFlowImportHelper : ImportHelperBase<CashFlow>
	{
		/// <inheritdoc />
		public CashFlowImportHelper()
		{
			AvailableCalculators.Add(new PropertyPathInfo(typeof(CashFlow), "IsDebit"), new List<IFieldCalculator>() { new CashFlowDirectionCalculator() });
		}

		/// <inheritdoc />
		public override bool BeforeUpdateEntityInDB(IEntityWithExtenders<CashFlow> entity)
		{
			if (entity == null)
				throw new ArgumentNullException("entity");

			// The update goes ahead only if the lock on the entry's account is obtained.
			return TryLock(entity.Entity?.Account);
		}

		/// <inheritdoc />
		public override ModuleID CanUndoPosting(IncomingFile file)
		{
			if (!CanUndoImport(file))
				return ModuleID.None;

			return ModuleID.PaymMt;
		}
		/// <inheritdoc />
		public override bool CanUnreconcile(IncomingFile file)
		{
			return CanUndoImport(file);
		}

		/// <inheritdoc />
		protected override void OnUndoImport(CashFlow entity)
		{
			if (entity == null)
				throw new ArgumentNullException("entity");

			UnreconcileEntry(entity);
			base.OnUndoImport(entity);
		}

		private static void UnreconcileEntry(CashFlow entry)
		{
			// This loop works over a copy, because removing a result from each linked flow's
			// Results can also remove it from this entry's own list.
			foreach (RcnBnkFlow2Flow entryResult in entry.Results.ToList())
			{
				var result = entryResult.Result;
				if (result == null) continue;
				MiroLin.BL.IocContainer.Get<IRepository<RcnBnkFlowResult, long>>().Delete(result);
				foreach (RcnBnkFlow2Bnk bank in result.Entities1)
				{
					// Single throws if the linked entry holds no result with this Id, or holds
					// more than one.
					bank.Ent.Results.Remove(bank.Ent.Results.Single(t => t.Result.Id == result.Id));
				}
				foreach (RcnBnkFlow2Flow flow in result.Entities2)
				{
					flow.Ent.Results.Remove(flow.Ent.Results.Single(t => t.Result.Id == result.Id));
				}
				result.Entities1.Clear();
				result.Entities2.Clear();
			}
		}
		/// <inheritdoc />
		protected override IRcnEngineStatistics CreateStatistics()
		{
			return new CashRcnEngineStat();
		}

		/// <inheritdoc />
		public override void BeforeEntityImport(IEntityWithExtenders<CashFlow> entity)
		{
			// A null wrapper or null entity is skipped without error.
			if (entity?.Entity != null)
				entity.Entity.Origin = new CashFlowOrigin(0);
		}

		internal class CashFlowDirectionCalculator : FieldCalculator
		{
			public CashFlowDirectionCalculator() : base(new PropertyPathInfo(typeof(CashFlow), "IsDebit")) { }
			public override void CalculateField(IEntityWithExtenders entity)
			{
				var cashFlowEntry = entity?.MasterEntity as CashFlow;
				if (cashFlowEntry != null)
					cashFlowEntry.IsDebit = cashFlowEntry.FlowCode?.FlowSubcategory?.Direction == GeneralSetup.BL.TrxDirection.Debit;
				base.CalculateField(entity);
			}
		}
	}
}
