/*
 * Provides bank-statement index grids for two subclasses that share one generic base. The type
 * parameter only selects which shared statement helper builds the amount-discrepancy filter. The
 * base always adds amount, debit flag and account currency id to the needed columns and exposes
 * the same fields to the client in a table attribute. It also appends an extra page size and drops
 * any predefined views that a subclass marks as non-inheritable. The manual subclass keeps the
 * inherited view and restricts rows to not reconciled. The EsBnkStatementIndexModel subclass
 * builds its view through FillEsBnkView and does not call the base view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using MiroLin.BL;
using MiroLin.BL.Serialization;
using MiroLin.Tech.BL.BalanceEngine;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.RecEngine.Helpers;
using MiroLin.Tools;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using Kendo.Mvc.UI.Fluent;
using BRADEREX.Reconciliation.BL.Data;
using BRADEREX.Reconciliation.Web.Models.ManualReconciliation;
using BRADEREX.Reconciliation.Web.Helpers;

namespace BRADEREX.Reconciliation.Web.Models
{
    public abstract class MnlRcnEsBnkStatementIndexModel<THelperStatement> : BnkStatementIndexModelBase<BnkStatement> where THelperStatement : class, IEntity<long>
    {
        #region Vars

        /// <summary>
        /// These are the property names handed to FillEntityFilterAmount when a discrepancy search
        /// is requested.
        /// </summary>
        private static readonly string[] _applicablePropertyNames = { "TrnAmountFormatted", "CntrvAmountFormatted" };

        #endregion Vars

        #region Constructor

        protected MnlRcnEsBnkStatementIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }

        /// <summary>
        /// The value 14 is used both as an extra grid page-size option and as the view page size in
        /// both subclasses, so an override changes both together.
        /// </summary>
        protected virtual int DefPageSize() => 14;

        #endregion Constructor

        #region Methods

        /// <summary>
        /// These three fields are appended after the base set. They are the same fields named in
        /// the table's data-entity-property-name attribute, so the two lists must stay aligned.
        /// </summary>
        protected override IEnumerable<PropertyPathInfo> GetAlwaysNeededColumns()
        {
            return base.GetAlwaysNeededColumns()
                   .Append(PropertyPathInfo.New<BnkStatement>(x => x.Amount))
                   .Append(PropertyPathInfo.New<BnkStatement>(x => x.IsDebit))
                   .Append(PropertyPathInfo.New<BnkStatement>(x => x.Account.Master.Currency.Id));
        }

        /// <summary>
        /// Removes every view whose id the subclass marks as non-inheritable, then rebuilds a
        /// dictionary. Keys stay unique because they come from a dictionary. For example, the
        /// manual model drops views 4 and 5.
        /// </summary>
        public override Dictionary<long, string> GetPredefinedViews() => base.GetPredefinedViews()
                                                                             .Where(t => !IsViewNonInheritable(t.Key))
                                                                             .ToDictionary(kvp => kvp.Key, kvp => kvp.Value);

        public override void ConfigureDeleteCommandDynamic(GridColumnFactory<object> columnFactory)
        {
            // this version has no unrestricted show mode: the command is configured in every mode
            base.ConfigureDeleteCommandDynamic(columnFactory);
        }

        /// <summary>
        /// Yields the base sizes first, then the default size as the last option.
        /// </summary>
        protected override IEnumerable<int> GetGridPageSizesBase()
        {
            foreach (var gpsValue in base.GetGridPageSizesBase())
                yield return gpsValue;

            yield return DefPageSize();
        }

        protected override void GetTableHtmlAttributes(Dictionary<string, object> attributesDic)
        {
            if (attributesDic is null)
                throw new ArgumentNullException(nameof(attributesDic));

            base.GetTableHtmlAttributes(attributesDic);
            var currencyIdFieldName = PropertyPathInfo.New<BnkStatement>(x => x.Account.Master.Currency.Id).PropertyPath_AsFieldName;
            // Produces "{tag}_Amount;{tag}_IsDebit;{currency field}" using invariant culture. The
            // currency field name carries no type-tag prefix. Dictionary.Add throws if the base
            // already set this key.
            attributesDic.Add("data-entity-property-name", string.Format(Cult.Inv(), "{0}_{1};{0}_{2};{3}", GetModelEntityTypeTag(), nameof(BnkStatement.Amount),
                                                                    nameof(BnkStatement.IsDebit), currencyIdFieldName));
        }

        public override void FillAdditionalFiltersByExistingOne(EntityViewParameters guiParamsView, EntityFilterParameters filterParameters, string requestParams = null)
        {
            // A cheap substring test skips JSON parsing when the flag is absent. This early return
            // also skips the base call, so base filters are added only when the text is present.
            if (requestParams?.Contains("searchAmountWithDiscrepancy") != true)
                return;

            // The anonymous prototype gives the deserializer its shape, and only
            // searchAmountWithDiscrepancy is read.
            var prototype = new { searchAmountWithDiscrepancy = false };
            var props = JSON.DeserializeAnonymousType(requestParams, prototype);

            if (props.searchAmountWithDiscrepancy)
            {
                // The helper is resolved from the container on each call and typed by
                // THelperStatement, so each subclass gets its own statement helper.
                IocContainer.Get<IReconciliationSharedStatementHelper<THelperStatement, long>>()
                            .FillEntityFilterAmount(guiParamsView, filterParameters, _applicablePropertyNames);
            }

            // The base filters are added after the amount filter, and only when the flag text was
            // present.
            base.FillAdditionalFiltersByExistingOne(guiParamsView, filterParameters, requestParams);
        }

        #endregion Methods
    }

    #region Helper Classes

    public class MnlRcnBnkStatementIndexModel : MnlRcnEsBnkStatementIndexModel<ManualRcnBnkGlStatement>
    {
        /// <summary>
        /// Restricts rows to the not reconciled state (as the ledger side does) on top of the base predefined
        /// filter.
        /// </summary>
        protected override void FillPredefinedSettingsFilter(EntityFilterParameters parameters, EntityViewParameters viewParameters = null)
        {
            if (parameters is null)
                throw new ArgumentNullException(nameof(parameters));

            base.FillPredefinedSettingsFilter(parameters, viewParameters);

            // Added after the base predefined filter, so rows must pass both. RecState is compared
            // with the string value of NotReconciled.
            parameters.AddFilter<BnkStatement, long>(
                       (Expression<Func<BnkStatement, object>>)(e => e.RecState),
                       FilterOperator.In,
                       ReconciledEntityState.NotReconciled.ToStringEnumVal());
        }

        public MnlRcnBnkStatementIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }

        /// <summary>
        /// Views 4 and 5 are hidden from this grid's predefined list.
        /// </summary>
        protected override bool IsViewNonInheritable(long n) => n == 4L
                                                                || n == 5L;

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView is null)
                throw new ArgumentNullException(nameof(parametersView));

            base.FillPredefinedSettingsView(parametersView);
            // Set after the base view, so this page size replaces whatever the base view assigned.
            parametersView.PageSize = DefPageSize();
        }
    }

    public class EsBnkStatementIndexModel : MnlRcnEsBnkStatementIndexModel<ESBnkGlStatement>
    {
        #region Constracutors

        public EsBnkStatementIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }

        #endregion Constracutors

        #region Methods

        /// <summary>
        /// Views 3 and 5 are hidden from this grid's predefined list.
        /// </summary>
        protected override bool IsViewNonInheritable(long n) => n == 3L
                                                                || n == 5L;

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView is null)
                throw new ArgumentNullException(nameof(parametersView));

            // The as-cast yields null when CalcFieldsConfig is another type, and that null is
            // passed on unchanged. The base view is never called, so FillEsBnkView alone builds
            // the view.
            var es = CalcFieldsConfig as BnkStatementCalcFieldsConfig<BnkStatement>;
            PointpPredefinedViews.FillEsBnkView(parametersView, es);

            parametersView.PageSize = DefPageSize();
        }

        #endregion Methods
    }

    #endregion Helper Classes
}
