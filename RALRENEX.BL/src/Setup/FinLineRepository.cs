/*
 * Rebuilds a financial line's fee schedule from the fee payments finLineBL returns, and runs that
 * rebuild on save. RecalculateSchedule makes one row per distinct payment date and currency,
 * reusing existing rows in maturity order, adding rows when there are too few and removing the
 * rest. SaveOrUpdateImpl calls it when the schedule is empty or the line asks for it, then flags
 * the line if any row is dirty.
 */
using Castle.MicroKernel;
using System;
using System.Collections.Generic;
using System.Linq;
using BRADEREX.Cash.BL.Data.CashFlowsGeneration;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.Tech.BL;
using RALRENEX.BL.Data.FinLines.Schedule;
using RALRENEX.BL.Setup.FinLine.Fees;
namespace RALRENEX.BL.Setup
{
	public abstract class FinLineRepository<TFinLine, TSchedule> : CashFlowsGeneratorRepository<TFinLine, long>, IFinLineRepository<TFinLine>
		where TFinLine : BaseFinancialLine<TFinLine, TSchedule>, new()
		where TSchedule : FinLineSchedule<TFinLine>, new()
	{
		private readonly Lazy<IFinLineBaseBL<TFinLine>> _finLineBL;
		protected IFinLineBaseBL<TFinLine> finLineBL => _finLineBL.Value;

		protected FinLineRepository(Lazy<IFinLineBaseBL<TFinLine>> finLineBL)
		{
			_finLineBL = finLineBL;
		}
		public void RecalculateSchedule(TFinLine entity, bool recalcAll)
		{
			if (entity == null)
			{
				throw new ArgumentNullException(nameof(entity));
			}
			var scheduleDetails = new List<TSchedule>();
			// Sorting by maturity lets row i be reused for the i-th payment group. With three
			// date/currency groups and five rows, rows 0–2 are overwritten and rows 3–4 removed.
			// With one row, row 0 is reused and two new rows are created.
			var sched = entity.Schedule.OrderBy(x => x.MaturityDate).ToList();
			var financialLineFees = finLineBL.GetFeesPayments(entity);

			// Distinct works on the date/currency pairs, so the same date in two currencies gives
			// two periods, ordered by date.
			var paymentDates = financialLineFees
				.Select(x => new { Date = x.PayDate, x.Fee.Ccy })
				.Distinct()
				.OrderBy(x => x.Date)
				.ToList();
			int periodIdx = 0;
			while (periodIdx < paymentDates.Count)
			{
				var detail = sched.ElementAtOrDefault(periodIdx);
				if (detail == null)
				{
					detail = new TSchedule();
					scheduleDetails.Add(detail);
				}
				// Each fee type is then looked up within this one date and currency, matched by
				// currency Id.
				var paymentDatesByDateFee = financialLineFees.Where(x => x.PayDate == paymentDates[periodIdx].Date && x.Fee.Ccy.Id == paymentDates[periodIdx].Ccy.Id).ToList();
				var oneTimeAmount = paymentDatesByDateFee.Find(x => x.Fee.Type == FinLineFeeType.OneTimeAmount);
				var periodAmount = paymentDatesByDateFee.Find(x => x.Fee.Type == FinLineFeeType.PeriodicAmount);
				var authorizedAmount = paymentDatesByDateFee.Find(x => x.Fee.Type == FinLineFeeType.PercentOfAuthorization);
				var utilizationAmount = paymentDatesByDateFee.Find(x => x.Fee.Type == FinLineFeeType.PercentOfUtilization);
				var nonutilizationAmount = paymentDatesByDateFee.Find(x => x.Fee.Type == FinLineFeeType.PercentOfNonUtilization);
				detail.OneTimeAmount = oneTimeAmount.Amount;
				detail.PeriodicAmount = periodAmount.Amount;
				detail.AuthorizationAmount = authorizedAmount.Amount;
				detail.UtilizationAmount = utilizationAmount.Amount;
				detail.NonUtilizationAmount = nonutilizationAmount.Amount;
				detail.Ccy = paymentDates[periodIdx].Ccy;
				// .Date drops any time part. PaymentDate is reset to the maturity only when
				// recalcAll is set; otherwise an existing row keeps its payment date.
				detail.MaturityDate = paymentDates[periodIdx].Date.Date;
				detail.PaymentDate = recalcAll ? detail.MaturityDate : detail.PaymentDate;
				periodIdx++;
			}

			var toRemove = sched.Skip(periodIdx).ToList();
			foreach (var detail in toRemove)
			{
				entity.Schedule.Remove(detail);
			}
			foreach (var detail in scheduleDetails)
			{
				entity.Schedule.Add(detail);
			}
		}
		protected override TFinLine SaveOrUpdateImpl(TFinLine entity)
		{
			if (entity == null)
			{
				throw new ArgumentNullException(nameof(entity));
			}
			// Always passes recalcAll true, so a save that rebuilds also resets every payment date
			// to its maturity date.
			if (entity.Schedule.Count == 0 || entity.RecalculateSchedule)
			{
				RecalculateSchedule(entity, true);
			}
			if (entity.Schedule.Any(s => IsEntityDirty(s)))
			{
				entity.IsDetailsDirty = true;
			}
			return base.SaveOrUpdateImpl(entity);
		}
	}
}
