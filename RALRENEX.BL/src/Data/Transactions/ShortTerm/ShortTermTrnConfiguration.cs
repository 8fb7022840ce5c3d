/*
 * Configures the view model of a short-term deposit or loan for batch updates. Initialize attaches
 * an explicit batch-update attribute to the entity and then flags every property path returned by
 * GetNotUsedInScheduleProps. Initialize calls that method virtually, so a derived class can
 * override it to change which properties get flagged. By default the list comes from one static
 * array, which is shared by all instances of the same closed generic type.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using MiroLin.BL.EntityConfiguration;
using MiroLin.BL.EntityConfiguration.Attributes;
using RALRENEX.BL.Schedule;

namespace RALRENEX.BL.Data.Transactions.ShortTerm
{
    /// <summary>
    /// Configuration of base Deposit or Loan transactions
    /// </summary>
    /// <typeparam name="TTrn">Big deposit or Big loan type</typeparam>
    /// <typeparam name="TTrnVM">View model's type</typeparam>
    /// <typeparam name="TSchedule"><see cref="TTrn"/>'s schedule type</typeparam>
    /// <typeparam name="TTax"><see cref="TTrn"/>'s tax type</typeparam>
    /// <typeparam name="TFee"><see cref="TTrn"/>'s flat fee type</typeparam>
    /// <typeparam name="TPenalty"><see cref="TTrn"/>'s penalty type</typeparam>
    public abstract class ShortTermTrnConfiguration<TTrn, TTrnVM, TSchedule, TTax, TFee, TPenalty> :
        EntityConfiguration<TTrnVM>, ITrnWithScheduleConfiguration<TTrnVM>
        where TTrn : ShortTermTransaction<TTrn, TSchedule, TTax, TFee, TPenalty>
        where TTrnVM : TTrn where TSchedule : PaymentScheduleBase<TSchedule, TTrn>
        where TTax : TaxBase<TTrn>
        where TFee : FlatFeeBase<TTrn>
        where TPenalty : PenaltyBase<TTrn>
    {
        #region Private Fields (1) 

        /// <summary>
        /// Holds 25 property paths, some reaching into nested objects such as the company,
        /// counterparty and bank account groups. Each lambda returns object, so a path ending in a
        /// value-type member contains a Convert node in its expression tree.
        /// </summary>
        private static readonly Expression<Func<TTrnVM, object>>[] _notUsedInScheduleProps =
        {
            (t) => t.GeneralInfo.Folder,
            (t) => t.GeneralInfo.Portfolio,
            (t) => t.GeneralInfo.Description,
            (t) => t.GeneralInfo.Reference,

            (t) => t.Participants.Intermediary,

            (t) => t.Interests.MaturityDates.AccrIntBasis,

            (t) => t.Accounts.BankAccounts.Initial,
            (t) => t.Accounts.BankAccounts.Amortization,
            (t) => t.Accounts.BankAccounts.Interest,
            (t) => t.Accounts.BankAccounts.Tax,
            (t) => t.Accounts.BankAccounts.Fee,

            (t) => t.Accounts.IntercoAccountsCmp.Initial,
            (t) => t.Accounts.IntercoAccountsCmp.Amortization,
            (t) => t.Accounts.IntercoAccountsCmp.Interest,
            (t) => t.Accounts.IntercoAccountsCmp.Tax,
            (t) => t.Accounts.IntercoAccountsCmp.Fee,

            (t) => t.Accounts.IntercoAccountsCntrp.Initial,
            (t) => t.Accounts.IntercoAccountsCntrp.Amortization,
            (t) => t.Accounts.IntercoAccountsCntrp.Interest,
            (t) => t.Accounts.IntercoAccountsCntrp.Tax,
            (t) => t.Accounts.IntercoAccountsCntrp.Fee,

            (t) => t.Accounts.ExternalAccount,
            (t) => t.FinancialLine,
            (t) => t.Fees,
            (t) => t.Penalties
        };

        #endregion Private Fields 

        #region Protected Methods (1) 

        /// <summary>
        /// Инициализация
        /// </summary>
        protected override void Initialize()
        {
            // The entity-level attribute is added before the loop, so it is already in place when
            // the first property is defined and flagged.
            AddCustomAttribute(new IncludeToBatchUpdateExplicitAttribute());

            // An override that returns an empty collection leaves no property flagged; one that
            // returns null makes the foreach throw a NullReferenceException.
            foreach (var prop in GetNotUsedInScheduleProps())
            {
                // Each expression is passed to Define to get that property's configuration, which
                // is then marked for inclusion in batch update.
                Define(prop).SetIncludeToBatchUpdate();
            }
        }

		#endregion Protected Methods 

        #region Public Methods and Operators 

        /// <summary>
        /// <see cref="ITrnWithScheduleConfiguration{TTrnVM}.GetNotUsedInScheduleProps"/>
        /// </summary>
        /// <returns><see cref="ITrnWithScheduleConfiguration{TTrnVM}.GetNotUsedInScheduleProps"/></returns>
        public virtual IReadOnlyCollection<Expression<Func<TTrnVM, object>>> GetNotUsedInScheduleProps()
        {
            // The array already implements IReadOnlyCollection, so the same instance is returned
            // on every call without a copy.
            return _notUsedInScheduleProps;
        }

		#endregion Public Methods and Operators 
    }
}
