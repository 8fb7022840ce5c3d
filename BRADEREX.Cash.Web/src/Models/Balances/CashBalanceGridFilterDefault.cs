/*
 * Supplies the preset cash balance grid filter registered under applicability id "2" by filling a
 * CashGridFilter with fixed starting values. FillFilter sets value-date balance view in EUR with
 * last-entered rates, and includes original, confirmed and actual flows. The date range starts
 * today in the current user's time.
 */
using System;

using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.BL.Localization;

using BRADEREX.Cash.BL.Data;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.Cash.BL.Data.CPW;
using BRADEREX.Cash.BL.Setup;

namespace BRADEREX.Cash.Web.Models.Balances
{
	[FilterApplicability(Id = "2")]
	public class CashBalanceGridFilterDefault : BasePredefinedFilter<CashFlow, CashGridFilter>
	{
		public CashBalanceGridFilterDefault(String entityPathSuffix)
			: base(entityPathSuffix, null, false)
		{ }

		protected override void FillFilter(CashGridFilter parametersFilter)
		{
			// The filter instance is supplied by the caller, so a null one is rejected before any
			// field is written.
			if (parametersFilter == null)
			{
				throw new ArgumentNullException("parametersFilter");
			}

			parametersFilter.Code = "Default";
			parametersFilter.IsDefault = true;

			parametersFilter.DateType = CashDateType.Value;
			parametersFilter.ViewType = CashViewType.Balance;
			parametersFilter.Ccy = new Currency { Id = "EUR" };
			parametersFilter.RateDateOptions = RateDateOptions.LastEntered;
			// Both dates are stored as strings in the shared localization date format and current
			// culture. If today is the 10th, FromDate is the 10th and ToDate is the 16th, a
			// seven-day inclusive window.
			parametersFilter.FromDate = DateTimeHelper.CurrentUserNow.ToString(BaseLocalizationHelper.CSharpDateFormat, MiroLin.Tools.Cult.Cur());
			parametersFilter.ToDate = DateTimeHelper.CurrentUserNow.AddDays(6).ToString(BaseLocalizationHelper.CSharpDateFormat, MiroLin.Tools.Cult.Cur());
			parametersFilter.IncludeOriginal = true;
			parametersFilter.IncludeConfirmed = true;
			parametersFilter.IncludeActual = true;
		}
	}
}
