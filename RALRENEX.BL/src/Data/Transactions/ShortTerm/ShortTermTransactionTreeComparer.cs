using System;
using System.Linq.Expressions;
using MiroLin.Tech.BL.EntityTree;
using RALRENEX.BL.Schedule;

namespace RALRENEX.BL.Data.Transactions.ShortTerm
{
    /// <summary>
    /// Компоратор дерева транзакции
    /// </summary>
    /// <typeparam name="TTrn">Конкретный тип транзакции</typeparam>
    /// <typeparam name="TSchedule"><see cref="TTrn"/>'s schedule type</typeparam>
    /// <typeparam name="TTax"><see cref="TTrn"/>'s tax type</typeparam>
    /// <typeparam name="TFee"><see cref="TTrn"/>'s flat fee type</typeparam>
    /// <typeparam name="TPenalty"><see cref="TTrn"/>'s penalty type</typeparam>
    public abstract class ShortTermTransactionTreeComparer<TTrn, TSchedule, TTax, TFee, TPenalty>
        : BaseTermTransactionTreeComparer<TTrn, ShortTermTransactionSetup>
        where TTrn : ShortTermTransaction<TTrn, TSchedule, TTax, TFee, TPenalty>
        where TSchedule : PaymentScheduleBase<TSchedule, TTrn> where TTax : TaxBase<TTrn>
        where TFee : FlatFeeBase<TTrn>
        where TPenalty : PenaltyBase<TTrn>
    {
		#region Protected Methods (2) 

        /// <summary>
        /// Добавляем свойства в <paramref name="finInfoGrp"/>
        /// </summary>
        /// <param name="finInfoGrp">Группа финансовых свойств транзакции</param>
        protected override void AddPropsToFinancialGrp(EntityTreeSortGroup<TTrn> finInfoGrp)
        {
            // A null group would fail inside the base call and the AddProperty calls, so it is
            // rejected up front.
            if (finInfoGrp == null)
            {
                throw new ArgumentNullException(nameof(finInfoGrp));
            }

            // The base financial properties are added before the fee, penalty and tax collections,
            // so these three follow them in the group.
            base.AddPropsToFinancialGrp(finInfoGrp);

            finInfoGrp.AddProperty((e) => e.Fees);
            finInfoGrp.AddProperty((e) => e.Penalties);
            finInfoGrp.AddProperty((e) => e.Taxes);
        }

        /// <summary>
        /// Добавляем свойства в <paramref name="cfInfoGrp"/>
        /// </summary>
        /// <param name="cfInfoGrp">Группа финансовых свойств транзакции</param>
        protected override void AddPropsToCfGrp(EntityTreeSortGroup<TTrn> cfInfoGrp)
        {
            if (cfInfoGrp == null)
            {
                throw new ArgumentNullException(nameof(cfInfoGrp));
            }

            // The schedule properties are added before the base cash-flow properties, the reverse
            // of the financial group, so they lead this group.
            cfInfoGrp.AddProperty((e) => e.GlobalSchedule);
            cfInfoGrp.AddProperty((e) => e.Schedule);
            cfInfoGrp.AddProperty((e) => e.RecalculateSchedule);

            // Called last so the base cash-flow properties come after the schedule fields.
            base.AddPropsToCfGrp(cfInfoGrp);
        }

		#endregion Protected Methods 
    }
}
