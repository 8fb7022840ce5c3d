/*
 * Fills a CashGridFilter with fixed preset values as the default filter: EUR as the only selected
 * currency and as both reference and display currency, transaction dates, classic view,
 * last-entered rates, all three flow kinds included, and a date range from the current user's
 * today onward.
 */
using System;
using System.Collections.Generic;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Data.CPW;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tools;

namespace BRADEREX.Cash.Web.Models.CashGrid
{
    [FilterApplicability(Id = "1")]
    public class FilterCashFlowWith1Currency : BasePredefinedFilter<CashFlow, CashGridFilter>
    {
        public FilterCashFlowWith1Currency(string entityPathSuffix)
            : base(entityPathSuffix, null, false)
        {
        }

        protected override void FillFilter(CashGridFilter parametersFilter)
        {
            #region Argument Checks

            // A null filter throws instead of being filled, so nothing is set on it.
            if (parametersFilter == null)
            {
                throw new ArgumentNullException("parametersFilter");
            }

            #endregion

            parametersFilter.Code = "Predefined EUR";
            parametersFilter.IsDefault = true;
            parametersFilter.Currencies = new HashSet<Currency> { new Currency { Id = "EUR" } };
            parametersFilter.DateType = CashDateType.Transaction;
            parametersFilter.ViewType = CashViewType.Classic;
            parametersFilter.RefCcy = new Currency { Id = "EUR" };
            parametersFilter.Ccy = new Currency { Id = "EUR" };
            parametersFilter.RateDateOptions = RateDateOptions.LastEntered;
            // Both dates are written as strings in the localization date format for the current
            // culture, not as DateTime values.
            parametersFilter.FromDate = DateTimeHelper.CurrentUserNow.ToString(BaseLocalizationHelper.CSharpDateFormat, Cult.Cur());
            // The end is six days after today, so a Monday start gives a Sunday end.
            parametersFilter.ToDate = DateTimeHelper.CurrentUserNow.AddDays(6).ToString(BaseLocalizationHelper.CSharpDateFormat, Cult.Cur());
            parametersFilter.IncludeOriginal = true;
            parametersFilter.IncludeConfirmed = true;
            parametersFilter.IncludeActual = true;
        }
    }
}
