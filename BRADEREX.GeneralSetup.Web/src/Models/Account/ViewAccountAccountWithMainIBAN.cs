/*
 * Defines a predefined account view, identified as "2" with the code "AccountWithMainIBAN". It
 * adds the usual account columns plus an aggregate taken from the Identifiers detail rows, sorted
 * by account code. calcFieldsConfig is accepted but not used.
 */
using System;
using System.Globalization;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;

namespace BRADEREX.GeneralSetup.Web.Models.Account
{
    [ViewApplicability(Id = "2")]
    public class ViewAccountAccountWithMainIBAN : BasePredefinedView<GeneralSetup.BL.Account, EntityViewParameters>
    {
        public ViewAccountAccountWithMainIBAN(string entityPathSuffix) : base(entityPathSuffix) { }

        protected override string Code => "AccountWithMainIBAN";

        /// <summary>
        /// Throws ArgumentNullException when parametersView is null, before any column is added.
        /// </summary>
        protected override void FillView(EntityViewParameters parametersView, ICalcFieldsConfig calcFieldsConfig)
        {
            if (parametersView == null)
                throw new ArgumentNullException(nameof(parametersView));

            parametersView.AddColumn<GeneralSetup.BL.Account, long>(entity => entity.Code);
            parametersView.AddColumn<GeneralSetup.BL.Account, long>(entity => entity.Description);
            parametersView.AddColumn<GeneralSetup.BL.Account, long>(entity => entity.AccOwner.Code);
            parametersView.AddColumn<GeneralSetup.BL.Account, long>(entity => entity.Branch.Code);
            parametersView.AddColumn<GeneralSetup.BL.Account, long>(entity => entity.Currency.Id);
            parametersView.AddColumn<GeneralSetup.BL.Account, long>(entity => entity.Branch.Bank.Country.Description);
            // Shows the smallest identifier Value (Min) across the account's identifier rows,
            // captioned with the main IBAN resource string. This column itself does not filter the
            // rows by Main or IdentifierType.
            parametersView.AddColumnDetailAggregate<GeneralSetup.BL.Account, long, BankAccountIdentifierC, long>
                    (entity => entity.Identifiers, detail => detail.Value, SR.AccountMainIban, AggregateFunction.Min);

            parametersView.AddSorting<GeneralSetup.BL.Account, long>(entity => entity.Code, OrderDirection.Asc);
        }
    }
}
