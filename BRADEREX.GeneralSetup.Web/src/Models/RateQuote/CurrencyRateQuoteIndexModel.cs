/*
 * Read-only list model for currency rate quotes that plugs in a calculated-fields config and a
 * data-processing type. It builds the grid from three entity columns and two calculated columns,
 * sorted by id ascending.
 */
namespace BRADEREX.GeneralSetup.Web.Models.RateQuote
{
    using BRADEREX.GeneralSetup.BL;
    using MiroLin.BL;
    using MiroLin.Tech.BL.CalcFields;
    using MiroLin.Tech.BL.Data;
    using MiroLin.Tech.BL.EntityProjectionSettings;
    using ALRIMEX.Web.Main.Models.ReadOnlyModel;
    using System;
    using System.Collections.Generic;

    public class CurrencyRateQuoteIndexModel : BaseReadOnlyModel<CurrencyRateQuote, int>
    {
        public CurrencyRateQuoteIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }

        protected override ICalcFieldsConfig GetCalcFieldsConfigFactory()
        {
            // The config is built with object as its second type argument.
            return GetCalcFieldsConfig<CurrencyRateQuoteFileConfig, object>();
        }

        protected override IDataProcessing GetDataProcessingFactory()
        {
            return GetDataProcessing<CurrencyRateQuoteDataProcessing>();
        }

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView == null)
            {
                throw new ArgumentNullException("parametersView");
            }

            // The cast assumes CalcFieldsConfig holds a CurrencyRateQuoteFileConfig, matching
            // GetCalcFieldsConfigFactory; any other type would throw InvalidCastException here.
            var c = (CurrencyRateQuoteFileConfig)this.CalcFieldsConfig;

            // The code and description columns pass resource captions explicitly; the date column
            // relies on its default caption.
            parametersView.AddColumn<CurrencyRateQuote>(entity => entity.qpCode, BRADEREX.GeneralSetup.BL.SR.QpCode);
            parametersView.AddColumn<CurrencyRateQuote>(entity => entity.qpDescription, BRADEREX.GeneralSetup.Web.SR.Description);
            parametersView.AddColumn<CurrencyRateQuote>(entity => entity.CurrRateDate);

            // Calculated columns read their definitions from the config instance c rather than
            // from entity properties.
            parametersView.AddCalcColumn<CurrencyRateQuoteFileConfig>(c, b => b.CurrencyDir);

            parametersView.AddCalcColumn<CurrencyRateQuoteFileConfig>(c, b => b.RoundedRate);

            // Rows sort by Id ascending, even though Id is not one of the displayed columns.
            parametersView.AddSorting<CurrencyRateQuote>(entity => entity.Id, OrderDirection.Asc);
        }
    }
}
