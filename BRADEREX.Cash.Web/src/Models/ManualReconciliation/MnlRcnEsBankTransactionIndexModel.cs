/*
 * Abstract base for manual-reconciliation bank-transaction grids, generic over the statement type
 * that the shared reconciliation helper works with. It always loads amount, debit flag and
 * counter-value currency id, and names those three fields to the page in a table attribute. It
 * adds the default page size to the page-size choices. When the request sets
 * searchAmountWithDiscrepancy, it lets the helper add amount filters before the base filter step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using BRADEREX.Cash.BL.Data;
using Kendo.Mvc.UI.Fluent;
using MiroLin.BL;
using MiroLin.BL.Serialization;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.RecEngine.Helpers;
using MiroLin.Tools;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace BRADEREX.Cash.Web.Models.ManualReconciliation
{
    public abstract class MnlRcnEsBankTransactionIndexModel<THelperStatement> : BankTransactionIndexModelBase<BankTransaction>
        where THelperStatement : class, IEntity<long>
    {
        /// <summary>
        /// The default is 14 rows. Derived settings methods and GetGridPageSizesBase both call
        /// this, so one override changes both.
        /// </summary>
        protected virtual int DefPageSize()
        {
            return 14;
        }
        protected MnlRcnEsBankTransactionIndexModel(string entityPathSuffix,
            IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }

        /// <summary>
        /// These three paths are loaded even when they are not shown as columns. They are the same
        /// three fields named in the table attribute below.
        /// </summary>
        protected override IEnumerable<PropertyPathInfo> GetAlwaysNeededColumns()
        {
            return base.GetAlwaysNeededColumns().Append(PropertyPathInfo.New<BankTransaction>(e => e.Amount))
                .Append(PropertyPathInfo.New<BankTransaction>(e => e.IsDebit))
                .Append(PropertyPathInfo.New<BankTransaction>(x => x.CntrvCurrency.Id));
        }

        protected override void GetTableHtmlAttributes(Dictionary<string, object> attributesDic)
        {
            if (attributesDic == null)
                throw new ArgumentNullException(nameof(attributesDic));

            base.GetTableHtmlAttributes(attributesDic);

            var currencyIdPath = PropertyPathInfo.New<BankTransaction>(x => x.CntrvCurrency.Id)
                .PropertyPath_AsFieldName;
            
            // With entity type tag X, the value is X_Amount;X_IsDebit; followed by the currency id
            // field name. Dictionary.Add throws if the base has already added this key.
            attributesDic.Add("data-entity-property-name", string.Format(Cult.Inv(), "{0}_{1};{0}_{2};{3}",
                GetModelEntityTypeTag(), nameof(BankTransaction.Amount), 
                nameof(BankTransaction.IsDebit),
                currencyIdPath));
        }

        /// <summary>
        /// Names of the calculated amount columns the helper filters on; they match the formatted
        /// amount calculated columns the derived views add.
        /// </summary>
        private static readonly string[] _applicablePropertyNames =
            { "TrnAmountFormatted", "CntrvAmountFormatted" };


        public override void ConfigureDeleteCommandDynamic(GridColumnFactory<object> columnFactory)
        {
            // this version has no maintenance viewing mode: the command is configured in every mode
            base.ConfigureDeleteCommandDynamic(columnFactory);
        }

        /// <summary>
        /// Yields the base sizes first, then DefPageSize. For example, base sizes 10, 20, 50 give
        /// 10, 20, 50, 14.
        /// </summary>
        protected override IEnumerable<int> GetGridPageSizesBase()
        {
            foreach (var _ in base.GetGridPageSizesBase())
            {
                yield return _;
            }

            yield return DefPageSize();
        }

        public override void FillAdditionalFiltersByExistingOne(
            EntityViewParameters guiParamsView, EntityFilterParameters filterParameters,
            string requestParams = null)
        {
            // A plain substring test runs before parsing, so requests that never mention the flag
            // skip deserialization. A null requestParams also skips it.
            if (requestParams?.Contains("searchAmountWithDiscrepancy") == true)
            {
                // The anonymous object only gives DeserializeAnonymousType the shape to read.
                var def = new { searchAmountWithDiscrepancy = false };
                if (JSON.DeserializeAnonymousType(requestParams, def).searchAmountWithDiscrepancy)
                {
                    // The helper is resolved from the container on each call, typed by
                    // THelperStatement. It adds amount filters for the two applicable columns to
                    // filterParameters.
                    IocContainer.Get<IReconciliationSharedStatementHelper<THelperStatement, long>>().FillEntityFilterAmount(
                        guiParamsView, filterParameters, _applicablePropertyNames);
                }
            }

            // The base filter step runs after any amount filters, and it runs whether the flag is
            // absent, false or true.
            base.FillAdditionalFiltersByExistingOne(guiParamsView, filterParameters, requestParams);
        }
    }
}
