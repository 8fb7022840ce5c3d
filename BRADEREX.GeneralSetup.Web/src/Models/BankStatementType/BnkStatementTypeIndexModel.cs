/*
 * Read-only list model for bank statement types: it shows Code, Direction and Description columns
 * sorted by Code, plus a quick filter over the same three fields.
 */
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using System;
using System.Collections.Generic;

namespace BRADEREX.GeneralSetup.Web.Models.BankStatementType
{
    /// <summary>
    /// The entity key type is short, the same key type the statement type configurator uses.
    /// </summary>
    public class BnkStatementTypeIndexModel : BaseReadOnlyModel<BRADEREX.GeneralSetup.BL.BnkStatementType, short>
    {
        public BnkStatementTypeIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }

        /// <summary>
        /// Columns appear in the order they are added, so Code stays first and is also the only
        /// sort key.
        /// </summary>
        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView == null) throw new ArgumentNullException(nameof(parametersView));

            parametersView.AddColumn<BRADEREX.GeneralSetup.BL.BnkStatementType>(entity => entity.Code);
            parametersView.AddColumn<BRADEREX.GeneralSetup.BL.BnkStatementType>(entity => entity.Direction);
            parametersView.AddColumn<BRADEREX.GeneralSetup.BL.BnkStatementType>(entity => entity.Description);

            parametersView.AddSorting<BRADEREX.GeneralSetup.BL.BnkStatementType>(entity => entity.Code);
        }

        /// <summary>
        /// Code and Direction are matched with Equal, while Description uses Contains so that part
        /// of the text can match.
        /// </summary>
        protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
        {
            if (parametersFilter == null) throw new ArgumentNullException(nameof(parametersFilter));

            parametersFilter.AddFilter<BRADEREX.GeneralSetup.BL.BnkStatementType>(entity => entity.Code, FilterOperator.Equal, "");
            parametersFilter.AddFilter<BRADEREX.GeneralSetup.BL.BnkStatementType>(entity => entity.Direction, FilterOperator.Equal, "");
            parametersFilter.AddFilter<BRADEREX.GeneralSetup.BL.BnkStatementType>(entity => entity.Description, FilterOperator.Contains, "");
        }
    }
}
