/*
 * Sets up the read-only list view of bank account pools. The constructor passes the path suffix
 * and the context filters to the base model unchanged. The override then adds the default columns
 * and the default sort order to the view parameters it is given.
 */
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.BL.Setup.Transaction;
using MiroLin.Tech.BL.EntityProjectionSettings;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using System;
using System.Collections.Generic;
using MiroLin.BL;
using BRADEREX.Cash.BL;

namespace BRADEREX.Cash.Web.Models
{
    public class BankAccountsPoolIndexModel : BaseReadOnlyModel<BankAccountsPoolVM, long>
    {
        public BankAccountsPoolIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters) :
            base(entityPathSuffix, contextDependentFilters)
        {

        }

        /// <summary>
        /// The columns are added in this order, so the view shows code, description, pivot master
        /// code, currency, and then the account count.
        /// </summary>
        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            // A null argument fails at once, before any column is added.
            if (parametersView == null)
            {
                throw new ArgumentNullException("parametersView");
            }

            parametersView.AddColumn<BankAccountsPool, long>(entity => entity.Code);
            parametersView.AddColumn<BankAccountsPool, long>(entity => entity.Description);
            // These two columns reach through PivotAccount to its Master, showing the master's
            // code and its currency id.
            parametersView.AddColumn<BankAccountsPool, long>(entity => entity.PivotAccount.Master.Code);
            parametersView.AddColumn<BankAccountsPool, long>(entity => entity.PivotAccount.Master.Currency.Id);
            // Adds an aggregate column that counts the Id values in each pool's Accounts
            // collection, with the Accounts resource string as its caption.
            parametersView.AddColumnDetailAggregate<BankAccountsPool, long, Account2Cash, long>(m => m.Accounts, m => m.Id, BRADEREX.Cash.BL.SR.Accounts, MiroLin.BL.AggregateFunction.Count);
            // Rows are sorted by Code in ascending order by default.
            parametersView.AddSorting<BankAccountsPool, long>(entity => entity.Code, MiroLin.BL.OrderDirection.Asc);
        }
    }
}
