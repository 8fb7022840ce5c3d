/*
 * Sets up the read-only grid for BankAccountIdentifierCP records. The constructor only hands the
 * entity path suffix and context-dependent filters to the base class. The single override throws
 * ArgumentNullException when given null parameters, then adds five columns (owner code, Main flag,
 * identifier group, identifier type and value) and sorts by owner code ascending. Lookup and
 * quick-filter settings are not overridden here.
 */
using System;
using System.Collections.Generic;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.BL;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using BRADEREX.GeneralSetup.BL;

namespace BRADEREX.GeneralSetup.Web.Models.Account
{
    public class BankAccountIdentifierCPIndexModel : BaseReadOnlyModel<BankAccountIdentifierCP, long>
    {
        public BankAccountIdentifierCPIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters) { }

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView == null)
                throw new ArgumentNullException(nameof(parametersView));

            parametersView.AddColumn<BankAccountIdentifierCP, long>(e => e.Owner.Code);
            parametersView.AddColumn<BankAccountIdentifierCP, long>(e => e.Main);
            parametersView.AddColumn<BankAccountIdentifierCP, long>(e => e.IdentifierGroup);
            parametersView.AddColumn<BankAccountIdentifierCP, long>(e => e.IdentifierType);
            parametersView.AddColumn<BankAccountIdentifierCP, long>(e => e.Value);

            parametersView.AddSorting<BankAccountIdentifierCP, long>(entity => entity.Owner.Code, OrderDirection.Asc);
        }
    }
}
