/*
 * Sets up the read-only grid for BankAccountIdentifierC records, the identifier type that the
 * account filter and the main-IBAN view search. The constructor only hands its arguments to the
 * base class. The single override throws ArgumentNullException when given null parameters, then
 * adds five columns (owner code, Main flag, group, type, value) and sorts by owner code ascending.
 */
using System;
using System.Collections.Generic;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.BL;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using BRADEREX.GeneralSetup.BL;

namespace BRADEREX.GeneralSetup.Web.Models.Account
{
    public class BankAccountIdentifierCIndexModel : BaseReadOnlyModel<BankAccountIdentifierC, long>
    {
        public BankAccountIdentifierCIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters) { }

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView == null)
                throw new ArgumentNullException(nameof(parametersView));

            parametersView.AddColumn<BankAccountIdentifierC, long>(e => e.Owner.Code);
            parametersView.AddColumn<BankAccountIdentifierC, long>(e => e.Main);
            parametersView.AddColumn<BankAccountIdentifierC, long>(e => e.IdentifierGroup);
            parametersView.AddColumn<BankAccountIdentifierC, long>(e => e.IdentifierType);
            parametersView.AddColumn<BankAccountIdentifierC, long>(e => e.Value);

            parametersView.AddSorting<BankAccountIdentifierC, long>(entity => entity.Owner.Code, OrderDirection.Asc);
        }
    }
}
