/*
 * Defines the shared ordering for comparing trees of flat-fee entities: a single sort group over
 * the fee's own columns, built in the Init override and registered through AddBeforeOtherGroup.
 */
using System.Linq.Expressions;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityTree;

namespace RALRENEX.BL.Data.Transactions
{
	public abstract class FlatFeeBaseTreeComparer<TFee, T> : EntityTreeComparer<TFee>
		where TFee : FlatFeeBase<T>
		where T : IEntity
	{
		protected override void Init()
		{
			// Despite its name, the group lists eleven properties, Date through CashFlow, in the
			// order they are added.
			var byDateAndFlowCode = new EntityTreeSortGroup<TFee>();
			byDateAndFlowCode.AddProperty(e => e.Date);
			byDateAndFlowCode.AddProperty(e => e.Ccy);
			byDateAndFlowCode.AddProperty(e => e.Amount);
			byDateAndFlowCode.AddProperty(e => e.Description);
			byDateAndFlowCode.AddProperty(e => e.Folder);
			byDateAndFlowCode.AddProperty(e => e.Account);
			byDateAndFlowCode.AddProperty(e => e.FlowCode);
			byDateAndFlowCode.AddProperty(e => e.BudgetCode);
			byDateAndFlowCode.AddProperty(e => e.QP);
			byDateAndFlowCode.AddProperty(e => e.AppliedRate);
			byDateAndFlowCode.AddProperty(e => e.CashFlow);
			AddBeforeOtherGroup(byDateAndFlowCode);
		}
	}

}
