/*
 * Holds one zero-balancing pair, made of at most one debit and one credit cash flow against an
 * opposite account, and turns it into a BalancingTransfer. Each side can be set only once. The
 * generator calls IsOppositeCashFlow to decide whether a new flow completes an open pair before it
 * calls AddFlow. GenerateTransfer takes the header data from the debit flow when the pair is
 * complete, otherwise from the single flow, and fills a missing side's participant with
 * OppositeAccount.
 */
using System;
using System.Linq;
using MiroLin.Tech.BL.BalanceEngine;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.BL.Setup.Payment;
using BRADEREX.Cash.BL.Setup.Transaction;
using BRADEREX.Cash.BL.Data.Payment;

namespace BRADEREX.Cash.BL.ZBA
{
	public class ZBAPair
	{
		private CashFlow _debitFlow;
		private CashFlow _creditFlow;

		public CashFlow DebitFlow
		{
			get { return _debitFlow; }
			// Write-once: a second assignment throws InvalidOperationException, so a matched flow
			// is never silently replaced.
			private set
			{
				if (_debitFlow != null)
				{
					throw new InvalidOperationException();
				}
				_debitFlow = value;
			}
		}

		public CashFlow CreditFlow
		{
			get { return _creditFlow; }
			private set
			{
				if (_creditFlow != null)
				{
					throw new InvalidOperationException();
				}
				_creditFlow = value;
			}
		}

		public Account2Cash OppositeAccount { get; }

		public CashTransactionType TrnType { get; }

		/// <summary>
		/// Routes are resolved for the credit flow's account when one exists, otherwise for
		/// OppositeAccount; for example, a debit-only pair uses OppositeAccount.
		/// </summary>
		public string RouteStr { get { return this.ZBASetting.GetRouteStr(CreditFlow?.Account ?? OppositeAccount); } }

		public string VirtualRouteStr { get { return this.ZBASetting.GetVirtualRouteStr(CreditFlow?.Account ?? OppositeAccount); } }

		public ZBASetting ZBASetting { get; }

		public bool IsComplete
		{
			get { return DebitFlow != null && CreditFlow != null; }
		}

		/// <summary>
		/// Returns null for a complete pair; otherwise returns the one flow that is set, which
		/// always exists because the constructor adds a flow.
		/// </summary>
		public CashFlow GetSingleFlow()
		{
			if (IsComplete)
			{
				return null;
			}

			return DebitFlow ?? (CreditFlow);
		}

		public ZBAPair(CashFlow cashFlow, Account2Cash oppositeAccount, CashTransactionType trnType, ZBASetting setting)
		{
			if (cashFlow == null)
			{
				throw new ArgumentNullException(nameof(cashFlow));
			}

			OppositeAccount = oppositeAccount ?? throw new ArgumentNullException(nameof(oppositeAccount));
			TrnType = trnType ?? throw new ArgumentNullException(nameof(trnType));
			ZBASetting = setting ?? throw new ArgumentNullException(nameof(setting));

			AddFlow(cashFlow);
		}

		public void AddFlow(CashFlow cashFlow)
		{
			if (cashFlow == null)
			{
				throw new ArgumentNullException(nameof(cashFlow));
			}

			// The side is chosen only by IsDebit, so adding a second debit flow throws from the
			// DebitFlow setter.
			if (cashFlow.IsDebit)
			{
				DebitFlow = cashFlow;
			}
			else
			{
				CreditFlow = cashFlow;
			}
		}

