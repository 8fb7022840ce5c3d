/*
 * Lists the view-model properties of a financial line that play no part in its schedule. The list
 * is built once per closed generic type and handed out through the schedule configuration
 * interface.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using MiroLin.BL;
using MiroLin.BL.EntityConfiguration;
using RALRENEX.BL.Data.FinLines.Schedule;
using RALRENEX.BL.Data.Transactions;


namespace RALRENEX.BL.Setup
{
    public abstract class FinLineConfiguration<TFinLine, TFinLineVM, TSchedule> : EntityConfiguration<TFinLineVM>, ITrnWithScheduleConfiguration<TFinLineVM>
      where TFinLine : BaseFinancialLine<TFinLine, TSchedule>
      where TFinLineVM : TFinLine
      where TSchedule : FinLineSchedule<TFinLine>
    {
        /// <summary>
        /// Covers identity, amount, company, counterparty, account and transaction type selections,
        /// the "All" flags and the details, none of which feed schedule calculation.
        /// </summary>
        private static readonly Expression<Func<TFinLineVM, object>>[] _notUsedInScheduleProps =
        {
             t => t.Code
             ,t => t.Description
             ,t => t.Amount
             ,t => t.TrnTypes
             ,t => t.Companies
             ,t => t.CounterpartyBank
             ,t => t.CounterpartyBranches
             ,t => t.Accounts
             ,t => t.AllTrnTypes
             ,t => t.AllCompanies
             ,t => t.AllCounterparties
             ,t => t.AllAccounts
             ,t => t.Details
        };

        /// <summary>
        /// Returns the same shared array on every call, and a subclass can override it to return a
        /// different list.
        /// </summary>
        public virtual IReadOnlyCollection<Expression<Func<TFinLineVM, object>>> GetNotUsedInScheduleProps()
        {
            return _notUsedInScheduleProps;
        }
    }
}
