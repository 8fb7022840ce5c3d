/*
 * Keeps a balancing transfer's cash flows in line with its data: a debit leg, a credit leg built
 * from the credit account and credit countervalue, and optional intercompany flows generated or
 * updated through IIntercoPaymentBL. CreateCashFlowsImpl builds missing legs, and
 * SyncCashFlowsImpl refreshes the credit leg before reconciling interco flows with CreateInterco
 * and the route settings. CancelSentTransfer cancels the credit and interco legs after the base.
 * OnCashFlowUpdate pushes a status change on any of the transfer's flows into its interco flows,
 * and ZBA transfers are never skipped for sync and keep their descriptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRADEREX.Cash.BL.Data.Transaction;
using BRADEREX.Cash.BL.Intercompany;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.NhibTune;
using MiroLin.Tech.BL.BalanceEngine;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tech.BL.XEye;

namespace BRADEREX.Cash.BL.Data.Payment
{
	/// <summary>
	/// Business logic for Balancing Transfer.
	/// </summary>
	public class BalancingTransferBL : PaymentTransferBaseBL<BalancingTransfer, BalancingTransferParticipants, BalancingTransferProperties>
    {
        /// <summary>
        /// Resolved on the first read of IntercoPaymentBL, so building this class does not create
        /// the interco service.
        /// </summary>
        private readonly Lazy<IIntercoPaymentBL> _intercoPaymentBL;

        protected IIntercoPaymentBL IntercoPaymentBL => _intercoPaymentBL.Value;

        /// <summary>
        /// Initializes a new instance of the <see cref="BalancingTransferBL"/> class.
        /// </summary>
        /// <param name="cashFlowRepo">Cash flow repository</param>
        /// <param name="intercoPaymentBL">Interco Payment business logic.</param>
        /// <param name="trnRepo">The transaction repository.</param>
        public BalancingTransferBL(Lazy<IRepository<CashFlow, long>> cashFlowRepo, Lazy<IIntercoPaymentBL> intercoPaymentBL,
	        Lazy<IPaymentTransferBaseRepository<BalancingTransfer, BalancingTransferParticipants, BalancingTransferProperties>> trnRepo)
            : base(cashFlowRepo, trnRepo)
        {
            _intercoPaymentBL = intercoPaymentBL;
        }

        #region ITransactionBL implementation

        /// <summary>
        /// Sync is skipped only when the transfer is not ZBA and the base rule also says skip, so
        /// ZBA transfers are always synced.
        /// </summary>
        protected override bool IsToSkipFlowSync(BalancingTransfer entity)
        {
	        return (entity ?? throw new ArgumentNullException(nameof(entity))).Properties.TransactionType != StatementOriginCash.ZBA && base.IsToSkipFlowSync(entity);
        }

        /// <summary>
        /// Set cash flow establishment date and value date.
        /// </summary>
        /// <param name="entity">Payment transaction entity.</param>
        /// <param name="flow">Cash flow to be processed.</param>
        protected override void SetCashFlowDates(BalancingTransfer entity, CashFlow flow)
        {
            if (entity == null) throw new ArgumentNullException(nameof(entity));
            if (flow == null) throw new ArgumentNullException(nameof(flow));

			base.SetCashFlowDates(entity, flow);

            // Runs after the base, so it overrides the base's dates: for a ZBA-origin transfer, an
            // unreconciled flow dated today (UTC) gets DateTime.MinValue. A value date of today at
            // 15:00 is cleared, while yesterday's value date, or a reconciled flow's, is kept.
            if (entity.Properties.Origin == StatementOriginCash.ZBA && flow.RecState == ReconciledEntityState.NotReconciled && flow.ValueDate.Date == DateTimeHelper.UtcNow.Date)
            {
                flow.ValueDate = default(DateTime);
            }
        }

        public override void SyncCashFlowsImpl(BalancingTransfer entity, bool skipUpdate = false)
        {
            if (entity == null) throw new ArgumentNullException(nameof(entity));

			base.SyncCashFlowsImpl(entity, skipUpdate);

            // The credit leg is the first non-debit flow with a regular account, else the first
            // non-debit flow without an interco account (a flow with no account qualifies), else a
            // new flow.
            var cashFlows = entity.CashFlows;

            //Update creditFlw
            var creditFlw = cashFlows.FirstOrDefault(cf => !cf.IsDebit && cf.Account?.GetAccount() != null)
                ?? cashFlows.FirstOrDefault(cf => !cf.IsDebit && cf.Account?.GetIntercoAccount() == null) ?? new CashFlow();
            UpdateCreditCashFlows(entity, creditFlw, skipUpdate);
            // Comes after the credit refresh because interco flows take descriptions and
            // references from the entity's real debit and credit flows.
            SyncIntercoFlows(entity, cashFlows, skipUpdate);
        }

        /// <summary>
        /// A non-ZBA debit flow is described by the credit account's code. When
        /// Participants.AccToCr is dirty, that code replaces the description, or null replaces it
        /// if the account was cleared. Otherwise an existing description is kept and only a missing
        /// one is filled. An existing budget code is never overwritten.
        /// </summary>
        protected override void InitializeDebitCashFlow(BalancingTransfer entity, CashFlow debitFlw)
        {
			if (entity == null) throw new ArgumentNullException(nameof(entity));
			if (debitFlw == null) throw new ArgumentNullException(nameof(debitFlw));

	        debitFlw.Origin = new CashFlowOrigin(entity.Properties.TransactionType.CurrentInstance);
			if (entity.Properties.TransactionType != StatementOriginCash.ZBA)
				debitFlw.Description = GetDirtyProperties(entity).Contains("Participants.AccToCr") ? entity.Participants.AccToCr?.Master.Code : debitFlw.Description ?? entity.Participants.AccToCr?.Master.Code;
			if (debitFlw.BudgetCode == null)
		        debitFlw.BudgetCode = entity.GeneralInfo.Type.DbBudg;

			base.InitializeDebitCashFlow(entity, debitFlw);
		}

		/// <summary>
		/// Has no null checks, so callers must pass a non-null entity and flow. The amount is the
		/// credit countervalue, not the debit one.
		/// </summary>
		private void InitializeCreditCashFlow(BalancingTransfer entity, CashFlow creditFlw)
		{
			creditFlw.Account = entity.Participants.AccToCr;
			// An existing flow code survives only while entity.SyncCashFlows is false. When
			// syncing, or when no code is set, the type's credit flow code is applied.
			creditFlw.FlowCode = !entity.SyncCashFlows && creditFlw.FlowCode != null ? creditFlw.FlowCode : entity.GeneralInfo.Type.CrFlow;
			creditFlw.Amount = entity.Properties.CntrvAmountCre;
			creditFlw.IsDebit = false;
			creditFlw.TrnAmount = entity.Properties.TrnAmount;
			creditFlw.TrnCurrency = entity.Properties.TrnCcy;
			// For example, after the debit account changes, the credit description becomes the new
			// debit account's code and overwrites any typed text. Without that change, a typed
			// description stays.
			if (entity.Properties.TransactionType != StatementOriginCash.ZBA)
				creditFlw.Description = GetDirtyProperties(entity).Contains("Participants.AccToDb") ? entity.Participants.AccToDb?.Master.Code : creditFlw.Description ?? entity.Participants.AccToDb?.Master.Code;
			creditFlw.Origin = new CashFlowOrigin(entity.Properties.TransactionType.CurrentInstance);
			if (creditFlw.BudgetCode == null)
				creditFlw.BudgetCode = entity.GeneralInfo.Type.CrBudg;

			SetCashFlowDates(entity, creditFlw);
		}

		/// <summary>
		/// With skipUpdate set, the leg is initialized and attached but nothing is written to the
		/// repository here.
		/// </summary>
		private void UpdateCreditCashFlows(BalancingTransfer entity, CashFlow creditFlw, bool skipUpdate = false)
		{
			InitializeCreditCashFlow(entity, creditFlw);
			entity.CashFlows.Add(creditFlw);
			if (!skipUpdate)
				CashFlowRepository.Update(creditFlw);
		}

        /// <summary>
        /// Always returns true. With two or more flows already present, nothing is created, interco
        /// flows included. Otherwise the base creates its part, a credit leg is added only if none
        /// exists, and an existing credit leg is not re-initialized.
        /// </summary>
        public override bool CreateCashFlowsImpl(BalancingTransfer entity, bool skipUpdate = false)
        {
            if (entity == null) throw new ArgumentNullException(nameof(entity));

            var cashFlows = entity.CashFlows;
			//Case when CashFlows were created during template initialization
			if (cashFlows.Count >= 2)
				return true;

            base.CreateCashFlowsImpl(entity, skipUpdate);

			//Credit leg of cash flows:
			var creditFlw = cashFlows.FirstOrDefault(cf => !cf.IsDebit);
            if (creditFlw == null)
            {
				creditFlw = new CashFlow { IsDebit = false };
				cashFlows.Add(creditFlw);
				UpdateCreditCashFlows(entity, creditFlw, skipUpdate);
            }

			if (entity.Properties.CreateInterco)
				CreateIntercoFLows(entity, skipUpdate);

			return true;
        }

        /// <summary>
        /// Cancel the sent transfer.
        /// </summary>
        /// <param name="entity">Transfer transaction entity.</param>
        /// <exception cref="ArgumentNullException">entity</exception>
        public override void CancelSentTransfer(BalancingTransfer entity)
        {
	        if (entity == null)
	            throw new ArgumentNullException(nameof(entity));

	        base.CancelSentTransfer(entity);
			CancelSentTransfer(entity, InitializeCreditCashFlow);

			// Interco flows are regenerated from current data, and each one goes to the cancel
			// routine with an empty initializer and a supplier returning that flow. Each lambda
			// captures its own loop variable.
			if (entity.Properties.CreateInterco)
				foreach (var cashFlowInterco in InitializeIntercoFLows(entity))
					CancelSentTransfer(entity, (_, __) => { }, () => cashFlowInterco);
        }

		/// <summary>
		/// With CreateInterco set, existing interco flows pass the route check and are updated, or
		/// they fail it and are rebuilt; a transfer with none gets new ones. With CreateInterco
		/// cleared, existing ones are removed. For example, with no virtual route set, a resolved
		/// route "A;;B" has an empty segment, so the flows are rebuilt.
		/// </summary>
		private void SyncIntercoFlows(BalancingTransfer entity, ISet<CashFlow> cashFlows, bool skipUpdate = false)
		{
			var intercoFlows = cashFlows.Where(cf => cf.Account.GetIntercoAccount() != null).ToList();

			if (entity.Properties.CreateInterco)
			{
				if (intercoFlows.Count > 0)
				{
					// A virtual route matching what the existing flows resolve to, or with none set, a
					// route each of whose links has its flow (or no route), allows an in-place update;
					// any other route rebuilds them.
					if (string.IsNullOrEmpty(entity.Properties.VirtualRoute)
						? string.IsNullOrEmpty(entity.Properties.Route) || !IntercoPaymentBL.GetVirtualRote(intercoFlows, entity.Properties.Route).Split(';').Contains(string.Empty)
						: IntercoPaymentBL.GetVirtualRote(intercoFlows, entity.Properties.Route) == entity.Properties.VirtualRoute)
						UpdateIntercoFlows(entity, intercoFlows, skipUpdate);
					else
					{
						//Virtual route has been changed: re-create interco flows
						RemoveIntercoFlows(entity, intercoFlows, skipUpdate);
						CreateIntercoFLows(entity, skipUpdate);
					}
				}
				else
					CreateIntercoFLows(entity, skipUpdate);
			}
			else
				if (intercoFlows.Count > 0)
					RemoveIntercoFlows(entity, intercoFlows, skipUpdate);
		}

		private void RemoveIntercoFlows(BalancingTransfer entity, IEnumerable<CashFlow> intercoFlows, bool skipUpdate = false)
		{
			// Snapshot first, so that removing from entity.CashFlows inside the loop does not
			// alter a sequence still being enumerated if a lazy query over that set is passed.
			var flowsToRemove = intercoFlows.ToList();
			foreach (var cashFlow in flowsToRemove)
			{
				cashFlow.Origin = new CashFlowOrigin(StatementOriginCash.ManualCreated);
				entity.CashFlows.Remove(cashFlow);
			}
			// When skipUpdate is set, or the XEye repository reports that activation is needed,
			// the flows are only detached from the entity and stay in storage.
			if (!skipUpdate && !IocContainer.Get<IXEyeTicketRepository>().IsXEyeActivationNeedDetected(entity))
				CashFlowRepository.Delete(flowsToRemove);
		}

		/// <summary>
		/// Builds fresh interco flows without attaching or storing them. The same status serves
		/// both sides, TrnDate fills all three date slots, and TrnAmount fills both amount slots.
		/// Both accounts must be set, because their masters are dereferenced.
		/// </summary>
		private IReadOnlyList<CashFlow> InitializeIntercoFLows(BalancingTransfer entity)
		{
			var dbFlow = entity.GetDebitRealCashFlow();
			var crFlow = entity.GetCreditRealCashFlow();
			return IntercoPaymentBL.GenerateCashFlows(
				entity.Participants.AccToCr.Master.AccOwner, 
				entity.Participants.AccToDb.Master.AccOwner, 
				entity.GeneralInfo.Type.DbFlow,
				entity.GeneralInfo.Type.CrFlow, 
				entity.GeneralInfo.Type.DbBudg, 
				entity.GeneralInfo.Type.CrBudg,
				entity.Properties.TrnCcy, 
				GetIntercoFlowStatus(entity), 
				GetIntercoFlowStatus(entity),
				entity.Properties.TrnDate, 
				entity.Properties.TrnDate, 
				entity.Properties.TrnDate, 
				entity.Properties.TrnAmount, 
				entity.Properties.TrnAmount,
				crFlow.Description, 
				dbFlow.Description, 
				entity.Properties.TransactionType.CurrentInstance,
				crFlow.Reference, 
				dbFlow.Reference,
				entity.Properties.Route,
				entity.Properties.VirtualRoute,
				entity.Properties.IntercoFlowsRecState
				);
		}

		private void CreateIntercoFLows(BalancingTransfer entity, bool skipUpdate = false)
		{
			var cashFlows = InitializeIntercoFLows(entity);
			if (cashFlows.Count == 0)
				return;

			foreach (var cashFlow in cashFlows)
				entity.CashFlows.Add(cashFlow);

			if (!skipUpdate)
				CashFlowRepository.Update(cashFlows);
		}

		/// <summary>
		/// In a reconciliation context, the source flow's status and TrnAmount replace the
		/// transfer's values, and the rec state comes from the operation context. Otherwise the
		/// transfer's values are used and sourceTrnAmount is ignored.
		/// </summary>
		private void UpdateIntercoFlows(BalancingTransfer entity, IReadOnlyCollection<CashFlow> intercoFlows,
			bool skipUpdate = false,
			bool isRecContext = false, 
			CashFlowStatus sourceStatus = CashFlowStatus.Original,
			decimal sourceTrnAmount = 0)
		{
			var dbFlow = entity.GetDebitRealCashFlow();
			var crFlow = entity.GetCreditRealCashFlow();
			IntercoPaymentBL.UpdateCashFlows(intercoFlows, 
				entity.GeneralInfo.Type.DbFlow,
				entity.GeneralInfo.Type.CrFlow, 
				entity.GeneralInfo.Type.DbBudg, 
				entity.GeneralInfo.Type.CrBudg,
				entity.Properties.TrnCcy, 
				GetIntercoFlowStatus(entity, isRecContext, sourceStatus), 
				GetIntercoFlowStatus(entity, isRecContext, sourceStatus),
				entity.Properties.TrnDate, 
				entity.Properties.TrnDate, 
				entity.Properties.TrnDate, 
				isRecContext ? sourceTrnAmount : entity.Properties.TrnAmount, 
				isRecContext ? sourceTrnAmount : entity.Properties.TrnAmount,
				crFlow.Description, 
				dbFlow.Description, 
				entity.Properties.TransactionType.CurrentInstance,
				crFlow.Reference, 
				dbFlow.Reference, 
				GetIntercoRecState(entity, isRecContext), 
				skipUpdate,
				isRecContext);
		}

		/// <summary>
		/// Outside reconciliation, Actual on any of the transfer's flows (interco ones included)
		/// wins, then a Sent transfer gives Confirmed, and anything else gives Original. For
		/// example, a Sent transfer with one Actual flow gets Actual.
		/// </summary>
		private static CashFlowStatus GetIntercoFlowStatus(BalancingTransfer entity, bool isRecContext = false, CashFlowStatus sourceStatus = CashFlowStatus.Original)
		{
			if (isRecContext)
				return sourceStatus;

			if (entity.CashFlows.Any(x => x.Status == CashFlowStatus.Actual))
				return CashFlowStatus.Actual;

			return entity.LifecycleStatus == BRADEREX.Cash.BL.Setup.Payment.PaymentTransactionStatus.Sent ? 
				CashFlowStatus.Confirmed : 
				CashFlowStatus.Original;
		}

		/// <summary>
		/// In a reconciliation context, DesyncReconciledEntities takes precedence and gives
		/// NotReconciled, then CancelRecMovement gives Reconciled, and with neither the result is
		/// PreReconciled. Outside that context, the stored, possibly null, state is used.
		/// </summary>
		private static ReconciledEntityState? GetIntercoRecState(BalancingTransfer entity, bool isRecContext)
		{
			return isRecContext ? 
				(IocContainer.Get<IOprnContext>().IsContextActive(ReconciliationContext.DesyncReconciledEntities) ? ReconciledEntityState.NotReconciled :
					IocContainer.Get<IOprnContext>().IsContextActive(ReconciliationContext.CancelRecMovement) ? ReconciledEntityState.Reconciled : ReconciledEntityState.PreReconciled) :
				entity.Properties.IntercoFlowsRecState;
		}

        /// <summary>
        /// Acts only when the flow's Status is dirty in the session. The flow's generator is cast
        /// to BalancingTransfer without a check, and a transfer without interco flows is left
        /// alone.
        /// </summary>
        public override void OnCashFlowUpdate(CashFlow cashFlow)
		{
			if (cashFlow == null) throw new ArgumentNullException(nameof(cashFlow));

			if(!EntityDirtyStateHelper.IsDirtyProperty(IocContainer.Get<ISessionHelper>(),
                (object)cashFlow, nameof(cashFlow.Status)))
				return;

			var t = (BalancingTransfer)cashFlow.Generator.UnProxy();
			var intercoFlows = t.CashFlows.Where(x => x.Account.Master.IsInterco).ToHashSet();
			if (intercoFlows.Count == 0)
				return;

			// The EditByCashFlowUpdate context lasts only for this update. The flow's status and
			// TrnAmount are passed for use in a reconciliation context, and skipUpdate is false.
			using (IocContainer.Get<IOprnContext>().AddContext(TransactionModificationContext.EditByCashFlowUpdate))
				UpdateIntercoFlows(t, intercoFlows, false, cashFlow.IsReconciliationContextActive(),
					cashFlow.Status, cashFlow.TrnAmount);
        }
        #endregion ITransactionBL implementation
    }
}
