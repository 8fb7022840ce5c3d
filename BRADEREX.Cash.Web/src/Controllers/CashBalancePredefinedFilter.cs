/*
 * Predefined filter that fills a CashGridFilter for a short rolling window of cash flows in euros.
 * FillFilter rejects a null filter, then sets the code, a from and a to sliding date, EUR as both
 * reference and flow currency, the QP0 quotation place and all three include flags.
 */
using System;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.BL.SlidingDate;
using MiroLin.Tech.BL.EntityProjectionSettings;
using System.Linq;

namespace BRADEREX.Cash.Web.Controllers
{
	[FilterApplicability(Id = "101")]
	public class CashBalancePredefinedFilter : BasePredefinedFilter<CashFlow, CashGridFilter>
	{
		public CashBalancePredefinedFilter(string entityPathSuffix)
				: base(entityPathSuffix)
		{
		}

		protected override void FillFilter(CashGridFilter parametersFilter)
		{
			if (parametersFilter == null)
			{
				throw new ArgumentNullException("parametersFilter");
			}
			parametersFilter.Code = "For The Coming Days";

			var calculatedDateModelStart = new SlidingDateModel()
			{
				DateUnit = CalculatedDateUnit.Day,
				DateDay = CalculatedDateDay.Monday,
				DateShift = CalculatedDateShift.Previous,
				DateNumber = CalculatedDateNumber.First,
				TimeLag = -2,
				TimeLagUnit = TimeLagUnit.Day
			}.ToFormula();

			// The finish date uses the same anchor settings as the start and differs only in
			// TimeLag, 3 days instead of -2, so the window runs from two days before the anchor to
			// three days after it.
			var calculatedDateModelFinish = new SlidingDateModel()
			{
				DateUnit = CalculatedDateUnit.Day,
				DateDay = CalculatedDateDay.Monday,
				DateShift = CalculatedDateShift.Previous,
				DateNumber = CalculatedDateNumber.First,
				TimeLag = 3,
				TimeLagUnit = TimeLagUnit.Day
			}.ToFormula();

			parametersFilter.FromDate = calculatedDateModelStart;
			parametersFilter.ToDate = calculatedDateModelFinish;
			parametersFilter.RefCcy = new Currency { Id = "EUR" };
			parametersFilter.Ccy = new Currency { Id = "EUR" };
			// FirstOrDefault leaves QuotationPlace null when no quotation place has code QP0.
			parametersFilter.QuotationPlace = IocContainer.Get<IRepository<QuotationPlace, int>>().Queryable.FirstOrDefault(x => x.Code == "QP0");
			parametersFilter.IncludeOriginal = true;
			parametersFilter.IncludeConfirmed = true;
			parametersFilter.IncludeActual = true;
		}
	}
}
