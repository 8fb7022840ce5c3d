/*
 * Read-only list model for spot exchanges with long keys. Its override passes the
 * calculated-fields config to a static routine that lays out the default view: entity columns,
 * three calculated rate columns, a comment count, grouping by transaction currency and an
 * ascending sort by transaction number. Because that routine is static and internal, code
 * elsewhere in the assembly can build the same layout.
 */
using System;
using System.Collections.Generic;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Data.CashFlowsGeneration;
using BRADEREX.Cash.BL.Data.Exchange;
using MiroLin.BL;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.Comments;
using MiroLin.Tech.BL.Data;
using MiroLin.Tech.BL.EntityProjectionSettings;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace BRADEREX.Cash.Web.Models.Exchange
{
    public class SpotExchangeIndexModel : BaseReadOnlyModel<SpotExchangeVM, long>
    {
        public SpotExchangeIndexModel(string entityPathSuffix,
            IReadOnlyCollection<EntityFilterParameter> contextDependentFilters) : base(entityPathSuffix, contextDependentFilters)
        {
        }

        /// <summary>
        /// Selects SpotExchangeFieldsConfig as the source of calculated columns;
        /// FillDefPredefinedSettingsView later casts the config back to this type.
        /// </summary>
        protected override ICalcFieldsConfig GetCalcFieldsConfigFactory()
        {
            return GetCalcFieldsConfig<SpotExchangeFieldsConfig, object>();
        }


        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            FillDefPredefinedSettingsView(parametersView, CalcFieldsConfig);
        }


        internal static void FillDefPredefinedSettingsView(EntityViewParameters parametersView, ICalcFieldsConfig calcFieldsConfig)
        {
            if (parametersView == null) throw new ArgumentNullException(nameof(parametersView));
            // Основные колонки
            parametersView.AddColumn<SpotExchange, long>(p => p.GeneralInfo.TrnNumber);
            parametersView.AddColumn<SpotExchange, long>(p => p.GeneralInfo.Type.Code, null);
            parametersView.AddColumn<SpotExchange, long>(p => p.GeneralInfo.Type.SubCategory, BRADEREX.Cash.BL.SR.SubCategory);
            parametersView.AddColumn<SpotExchange, long>(p => p.Properties.TrnDate);
            parametersView.AddColumn<SpotExchange, long>(p => p.Properties.DeliveryDate);
            parametersView.AddColumn<SpotExchange, long>(p => p.Participants.Company.Code);
            parametersView.AddColumn<SpotExchange, long>(p => p.Participants.Counterparty.Code);
            
            parametersView.AddColumn<SpotExchange, long>(p => p.Properties.TrnCcy.Id, SR.TransactionCurrencyCode);
            // The counter-value currency is read through the counter-value account's master
            // record, not from Properties like the transaction currency.
            parametersView.AddColumn<SpotExchange, long>(p => p.Participants.CntrvAccount.Master.Currency.Id, BRADEREX.Cash.BL.SR.CntrvCcy);
            parametersView.AddColumn<SpotExchange, long>(p => p.Properties.TrnAmount);

            // This is a direct cast, so a config of any other type throws InvalidCastException;
            // callers must pass a SpotExchangeFieldsConfig.
            var fieldsC = (SpotExchangeFieldsConfig) calcFieldsConfig;
            parametersView.AddCalcColumn(fieldsC, t => t.SpotRate);
            parametersView.AddCalcColumn(fieldsC, t => t.Margin);
            parametersView.AddCalcColumn(fieldsC, t => t.AppliedRate);

            parametersView.AddColumn<SpotExchange, long>(p => p.IntercoNature);

            // Adds CashFlow rows as detail, matched to their CashFlowsGenerator through each cash
            // flow's Generator link.
            parametersView.AddDetailMember<CashFlowsGenerator, long, CashFlow, long>((_, detailEntity) => detailEntity.Generator, 11L);
            // Counts comment ids per row rather than listing them.
            parametersView.AddColumn<EntityComment, long>(p => p.Id, null, AggregateFunction.Count);

            // Groups on the same expression and title as the transaction currency column.
            parametersView.AddGrouping<SpotExchange, long>(p => p.Properties.TrnCcy.Id, SR.TransactionCurrencyCode);
            parametersView.AddSorting<SpotExchange, long>(p => p.GeneralInfo.TrnNumber, OrderDirection.Asc);
        }
    }
}
