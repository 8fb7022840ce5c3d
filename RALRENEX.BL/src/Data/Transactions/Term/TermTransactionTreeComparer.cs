/*
 * Extends the base term-transaction tree comparer by registering extra transaction properties in
 * its main-info, financial and cash-flow sort groups. Each override throws on a null group before
 * adding anything; the main and financial groups add the base properties first and then their own.
 */
using System;
using MiroLin.Tech.BL.EntityTree;
using RALRENEX.BL.Schedule;

namespace RALRENEX.BL.Data.Transactions.Term
{
	public abstract class TermTransactionTreeComparer<TTrn, TSchedule, TTax, TFee, TPenalty, TSetup, TPayment>
		: BaseTermTransactionTreeComparer<TTrn, TSetup>
		where TTrn : TermTransaction<TTrn, TSchedule, TTax, TFee, TPenalty, TSetup, TPayment>
		where TSchedule : PaymentScheduleBase<TSchedule, TTrn>
		where TTax : TaxBase<TTrn>
		where TFee : FlatFeeBase<TTrn>
		where TPenalty : PenaltyBase<TTrn>
		where TSetup : LongTermTransactionSetup<TTrn, TPayment>, new()
		where TPayment : TermTrnPayment<TTrn>
	{
		protected override void AddPropsToMainInfoGrp(EntityTreeSortGroup<TTrn> mainInfoGrp)
		{
			if (mainInfoGrp == null)
				throw new ArgumentNullException(nameof(mainInfoGrp));

			base.AddPropsToMainInfoGrp(mainInfoGrp);

			// Amortizations is added after the base main-info properties.
			mainInfoGrp.AddProperty(e => e.Amortizations);
		}

		protected override void AddPropsToFinancialGrp(EntityTreeSortGroup<TTrn> finInfoGrp)
		{
			if (finInfoGrp == null)
				throw new ArgumentNullException(nameof(finInfoGrp));

			base.AddPropsToFinancialGrp(finInfoGrp);

			finInfoGrp.AddProperty(e => e.Fees);
			finInfoGrp.AddProperty(e => e.Penalties);
			finInfoGrp.AddProperty(e => e.Taxes);
		}

		protected override void AddPropsToCfGrp(EntityTreeSortGroup<TTrn> cfInfoGrp)
		{
			if (cfInfoGrp == null)
				throw new ArgumentNullException(nameof(cfInfoGrp));

			// The schedule properties are added before calling base, the reverse of the other two
			// groups, so they come ahead of the base cash-flow properties in this group's add
			// order.
			cfInfoGrp.AddProperty(e => e.GlobalSchedule);
			cfInfoGrp.AddProperty(e => e.Schedule);
			cfInfoGrp.AddProperty(e => e.RecalculateSchedule);

			base.AddPropsToCfGrp(cfInfoGrp);
		}

	}
}
