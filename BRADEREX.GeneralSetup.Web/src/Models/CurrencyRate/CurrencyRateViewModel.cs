/*
 * Configures the edit card for a single currency rate and defines two predefined list views. The
 * card places all fields in one group and limits each currency lookup by a filter string. Ask and
 * Bid are required, and Avg is shown disabled. One view charts Ask over RateDate with paging off,
 * and the other lists rates five per page, grouped by quotation place, with a calculated average
 * column.
 */
using BRADEREX.GeneralSetup.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using BRADEREX.GeneralSetup.BL;
using MiroLin.Web.ViewModels;
using ALRIMEX.Web.Main.Models.FilterGridModel;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.EntityProjectionSettings;
using System.Linq;
using System;
using MiroLin.BL;
using MiroLin.BL.Localization;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using System.Linq.Expressions;
using MiroLin.BL.Localization;


namespace BRADEREX.GeneralSetup.Web.Models.CurrencyRate
{
    using CurrencyRate = BRADEREX.GeneralSetup.BL.CurrencyRate;

    public class CurrencyRateViewModelConfigurator : ViewModelConfigurator<CurrencyRateVM, int>
    {
        protected override void InitializeCustomDisplay()
        {
            base.InitializeCustomDisplay();

            // The base display setup runs first, and the property definitions here are applied
            // after it.
            ConfigureProperties();
        }

        private void ConfigureProperties()
        {
            var baseGroup = new PropertyGroup();

            // The quotation place lookup shows each entry as "Code - Description".
            var quotationPlace = DefineOrdered(e => e.Entity.QuotationPlace).SetLookupDisplayProperty<BRADEREX.GeneralSetup.BL.QuotationPlace>("{0} - {1}", e => e.Code, e => e.Description).SetGroup(baseGroup);
            // The selectable currencies are limited to those whose Id is "In" the
            // CurrenciesFromFilter value, and the To lookup uses CurrenciesToFilter the same way.
            var currFrom = DefineOrdered(e => e.Entity.CurrFrom).SetPropertyFilteredBy(PropertyPathInfo.Create<CurrencyRateVM, string>(e => e.CurrenciesFromFilter), PropertyPathInfo.Create<BRADEREX.GeneralSetup.BL.Currency, string>(e => e.Id), null, "In").SetRequired().SetGroup(baseGroup);
            var currTo = DefineOrdered(e => e.Entity.CurrTo).SetPropertyFilteredBy(PropertyPathInfo.Create<CurrencyRateVM, string>(e => e.CurrenciesToFilter), PropertyPathInfo.Create<BRADEREX.GeneralSetup.BL.Currency, string>(e => e.Id), null, "In").SetRequired().SetGroup(baseGroup);
            var rateDate = DefineOrdered(e => e.Entity.RateDate).SetRequired().SetGroup(baseGroup);
            var Ask = DefineOrdered(e => e.Entity.Ask).SetAdditionalHtmlAttributes(new {size=6, @class="right-align"}).SetRequired().SetGroup(baseGroup);
            var Bid = DefineOrdered(e => e.Entity.Bid).SetAdditionalHtmlAttributes(new { size = 6, @class = "right-align" }).SetRequired().SetGroup(baseGroup);
            // Avg is disabled and, unlike Ask and Bid, is not marked required.
            var Avg = DefineOrdered(e => e.Entity.Avg).SetGroup(baseGroup).SetDisabled(true).SetAdditionalHtmlAttributes(new { size = 6, @class = "label-not-required right-align ui-calc-read-loading" });

            Define(e => e.Entity.CurrenciesFromFilter).SetHiddenInput(false);
            Define(e => e.Entity.CurrenciesToFilter).SetHiddenInput(false);

        }
    }

    /// <summary>
    /// ViewApplicability marks this view with Id "1", and the grouped view uses Id "2".
    /// </summary>
    [ViewApplicability(Id = "1")]
    public class ViewCurrencyRateAskChartView : BasePredefinedView<CurrencyRate, EntityViewParameters>
    {
        public ViewCurrencyRateAskChartView(string entityPathSuffix) : base(entityPathSuffix)
        {
        }

        protected override string Code
        {
            // The view code comes from the SR resource, not a literal string.
            get { return SR.AskChartView; }
        }

        protected override void FillView(EntityViewParameters parametersView, MiroLin.Tech.BL.CalcFields.ICalcFieldsConfig calcFieldsConfig)
        {
            if (parametersView == null)
            {
                throw new ArgumentNullException("parametersView");
            }

            // Paging is turned off so the chart receives every matching row, not only the first
            // page.
            parametersView.PagingDisabled = true;
            parametersView.AddColumn<CurrencyRate, int>(e => e.RateDate);
            parametersView.AddColumn<CurrencyRate, int>(e => e.Ask);

            // Plots Ask against RateDate as a line series.
            parametersView.AddChart<CurrencyRate>(SeriaType.Line, e => e.Ask, e => e.RateDate);

        }
    }


    [ViewApplicability(Id = "2")]
    public class ViewCurrencyRateGroupedByQp : BasePredefinedView<CurrencyRate, EntityViewParameters>
    {
        public ViewCurrencyRateGroupedByQp(string entityPathSuffix) : base(entityPathSuffix)
        {
        }

        protected override string Code
        {
            get { return SR.GroupedByQp; }
        }

        /// <summary>
        /// This tells the base which config type to supply, and FillView casts calcFieldsConfig to
        /// that type; a config of another type would cast to null.
        /// </summary>
        protected override Type CalcFieldsConfigType
        {
            get { return typeof(CurrencyRateFileConfig); }
        }

        protected override void FillView(EntityViewParameters parametersView, MiroLin.Tech.BL.CalcFields.ICalcFieldsConfig calcFieldsConfig)
        {
            if (parametersView == null)
            {
                throw new ArgumentNullException("parametersView");
            }

            // The grouped list shows five rows per page.
            parametersView.PageSize = 5;

            var currencyRateFileConfig = calcFieldsConfig as CurrencyRateFileConfig;

            parametersView.AddColumn<CurrencyRate, int>(entity => entity.CurrFrom.Id);
            parametersView.AddColumn<CurrencyRate, int>(entity => entity.CurrTo.Id);
            parametersView.AddColumn<CurrencyRate, int>(entity => entity.RateDate);
            parametersView.AddColumn<CurrencyRate, int>(entity => entity.Ask);
            parametersView.AddColumn<CurrencyRate, int>(entity => entity.Bid);

            parametersView.AddCalcColumn(currencyRateFileConfig, t => t.AvgRate);


            // Rows are grouped by quotation place code under the "QP" label, which is why place
            // code is not among the columns.
            parametersView.AddGrouping<CurrencyRate, int>(t => t.QuotationPlace.Code, "QP");
        }
    }
}
