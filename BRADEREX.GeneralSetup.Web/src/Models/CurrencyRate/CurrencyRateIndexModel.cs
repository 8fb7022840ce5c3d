/*
 * Defines the read-only currency rate list. It uses CurrencyRateFileConfig as its calculated-field
 * config, shows default columns with an average column, groups rows by quotation place code and
 * sorts them newest date first. It also offers quick filters on the quotation place and on both
 * currencies.
 */
using BRADEREX.GeneralSetup.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace BRADEREX.GeneralSetup.Web.Models.CurrencyRate
{
    using CurrencyRate = BRADEREX.GeneralSetup.BL.CurrencyRate;

    public class CurrencyRateIndexModel : BaseReadOnlyModel<CurrencyRateVM, int>
    {
        public CurrencyRateIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters) : base(entityPathSuffix, contextDependentFilters)
        { }

        protected override MiroLin.Tech.BL.CalcFields.ICalcFieldsConfig GetCalcFieldsConfigFactory()
        {
            // The config type returned here is the one that FillPredefinedSettingsView later casts
            // CalcFieldsConfig to.
            return GetCalcFieldsConfig<CurrencyRateFileConfig, object>();
        }

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView == null)
            {
                // A null view would fail on the first AddColumn, so it is rejected up front.
                throw new ArgumentNullException("parametersView");
            }

            parametersView.AddColumn<CurrencyRate, int>(entity => entity.QuotationPlace.Code);
            parametersView.AddColumn<CurrencyRate, int>(entity => entity.CurrFrom.Id);
            parametersView.AddColumn<CurrencyRate, int>(entity => entity.CurrTo.Id);
            parametersView.AddColumn<CurrencyRate, int>(entity => entity.RateDate);
            parametersView.AddColumn<CurrencyRate, int>(entity => entity.Ask);
            parametersView.AddColumn<CurrencyRate, int>(entity => entity.Bid);

            // The cast yields null if the base supplies a config of another type. AvgRate is a
            // calculated column, not a stored field like Ask and Bid.
            parametersView.AddCalcColumn(CalcFieldsConfig as CurrencyRateFileConfig, b => b.AvgRate);


            parametersView.AddGrouping<CurrencyRate, int>(entity => entity.QuotationPlace.Code);

            // Within each quotation place group, the most recent rate dates come first.
            parametersView.AddSorting<CurrencyRate, int>(e => e.RateDate, MiroLin.BL.OrderDirection.Desc);
        }

        protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
        {
            if (parametersFilter == null)
            {
                // A null filter set would fail on the first AddFilter, so it is rejected up front.
                throw new ArgumentNullException("parametersFilter");
            }

            // The quick filters cover the quotation place and both sides of the pair, but not the
            // date.
            parametersFilter.AddFilter<CurrencyRate, int>(entity => entity.QuotationPlace.Code);
            parametersFilter.AddFilter<CurrencyRate, int>(entity => entity.CurrFrom.Id);
            parametersFilter.AddFilter<CurrencyRate, int>(entity => entity.CurrTo.Id);
        }
    }
}
