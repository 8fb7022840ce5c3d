/*
 * Shared base for the manual reconciliation cash-flow grid, generic over the statement type whose
 * helper builds amount filters. It sets a default page size of 14 and adds it to the page-size
 * choices. It always loads the amount, the debit flag and the account currency id, and it names
 * the same three fields in a table attribute. When the request JSON sets
 * searchAmountWithDiscrepancy, an amount filter from the helper is added before the base filters
 * are filled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Kendo.Mvc;
using Kendo.Mvc.UI;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.Web.Models.CashFlowModels;
using MiroLin.BL;
using MiroLin.Tech.BL.RecEngine.Helpers;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tools;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using Kendo.Mvc.UI.Fluent;
using MiroLin.BL.Serialization;

namespace BRADEREX.Cash.Web.Models.ManualReconciliation
{
    public abstract class MnlRcnEsCashFlowIndexModel<THelperStatement> : CashFlowIndexModel<CashFlow>
        where THelperStatement : class, IEntity<long>
    {
        protected virtual int DefPageSize()
        {
            return 14;
        }

        protected MnlRcnEsCashFlowIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters) : base(entityPathSuffix, contextDependentFilters)
        {
        }

        /// <summary>
        /// These three properties are loaded even when they are not shown as columns, and they
        /// match the names written into the table attribute.
        /// </summary>
        protected override IEnumerable<PropertyPathInfo> GetAlwaysNeededColumns()
        {
            return base.GetAlwaysNeededColumns().Append(PropertyPathInfo.New<CashFlow>(e => e.Amount))
                .Append(PropertyPathInfo.New<CashFlow>(e => e.IsDebit))
                                .Append(PropertyPathInfo.New<CashFlow>(x => x.Account.Master.Currency.Id));
        }

        protected override void GetTableHtmlAttributes(Dictionary<string, object> attributesDic)
        {
            if (attributesDic == null)
            {
                throw new ArgumentNullException("attributesDic");
            }
            base.GetTableHtmlAttributes(attributesDic);

            var currCurrencyId = PropertyPathInfo.New<CashFlow>(x => x.Account.Master.Currency.Id).PropertyPath_AsFieldName;
            // For example, with entity tag T the value reads T_Amount;T_IsDebit;<currency field
            // name>, formatted with the invariant culture.
            attributesDic.Add("data-entity-property-name", string.Format(Cult.Inv(), "{0}_{1};{0}_{2};{3}", GetModelEntityTypeTag(),
                                                                       "Amount", "IsDebit", currCurrencyId));
        }


        public override void ConfigureDeleteCommandDynamic(GridColumnFactory<object> columnFactory)
        {
            // this version has no view-only mode: the command is configured in every mode
            base.ConfigureDeleteCommandDynamic(columnFactory);
        }

        /// <summary>
        /// The base sizes come first and 14 is appended after them. Nothing removes a second 14 if
        /// the base already lists one.
        /// </summary>
        protected override IEnumerable<int> GetGridPageSizesBase()
        {
            foreach (var ps in base.GetGridPageSizesBase())
            {
                yield return ps;
            }
            yield return DefPageSize();
        }

        public override void FillAdditionalFiltersByExistingOne(EntityViewParameters guiParamsView, EntityFilterParameters filterParameters, string requestParams = null)
        {
            // The substring test skips JSON parsing when the flag is absent, and a null
            // requestParams skips it too.
            if (requestParams?.Contains("searchAmountWithDiscrepancy") == true)
            {
                var anonBool = new { searchAmountWithDiscrepancy = false };
                var anonBoolInstance = JSON.DeserializeAnonymousType(requestParams, anonBool);

                if (anonBoolInstance.searchAmountWithDiscrepancy)
                {
                    // The helper is resolved on each call for THelperStatement, and its amount
                    // filter is limited to the two formatted amount properties.
                    var broker = IocContainer.Get<IReconciliationSharedStatementHelper<THelperStatement, long>>();
                    broker.FillEntityFilterAmount(guiParamsView, filterParameters, _applicablePropertyNames);
                }
            }
            // The base runs in every case, after any amount filter added above.
            base.FillAdditionalFiltersByExistingOne(guiParamsView, filterParameters, requestParams);
        }

        static readonly string[] _applicablePropertyNames = new[] { "TrnAmountFormatted", "CntrvAmountFormatted" };
    }
}