		public bool IsOppositeCashFlow(CashFlow oppositeFlow, Account2Cash account)
		{
			if (oppositeFlow == null)
			{
				throw new ArgumentNullException(nameof(oppositeFlow));
			}
			if (account == null)
			{
				throw new ArgumentNullException(nameof(account));
			}

			if (IsComplete)
			{
				return false;
			}

			// A debit candidate is compared with the stored credit flow, and the reverse; if that
			// side is empty, there is nothing to match against.
			var flow = oppositeFlow.IsDebit ? CreditFlow : DebitFlow;

			if (flow == null)
			{
				return false;
			}

			// A match requires the stored flow to be on the given account, to agree exactly on
			// transaction amount, currency id, transaction and value dates and Amount, and to run
			// in the opposite direction.
			return (flow.Account.Id == account.Id
					&& flow.TrnAmount == oppositeFlow.TrnAmount
					&& flow.TrnCurrency.Id == oppositeFlow.TrnCurrency.Id
					&& flow.TrnDate == oppositeFlow.TrnDate
					&& flow.ValueDate == oppositeFlow.ValueDate
					&& flow.IsDebit == !oppositeFlow.IsDebit
					&& flow.Amount == oppositeFlow.Amount);
		}

		public BalancingTransfer GenerateTransfer()
		{
			var transfer = new BalancingTransfer();

			// A complete pair adds none of its flows to CashFlows and takes its header from the
			// debit side; an incomplete pair also carries its single flow.
			if (IsComplete)
			{
				FillGeneralTransferData(transfer, DebitFlow);
			}
			else if (DebitFlow == null)
			{
				FillGeneralTransferData(transfer, CreditFlow);
				transfer.CashFlows.Add(CreditFlow);
			}
			else if (CreditFlow == null)
			{
				FillGeneralTransferData(transfer, DebitFlow);
				transfer.CashFlows.Add(DebitFlow);
			}

			// Participants are filled in every case, after the header.
			FillDebitFlowTransferData(transfer);
			FillCreditFlowTransferData(transfer);

			return transfer;
		}

		private void FillGeneralTransferData(BalancingTransfer transfer, CashFlow cashFlow)
		{
			transfer.GeneralInfo.Type = TrnType;
			// Both counter-value amounts get the flow's Amount. Interco flows are created already
			// reconciled, and the transfer is marked Completed.
			transfer.Properties.CntrvAmount = cashFlow.Amount;
			transfer.Properties.CntrvAmountCre = cashFlow.Amount;
			transfer.Properties.TrnAmount = cashFlow.TrnAmount;
			transfer.Properties.TrnCcy = cashFlow.TrnCurrency;
			transfer.Properties.TrnDate = cashFlow.TrnDate;
			transfer.Properties.Origin = new PaymentTransferCashFlowOrigin(new ZBAOrigin());
			transfer.Properties.TransactionType = new TreasuryZBAOrigin(new ZBAOrigin());
			transfer.GenerateCashFlows = true;
			transfer.Properties.CreateInterco = true;
			transfer.Properties.Route = RouteStr;
			transfer.Properties.VirtualRoute = VirtualRouteStr;
			transfer.Properties.IntercoFlowsRecState = ReconciledEntityState.Reconciled;
			transfer.LifecycleStatus = PaymentTransactionStatus.Completed;
		}

		private void FillDebitFlowTransferData(BalancingTransfer transfer)
		{
			if (DebitFlow != null)
			{
				transfer.Participants.AccToDb = DebitFlow.Account;
			}
			else
			{
				transfer.Participants.AccToDb = OppositeAccount;
			}
			// DebID is the Main identifier of the debit account's underlying account, or null when
			// the account, its identifiers or a Main entry is absent.
			transfer.Participants.DebID = transfer.Participants.AccToDb.GetAccount()?.Identifiers?.FirstOrDefault(x => x.Main);
		}

		private void FillCreditFlowTransferData(BalancingTransfer transfer)
		{
			if (CreditFlow != null)
			{
				transfer.Participants.AccToCr = CreditFlow.Account;
			}
			else
			{
				transfer.Participants.AccToCr = OppositeAccount;
			}
			// Same rule as DebID, applied to the credit side.
			transfer.Participants.CreID = transfer.Participants.AccToCr.GetAccount()?.Identifiers?.FirstOrDefault(x => x.Main);
		}
	}
}
