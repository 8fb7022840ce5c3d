/*
 * Keeps the unsettled cash flows of scheduled DI transactions up to date with exchange rates and
 * interest rates, and creates renegotiation copies. The Object overloads reject null and cast to
 * TTrn before delegating. Currency updates convert the matching flows in place, then save them
 * inside an edit-by-cash-flow-update context. Interest updates refuse a transaction that already
 * has a next version, optionally convert the other flows, recalculate the schedule and pass the
 * same filter to the business layer. Renegotiation clones the transaction inside a renegotiation
 * creation context, and the business layer then initialises the copy.
 */
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Data.CashFlowsGeneration;
using BRADEREX.Cash.BL.Data.Transaction;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.Tools;
using MiroLin.Tech.BL;
using RALRENEX.BL.Schedule;
using RALRENEX.BL.Setup.Transaction;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RALRENEX.BL.Data.Transactions
{
	public abstract class DITransactionBaseRepository<TTrn, TSchedule> : TransactionCashFlowsGeneratorRepository<TTrn, Int64>, IDITransactionBaseRepository<TTrn>
		where TTrn : BaseTransactionDI, ITrnWithSchedule<TSchedule>, ITrnWithGlobalSchedule<TSchedule>, new()
		where TSchedule : PaymentScheduleBase<TSchedule, TTrn>, new()
	{
		private readonly Lazy<IInterestRateRepository> _interestRateRepo;
		private readonly Lazy<IDITransactionBaseBL<TTrn, TSchedule>> _dITrnBL;
		protected IInterestRateRepository InterestRateRepo => _interestRateRepo.Value;
		protected IDITransactionBaseBL<TTrn, TSchedule> DITrnBL => _dITrnBL.Value;

		protected DITransactionBaseRepository(Lazy<IInterestRateRepository> interestRateRepo, Lazy<IDITransactionBaseBL<TTrn, TSchedule>> dITrnBL)
		{
			_interestRateRepo = interestRateRepo;
			_dITrnBL = dITrnBL;
		}

		public abstract void RecalculateSchedule(TTrn entity, Boolean recalcAll, UpdateInterestRatesFilter ratesFilter = null);
		public abstract Boolean CheckUpdateRatesConditions(Object entity, RateUpdateParams updateParams);
		public abstract TTrn GetNextVersion(TTrn entity);
		public abstract Decimal GetOutstandingPrincipalOnDate(Object entity, DateTime date);

		public abstract IReadOnlyList<(DateTime, Decimal)> GetTransactionOutstandings(Object entity);

		public abstract TransactionInterests GetInterests(Object entity);

		protected abstract IEnumerable<CashFlow> GetOtherCashFlows(
			TTrn entity,
			DateTime? maturityFrom,
			DateTime? maturityTo);

		public void UpdateCurrencyRates(Object entity, DateTime? maturityFrom, DateTime? maturityTo, Boolean flatFees)
		{
			if (entity == null) throw new ArgumentNullException(nameof(entity));
			UpdateCurrencyRates((TTrn)entity, maturityFrom, maturityTo, flatFees);
		}
		public void UpdateInterestRates(Object entity, DateTime? maturityFrom, DateTime? maturityTo, Boolean feesAndTaxes, Boolean flatFees)
		{
			if (entity == null) throw new ArgumentNullException(nameof(entity));
			UpdateInterestRates((TTrn)entity, maturityFrom, maturityTo, feesAndTaxes, flatFees);
		}

		public void UpdateCurrencyRates(TTrn entity, DateTime? maturityFrom, DateTime? maturityTo, Boolean flatFees)
		{
			if (entity == null) throw new ArgumentNullException(nameof(entity));
			// With flatFees the flows come from the transaction itself, otherwise from every
			// schedule item. Only flows that are not Actual are kept, and only if their currency
			// differs from the account's currency and their value date falls inside the optional
			// inclusive range.
			var cashFlows = (
					flatFees
						? entity.CashFlows
						: entity.Schedule.SelectMany(x => x.CashFlows)
				).Where(
					x =>
						x.Status != CashFlowStatus.Actual
						&& x.TrnCurrency.Id != x.Account.Master.Currency.Id
						&& (maturityFrom == null || maturityFrom <= x.ValueDate)
						&& (maturityTo == null || maturityTo >= x.ValueDate)
				)
				.AsReadOnlyCollection();
			// When nothing matches, the method returns without calling the repository update.
			if (cashFlows.Count == 0) return;
			UpdateCurrencyRatesForFlows(cashFlows);
			var directionRepo = IocContainer.Get<IRepository<CashFlow, Int64>>();
			// The modification context is disposed right after the save, so it applies only to
			// this update.
			using (IocContainer.Get<IOprnContext>().AddContext(TransactionModificationContext.EditByCashFlowUpdate))
			{
				directionRepo.Update(cashFlows);
			}
		}

		public void UpdateInterestRates(TTrn entity, DateTime? maturityFrom, DateTime? maturityTo, Boolean feesAndTaxes, Boolean flatFees)
		{
			if (entity == null) throw new ArgumentNullException("entity");

			// A transaction that already has a next version, such as a renegotiation, must not
			// have its rates changed.
			if (GetNextVersion(entity) != null)
				throw new BLException(SR.TransactionWithRenegotiationCantBeModified);

			var filter = new UpdateInterestRatesFilter
			{
				MaturityFrom = maturityFrom,
				MaturityTo = maturityTo,
				RecalcFeesAndTaxes = feesAndTaxes
			};

			// The flat-fee flows are converted before the schedule is recalculated, but this
			// method does not save them itself.
			if (flatFees) UpdateCurrencyRatesForFlows(GetOtherCashFlows(entity, maturityFrom, maturityTo));
			// The schedule is recalculated with recalcAll set to false and the filter. The
			// business layer then updates the interest rate flows with that same filter.
			RecalculateSchedule(entity, false, filter);
			DITrnBL.UpdateInterestRateFlows(entity, filter);
		}

		protected static void UpdateCurrencyRatesForFlows(IEnumerable<CashFlow> cashFlows)
		{
			if (cashFlows == null) throw new ArgumentNullException(nameof(cashFlows));
			foreach (var flow in cashFlows)
			{
				// Only Credit flows use the credit side of the quote; every other direction falls
				// back to Debit.
				var dir = flow.FlowCode.FlowSubcategory.Direction == TrxDirection.Credit
					? RateDirection.Credit
					: RateDirection.Debit;
				var rateItm = CurrencyRateQuoteHelper.GetQuote(
					flow.Account.Master,
					flow.TrnCurrency.Id,
					flow.Account.Master.Currency.Id,
					dir,
					flow.ValueDate,
					flow.QuotationPlace);
				// A flow with no quote keeps its previous Amount and RateDate.
				if (rateItm == null) continue;

				flow.RateDate = rateItm.CurrRateDate;
				// The converted amount is rounded to 2 decimals away from zero, for example 10 ×
				// 1.2345 = 12.345 becomes 12.35.
				flow.Amount = Math.Round(flow.TrnAmount * rateItm.CalcRate, 2, MidpointRounding.AwayFromZero);
			}
		}

		public EntityWithExtenders<TTrn, Int64> CreateRenegotiation(
			EntityWithExtenders<TTrn, Int64> entity,
			RenegotiationType renegotiationType)
		{
			if (entity == null)
				throw new ArgumentNullException("entity");

			if (GetNextVersion(entity.Entity) != null)
				throw new BLException(SR.TransactionAlreadyHasRenegotiation);

			// A transaction whose amount is zero counts as entirely redeemed and cannot be
			// renegotiated.
			if (entity.Entity.Properties.TrnAmount == 0)
				throw new BLException(SR.TransactionWasEntirelyRedeemed);

			if (entity.Entity is ShortTerm.Financing.Discount)
			{
				// Discount transactions reject carry-forward and early redemption, while other
				// renegotiation types go ahead.
				if (renegotiationType == RenegotiationType.CarryForward || renegotiationType == RenegotiationType.EarlyRedemption)
				{
					throw new BLException(SR.ErrorRenegotiationIsNotAllowedForThisTransactionType);
				}
			}

			EntityWithExtenders<TTrn, Int64> copy;
			using (IocContainer.Get<IOprnContext>().AddContext(TransactionCreationContext.Renegotiation))
			{
				copy = base.Clone(entity);
			}

			// The business layer receives both the original and the clone, so it can set up the
			// renegotiated copy from the source.
			DITrnBL.InitRenegotiation(entity.Entity, copy.Entity, renegotiationType);
			return copy;
		}
	}
}
