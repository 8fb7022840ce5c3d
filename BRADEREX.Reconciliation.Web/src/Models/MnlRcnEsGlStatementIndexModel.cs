/*
 * Shared base for the ES and manual-reconciliation GL statement grids. It filters the inherited
 * predefined views through IsViewNonInheritable. It always loads Amount, IsDebit and the account
 * currency id, and names those fields in a table HTML attribute. It adds the default page size to
 * the offered sizes and hides the delete command in detail grids. When the request asks for
 * searchAmountWithDiscrepancy, it passes amount filtering to a helper resolved from the IoC
 * container for THelperStatement.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using BRADEREX.Reconciliation.BL.Data;

using Kendo.Mvc.UI.Fluent;

using MiroLin.BL;
using MiroLin.BL.Serialization;
using MiroLin.Tools;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.RecEngine.Helpers;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace BRADEREX.Reconciliation.Web.Models
{
    public abstract class MnlRcnEsGlStatementIndexModel<THelperStatement> : GlStatementIndexModel<GlStatement> where THelperStatement : class, IEntity<long>
    {
        /// <summary>
        /// The calculated fields the discrepancy amount filter is applied to: the formatted
        /// transaction and counter-value amounts.
        /// </summary>
        static readonly string[] _applicablePropertyNames = {nameof(GlStatementCalcFieldsConfig<GlStatement>.TrnAmountFormatted), nameof(GlStatementCalcFieldsConfig<GlStatement>.CntrvAmountFormatted)};

        protected MnlRcnEsGlStatementIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters) {}

        protected virtual int DefPageSize() => 14;

        /// <summary>
        /// Drops every key for which the subclass hook returns true. For example,
        /// EsGlStatementIndexModel removes keys 2 and 4 and keeps 3.
        /// </summary>
        public override Dictionary<long, string> GetPredefinedViews() => base.GetPredefinedViews().Where(t => !IsViewNonInheritable(t.Key)).ToDictionary(kvp => kvp.Key, kvp => kvp.Value);

        /// <summary>
        /// These columns are always needed even when the view does not show them, because the table
        /// attribute below refers to them.
        /// </summary>
        protected override IEnumerable<PropertyPathInfo> GetAlwaysNeededColumns() {
            return
                base.GetAlwaysNeededColumns()
                .Append(PropertyPathInfo.New<GlStatement>(e => e.Amount))
                .Append(PropertyPathInfo.New<GlStatement>(e => e.IsDebit))
                .Append(PropertyPathInfo.New<GlStatement>(x => x.Account.Master.Currency.Id));
        }

        protected override void GetTableHtmlAttributes(Dictionary<string, object> attributesDic) {
            if (attributesDic == null) {
                throw new ArgumentNullException(nameof(attributesDic));
            }

            base.GetTableHtmlAttributes(attributesDic);
            var acfn = PropertyPathInfo.New<GlStatement>(x => x.Account.Master.Currency.Id).PropertyPath_AsFieldName;
            // With entity tag T and currency field name F, the value is T_Amount;T_IsDebit;F. It
            // uses invariant culture.
            attributesDic.Add("data-entity-property-name", string.Format(Cult.Inv(), "{0}_{1};{0}_{2};{3}", GetModelEntityTypeTag(), nameof(GlStatement.Amount), nameof(GlStatement.IsDebit), acfn));
        }

        public override void ConfigureDeleteCommandDynamic(GridColumnFactory<object> columnFactory) {
            // In a detail grid the base delete command is never added.
            if (ShowMode != GridShowMode.DetailGrid) {
                base.ConfigureDeleteCommandDynamic(columnFactory);
            }
        }

        protected override IEnumerable<int> GetGridPageSizesBase() {
            foreach (var ps in base.GetGridPageSizesBase()) {
                yield return ps;
            }

            // The default size is yielded after the base sizes. If the base already offers it, it
            // appears twice.
            yield return DefPageSize();
        }

        public override void FillAdditionalFiltersByExistingOne(EntityViewParameters guiParamsView, EntityFilterParameters filterParameters, string requestParams = null) {
            // A cheap substring check comes first. A null or unrelated requestParams returns
            // before any JSON parsing, and then the base method is not called either.
            if (requestParams?.Contains("searchAmountWithDiscrepancy") != true) {
                return;
            }

            // The anonymous template gives the parser the expected shape, and the flag stays false
            // when the parsed value is not true.
            var def = new { searchAmountWithDiscrepancy = false };
            var deserialized = JSON.DeserializeAnonymousType(requestParams, def);

            if (deserialized.searchAmountWithDiscrepancy) {
                // Only the two formatted amount fields are handed to the helper, which adds the
                // amount filters.
                IocContainer.Get<IReconciliationSharedStatementHelper<THelperStatement, long>>().FillEntityFilterAmount(guiParamsView, filterParameters, _applicablePropertyNames);
            }

            // Reached only when the flag text was present, whether the parsed value was true or
            // false.
            base.FillAdditionalFiltersByExistingOne(guiParamsView, filterParameters, requestParams);
        }
    }
}
